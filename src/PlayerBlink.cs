/*
 * Blinks the renderer after isBlinking is set elsewhere. Each blink hides it for TimeAmount
 * seconds and then shows it for one frame, BlinkTimes times, after which isBlinking clears. With
 * TimeAmount 1 and maxBlinks 3, that is about three hidden seconds split by two one-frame flashes.
 */
using UnityEngine;

public class PlayerBlink : MonoBehaviour
{
    public bool isBlinking = false;
    public float currentTime = 0;
    public float TimeAmount = 1;
    public int BlinkTimes = 3;
    public int maxBlinks = 3;
    
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        Blink();
    }

    private void Blink()
    {
        if (isBlinking == true)
        {
            if(BlinkTimes > 0)
            {
                if(currentTime < TimeAmount)
                {
                    GetComponent<Renderer>().enabled = false;
                    currentTime = currentTime + Time.deltaTime;
                }
                else
                {
                    GetComponent<Renderer>().enabled = true;
                    BlinkTimes--;
                    currentTime = 0;
                }
            }
            else
            {
                isBlinking = false;
            }
            
        }
        else
        {
            // The count refills every idle frame, so each new hit gets maxBlinks blinks. Setting
            // isBlinking again mid-blink does not restart the count.
            BlinkTimes = maxBlinks;
        }
    }
}
