/*
 * Moves the character-creation camera between a far and a near anchor, using an H helper coroutine
 * that runs over moveTime seconds. isMoving acts as a lock: while one move runs, further moveClose
 * or moveFar calls are dropped, not queued.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CreateCharacterCamera : MonoBehaviour {

    public Transform farPosition;
    public Transform nearPosition;
    private bool isMoving;
    public float moveTime = .5f;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void moveClose(){
        if(!isMoving)
            StartCoroutine(moveCloseRoutine());
    }

    IEnumerator moveCloseRoutine(){
        // Set before the move and cleared after it completes, so the lock covers the whole
        // transition.
        isMoving = true;        
        yield return StartCoroutine(H.smoothMoveTo(transform, nearPosition.position, moveTime));
        isMoving = false;
    }

    public void moveFar(){
        if(!isMoving)
            StartCoroutine(moveFarRoutine());
    }

    public IEnumerator moveFarRoutine(){
        isMoving = true;
        yield return StartCoroutine(H.smoothMoveTo(transform, farPosition.position, moveTime));
        isMoving = false;
    }
}
