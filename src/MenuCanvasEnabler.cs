/*
 * Shows the Canvas component on the assigned object when EnableCanvas is called; this file never
 * hides it.
 */
using UnityEngine.UI;
using UnityEngine;

public class MenuCanvasEnabler : MonoBehaviour
{
    public GameObject Canvas;

    void Start()
    {
        
    }

    void Update()
    {
        
    }

    public void EnableCanvas()
    {
        Canvas.GetComponent<Canvas>().enabled = true;
    }
}
