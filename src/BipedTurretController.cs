using UnityEngine;

public class BipedTurretController : MonoBehaviour
{
    public float detectionRadius = 0.5f;
    public LayerMask playerMask;
    public float shootSpeed = 0.5f;
    public float coolDown = 1;
    public float actualTime = 1;
    public GameObject missile;
    public GameObject missileShooted;
    public Transform shootPoint;
    public float psStop = 3;
    public ParticleSystem ps;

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
        // Everything inside runs only while a player-layer collider overlaps the detection circle.
        if (Physics2D.OverlapCircle(gameObject.transform.position, detectionRadius, playerMask))
        {   
            if(actualTime > psStop)
            {
                ps.Stop();
            }
            else ps.Play();
            if (actualTime > coolDown)
            {                
                missileShooted = Instantiate(missile, new Vector2(shootPoint.position.x, shootPoint.position.y), transform.rotation);
                // The physics step, not the frame's time, keeps shot speed steady at any frame rate
                // and in slow motion. At a 0.02 s step: 0.02 × 0.5 × 100 = 1 unit/s.
                missileShooted.GetComponent<Rigidbody2D>().velocity = transform.TransformDirection(Vector2.right * Time.fixedDeltaTime * shootSpeed * 100);
                actualTime = 0;
            }
        }
        Recharge();
    }

    /// <summary>
    /// Counts only until coolDown is reached, so actualTime stays just above coolDown.
    /// </summary>
    void Recharge()
    {
        if (actualTime < coolDown)
        {
            actualTime += Time.deltaTime;
        }
    }

    private void OnDrawGizmos()
    {
        Gizmos.DrawWireSphere(gameObject.transform.position, detectionRadius);
    }
}
