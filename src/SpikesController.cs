/*
 * On a solid collision with the player, takes damage from the player's HealthController and starts
 * the main camera's shake. The player is found again by tag every frame.
 */
using UnityEngine;

public class SpikesController : MonoBehaviour
{
    public GameObject player;
    public int damage;
    public CameraController cc;
    void Start()
    {
        cc = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraController>();
    }

    // Update is called once per frame
    void Update()
    {
        player = GameObject.FindGameObjectWithTag("Player");
    }
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if( collision.gameObject.tag == "Player")
        {
            player.GetComponent<HealthController>().health -= damage;
            cc.isShakcing = true ;        
        }
    }
}
