using UnityEngine;

public class RecoverUp : MonoBehaviour
{
    public bool healthMode = true;
    public HealthController HC;
    public TimeController TC;

    void Start()
    {
        // Caches the Player-tagged object found at start.
        HC = GameObject.FindGameObjectWithTag("Player").GetComponent<HealthController>();
        TC = GameObject.FindGameObjectWithTag("Player").GetComponent<TimeController>();
    }

    void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.gameObject.tag == "Player")
        {
            // Health refills to 100 and stamina to MaxStamina, on the player touching it, who may
            // be a clone spawned since Start. Either way, the pickup is destroyed.
            HC = collision.gameObject.GetComponent<HealthController>();
            TC = collision.gameObject.GetComponent<TimeController>();
            if(healthMode == true)
            {
                HC.health = 100f;
                Destroy(gameObject); 
            }
            else
            {
                TC.Stamina = TC.MaxStamina;
                Destroy(gameObject);
            }
        }
    }
}
