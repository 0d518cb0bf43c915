/*
 * Options menu where Up/W and Down/S move a selection from 0 to 5 and this object, as the pointer,
 * sits constantOffset to the right of the matching entry. A left click or joystick button 0
 * applies the entry. Entries 0 to 3 set a fixed resolution and pass it to the Ratio component
 * before calling SetCamera, entry 4 toggles fullscreen and entry 5 toggles the muted flag. The two
 * toggle labels are rewritten from their flags on every frame, and Escape returns to InterStage.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Options : MonoBehaviour
{
    public float constantOffset = 1;
    public GameObject pointer;

    public GameObject res1;
    public GameObject res2;
    public GameObject res3;
    public GameObject res4;
    public GameObject fullScreen;
    public GameObject Muted;

    public Ratio ratio;

    public int selection;
    public bool fullscreen = true;
    public bool muted = false;

    public SceneController sc;
    public GameController gc;

    // Start is called before the first frame update
    void Start()
    {
        pointer = this.gameObject;
        pointer.transform.position = new Vector2(res1.transform.position.x + constantOffset, res1.transform.position.y);
        selection = 0;
    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.W))
        {
            if(selection > 0)
            {
                selection--;
            }
        }
        else
        if(Input.GetKeyDown(KeyCode.DownArrow) || Input.GetKeyDown(KeyCode.S))
        {
            // The upper bound of 5 matches the six entries in order: res1 to res4, fullScreen,
            // Muted.
            if(selection < 5)
            {
                selection++;
            }
        }
        if(selection == 0)
        { 
            pointer.transform.position = new Vector2(res1.transform.position.x + constantOffset, res1.transform.position.y);
        }
        else
        if(selection == 1)
        {
            pointer.transform.position = new Vector2(res2.transform.position.x + constantOffset, res2.transform.position.y);
        }
        else
        if(selection == 2)
        {
            pointer.transform.position = new Vector2(res3.transform.position.x + constantOffset, res3.transform.position.y);
        }
        else
        if(selection == 3)
        {
            pointer.transform.position = new Vector2(res4.transform.position.x + constantOffset, res4.transform.position.y);
        }
        else
        if(selection == 4)
        {
            pointer.transform.position = new Vector2(fullScreen.transform.position.x + constantOffset, fullScreen.transform.position.y);
        }
        else
        if(selection == 5)
        {
            pointer.transform.position = new Vector2(Muted.transform.position.x + constantOffset, Muted.transform.position.y);
        }
        // Select runs before the labels are written, so a toggle's new value shows in the same
        // frame.
        Select();

        if(fullscreen)
        {
            fullScreen.GetComponent<Text>().text = "Full Screen: YES";
        }
        else
        {
            fullScreen.GetComponent<Text>().text = "Full Screen: NO";
        }

        if(muted)
        {
            Muted.GetComponent<Text>().text = "Muted: YES";
        }
        else
        {
            Muted.GetComponent<Text>().text = "Muted: NO";
        }

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            SceneManager.LoadScene("InterStage", LoadSceneMode.Single);
        }
    }
    private void Select()
    {
        if (Input.GetKeyDown(KeyCode.Mouse0) || Input.GetKeyDown("joystick button 0"))
        {
            if (selection == 0)
            {
                // The current fullscreen flag is passed, so picking a resolution keeps the display
                // mode unchanged.
                Screen.SetResolution(800, 600, fullscreen);
                // Ratio gets the same width and height that Screen was given, and in every branch
                // Reload comes before SetCamera.
                ratio.Reload(800,600);
                ratio.SetCamera();
            }
            else if (selection == 1)
            {
                Screen.SetResolution(1024, 720, fullscreen);
                ratio.Reload(1024, 720);
                ratio.SetCamera();
            }
            else if (selection == 2)
            {
                Screen.SetResolution(1280, 720, fullscreen);
                ratio.Reload(1280, 720);
                ratio.SetCamera();
            }
            else if (selection == 3)
            {
                Screen.SetResolution(1920, 1080, fullscreen);
                ratio.Reload(1920, 1080);
                ratio.SetCamera();
            }
            else if (selection == 4)
            {
                fullscreen = !fullscreen;
                // Re-applies Screen's current width and height, so only the mode changes.
                Screen.SetResolution(Screen.width,Screen.height,fullscreen);
            }
            else if (selection == 5)
            {
                // Only the flag and its label change here, and nothing in this script touches
                // audio.
                muted = !muted;
            }
        }
    }
}
