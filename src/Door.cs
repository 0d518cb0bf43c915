/*
 * When the player enters this trigger, the door takes control of the player each frame. It fades
 * the sprite, disables movement, time control and the gun, and eases the player toward the door's
 * x. Once alpha reaches zero it advances GameController.NextLevel, saves, and loads the InterStage
 * scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Door : MonoBehaviour
{
    public float playerAlpha = 1f;
    public GameObject Player;
    public GameController gc;
    public SceneController sc;

    void Start()
    {
        sc = GameObject.FindGameObjectWithTag("SceneController").GetComponent<SceneController>();
        gc = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
    }

    void Update()
    {
        // The controllers are looked up again every frame, so tagged objects that come and go
        // across scene loads are still found.
        sc = GameObject.FindGameObjectWithTag("SceneController").GetComponent<SceneController>();
        gc = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
        if (Player != null)
        {
            // The coroutine's body runs at once up to its yield, so each frame lowers playerAlpha
            // by 0.01. From 1, that is about 100 frames.
            StartCoroutine(FadeOff());
            Player.GetComponent<SpriteRenderer>().material.color = new Color(1f, 1f, 1f, playerAlpha);
            Player.GetComponent<PlayerMovementController>().enabled = false;
            Player.GetComponent<TimeController>().enabled = false;
            Player.GetComponent<WeaponController>().haveGun = false;
            // A lerp factor of 2 × deltaTime moves the player a fraction of the remaining gap each
            // frame, about 3% at 60 fps.
            Player.transform.position = new Vector3(Mathf.Lerp(Player.transform.position.x, transform.position.x, 2f * Time.deltaTime), Player.transform.position.y, Player.transform.position.z);

            // Only at full transparency does progress advance and get saved before the next level.
            if (playerAlpha <= 0f)
            {
                gc.NextLevel = gc.NextLevel + 1;
                gc.Save();
                SceneManager.LoadScene("InterStage", LoadSceneMode.Single);
            }
        }
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            Player = collision.gameObject;
        }
    }
    IEnumerator FadeOff()
    {
        yield return playerAlpha -= 0.01f;
    }
}
