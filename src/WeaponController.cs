using UnityEngine;

/// <summary>
/// The player's gun: while haveGun, Keypad5 or joystick button 2 fires a bullet from shootPoint along
/// the player's facing.
/// </summary>
public class WeaponController : MonoBehaviour
{
    public bool haveGun = false;
    public GameObject bullet;
    public GameObject bulletShooted;
    public Transform shootPoint;
    public float shootSpeed = .5f;

    // Update is called once per frame
    void Update()
    {
        if (haveGun && (Input.GetKeyDown(KeyCode.Keypad5) || Input.GetKeyDown("joystick button 2")))
        {
            bulletShooted = Instantiate(bullet, new Vector2(shootPoint.position.x, shootPoint.position.y), transform.rotation);
            // A physics step's worth like the turrets' shots, so neither the frame rate nor slowed
            // time changes the bullet's speed.
            bulletShooted.GetComponent<Rigidbody2D>().velocity = transform.TransformDirection(Vector2.right * Time.fixedDeltaTime * shootSpeed * 100);
        }
    }
}
