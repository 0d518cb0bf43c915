/*
 * Flying enemy that, while the player layer is within detectionRadius, moves toward a point half a
 * unit above the player and spawns a missile at shootPoint whenever its cooldown has filled. All
 * of this runs in FixedUpdate, and Recharge refills actualTime on every step, whether or not the
 * player is in range.
 */
using UnityEngine;

public class CentinelMovementController : MonoBehaviour
{
    public float detectionRadius = 0.5f;
    public LayerMask playerMask;
    public float shootSpeed = 0.5f;
    public float coolDown = 1;
    public float actualTime = 1;
    public float speed = 0.5f;
    public GameObject missile;
    public GameObject missileShooted;
    public Transform shootPoint;
    public Collider2D overlapContent;
    public GameObject Player;
    
    // Start is called before the first frame update
    void Start()
    {
        Player = GameObject.FindGameObjectWithTag("Player");

    }

    // Update is called once per frame
    void FixedUpdate()
    {
        // The player is looked up again on each step, so a replaced Player object is still
        // followed.
        Player = GameObject.FindGameObjectWithTag("Player");

        if (overlapContent = Physics2D.OverlapCircle(gameObject.transform.position, detectionRadius, playerMask))
        {
            transform.position = Vector2.MoveTowards(transform.position, new Vector2(Player.transform.position.x, Player.transform.position.y+0.5f), speed * Time.deltaTime);
            if (actualTime >= coolDown)
            {
                missileShooted= Instantiate(missile, new Vector2(shootPoint.position.x, shootPoint.position.y), transform.rotation);
                actualTime = 0;
            }
        }
        Recharge();
    }
    void Recharge()
    {
        // Refilling stops once actualTime passes coolDown, so with coolDown 1 and 0.02 s steps a
        // new shot is possible about 50 steps after the last one.
        if(actualTime <= coolDown)
        {
            actualTime += Time.deltaTime;
        }
    }

    private void OnDrawGizmos()
    {
        Gizmos.DrawWireSphere(gameObject.transform.position, detectionRadius);
    }
}
