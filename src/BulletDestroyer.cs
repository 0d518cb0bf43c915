using UnityEngine;
/// <summary>
/// Sits on a child of a bullet and destroys the parent when the player enters its trigger.
/// </summary>
public class BulletDestroyer : MonoBehaviour
{
    public GameObject bullet;
    // Start is called before the first frame update
    void Start()
    {
        bullet= transform.parent.gameObject;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.gameObject.tag == "Player"){
            Destroy(bullet);
        }
    }
}
