using UnityEngine;
using System;

/// <summary>
/// Calls the method of that name on the receiver's components.
/// </summary>
[Serializable]
public class MessageData
{
    public GameObject receiver;
    public string methodName;

    public void SendMessageData()
    {
        receiver.SendMessage(methodName);
    }
}
