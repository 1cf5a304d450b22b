using UnityEngine;

public class MoveObjectBetweenPoints : MonoBehaviour
{
    public float secondsForOneLength;
    public float movementDistance;
    public float startOffset;
    Vector3 startPosition;
    Vector3 endPosition;

    // Use this for initialization
    void Start()
    {
        startPosition = transform.localPosition + startOffset * Vector3.up;
        // Also moves the object up by movementDistance straight away, so endPosition starts at the
        // raised position.
        endPosition = transform.localPosition = transform.localPosition + Vector3.up * movementDistance;
    
        endPosition += startOffset * Vector3.up;

    }

    // Update is called once per frame
    void Update()
    {


        // Eases back and forth once per secondsForOneLength; going through Vector2 drops z to 0,
        // and 0.75 is added to y.
        transform.localPosition =Vector2.Lerp(startPosition, endPosition, Mathf.SmoothStep(0f, 1f, Mathf.PingPong(Time.time / secondsForOneLength, 1))) + new Vector2(0,0.75f);

    }
}
