using UnityEngine;
using System;

/// <summary>
/// One entry of KeyLogger's keyMap: the key, and the message that it sends when held.
/// </summary>
[Serializable]
public class KeyMap
{
    public KeyCode key;
    public MessageData massage;
}
