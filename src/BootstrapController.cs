using UnityEngine;
using UnityEngine.SceneManagement;

public class BootstrapController : MonoBehaviour
{
    public GameController gc;

    public string SceneName;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Loads SceneName on the first frame, and Single mode unloads this scene.
        SceneManager.LoadScene(SceneName, LoadSceneMode.Single);
    }
}
