/*
 * Keeps the camera on the player at z = -10, or holds it at its start position when isStatic is
 * set. In both modes a shake runs while isShakcing is true: the camera jitters by up to
 * shakeAmount until currentTime reaches TimeAmount, then snaps back and clears the flag. Nothing
 * in this file sets isShakcing to true, so setting it from outside starts a shake.
 */
using UnityEngine;
public class CameraController : MonoBehaviour
{
    public GameObject playerPosition;
    public Vector3 initialPosition;
    public float shakeAmount = 1f;
    public float currentTime = 0f;
    public float TimeAmount = 1f;
    public bool isShakcing = false;
    public bool isStatic = false;

    void Start()
    {
        Application.targetFrameRate = 60;
        playerPosition = GameObject.FindGameObjectWithTag("Player");
        // The static mode returns to this start position after every frame and at the end of a
        // shake.
        initialPosition = gameObject.transform.localPosition;

        if (isStatic == false)
        {
            // A z of -10 keeps the camera in front of the 2D scene on the z axis.
            transform.position = new Vector3(playerPosition.transform.position.x, playerPosition.transform.position.y, -10);
        }
    }
    void Update()
    {
        if (isStatic == true)
        {
            if (playerPosition != null)
            {
                // The static mode snaps back to the start position only while a Player-tagged
                // object exists.
                transform.position = new Vector3(initialPosition.x, initialPosition.y, -10);
            }

            if (isShakcing == true)
            {

                if (currentTime < TimeAmount)
                {
                    // The offset comes from a full unit sphere, so z jitters around
                    // initialPosition.z as well.
                    transform.position = initialPosition + Random.insideUnitSphere * shakeAmount;

                    currentTime += Time.deltaTime;
                }
                else
                {
                    transform.position = initialPosition;

                    isShakcing = false;
                }
            }
            else
            {
                // Resetting the timer outside a shake gives the next shake its full TimeAmount;
                // with TimeAmount 1 at 60 fps that is about 60 jittered frames.
                currentTime = 0f;
            }
            return;
        }
            // The player is looked up again each frame, so a newly spawned player is followed.
            playerPosition = GameObject.FindGameObjectWithTag("Player");

            if(playerPosition != null)
            {
                transform.position = new Vector3(playerPosition.transform.position.x, playerPosition.transform.position.y, -10); 
            }

        if (isShakcing == true && playerPosition != null)
        {

            if (currentTime < TimeAmount)
            {
                // Only x and y are jittered here; z is taken from initialPosition.
                transform.localPosition = new Vector3
                    (playerPosition.transform.position.x +
                    Random.insideUnitSphere.x * shakeAmount,
                    playerPosition.transform.position.y +
                    Random.insideUnitSphere.y * shakeAmount,
                    initialPosition.z);

                currentTime += Time.deltaTime;
            }
            else
            {
                // When the shake ends, the camera returns to the player at z = -10.
                transform.localPosition = new Vector3(playerPosition.transform.position.x, playerPosition.transform.position.y, -10);

                isShakcing = false;
            }
        }
        else
        {
            currentTime = 0f;
        }
    }
}
