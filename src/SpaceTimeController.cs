/*
 * Records this object's position every frame and, while R is held, plays the positions back newest
 * first. During playback it disables the player's movement, slow time and gun, plays the rewind
 * audio, shows an inverted-color overlay and sets Time.timeScale to 2. Releasing R or emptying the
 * buffer restores all of that. Outside rewind, RewindMaster sets Time.timeScale from the
 * TimeController every frame. E drops a portal here, or, if one exists, moves this object back to
 * it and removes it.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpaceTimeController : MonoBehaviour
{
    /// <summary>
    /// The newest position is at index 0. Record trims the tail to about maxSeconds worth of
    /// frames.
    /// </summary>
    private List<Vector3> positions;
    public float maxSeconds;
    public bool isRewinding = false;
    public AudioSource[] rewindSFX;
    public GameObject invertColorMask;
    public VHS[] vhs;
    public GameObject Player;
    public GameObject portal;
    public GameObject OpenedPortal;
    public bool PortalOpened = false;

    // Start is called before the first frame update
    void Start()
    {
        positions = new List<Vector3>();
        // Index 1 is played as the rewind sound and index 0 is muted meanwhile, so the camera
        // needs at least two AudioSources in that order.
        rewindSFX = GameObject.FindGameObjectWithTag("MainCamera").GetComponents<AudioSource>();
        vhs = GameObject.FindGameObjectWithTag("MainCamera").GetComponents<VHS>();
        invertColorMask = GameObject.Find("InvertColorMask");
        Player = GameObject.FindGameObjectWithTag("Player");
        // Any Portal-tagged object already in the scene counts as open, so the first E teleports.
        // A destroyed portal compares false, which lets E open a new one.
        OpenedPortal = GameObject.FindGameObjectWithTag("Portal");
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.R))
        {
           
          Player.GetComponent<PlayerMovementController>().enabled = false;
          Player.GetComponent<TimeController>().enabled = false;
          Player.GetComponent<WeaponController>().haveGun = false;
          // Kinematic, so physics does not fight the positions set from the buffer.
          Player.GetComponent<Rigidbody2D>().isKinematic = true;
            isRewinding = true;
            rewindSFX[1].Play();
            rewindSFX[0].volume = 0;
           
            invertColorMask.GetComponent<Renderer>().enabled = true;

        }
        else if (Input.GetKeyUp(KeyCode.R))
        {
            Player.GetComponent<PlayerMovementController>().enabled = true;
            Player.GetComponent<TimeController>().enabled = true;
            Player.GetComponent<WeaponController>().haveGun = true;
            Player.GetComponent<Rigidbody2D>().isKinematic = false;
            isRewinding = false;
            rewindSFX[1].Stop();
            rewindSFX[0].volume = 1;
            invertColorMask.GetComponent<Renderer>().enabled = false;
        }
        // Runs after the key checks, so the press frame already rewinds one step.
        RewindMaster();
        if (Input.GetKeyDown(KeyCode.E))
        {
            if (OpenedPortal)
                Teleport();
            else
                OpenPortal();
        }
       
        
    }
    void RewindMaster()
    {
        if (isRewinding)
        {
            Rewind();
        }
        else
        {
            // Outside rewind, this owns Time.timeScale: it writes the TimeController's timeSpeed
            // while that is active, and 1 otherwise.
            if (GameObject.FindGameObjectWithTag("Player").GetComponent<TimeController>().isActive)
            {
                Time.timeScale = GameObject.FindGameObjectWithTag("Player").GetComponent<TimeController>().timeSpeed;
            }
            else
            {
                Time.timeScale = 1;
            }
              Record();
        }
    }
    void Record()
    {
        // The cap is maxSeconds in frames at the current frame rate. With maxSeconds 5 and a
        // deltaTime of 0.02 it is 250, checked before the insert, so the list holds up to 251.
        // Scaled deltaTime shrinks in slow time, which raises the cap. The while loop trims
        // several entries when the frame rate drops.
        while (positions.Count > Mathf.Round(maxSeconds * (1/Time.deltaTime) )   )
        {
            positions.RemoveAt(positions.Count - 1);
        }
        positions.Insert(0, transform.position);

        
    }

    void Rewind()
    {
        // Other time-scaled motion runs double speed during playback, while one stored position is
        // used per frame.
        Time.timeScale = 2;
        // On an empty list, positions[0] throws ArgumentOutOfRangeException. The catch is how
        // rewind ends by itself, with the same restore as releasing R plus RewindMaster's
        // timeScale choice.
        try
        {
            transform.position = positions[0];
            positions.RemoveAt(0);

        }
        catch (System.ArgumentOutOfRangeException)
        {
            isRewinding = false;
            rewindSFX[1].Stop();
            rewindSFX[0].volume = 1;
            invertColorMask.GetComponent<Renderer>().enabled = false;
            Player.GetComponent<PlayerMovementController>().enabled = true;
            Player.GetComponent<TimeController>().enabled = true;
            Player.GetComponent<WeaponController>().haveGun = true;
            Player.GetComponent<Rigidbody2D>().isKinematic = false;
            if (GameObject.FindGameObjectWithTag("Player").GetComponent<TimeController>().isActive)
            {
                Time.timeScale = GameObject.FindGameObjectWithTag("Player").GetComponent<TimeController>().timeSpeed;
            }
            else
            {
                Time.timeScale = 1;
            }
        }
        
    }
    void OpenPortal() 
   {
        // The portal spawns 0.1 above this object, with its rotation.
        OpenedPortal = Instantiate(portal, new Vector3(transform.position.x, transform.position.y+.1f, transform.position.z), transform.rotation);
        PortalOpened = true;
    }
    void Teleport()
    {
        // Moves back to the portal and removes it, so the next E opens a new one.
        transform.position = OpenedPortal.transform.position;
        Destroy(OpenedPortal);
        PortalOpened = false;
    }
}
