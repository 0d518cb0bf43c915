/*
 * A player bullet. On a solid or a trigger contact it is destroyed unless the contact is the
 * player or another bullet. It takes damage from an Enemy's EnemyHealthController, or from the
 * KikstarterBossBehaviour on a Boss object or its parents. The two handlers are identical, so
 * trigger and solid colliders behave the same.
 */
using UnityEngine;

public class PlayerBulletController : MonoBehaviour
{
    public int damage = 5;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    private void OnCollisionEnter2D(Collision2D collision)
    {
        // Destroy is deferred to the end of the frame, so the tag checks below still run and apply
        // damage. Their Destroy calls repeat the same request.
        if (collision.gameObject.tag != "Player" && collision.gameObject.tag != "Bullet")
        {
            Destroy(gameObject);
        }
        if(collision.gameObject.tag == "Enemy")
        {
            collision.gameObject.GetComponent<EnemyHealthController>().health -= damage;
            Destroy(gameObject);
        }
        if(collision.gameObject.tag == "Boss")
        {
            // GetComponentInParent checks this object and then its ancestors, so a boss's tagged
            // child colliders damage the component on the boss itself.
            collision.gameObject.GetComponentInParent<KikstarterBossBehaviour>().health -= damage;
            Destroy(gameObject);
        }
    }
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag != "Player" && collision.gameObject.tag != "Bullet")
        {
            Destroy(gameObject);
        }
        if(collision.gameObject.tag == "Enemy")
        {
            collision.gameObject.GetComponent<EnemyHealthController>().health -= damage;
            Destroy(gameObject);
        }
        if(collision.gameObject.tag == "Boss")
        {
            collision.gameObject.GetComponentInParent<KikstarterBossBehaviour>().health -= damage;
            Destroy(gameObject);
        }
    }
}
