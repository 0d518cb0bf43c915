using UnityEngine;

public class CursorController : MonoBehaviour
{
    void Start()
    {
        // Hides the system cursor until something sets it visible again.
        Cursor.visible = false;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
