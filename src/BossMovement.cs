using UnityEngine;

public class BossMovement : MonoBehaviour
{
    private Vector3 startPosition;     //Use for the start position 
    private Vector3 endPosition;       //Use for the end position


    public Transform farEnd;  //Public var for the end position. 
    private float secondsForOneLength = 7f;    //The speed of the ping pong, I Have it set for 7 seconds

    // Start is called before the first frame update
    void Start()
    {
        startPosition = transform.position;
        // farEnd must be assigned in the inspector, or this throws.
        endPosition = farEnd.position;
    }

    // Update is called once per frame
    void Update()
    {
        // PingPong runs 0 to 1 and back over secondsForOneLength each way, and SmoothStep eases
        // the ends; at 7 seconds a full round trip takes 14.
        transform.position = Vector3.Lerp(startPosition, endPosition, Mathf.SmoothStep(0f, 1f, Mathf.PingPong(Time.time / secondsForOneLength, 1f)));

    }
}
