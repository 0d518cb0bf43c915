using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenuController : MonoBehaviour
{
    public string scene = "Bootstrap";
    // Start is called before the first frame update
    void Start()
    {
        
    }
    // Update is called once per frame
    void Update()
    {
        // Only keypad Enter counts, not the main Return key. A left click anywhere also starts.
        if(Input.GetKeyDown(KeyCode.KeypadEnter) || Input.GetKeyDown(KeyCode.Mouse0))
        {
            SceneManager.LoadScene(scene, LoadSceneMode.Single);
        }
    }
}
