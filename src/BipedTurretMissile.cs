/*
 * Homing projectile that eases toward the tagged Player each frame and settles its hit on
 * collision. Start caches the player, its PlayerBlink and the main camera's CameraController, and
 * the collision handler uses all three to deal damage, start the blink and shake the camera.
 */
using UnityEngine;

public class BipedTurretMissile : MonoBehaviour
{
    public GameObject player;
    public int damage;
    public CameraController cc;
    public PlayerBlink pb;
    public float speed = 1;

    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        pb = player.GetComponent<PlayerBlink>();
        cc = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraController>();
    }
    void Update()
    {
        // Lerp with factor speed × deltaTime closes that fraction of the remaining gap each frame,
        // so speed 1 at 0.02 s moves 2% of the distance and the missile slows as it nears the
        // player.
        transform.position = new Vector2(Mathf.Lerp(transform.position.x, player.transform.position.x, speed * Time.deltaTime), Mathf.Lerp(transform.position.y, player.transform.position.y, speed * Time.deltaTime));

    }
    private void OnCollisionEnter2D(Collision2D collision)
    {
        
        if (collision.gameObject.tag != "Player" && collision.gameObject.tag != "Enemy")
        {
            Destroy(gameObject);
        }
        else if (collision.gameObject.tag == "Player")
        {
            player.GetComponent<HealthController>().health -= damage;
            pb.isBlinking = true;
            Destroy(gameObject);
            cc.isShakcing = true;

        }

        if(collision.gameObject.tag == "Bullet")
        {
            Destroy(gameObject);
        }
    }
    
}
