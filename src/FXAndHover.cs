/*
 * Bobs the object up and down between its start y and hoverRange above it, at speed units per
 * second.
 */
using UnityEngine;

public class FXAndHover : MonoBehaviour
{
    public GameObject InteractiveFX;
    public float hoverRange = 1f;
    public float speed = 0.1f;
    public int direction = 1;
    public Vector2 originalPosition;

    void Start()
    {
        originalPosition = transform.position; 
    }

    // Update is called once per frame
    void Update()
    {
        // Direction flips only after a bound is crossed, so the object can overshoot by one
        // frame's step before turning.
        if(transform.position.y > originalPosition.y + hoverRange)
        {
            direction = -1;
        }
        else if(transform.position.y < originalPosition.y)
        {
            direction = 1;
        }

        // The step is scaled by deltaTime, so the rate in units per second stays the same at any
        // frame rate.
        transform.position = new Vector2(transform.position.x, transform.position.y + (speed * Time.deltaTime * direction));
    }
}
