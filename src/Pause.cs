/*
 * Pause toggle on P that freezes time, shows pauseUI, turns off the camera's AudioSource and plays
 * its own sound on each toggle. While paused, Update disables the player's movement, time and
 * space-time components and takes the gun away on every frame, and Escape goes to InterStage while
 * R reloads the current scene. When not paused it turns them back on and sets timeScale.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Pause : MonoBehaviour
{
    public Canvas pauseUI;
    public bool paused;
    public GameObject Player;
    public AudioSource AudioSource;
    public GameObject MainCamera;

    // Start is called before the first frame update
    void Start()
    {
        MainCamera = GameObject.FindGameObjectWithTag("MainCamera");
        AudioSource = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        // The player is found again on every frame, so the current Player object is the one
        // changed.
        Player = GameObject.FindGameObjectWithTag("Player");
        if(Input.GetKeyDown(KeyCode.P))
        {
            paused = !paused;
            AudioSource.Play();
            pauseUI.enabled = paused;
            MainCamera.GetComponent<AudioSource>().enabled = !paused;
        }
        if(paused)
        {
            Time.timeScale = 0;
            Player.GetComponent<PlayerMovementController>().enabled = false;
            Player.GetComponent<TimeController>().enabled = false;
            Player.GetComponent<WeaponController>().haveGun = false;
            Player.GetComponent<SpaceTimeController>().enabled = false;
            if(Input.GetKeyDown(KeyCode.Escape))
            {
                SceneManager.LoadScene("InterStage", LoadSceneMode.Single);
            }
            if(Input.GetKeyDown(KeyCode.R))
            {
                SceneManager.LoadScene(SceneManager.GetActiveScene().name, LoadSceneMode.Single);
            }
        }
        else
        {
            // When not paused, the TimeController decides the scale: its timeSpeed while it is
            // active, otherwise 1. This script sets timeScale on every frame.
            if(Player.GetComponent<TimeController>().isActive)
            {
                Time.timeScale=Player.GetComponent<TimeController>().timeSpeed;
            }
            else
            {
                Time.timeScale = 1;
            }
            Player.GetComponent<PlayerMovementController>().enabled = true;
            Player.GetComponent<TimeController>().enabled = true;
            Player.GetComponent<WeaponController>().haveGun = true;
            Player.GetComponent<SpaceTimeController>().enabled = true;
        }
    }
}
