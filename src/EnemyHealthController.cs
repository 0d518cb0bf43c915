/*
 * Destroys its enemy once health is zero or below, shaking the camera and possibly spawning one
 * drops prefab. Start fixes the prefab index and a roll from 0 to 99, and a drop appears only when
 * the roll is at least probabilityPercentage, so 30 gives a 70% chance.
 */
using UnityEngine;

public class EnemyHealthController : MonoBehaviour
{
    public int health = 20;
    public CameraController cc;
    public GameObject[] drops;
    public int selectedDrop;
    public int diceRoll;
    public float probabilityPercentage = 0;
    // Start is called before the first frame update
    void Start()
    {
        cc = Camera.main.GetComponent<CameraController>();
        selectedDrop = Random.Range(0, drops.Length);
        diceRoll = Random.Range(0, 100);
    }

    // Update is called once per frame
    void Update()
    {
        if (health <= 0)
        {
            if(diceRoll >= probabilityPercentage)
            {
                Instantiate(drops[selectedDrop], this.transform.position, Quaternion.identity);
            }
            Destroy(gameObject);
            cc.isShakcing = true;
        }
    }

}
