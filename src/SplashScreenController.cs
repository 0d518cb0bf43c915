using UnityEngine;
using UnityEngine.SceneManagement;

public class SplashScreenController : MonoBehaviour
{
    public float deltaTime;
    public Canvas canvas;
    public GameObject image;
    public int ImageTime;
    public int loadTime;
    // Start is called before the first frame update
    void Start()
    {   
    }

    // Update is called once per frame
    void Update()
    {
        // Seconds since the scene started, compared against whole-second ImageTime and loadTime.
        deltaTime +=  Time.deltaTime;
        // After ImageTime the canvas hides and the sprite shows. At loadTime MainMenu loads.
        if (deltaTime >= ImageTime)
        {
            canvas.enabled = false;
            image.GetComponent<SpriteRenderer>().enabled = true;
        }
        if(deltaTime >= loadTime)
        {
            SceneManager.LoadScene("MainMenu", LoadSceneMode.Single);
        }
    }
}
