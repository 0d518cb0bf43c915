/*
 * Keeps this object at the player's x and y, and at the player's z plus zOffset.
 */
using UnityEngine;

public class FollowPlayer : MonoBehaviour
{
    public GameObject playerPosition;
    public float zOffset;
    // Start is called before the first frame update
    void Start()
    {
        playerPosition = GameObject.FindGameObjectWithTag("Player");
        transform.position = new Vector3(playerPosition.transform.position.x, playerPosition.transform.position.y, playerPosition.transform.position.z + zOffset);
        
    }
    // Update is called once per frame
    void Update()
    {
        // The player is looked up by tag every frame, so a replaced player is followed. With no
        // player, the object stays where it last was.
        playerPosition = GameObject.FindGameObjectWithTag("Player");
        if (playerPosition != null)
            transform.position = new Vector3(playerPosition.transform.position.x, playerPosition.transform.position.y, playerPosition.transform.position.z + zOffset);
    }
}
