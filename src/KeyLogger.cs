/*
 * Each frame, when keyLogger is set, Logger records which keyMap keys are held. The owning copy
 * streams that list through Photon, and remote copies play the received keys by calling
 * SendMessageData on every matching KeyMap entry. The owning or offline copy plays its own keys
 * directly. OnPhotonSerializeView fills receivedInputs, Logger moves it into outputs_FromStream,
 * and Streamer or Controller then fires and clears the queued keys.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;


[RequireComponent(typeof(PhotonView))]
public class KeyLogger : MonoBehaviour, IPunObservable {

    /// <summary>
    /// When false, Update skips Logger, so neither local keys nor received packets move on to
    /// Streamer or Controller.
    /// </summary>
    public bool keyLogger;
    public KeyMap[] keyMap;  // set your input by Inspector

    [Header("Debug")]
    public List<KeyCode> inputs_Frame;
    public KeyCode[] outputs_FromStream;
    public List<KeyCode> outputs_Local;
    /// <summary>
    /// Holds the latest packet from the stream until Logger takes it.
    /// </summary>
    private KeyCode[] receivedInputs;

    private Transform tr;

    private PhotonView view;

    public string str;

    void Start() {

        tr = transform;

        view = GetComponent<PhotonView>();

        inputs_Frame = new List<KeyCode>();
        // Starting with empty arrays lets the Length checks in Logger and Streamer run before any
        // packet arrives.
        outputs_FromStream = new KeyCode[0];
        receivedInputs = new KeyCode[0];

        // Only a view with no owner registers this component as observed and switches to
        // unreliable sync.
        if (view.owner == null) {
            view.ObservedComponents.Add(this);
            view.synchronization = ViewSynchronization.Unreliable;
        }


    }

    public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info) {

        if (stream.isWriting) {

            try {

                // Sends the keys from the most recent Logger call.
                stream.SendNext(inputs_Frame.ToArray());
            } catch (Exception e) {

                print(e.Message);
            }


        }

        if (stream.isReading) {

            try {


                // A failed cast is caught and printed, and receivedInputs keeps what it held.
                receivedInputs = (KeyCode[])stream.ReceiveNext();


                print(receivedInputs.Length);


            } catch (Exception e) {

                print(e.Message);
            }



        }


    }

    private void Logger() {

        try {


            // Clearing first makes the list hold only the keys held this frame.
            inputs_Frame.Clear();

            if (Input.anyKey) {
                // If keyMap has W and Space and both are held, inputs_Frame becomes [W, Space];
                // keys missing from keyMap are never recorded.
                for (int i = 0; i < keyMap.Length; i++) {
                    if (Input.GetKey(keyMap[i].key))
                    {
                        inputs_Frame.Add(keyMap[i].key);
                    }
                }
            }

            // An empty packet keeps the earlier stream output rather than wiping it, and Streamer
            // clears it once it has fired. A packet is taken once, so it fires only once.
            if (receivedInputs.Length > 0) {
                outputs_FromStream = receivedInputs;
                receivedInputs = new KeyCode[0];
            }

            // The local path also covers play without a ready connection.
            if (view.isMine || !PhotonNetwork.connectedAndReady) {
                // local
                outputs_Local.AddRange(inputs_Frame);
            }

        } catch (Exception e) {

            print(e.Message);
        }



    }

    private void Streamer() {

        // A key that matches several keyMap entries fires each of them.
        if (outputs_FromStream.Length > 0) {


                for (int i = 0; i < outputs_FromStream.Length; i++) {
                    for (int n = 0; n < keyMap.Length; n++) {
                        if (outputs_FromStream[i] == keyMap[n].key)
                        {
                            keyMap[n].massage.SendMessageData();
                        }
                    }
                    
                } 

            outputs_FromStream = new KeyCode[0];
            
        }


    }

    private void Controller() {


        // Works like Streamer but for local keys, clearing the list once all have fired.
        if (outputs_Local.Count > 0) {


            for (int i = 0; i < outputs_Local.Count; i++) {
                for (int n = 0; n < keyMap.Length; n++) {
                    if (outputs_Local[i] == keyMap[n].key)
                    {
                        keyMap[n].massage.SendMessageData();
                    }
                }
            }
            outputs_Local.Clear();
        }

    }

    void Update() {

        if (keyLogger) { Logger(); }

        // Logger runs first, so keys held this frame fire in the same Update.
        if (!view.isMine && PhotonNetwork.connectedAndReady) {
            Streamer();
        } else {
            Controller();
        }
    }
}
