/*
 * Credits screen that returns to the InterStage scene once creditsDuration seconds of scaled time
 * have passed, or as soon as any key is held.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Credits : MonoBehaviour
{
    public float elapsedTime;
    public float creditsDuration;

    // Update is called once per frame
    void Update()
    {
        elapsedTime += Time.deltaTime;
        if (elapsedTime >= creditsDuration)
        {
            SceneManager.LoadScene("InterStage", LoadSceneMode.Single);
        }

        if (Input.anyKey)
        {
            SceneManager.LoadScene("InterStage", LoadSceneMode.Single);
        }
    }
}
