/*
 * Ground enemy that faces one of two directions, walks until the player is within AproachDistance,
 * then fires a missile along its facing at each full cooldown. All logic runs from FixedUpdate
 * through Search. isRigt holds the facing as 1 or -1 and flips when a line to backDetector hits
 * the player layer.
 */
using UnityEngine;

public class EnemyController : MonoBehaviour
{
    public float detectionRadius = 0.5f;
    public LayerMask playerMask;
    public float shootSpeed = 0.5f;
    public float coolDown = 1;
    public float actualTime = 1;
    public float speed = 0.5f;
    public float AproachDistance = 0.5f;
    public GameObject missile;
    public GameObject missileShooted;
    public Transform shootPoint;
    public Collider2D overlapContent;
    public float direction = 180;
    public Transform backDetector;
    public int isRigt = 1;
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        Search();
    }

    void Search()
    {
        if (Physics2D.Linecast(gameObject.transform.position, backDetector.position, playerMask))
        {
            isRigt *= (-1);
        }
        if (isRigt == -1)
        {
        transform.rotation = new Quaternion(0, 180, 0, 0);
        }
        else if(isRigt == 1)
        {
            transform.rotation = Quaternion.identity;
        }
        if (overlapContent = Physics2D.OverlapCircle(gameObject.transform.position, detectionRadius, playerMask))
        {
            if (Vector2.Distance(overlapContent.transform.position, gameObject.transform.position) > AproachDistance)
            {
                // Translate works in local space, so moving along -x turns into the opposite world
                // direction when the enemy is rotated to face the other way.
                transform.Translate(new Vector2(1, 0) * Time.deltaTime * (-speed));
            }
            else if (actualTime >= coolDown)
            {
                missileShooted = Instantiate(missile, new Vector2(shootPoint.position.x, shootPoint.position.y), transform.rotation);
                // Dividing by timeScale raises velocity as time slows. With a 0.02 step,
                // shootSpeed 0.5 and timeScale 0.5, velocity is 0.02 × 0.5 × 100 × 2 = 2 units/s
                // instead of 1.
                missileShooted.GetComponent<Rigidbody2D>().velocity = transform.TransformDirection(Vector2.right * Time.deltaTime * shootSpeed * 100 * (1/Time.timeScale));
                actualTime = 0;
            }
        }
        Recharge();
    }
    void Recharge()
    {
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
