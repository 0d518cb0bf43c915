/*
 * While the player stands in this trigger, Q opens or closes a note. While open, each frame the
 * note stops time, disables player movement, shows the reader canvas and hands it this note's
 * text. The frame after closing, the reader is hidden and time and movement are restored.
 */
using UnityEngine;

public class NotesController : MonoBehaviour
{
    /// <summary>
    /// This field hides MonoBehaviour.enabled; it is the note's open flag and does not switch the
    /// component.
    /// </summary>
    public bool enabled = false;
    public TextAsset note;
    public bool inNote = false;
    public TextReaderController textReader;
    public Canvas uiCanvas;
    public GameObject Player;


    void Start()
    {
        textReader = GameObject.FindGameObjectWithTag("TextReader").GetComponent<TextReaderController>();
        uiCanvas = GameObject.FindGameObjectWithTag("TextReader").GetComponent<Canvas>();
    }

    void Update()
    {
        // The player is looked up again each frame, so a respawned player is the one frozen and
        // released.
        Player = GameObject.FindGameObjectWithTag("Player"); 

        if (enabled == true)
        {
            Player.GetComponent<PlayerMovementController>().enabled = false;
            // With timeScale at 0, Update still runs, so the Q key is still read and closes the
            // note.
            Time.timeScale = 0f;
            uiCanvas.enabled = true;
            textReader.note = note;
        }
        else if (uiCanvas.enabled && textReader.note == note)
        {
            // Runs once, in the frame after Q closes this note, while the reader still shows it.
            uiCanvas.enabled = false;
            Time.timeScale = 1f;
            Player.GetComponent<PlayerMovementController>().enabled = true;
        }

        // The toggle comes after the branch above, so opening or closing takes effect in the next
        // frame.
        if(inNote == true && Input.GetKeyDown(KeyCode.Q))
        {
            enabled = !enabled; 
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.gameObject.tag == "Player")
        {
            inNote = true; 
        }
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            inNote = false;
        }
    }
}
