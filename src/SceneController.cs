/*
 * Resets time to normal speed when the scene starts. Each frame with no Player-tagged object,
 * spawns playerPrefab at the spawner and marks it as a clone.
 */
using UnityEngine;

public class SceneController : MonoBehaviour
{
    public GameObject playerPrefab;
    public GameObject spawner;
    public GameObject player;
    public bool debuffed = false;

    void Start()
    {
        Time.timeScale = 1f;
    }
    void Update()
    {
        // Unity converts a missing GameObject to false, so this is true only when no Player-tagged
        // object is found.
        if (GameObject.FindGameObjectWithTag("Player") == false)
        {
            if (spawner != null)
            {
                // Spawning waits until a spawner is assigned.
                player = Instantiate(playerPrefab, spawner.transform.position, Quaternion.identity);
                player.GetComponent<TimeController>().isClone = true;
            }
        }
    }
}
