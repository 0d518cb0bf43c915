/*
 * Turns this object's particle emission on while any collider in playerMask is within radius, and
 * off otherwise. Emission starts disabled.
 */
using UnityEngine;

public class InteractiveObjectFXController : MonoBehaviour
{
    public LayerMask playerMask;
    public float radius = 0f;
    public ParticleSystem particleFX;

    void Start()
    {
        particleFX = GetComponent <ParticleSystem>();
        // The emission module is a handle to the particle system, so changing it through this
        // local changes the system.
        var em = particleFX.emission;
        em.enabled = false;
    }

    void Update()
    {
        // The overlap is checked every frame, so emission follows the player in and out of range.
        if(Physics2D.OverlapCircle(transform.position, radius, playerMask))
        {
            var em = particleFX.emission;
            em.enabled = true;

        }
        else
        {
            var em = particleFX.emission;
            em.enabled = false;
        }
    }

    public void OnDrawGizmos()
    {
        Gizmos.DrawWireSphere(transform.position, radius);
    }
}
