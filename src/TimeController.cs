/*
 * The player's slow-time power. While the slow key or button is held, it sets Time.timeScale to
 * timeSpeed, switches the audio snapshot, tints BGMaterial and drains Stamina on each physics
 * step. Letting go restores normal time and color. At negative stamina, holding on costs health
 * instead, and while inactive, stamina refills slowly.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;
public class TimeController : MonoBehaviour
{
    [Range(0f, 1f)]public float timeSpeed = .5f;
    public HealthController hc;
    public float MaxStamina = 2;
    public float Stamina = 5;
    public bool isActive = false;
    public Camera camera;
    public float staminaOverfloadDamage = .01f;
    public bool isClone = false;
    public AudioMixerSnapshot normalTime;
    public AudioMixerSnapshot slowedTime;
    public Slider StaminaUI;
    public Material BGMaterial; 
    // Start is called before the first frame update
    void Start()
    {
        camera = Camera.main;
        StaminaUI = GameObject.Find("StaminaBar").GetComponent<Slider>();
        // A normal player fills stamina and sets the bar's max, while a clone starts empty and
        // leaves maxValue alone.
        if(!isClone)
        {
            Stamina = MaxStamina;
            StaminaUI.maxValue = MaxStamina;   
        }
        else
        {
            Stamina = 0;
            StaminaUI.value = 0;
        } 
    }

    // Update is called once per frame
    void FixedUpdate()
    {

        // Read from the held keys, so a press or release on a frame with no step, or while this is
        // disabled, is not lost.
        if ((Input.GetKey(KeyCode.Keypad4) || Input.GetKey("joystick button 5")) && !isActive)
        {
            Time.timeScale = timeSpeed;
            isActive = true;
            slowedTime.TransitionTo(.1f);
        }

        if (Input.GetKey(KeyCode.Keypad4) || Input.GetKey("joystick button 5"))
        {
            BGMaterial.color = new Color(1, 0.6392157f, 0, 0);
            // Stamina only goes negative through the last drain; for example 0.004 - 0.006 =
            // -0.002. From then on, holding costs staminaOverfloadDamage health per step until the
            // key is released.
            if (Stamina < 0)
            {
                hc.health -= staminaOverfloadDamage;
            }
            else
            {
                if (Stamina > 0)
                {
                    // At 0.006 per step, a full MaxStamina of 2 drains in about 334 physics steps.
                    Stamina -= .006f;
                }
            }
        }
        else if(isActive)
        {
            Time.timeScale = 1;
            isActive = false;
           BGMaterial.color = new Color(0.74509805f, 0.74509805f, 0.74509805f, 0);
            normalTime.TransitionTo(.2f);
        }
         StaminaUI.value = Stamina;
         RechargeStamina();
    }
    void RechargeStamina()
    {
        if(isActive == false)
        {
            // Refills 0.001 per step while inactive, so going from 0 to 2 takes 2000 steps, six
            // times as long as draining.
            if(Stamina < MaxStamina || Stamina <= 0) Stamina+= .001f;
        }
    }

}
