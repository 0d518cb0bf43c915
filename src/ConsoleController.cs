/*
 * Developer console overlay that persists across scene loads, follows the current main camera and
 * toggles with the Delete key. Command reads the InputField text, matches it exactly against a few
 * fixed commands and appends the result to the log Text. Update shows or hides the Canvas from
 * isActive on every frame, and cursor visibility changes along with each toggle.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.IO;

public class ConsoleController : MonoBehaviour
{
    //Data to work with
    public bool isActive;
    public InputField CommandText;
    public Text Text;
    public Camera mainCamera;

    private void Awake()
    {
        // Because the object survives scene changes, Update must find the main camera again on
        // each frame.
        DontDestroyOnLoad(gameObject);
    }

    // Start is called before the first frame update
    void Start()
    {
        GetComponent<Canvas>().enabled = false;
        isActive = false;
    }

    // Update is called once per frame
    void Update()
    {
        mainCamera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
        GetComponent<Canvas>().worldCamera = mainCamera;
        transform.position = new Vector3(mainCamera.transform.position.x - 1, mainCamera.transform.position.y -1, 90);
        if (Input.GetKeyDown(KeyCode.Delete))
        {
            isActive = !isActive;
            Cursor.visible = isActive;
        }
        GetComponent<Canvas>().enabled = isActive;
    }

    public void Command()
    {
        string input = CommandText.text;

        // Matching is exact and case-sensitive, so "quit" or a trailing space falls through to the
        // default message.
        switch (input)
        {
            default:
                Text.text += "\n Can't understand " + input;
                break;

            case "Quit":
                Application.Quit();
                break;

            case "Reload":
                Text.text += "\n Reloading";
                // Single mode replaces the current scene, and this console survives the load only
                // because of DontDestroyOnLoad.
                SceneManager.LoadScene("InterStage", LoadSceneMode.Single);
                break;

            case "Delete saves":
                // The save lives at persistentDataPath/ThePit.sav, where GameController writes it.
                // When it is missing, no scene is reloaded.
                if (File.Exists(Application.persistentDataPath + "/ThePit.sav"))
                {
                    Text.text += "\n Deleting saved data";
                    File.Delete(Application.persistentDataPath + "/ThePit.sav");
                    Text.text += "\n Reloading";
                    SceneManager.LoadScene("InterStage", LoadSceneMode.Single);
                }
                else
                {
                    Text.text += "\n Can't find any data file";
                }
                break;
        }
    }
}
