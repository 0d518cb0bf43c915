/*
 * A missile that hurts the player on contact. Start finds the player, its PlayerBlink and the main
 * camera's CameraController. On a solid hit with the player, the collision handler subtracts
 * damage, starts the blink and camera shake, and removes the missile.
 */
using UnityEngine;

public class EnemyMissile : MonoBehaviour
{
    public GameObject player;
    public int damage;
    public CameraController cc;
    public PlayerBlink pb;
    
    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        pb = player.GetComponent<PlayerBlink>();
        cc = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraController>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        // Hitting anything other than the player or an enemy only removes the missile, and an
        // enemy hit leaves it flying.
        if (collision.gameObject.tag != "Player" && collision.gameObject.tag != "Enemy")
        {
            Destroy(gameObject);
        } else if(collision.gameObject.tag == "Player")
        {
            player.GetComponent<HealthController>().health -= damage; 
            pb.isBlinking = true;
            Destroy(gameObject);
            cc.isShakcing = true;
        }
    }
}
