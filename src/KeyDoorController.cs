/*
 * Once opened is true, eases the door each frame toward 1 unit below its start y. Nothing in this
 * file closes it again.
 */
using UnityEngine;

public class KeyDoorController : MonoBehaviour
{
    public bool opened = false;
    public Vector2 doorClosedPosition;

    void Start()
    {
        doorClosedPosition = transform.position;
    }

    void Update()
    {
        if (opened == true)
        {
            OpenDoor1();
        }
    }

    public void OpenDoor1()
    {
        // The lerp factor of 2 × deltaTime covers a fraction of the remaining drop each frame.
        transform.position = new Vector2(transform.position.x, Mathf.Lerp(transform.position.y, doorClosedPosition.y - 1f, 2f * Time.deltaTime));
    }
}
