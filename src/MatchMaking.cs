/*
 * Static instance, set in Awake, gives access to the player ID label.
 */
using UnityEngine;

public class MatchMaking : MonoBehaviour
{
    public static MatchMaking instance;

    public UILabel playerIdLbl;

    void Awake()
    {
        instance = this;
    }
}
