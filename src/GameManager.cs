/*
 * Publishes the last awakened instance statically, giving access to its ShopManager.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public static GameManager instance;

    public ShopManager shopManager;

    void Awake()
    {
        instance = this;
    }
}
