using UnityEngine;

/// <summary>
/// Stationary turret that fires one missile every coolDown seconds while the player is within
/// detectionRadius.
/// </summary>
public class TurretController : MonoBehaviour
{
    public LayerMask playerMask;
    public GameObject missile;
    public GameObject missileShooted;
    public Transform shootPoint;
    public float detectionRadius = .5f;
    public float shootSpeed = .5f;
    public float coolDown = 1f;
    public float actualTime = 1f;
    // Start is called before the first frame update
    void Start()
    {
        

    }

    // Update is called once per frame
    void Update()
    {
        Search();
    }
    void Search()
    {
        if (Physics2D.OverlapCircle(gameObject.transform.position, detectionRadius, playerMask))
        {
            if(actualTime >= coolDown)
            {
                    missileShooted = Instantiate(missile, new Vector2(shootPoint.position.x, shootPoint.position.y), transform.rotation);
                    // Speed is multiplied by the physics step, not the frame's time, so it stays
                    // constant at any frame rate and when time is slowed.
                    missileShooted.GetComponent<Rigidbody2D>().velocity = transform.TransformDirection(Vector2.right *Time.fixedDeltaTime * shootSpeed *100);
                    actualTime = 0;
            }
        }
        
        // Recharge runs every frame, even with no player in range, so the first shot after
        // entering range is immediate.
        Recharge();
    }
    void Recharge()
    {
        if(actualTime <= coolDown)
        {
            actualTime+= Time.deltaTime;
        }
    }
    void OnDrawGizmos()
    {
        Gizmos.DrawWireSphere(gameObject.transform.position, detectionRadius);
    }
}
