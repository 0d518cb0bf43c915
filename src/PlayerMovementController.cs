/*
 * Reads keyboard and gamepad input each frame to walk, jump and climb stairs, and scrolls the
 * background material while walking. Update first probes circles around wallCollisionDetector and
 * groundDetector against the layer masks to set hit, isGrounded, inStair and inBullet. The
 * movement methods then read those flags in the same frame, so the probes must come first. Walking
 * and climbing move the transform directly, jumping is a Rigidbody2D impulse, and
 * floatingEfectEraser picks the gravity scale from the ground and stair flags.
 */
using UnityEngine;

public class PlayerMovementController : MonoBehaviour
{
    public float speed;
    public bool inStair = false;
    public float jumpForce = 2 ;
    public float stairsJumpSpeed = 50;
    public bool isLeft = false;
    float realSpeed;
    public TimeController tc;
    public float timeSpeed;
    public Rigidbody2D rb;

    public bool isGrounded;
    public GameObject wallCollisionDetector;
    public bool hit;
    public LayerMask DoorMask;
    public LayerMask WallMask;
    public LayerMask groundMask;
    public LayerMask stairsMask;
    public LayerMask bulletMask;
    public Material backgroundMaterial;
    public float OffsetSpeed;
    public float backGroundSpeed;
    [Tooltip("1 is the grounded speed, more is slower and less is faster")]
    public float brakeJumpFactor = .5f;
    public float wallDetectorRadius;
    public GameObject groundDetector;
    public bool inBullet;
    void Start()
    {
        timeSpeed = 1;
        rb = GetComponent<Rigidbody2D>();
    }

    void FixedUpdate()
    {
    }
    
    // Update is called once per frame
    void Update()
    {
        // A wall or a door in reach both count as hit. That only stops the background scroll and
        // does not block the player's own movement.
        hit = Physics2D.OverlapCircle(wallCollisionDetector.transform.position, wallDetectorRadius, WallMask);
        hit = hit || Physics2D.OverlapCircle(wallCollisionDetector.transform.position, wallDetectorRadius, DoorMask);
        isGrounded = Physics2D.OverlapCircle(groundDetector.transform.position, wallDetectorRadius, groundMask);
        inStair = Physics2D.OverlapCircle(groundDetector.transform.position, wallDetectorRadius, stairsMask);
        // Standing on something in the bullet layer also allows a normal jump; see Jump.
        inBullet = Physics2D.OverlapCircle(groundDetector.transform.position, wallDetectorRadius, bulletMask);
        TimePower();
        MoveRight();
        MoveLeft();
        Jump();
        floatingEfectEraser();
        
        if(inStair == true)
        {
            UpStairs();
            DownStairs();
        }
    }
    void TimePower()
    {
         // Uses the same slow-time keys as TimeController. While they are held, timeSpeed takes
         // TimeController's value.
         if (Input.GetKey(KeyCode.Keypad4) || Input.GetKey("joystick button 5"))
        {
            timeSpeed = tc.timeSpeed;
        }
      else
        {
            timeSpeed = 1;
        }
    }
    void MoveRight()
    {
        // GetAxisRaw gives exactly 1 only at full deflection, so a partly pushed stick does not
        // walk.
        if (Input.GetKey(KeyCode.D) || Input.GetAxisRaw("Horizontal") == 1)
        {
            realSpeed = speed * (1/ (timeSpeed));
    
            // Movement always goes along local +x, so the rotation alone picks the direction.
            transform.rotation = Quaternion.identity;
            if (isGrounded == true)
            {
                // Scaled deltaTime shrinks in slow time, and dividing by timeScale cancels that.
                // At timeScale 0.5, for example, deltaTime is half the real frame time and the
                // factor 2 restores it, so walking keeps its real-time speed.
                transform.Translate(new Vector2(1, 0) * Time.deltaTime * (speed  * (1/Time.timeScale)));
            }
            else
            {
                // In the air the speed is speed / brakeJumpFactor, so 0.5 gives twice the ground
                // speed. Unlike on the ground, this is not divided by timeScale, so air movement
                // does slow down in slow time.
                transform.Translate(new Vector2(1, 0) * Time.deltaTime * (speed * ( 1 / brakeJumpFactor)));
            }
            isLeft = false;
            if (hit == false)
            {

                // Walking right shifts the texture offset by -OffsetSpeed per scaled second, and
                // walking left by +OffsetSpeed. Skipping it while hit stops the background when
                // the player presses into a wall or a door.
                backGroundSpeed = backgroundMaterial.GetTextureOffset("_MainTex").x + (-OffsetSpeed * Time.deltaTime);
                backgroundMaterial.SetTextureOffset("_MainTex", new Vector2(1, 0) * backGroundSpeed);
            }

        }
        
    }
    void MoveLeft()
    {
        if (Input.GetKey( KeyCode.A) || Input.GetAxisRaw("Horizontal") == -1)
        { 
            realSpeed = speed * (1/ (timeSpeed));
            // Turning about Y points local +x to the left, so the same positive Translate moves
            // the player left.
            transform.rotation = new Quaternion(0, -180, 0, 0);
            if (isGrounded == true)
            {
                transform.Translate(new Vector2(1, 0) * Time.deltaTime * (speed  * (1/Time.timeScale)));
            }
            else
            {
                transform.Translate(new Vector2(1, 0) * Time.deltaTime * (speed * ( 1 / brakeJumpFactor)));
            }
            isLeft = true;
            if (hit == false)
            {
                backGroundSpeed = backgroundMaterial.GetTextureOffset("_MainTex").x + (OffsetSpeed * Time.deltaTime);
                backgroundMaterial.SetTextureOffset("_MainTex", new Vector2(1, 0) * backGroundSpeed);
            }
        }
    }
    void Jump()
    {
        // GetKeyDown is true only on the frame of the press, so holding the button gives a single
        // jump.
        if (Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown("joystick button 1"))
        {
            if (inStair == true)
            {
                // On stairs a jump is a small upward step of one physics step's worth rather than a
                // physics impulse.
                transform.Translate(new Vector2(0, 1) * Time.fixedDeltaTime * (stairsJumpSpeed));
            }
            else if (isGrounded == true || inBullet == true)
            {
                
                // The impulse is one physics step's worth, whatever the frame rate. From a timeScale
                // of 0.6 up it scales with timeScale; below that it is whole, so jumps still reach
                // full height in slow time.
                if(Time.timeScale >= .6f)
                {
                    rb.AddForce(new Vector2(0, 1) * Time.fixedDeltaTime * Time.timeScale * 100 * jumpForce, ForceMode2D.Impulse);
                }
                else
                {
                    rb.AddForce(new Vector2(0, 1) * Time.fixedDeltaTime * 100 * jumpForce, ForceMode2D.Impulse);

                }

            }
            
        }
    }
    void UpStairs()
    {
        // Climbing takes W or a raw Vertical value of -1, and DownStairs takes S or +1.
        if (Input.GetKey(KeyCode.W)|| Input.GetAxisRaw("Vertical") == -1)
        {
            // Divided by timeScale like walking, so climbing keeps real-time speed when time is
            // slowed.
            transform.Translate(new Vector2(0, 1) * Time.deltaTime * (speed)* 1/(Time.timeScale));
        }
    }
    void DownStairs()
    {
        if (Input.GetKey(KeyCode.S)|| Input.GetAxisRaw("Vertical") == 1)
        {
            transform.Translate(new Vector2(0, -1) * Time.deltaTime * (speed)* 1/(Time.timeScale));
        }
    }
    /// <summary>
    /// Gravity is 1 on the ground, 4 in the air for a steeper fall, and 0 on stairs so the player
    /// stays put between steps. Being grounded wins over being on stairs.
    /// </summary>
    void floatingEfectEraser()
    {
        if (isGrounded == true)
        {
            rb.gravityScale = 1;
        }
        else if (isGrounded == false && inStair == false)
        {
            rb.gravityScale = 4;
        }
        else if (inStair == true)
        {
            rb.gravityScale = 0;
        }
    }
    void JumpPhysics()
    {
        if (inStair == true)
        {
            rb.velocity = new Vector2(0, 0);
        }
        else
        {
            rb.gravityScale = 1;
        }
        if (isGrounded == true)
        {
        }
    }
}
