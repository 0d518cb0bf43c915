using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TypeWritterEffect : MonoBehaviour
{
    public Text input;
    public Text Output;

    public int i = 0;
    public string Text;
    char[] Characters;
    // Start is called before the first frame update
    void Start()
    {
        Characters = input.text.ToCharArray();
    }

    // Update is called once per frame
    void Update()
    {
        // A new coroutine starts every frame. Each adds at most one character once its own wait
        // ends.
        StartCoroutine(TypeWritter());
    }

    IEnumerator TypeWritter()
    {
        // Realtime wait ignores timeScale, so typing carries on while the game is paused.
        yield return new WaitForSecondsRealtime(10f);
        if(i < input.text.Length)
        {
            Output.text = Output.text + (Characters[i].ToString());
            i++;
        }

    }
}
