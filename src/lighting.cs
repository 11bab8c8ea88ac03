using UnityEngine;

public class lighting : MonoBehaviour
{
    public float minAngle;
    public float interval = 0.2f;
    public float maxAngle = 40f;
    public float refreshtime = 1f;
    public float timeLeft;
    public Light lt;


    // Start is called before the first frame update
    void Start()
    {
        lt = GetComponent<Light>();
        lt.type = LightType.Spot;
        timeLeft = interval;
    }

    // Update is called once per frame
    void Update()
    {
        // The countdown drops by refreshtime per frame, not per second, so with 0.2 and 1 a new
        // angle is picked every frame.
        timeLeft -= refreshtime;
        if (timeLeft < 0)
        {
            timeLeft = interval;
            lt.spotAngle = Random.Range(minAngle, maxAngle);
            
        }

        if(Time.timeSinceLevelLoad>5)
        {
            // Once this scene has run 5 seconds this requests the next scene every frame until the
            // load takes effect.
            GameController.NextLevelElevator();
        }
    }
}
