/*
 * Keeps one persistent instance: the first GameSparksManager to wake is stored in instance and
 * survives scene loads, and any later one destroys its own GameObject.
 */
using GameSparks.RT;
using GameSparks.Api.Messages;
using GameSparks.Core;
using UnityEngine;

public class GameSparksManager : MonoBehaviour
{
    public static GameSparksManager instance;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy (gameObject);
        }
    }
}
