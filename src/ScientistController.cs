/*
 * An enemy that beams the player. Each frame it finds the player again and flips its facing when
 * the player is on the line to backDetector. While the player crosses the line to frontDetector,
 * it shows a LineRenderer beam and takes damage from the player's health. The first time the
 * player comes within teleportInfluence, it jumps to 0.25 left of the player.
 */
using UnityEngine;

public class ScientistController : MonoBehaviour
{
    public bool isRight = false;
    public float damage = 0.1f;
    public float teleportInfluence = 1;
    public GameObject frontDetector;
    public GameObject backDetector;
    public GameObject shootPoint;
    public GameObject shootEnd;
    public LayerMask playerMask;
    public LineRenderer lr;
    public float lineWidth;
    public HealthController hc;
    public GameObject Player;
    public bool teleported;
    // Start is called before the first frame update
    void Start()
    {
       lr =  GetComponent<LineRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        Player = GameObject.FindGameObjectWithTag("Player");
        // Without a player, all of this stops for the frame, including turning and hiding the
        // beam.
        if (Player == null) return;
        hc = Player.GetComponent<HealthController>();
        turn();
        shoot();
        Teleport();
    }

    void Teleport()
    {
        if(Physics2D.OverlapCircle(transform.position, teleportInfluence, playerMask))
        {
            if(!teleported)
            {
                transform.position = new Vector2(Player.transform.position.x-.25f, Player.transform.position.y);
            // Nothing here clears teleported, so the check above allows only one jump.
            teleported = true;
            }
        }
        
    }
    void shoot()
    { 
        if (Physics2D.Linecast(gameObject.transform.position, frontDetector.transform.position, playerMask))
        {
            lr.enabled =true;
            lr.SetPosition(0, shootPoint.transform.position);
            lr.SetPosition(1, shootEnd.transform.position);
            // A random width on each frame makes the beam flicker.
            lr.startWidth = Random.Range(0.015f, 0.05f);
            // Damage is per frame, not per second: 0.1 at 60 frames per second is 6 health per
            // second, and more at higher frame rates.
            hc.health = hc.health - damage;
        }
        else
        {
            lr.enabled =false;
            
        }
        if (Physics2D.Linecast(shootPoint.transform.position, shootEnd.transform.position, playerMask))
        {
            
        }
        
    }
    void turn()
    {
        if (Physics2D.Linecast(gameObject.transform.position, backDetector.transform.position, playerMask))
        {
            isRight = !isRight;
        }
        if (isRight == false)
            transform.rotation = new Quaternion(0, 180, 0, 0);
        else if (isRight == true)
            transform.rotation = Quaternion.identity;
    }
    void OnDrawGizmos()
    {
        Gizmos.DrawWireSphere(transform.position, teleportInfluence);
    }
}
