/*
 * An enemy that, each physics step, looks for a player-layer collider within detectionRadius and
 * walks toward it until within AproachDistance. It then spawns three missiles, takes 50 health
 * from the target and destroys itself. A player on the line to backDetector flips isRigt, and the
 * rotation is set from isRigt on every step, so it turns to face the player. Reaching
 * AproachDistance sets actualTime to coolDown, and that is what fires the volley in the same step.
 */
using UnityEngine;

public class FatassController : MonoBehaviour
{
    public LayerMask playerMask;
    public GameObject missile;
    public GameObject missileShooted;
    public GameObject missile1;
    public GameObject missileShooted1;
    public GameObject missile2;
    public GameObject missileShooted2;
    public Transform shootPoint;
    public Collider2D overlapContent;
    public Transform backDetector;
    public float detectionRadius = .5f;
    public float shootSpeed = .5f;
    public float coolDown = 1f;
    public float actualTime = 0f;
    public float speed = .5f;
    public float AproachDistance = .5f;
    public float direction = 180;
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
        // While the player stays on this line behind the enemy, the facing flips again on every
        // step.
        if (Physics2D.Linecast(gameObject.transform.position, backDetector.position, playerMask))
        {
            isRigt *= -1;
        }
        if (isRigt == -1)
            transform.rotation = new Quaternion(0, 180, 0, 0);
        else if (isRigt == 1)
            transform.rotation = Quaternion.identity;
        // OverlapCircle returns a collider or null. The if tests the stored result, and
        // overlapContent is then the found target.
        if (overlapContent =  Physics2D.OverlapCircle(gameObject.transform.position, detectionRadius, playerMask))
        {
            // Translate works along local x, and the rotation flips with isRigt, so walking
            // follows the current facing.
            if(Vector2.Distance(overlapContent.transform.position, gameObject.transform.position) > AproachDistance)
            transform.Translate(new Vector2(1,0) * Time.deltaTime * -speed);
            else{
                // This makes the cooldown check below pass in this same step.
                actualTime = coolDown;
            }
            if(actualTime >= coolDown)
            {
                    missileShooted = Instantiate(missile, new Vector2(shootPoint.position.x, shootPoint.position.y), transform.rotation);
                    // The side missiles start 0.2 up and 0.2 to either side. Inside FixedUpdate,
                    // Time.deltaTime is the fixed step, so with a 0.02 step and shootSpeed 0.5
                    // this missile flies at 0.02 × 2.5 × 100..200 = 5 to 10 units per second along
                    // local up. Dividing by timeScale doubles that at a timeScale of 0.5.
                    missileShooted1 = Instantiate(missile1, new Vector2(shootPoint.position.x+0.2f, shootPoint.position.y +0.2f), transform.rotation);
                    missileShooted1.GetComponent<Rigidbody2D>().velocity = transform.TransformDirection(Vector2.up *Time.deltaTime * (shootSpeed+2) *Random.Range(100f,200f) * (1/Time.timeScale));
                    missileShooted2 = Instantiate(missile2, new Vector2(shootPoint.position.x-0.2f, shootPoint.position.y +0.2f), transform.rotation);
                    missileShooted2.GetComponent<Rigidbody2D>().velocity = transform.TransformDirection(Vector2.up *Time.deltaTime * (shootSpeed+4) *Random.Range(100f,200f) * (1/Time.timeScale));
                    // The 50 damage goes straight to the detected object whether or not a missile
                    // lands. Destroy takes effect at the end of the frame, so the next lines still
                    // run.
                    overlapContent.gameObject.GetComponent<HealthController>().health-=50;
                    Destroy(this.gameObject);
                    actualTime = 0;
            }
        }
        
    }
    /// <summary>
    /// Advances actualTime by frame time until it passes coolDown.
    /// </summary>
    void Recharge()
    {
        if(actualTime <= coolDown)
        {
            actualTime+= Time.deltaTime;
        }
    }
    /// <summary>
    /// Shows the detection radius in the editor.
    /// </summary>
    void OnDrawGizmos()
    {
        Gizmos.DrawWireSphere(gameObject.transform.position, detectionRadius);
    }
}
