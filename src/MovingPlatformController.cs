/*
 * Moves the platform steadily along its local up or right axis and reverses it at triggers tagged
 * "PlatfromStop". Players touching it become its children, so they ride along, and they are
 * released when contact ends.
 */
using UnityEngine;

public class MovingPlatformController : MonoBehaviour
{
    public float speed = 0.5f;
    public bool vertical = false;

    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if(vertical == true)
        {
            // Translate works in local space by default, so the platform follows its own rotated
            // axes at speed units per second.
            transform.Translate(new Vector2(0,1f) * Time.deltaTime * speed); 
        }
        else
        {
            transform.Translate(new Vector2(1f, 0f) * Time.deltaTime * speed);
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.tag == "PlatfromStop")
        {
            // Flipping the sign reverses direction; for example, 0.5 becomes -0.5.
            speed *= -1f;
        }
    }
    private void OnCollisionStay2D(Collision2D collision)
    {
        if (collision.transform.tag == "Player")
        {
            // Contact re-parents the player on each frame it lasts, so the link is restored if
            // anything clears it.
            collision.gameObject.transform.parent = gameObject.transform;
        }
    }
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.transform.tag == "Player")
        {
            collision.gameObject.transform.parent = gameObject.transform;
        }
    }
    private void OnTriggerStay2D(Collider2D collision)
    {
        
    }
    void OnCollisionExit2D(Collision2D other)
    {
        if (other.transform.tag == "Player")
        {
            // Clearing the parent returns the player to the scene root.
            other.transform.parent = null;
        }
    }
}
