/*
 * Drives the dialogue box's growing and shrinking each frame. While it grows, the label is shown.
 * While it shrinks, the label is hidden once the box is fully closed. On player entry, the text
 * from the XMLcontroller on this object is copied into the label.
 */
using UnityEngine.UI;
using UnityEngine;

public class SignController : MonoBehaviour
{
    public XMLcontroller xmlController;
    public string signText;
    public DialogueBoxBackgroundController bgDialogue;
    public Text guiText; 

    void Start()
    {
        // The XMLcontroller on this object may be absent, and the entry handler checks for that.
        xmlController = GetComponent<XMLcontroller>();
    }

    void Update()
    {
        if(bgDialogue.deploying == true)
        {
            guiText.enabled = true;
            bgDialogue.Deploy();
        }
        if(bgDialogue.retiring == true)
        {
            bgDialogue.Retire();
            // The label stays visible until Retire has shrunk the box fully.
            if(bgDialogue.deployed == false)
            {
                guiText.enabled = false; 
            }
        }
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.tag == "Player")
        {
            if(xmlController != null)
            {
                // The text is refreshed on every entry, so changes to XMLcontroller.Text show on
                // the next visit.
                signText = xmlController.Text;
                guiText.text = signText; 
            }
        }
    }
}
