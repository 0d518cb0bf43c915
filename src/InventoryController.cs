/*
 * A Key trigger sets haveKey and is destroyed. Touching a KeyDoor while holding a key spends the
 * key by setting that door's opened flag. A second key picked up while one is held is lost.
 */
using UnityEngine;

public class InventoryController : MonoBehaviour
{
    public bool haveKey;
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if(collision.gameObject.tag == "KeyDoor" && haveKey)
        {
            haveKey = false;
            collision.gameObject.GetComponent<KeyDoorController>().opened= true;
        }
        
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.gameObject.tag == "Key")
        {
            haveKey = true;
            Destroy(collision.gameObject);
        }
        
    }
}
