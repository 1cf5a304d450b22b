/*
 * Moves an object's local position along a quadratic Bezier curve. Start picks one random control
 * point below the origin. Play sets the duration and endpoints and turns movement on. Each frame,
 * Update then evaluates the curve at elapsed time divided by duration.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinMovement : MonoBehaviour
{

    float duration = 0.3f;
    Vector3 _startPos = new Vector3(0, 0, 0);
    Vector3 _endPos = new Vector3(0, 0, 0);
    float currentDuration;
    Vector3 cp;
    bool _play;
    // Start is called before the first frame update
    void Start()
    {
        // The control point is chosen once, so every Play on this instance bends along the same
        // curve.
        cp = GetControlPosition();
    }
    void Update()
    {
        if (_play)
        {
            // percentage spent = current duration / duration
            transform.localPosition = CalculateBezierPoint(currentDuration / duration, _startPos, _endPos, cp);
            // Time advances after the position is set, so the first played frame sits exactly at
            // the start position.
            currentDuration += Time.deltaTime;
        }
    }

    public void Play(float time, Vector3 endPos, Vector3 startPos)
    {
        // Time is reset only through Play's arguments, and currentDuration is not touched here.
        duration = time;
        _play = true;
        _endPos = endPos;
        _startPos = startPos;
    }

    Vector3 CalculateBezierPoint(float t, Vector3 startPosition, Vector3 endPosition, Vector3 controlPoint)
    {
        //Quadratic Bezier Curve
        float u = 1f - t;
        // Computes (1-t)²·start + 2(1-t)t·control + t²·end. At t = 0.5 this is 0.25·start +
        // 0.5·control + 0.25·end.
        float uu = u * u;

        Vector3 p = uu * startPosition;
        p += 2 * u * t * controlPoint;
        p += t * t * endPosition;

        return p;
    }

    Vector3 GetControlPosition()
    {
        // The integer overload returns 1 to 6, and each value maps to a different downward y
        // offset.
        var roll = Random.Range(1, 7);
        if (roll == 1)
        {
            return new Vector3(0, -200, 0);
        }
        else if (roll == 2)
        {
            return new Vector3(0, -175, 0);
        }
        else if (roll == 3)
        {
            return new Vector3(0, -150, 0);
        }
        else if (roll == 4)
        {
            return new Vector3(0, -100, 0);
        }
        else if (roll == 5)
        {
            return new Vector3(0, -50, 0);
        }
        else if (roll == 6)
        {
            return new Vector3(0, -250, 0);
        }
        else if (roll == 7)
        {
            return new Vector3(0, 0, 0);
        }
        return new Vector3(0, 0, 0);
    }
}
