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
                // deltaTime already includes timeScale, so dividing by it keeps shot speed steady
                // in slow motion. At 60 fps: 0.0167 × 0.5 × 100 ≈ 0.83 units/s.
                missileShooted.GetComponent<Rigidbody2D>().velocity = transform.TransformDirection(Vector2.right * Time.deltaTime * shootSpeed * 100 * (1/Time.timeScale));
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
