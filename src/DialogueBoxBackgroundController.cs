/*
 * Scales a dialogue background image up when the player enters this trigger and back down when
 * they leave. The trigger callbacks only set the deploying and retiring flags. Deploy and Retire
 * each apply one step, so they do something only when called every frame while their flag is set.
 */
using UnityEngine.UI;
using UnityEngine;

public class DialogueBoxBackgroundController : MonoBehaviour
{
    public Image bgImage;
    public bool deployed = false;
    public bool deploying = false;
    public bool retiring = false;
    public float speed;
    public float x = 0.01f;
    public float y = 0.01f;

    void Start()
    {
        // The image starts collapsed, although x and y start at 0.01, so the first Deploy step
        // jumps from 0 to 0.01 + speed.
        bgImage.transform.localScale = new Vector2(0f,0f);
    }

    void Update()
    {
        
    }

    public void Deploy()
    {
        if(deploying == true)
        {
            bgImage.enabled = true;

            // For example, with speed 0.05 each call adds 0.05, so scale reaches 1 or more after
            // about 20 calls.
            x += speed; 
            y += speed;
            
            bgImage.transform.localScale = new Vector2(x, y);

            if(x >= 1f || y >= 1f)
            {
                deploying = false;
                deployed = true; 
            }
        }
    }

    public void Retire()
    {
        if(retiring == true)
        {
            x -= speed;
            y -= speed;

            bgImage.transform.localScale = new Vector2(x, y);
            // Once the scale is at or below zero, the box counts as closed and the image is
            // hidden.
            if (x <= 0f || y <= 0f)
            {
                retiring = false;
                deployed = false; 
                bgImage.enabled = false;
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.tag == "Player")
        {
            // A new entry restarts growth only while the scale is not above 1, and it cancels any
            // retirement in progress.
            if (x <= 1f && y <= 1f)
            {
                deploying = true;
                retiring = false;
            }
        }
    }
    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
            // Retiring starts at once and stops a growth still under way.
            deploying = false;
            retiring = true;
        }
    }
}
