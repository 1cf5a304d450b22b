/*
 * Pairs a world position with the time a message was shown.
 */
using UnityEngine;

public class MessagePosInTime {
    public Vector3 pos;
    public float timeAtShowing;

    public MessagePosInTime(Vector3 pos,float time){
        this.pos = pos;
        timeAtShowing = time;
    }
}
