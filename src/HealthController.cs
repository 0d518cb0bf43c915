using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The starting health becomes the bar's maximum.
/// </summary>
public class HealthController : MonoBehaviour
{
    public float health = 100;
    public Slider HealthUI;
    
    // Start is called before the first frame update
    void Start()
    {
        HealthUI = GameObject.Find("HealthBar").GetComponent<Slider>();
        HealthUI.maxValue = health;
    }

    // Update is called once per frame
    void Update()
    {
        HealthUI.value = health;
        
        // Health of exactly zero does not destroy the object; only a value below zero does.
        if(health < 0)
        {
            Destroy(gameObject);
        }
    }
}
