/*
 * Moves this transform back and forth between moveTo and moveFrom, each leg run by an H helper
 * coroutine at the given speed, and repeats while moving stays true.
 */
using System.Collections;
using UnityEngine;

public class CameraMovement : MonoBehaviour
{
    public Transform moveFrom;
    public Transform moveTo;
    public float speed = 2f;
    public bool moving = true;

    // Use this for initialization
    void Start()
    {
        StartCoroutine(lerpBetweenPoints());    
    }


    IEnumerator lerpBetweenPoints(){
        
        // moving is only checked after a full round trip, so clearing it stops the loop once the
        // object is back at moveFrom.
        while(moving){
            yield return StartCoroutine(H.SmoothMoveToVectorRoutineNoZ(transform, moveTo.position, speed));
            yield return StartCoroutine(H.SmoothMoveToVectorRoutineNoZ(transform, moveFrom.position, speed));
        }        
    }

}
