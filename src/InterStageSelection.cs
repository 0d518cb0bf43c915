/*
 * Keyboard-driven menu for the InterStage scene. A pointer, which is this object itself, sits
 * constantOffset to the right of one of five buttons, and Up/W and Down/S move the selection
 * between 0 and 4. Update moves the pointer on every frame and then calls Select, which acts on a
 * left click or joystick button 0. Selections 0 and 1 call LoadScene and Delete on the
 * GameController found by tag, and quit, options and credits are handled here directly.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class InterStageSelection : MonoBehaviour
{
    public float constantOffset = 1;

    public GameObject pointer;

    public GameObject continueB;
    public GameObject newGameB;
    public GameObject saveQuitB;
    public GameObject optionsB;
    public GameObject credits;

    public int selection;

    public SceneController sc;
    public GameController gc;

    public Text Continue;

    // Start is called before the first frame update
    void Start()
    {
        sc = GameObject.FindGameObjectWithTag("SceneController").GetComponent<SceneController>();
        gc = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
        pointer = this.gameObject;
        pointer.transform.position = new Vector2(continueB.transform.position.x + constantOffset, continueB.transform.position.y);
        selection = 0;
    }
    // Update is called once per frame
    void Update()
    {
        // Because of the else, Up wins when both directions are pressed in the same frame. The
        // bounds 0 and 4 match the five buttons in the order continueB, newGameB, saveQuitB,
        // optionsB, credits.
        if (Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.W))
        {
            if(selection > 0)
            {  
                selection--;
            }
        }
        else
        if (Input.GetKeyDown(KeyCode.DownArrow) || Input.GetKeyDown(KeyCode.S))
        {
            if(selection < 4)
            {  
                selection++;
            }
        }
        if(selection == 0)
        {
            pointer.transform.position = new Vector2(continueB.transform.position.x + constantOffset, continueB.transform.position.y);
        }
        else
        if(selection == 1)
        {
            pointer.transform.position = new Vector2(newGameB.transform.position.x + constantOffset, newGameB.transform.position.y);
        }
        else
        if(selection == 2)
        {
            pointer.transform.position = new Vector2(saveQuitB.transform.position.x + constantOffset, saveQuitB.transform.position.y);
        }
        else
        if (selection == 3)
        {
            pointer.transform.position = new Vector2(optionsB.transform.position.x + constantOffset, optionsB.transform.position.y);
        }
        else
        if (selection == 4)
        {
            pointer.transform.position = new Vector2(credits.transform.position.x + constantOffset, credits.transform.position.y);
        }
        Select();
    }
    private void Select()
    {
        // Only the mouse button or pad button confirms, and the click position is ignored, so the
        // highlighted entry is the one that runs.
        if (Input.GetKeyDown(KeyCode.Mouse0) || Input.GetKeyDown("joystick button 0"))
        {
            if (selection == 0)
            {
                gc.LoadScene();
            }
            else
            if (selection == 1)
            {
                gc.Delete();
            }
            else
            if (selection == 2)
            {
                Application.Quit();
            }
            else
            if (selection == 3)
            {
                // These scenes load in Single mode and replace InterStage, and the Options scene
                // goes back to InterStage on Escape.
                SceneManager.LoadScene("OptionsMenu", LoadSceneMode.Single);
            }
            else
            if(selection == 4)
            {
                SceneManager.LoadScene("Credits", LoadSceneMode.Single);
            }
        }
    }
}
