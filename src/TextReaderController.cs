using UnityEngine;
using UnityEngine.UI;

public class TextReaderController : MonoBehaviour
{
    public TextAsset note;
    public Text uiText;
    // Start is called before the first frame update
    void Start()
    {
        // An empty note stands in only when none is assigned.
        if (note == null)
        {
            note = new TextAsset();
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Text is copied every frame, but only while this object's Canvas is active and enabled.
        if (GetComponent<Canvas>().isActiveAndEnabled)
        {
            uiText.text = note.text;
        }
    }
}
