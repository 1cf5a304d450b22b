using UnityEngine;

/// <summary>
/// Holds references to different "Anchors".
/// The different anchors are objects of the scene
/// and are used for positioning. instead of hardcoding
/// postions.
/// </summary>
public class AnchorManager : MonoSingleton<AnchorManager>
{
    /// <summary>
    /// Transforms placed in the scene. Backstab uses the x of enemyBackPosition and the full
    /// position of playerStartPosition.
    /// </summary>
    public Transform playerStartPosition;
    public Transform playerFrontPosition;
    public Transform enemyStartPosition;
    public Transform enemyBackPosition;
    public Transform enemyFrontPosition;

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }
}
