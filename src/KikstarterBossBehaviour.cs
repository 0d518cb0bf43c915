/*
 * Boss that slides sideways toward the player, starts an attack animation once enough time has
 * passed, and hurts the player on trigger contact while attacking. Update works out the phase from
 * health, then either moves and tries to attack or, during a phase 1 attack with a high roll,
 * slides back to its start x five times faster. ResetAttackID is the only shown code that clears
 * isAttacking, sets attackID back to 0 and restarts the timer.
 */
using System;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

public class KikstarterBossBehaviour : MonoBehaviour
{
    public float distanceCast = 1;
    public float speed = 1;
    public float health = 500;
    public Vector3 initialPosition;
    public Vector3 actualPosition;
    public Transform playerPosition;
    public LayerMask playerLayer;
    public float initialHealth;
    public Slider healthGUI;
    public Animator animator;
    public GameObject leftHand;
    public GameObject rightHand;
    public int phase = 0;
    public float passedSeconds = 0;
    public int attackWaitingTime = 10;
    public Thread bossThread;
    public bool isAttacking = false;
    int diceRoll;

    public AudioSource audioSource;
    public AudioClip drag;
    public AudioClip punch;

    private void Start()
    {
        initialHealth = this.health;
        initialPosition = this.transform.position;
        actualPosition = this.transform.position;
        audioSource = this.GetComponent<AudioSource>();
        animator = this.GetComponent<Animator>();
    }

    private void FixedUpdate()
    {
        // Time is counted in FixedUpdate, where deltaTime is the fixed step. The count keeps
        // growing during an attack until ResetAttackID sets it back to zero.
        passedSeconds += Time.deltaTime;
    }

    private void Update()
    {
            playerPosition = GameObject.FindGameObjectWithTag("Player").transform;
            healthGUI.value = health;
            actualPosition = this.transform.position;

            // PhaseManager writes this.phase, so the phase used below matches this frame's health.
            PhaseManager(phase, health, initialHealth);
            if(!isAttacking)
            {
            Move(actualPosition, playerPosition.position, phase, isAttacking, speed);
            Attack(phase, passedSeconds, isAttacking, diceRoll);
            }
            else if(phase == 1 && isAttacking && diceRoll > 41)
            {
            // This uses the roll from the attack that started, so only the attackID 2 choice, a
            // roll of 42 or more, retreats, with five times the step.
            Move(actualPosition, initialPosition, phase, isAttacking, speed*5);    
            }
    }

   public void Move(Vector2 actualPosition, Vector2 goalPosition, int phase, bool isAttacking, float speed)
    {
        if((Vector2.Distance(actualPosition, goalPosition) >= distanceCast))
        {
            // MoveTowards keeps the boss's own y, so the goal is tracked only sideways. speed is a
            // per-frame step in units and is not scaled by deltaTime.
            this.transform.position = Vector2.MoveTowards(actualPosition, new Vector2(goalPosition.x, actualPosition.y), speed);
        }
    }

    public void PhaseManager(int phase, float health, float initialHealth)
    {
        // With initialHealth 500, phase 1 covers 166.67 < health < 250 and phase 2 covers health
        // below 166.67. Values exactly at half or a third fall through to phase 0.
        if (health < (initialHealth/2) && health > (initialHealth/3))
        {
            phase = 1;
        }
        else
        if (health < (initialHealth / 3))
        {
            phase = 2;
        }
        else
        {
            phase = 0;
        }
        this.phase = phase;

    }

    
    public void Attack(int phase, float passedSeconds, bool isAttacking, int randomSeed)
    {
        if(passedSeconds > attackWaitingTime)
        {
            // A new roll from 0 to 99 is drawn for each attack. In phase 1, a roll under 40 picks
            // attackID 1 and one over 41 picks 2. A roll of 40 or 41 sets neither, yet isAttacking
            // still becomes true.
            diceRoll = UnityEngine.Random.Range(0, 100);

            audioSource.clip = punch;
            switch (phase)
            {
                
                case 0:
                    animator.SetInteger("attackID", 1);
                    break;
                case 1:
                    if (diceRoll < 40)
                    {
                        
                        audioSource.clip = punch;
                        animator.SetInteger("attackID", 1);
                    }
                    else
                    if (diceRoll > 41)
                    {                        
                        animator.SetInteger("attackID", 2);
                    }
                    break;
                case 2:
                    break;
            }
            // The parameter is a copy, so this assignment takes effect only through the
            // this.isAttacking write below.
            isAttacking = true;
        }
        this.isAttacking = isAttacking;
    }

    public void ResetAttackID()
    {
        isAttacking = false;
        animator.SetInteger("attackID", 0);
        this.passedSeconds = 0;
    }

    void OnDrawGizmos()
    {
        Gizmos.color = Color.yellow;
        Gizmos.DrawWireSphere(transform.position, distanceCast);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.gameObject.CompareTag("Player"))
        {
            if(isAttacking)
            {
                Debug.Log("Hit");
                collision.gameObject.GetComponent<HealthController>().health -= 20;
            }
            
        }
    }

    public void ChangeSfxClip()
    {
        audioSource.clip = drag;
    }


    public void ResetfxClip()
    {
        audioSource.clip = punch;
    }
}
