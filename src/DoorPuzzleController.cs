/*
 * Lets two switches toggle two doors with Q while the player is within radius of a switch. Update
 * samples both overlaps, then DoorLogic applies key presses and moves each door a step. Switch 2
 * responds only while door 1 is closed. An open door slides toward 1 unit below its start y, and a
 * closed door slides back.
 */
using UnityEngine;

public class DoorPuzzleController : MonoBehaviour
{
    public GameObject switch1;
    public GameObject door1;
    public GameObject switch2;
    public GameObject door2;

    public bool door1Opened = false;
    public bool door2Opened = false;

    public Vector3 door1ClosedPosition;
    public Vector3 door2ClosedPositon;

    public bool inSwitch1;
    public bool inSwitch2;

    public LayerMask playerMask;
    public float radius;

    public bool switch2Enabled;

    void Start()
    {
        // Positions recorded at Start are the closed positions, so the doors' placement in the
        // scene counts as closed.
        door1ClosedPosition = door1.transform.position;
        door2ClosedPositon = door2.transform.position; 
    }

    void Update()
    {
        // OverlapCircle returns a collider or null, and Unity converts this to true only when a
        // collider in playerMask is within radius.
        inSwitch1 = Physics2D.OverlapCircle(switch1.transform.position, radius, playerMask);
        inSwitch2 = Physics2D.OverlapCircle(switch2.transform.position, radius, playerMask);

        DoorLogic();
    }

    public void DoorLogic()
    {
            // This is computed before this frame's switch-1 toggle, so if both switches are in
            // reach, one Q press can toggle both doors.
            switch2Enabled = !door1Opened;

            if (inSwitch1)
            {
                if (Input.GetKeyDown(KeyCode.Q))
                {
                    // GetKeyDown is true only in the frame the key goes down, so each press
                    // toggles once.
                    door1Opened = !door1Opened;
                }  
            }

            if(inSwitch2 && switch2Enabled == true)
            {
                if(Input.GetKeyDown(KeyCode.Q))
                {
                    door2Opened = !door2Opened;
                }
            }

            // One of open or close runs every frame, so a door keeps easing toward its target long
            // after the toggle.
            if(door1Opened == true)
            {
                OpenDoor1();
            }
            else if(door1Opened == false)
            {
                CloseDoor1();
            }

            if (door2Opened == true)
            {
                OpenDoor2();
            }
            else if (door2Opened == false)
            {
                CloseDoor2();
            }
    }
    
    public void OpenDoor1()
    {
        // The lerp factor 2 × deltaTime is about 0.033 at 60 fps, so each frame covers about 3.3%
        // of the remaining gap and the door approaches its target gradually.
        door1.transform.position = new Vector2(door1.transform.position.x, Mathf.Lerp(door1.transform.position.y, door1ClosedPosition.y - 1f, 2f * Time.deltaTime));
    }
    public void CloseDoor1()
    {
        door1.transform.position = new Vector2(door1.transform.position.x, Mathf.Lerp(door1.transform.position.y, door1ClosedPosition.y, 2f * Time.deltaTime));
    }  
    
    public void OpenDoor2()
    {
        // Door 2 uses the same 1-unit drop and easing as door 1.
        door2.transform.position = new Vector2(door2.transform.position.x, Mathf.Lerp(door2.transform.position.y, door2ClosedPositon.y - 1f, 2f * Time.deltaTime));
    }
    public void CloseDoor2()
    {
        door2.transform.position = new Vector2(door2.transform.position.x, Mathf.Lerp(door2.transform.position.y, door2ClosedPositon.y, 2f * Time.deltaTime));
    }

    private void OnDrawGizmos()
    {
        // These wire circles show in the Scene view how close the player must stand to each
        // switch.
        Gizmos.DrawWireSphere(switch1.transform.position, radius);
        Gizmos.DrawWireSphere(switch2.transform.position, radius);
    }
}
