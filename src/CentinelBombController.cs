/*
 * Bomb that arms when it touches Ground, counts down, then hurts the player if they are inside a
 * circle. Start caches the player, its PlayerBlink, the camera's CameraController and the
 * AudioSource, and Update runs CountDown only after the collision handler has set armed. The
 * exploted flag lets the blast deal damage once during the 0.2 s before the object is destroyed.
 */
using UnityEngine;

public class CentinelBombController : MonoBehaviour
{
    public GameObject player;
    public int damage;
    public CameraController cc;
    public PlayerBlink pb;

    public bool armed;
    public float detonationTime = 1f;
    public float DetonationCountdown = 1f;
    public float detonationRadius = 1f;
    public bool exploted = false;

    public ParticleSystem ps; 
    public Collider2D overlapContent;
    public LayerMask playerMask;

    public AudioSource audioSource;
    
    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        pb = player.GetComponent<PlayerBlink>();
        cc = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraController>();
        audioSource = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        if(armed)
        {
            CountDown();
        }
    }

    void CountDown()
    {
        
        // DetonationCountdown drains by deltaTime while it is not negative, so 1 s at 60 fps lasts
        // about 60 frames, and detonation begins on the first frame it is below zero.
        if(DetonationCountdown >= 0f)
        {
            DetonationCountdown -= Time.deltaTime;

        }
        else if(DetonationCountdown < 0f)
        {
            // The isPlaying check keeps the sound and particles from restarting on every frame
            // while the clip plays.
            if (!audioSource.isPlaying)
            {
                audioSource.Play();
                ps.Play();
            }
            // The assignment inside the condition stores the hit collider, which is null when the
            // player is outside detonationRadius.
            if (overlapContent = Physics2D.OverlapCircle(this.gameObject.transform.position, detonationRadius, playerMask))
            {
                if (!exploted)
                {
                    try
                    {
                        player.GetComponent<HealthController>().health -= damage;
                        exploted = true;
                        pb.isBlinking = true;
                        cc.isShakcing = true;
                    }
                    catch (MissingReferenceException)
                    {
                        Destroy(gameObject,0.2f);
                    }
                }

            }
            
            Destroy(this.gameObject,0.2f);
        }
    }
    private void OnCollisionEnter2D(Collision2D collision)
    {

        if (collision.gameObject.tag == "Ground")
        {
            armed = true;
        }
    }

    private void OnDrawGizmos()
    {
        Gizmos.DrawWireSphere(gameObject.transform.position, detonationRadius);
    }

}
