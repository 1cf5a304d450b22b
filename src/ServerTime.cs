/*
 * Static helper asking the backend for the current time, passing 10.
 */
using UnityEngine;

public class ServerTime : MonoBehaviour
{
    public static void Init()
    {
        Backend.Instance.GetCurrentTime((serverTime) => {}, 10);
    }
}
