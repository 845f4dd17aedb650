// Stand-in for Photon PUN and its game server: no connection is made. The caller hands what one
// view's observed components write to another's as a PhotonStream, as the network would.
using System.Collections.Generic;
using UnityEngine;

namespace ExitGames.Client.Photon
{
    public class Hashtable : Dictionary<object, object>
    {
        // A missing key gives null.
        public new object this[object key]
        {
            get { return TryGetValue(key, out object value) ? value : null; }
            set { base[key] = value; }
        }
    }
}

public class AuthenticationValues
{
    public string UserId;

    public AuthenticationValues(string userId)
    {
        UserId = userId;
    }
}

public class PhotonPlayer
{
    public string UserId;
}

public static class PhotonNetwork
{
    public static bool connectedAndReady;
    public static AuthenticationValues AuthValues;
    public static PhotonPlayer player = new PhotonPlayer();
}

public enum ViewSynchronization
{
    Unreliable
}

public class PhotonView : MonoBehaviour
{
    public PhotonPlayer owner;
    public bool isMine;
    public List<Component> ObservedComponents;
    public ViewSynchronization synchronization;
}

public interface IPunObservable
{
    void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info);
}

public struct PhotonMessageInfo
{
}

public class PhotonStream
{
    readonly Queue<object> data;

    public bool isWriting { get; }
    public bool isReading { get { return !isWriting; } }

    public PhotonStream(bool write, Queue<object> data)
    {
        isWriting = write;
        this.data = data;
    }

    public void SendNext(object obj)
    {
        data.Enqueue(obj);
    }

    public object ReceiveNext()
    {
        return data.Dequeue();
    }
}
