/*
 * Runs a boss whose behaviour is chosen each frame by its remaining health fraction. Contact
 * damage on a cooldown runs beside the phases while the player is in the trigger. Phase one chases
 * the player and spawns gas, phase two runs a timed flame cycle, and phase three alternates
 * chasing with fast charges. Per-phase timers and flags keep each start action from repeating
 * every frame.
 */
using UnityEngine;
using UnityEngine.AI;

public class ZombieBossMoveAttack : MonoBehaviour {
    public float timeBetweenAttacks = 0.5f;
    public float timeBetweenAttacks1 = 1.5f;
    public int attackDamage = 20;
    public float preState2Time = 2;
    public float preState3Time = 3;

    private GameObject player;
    private PlayerHealth playerHealth;
    private ZombieBossHealth enemyHealth;
    private NavMeshAgent nav;
    public GameObject gas;
    private Animator anim;
    public GameObject flame;

    private bool playerInRange;
    private float timer;
    private float timer1 = 0;
    private float timer2 = 0;
    private float timer3 = 0;
    public int n;
    private bool flagState2;
    private bool flagState3;
    private bool flagStop;
    private bool flagAimSet;
    private Vector3 aim;
    private float originSpeed;

    private void Awake() {
        // get gameobjects and components
        player = GameObject.FindGameObjectWithTag("Player");
        playerHealth = player.GetComponent<PlayerHealth>();
        enemyHealth = GetComponent<ZombieBossHealth>();
        nav = GetComponent<NavMeshAgent>();
        anim = GetComponent<Animator>();
        flagStop = false;
        flagState2 = false;
        flagState3 = false;
        flagAimSet = false;
        // Kept so StopAttack3 can restore the walking speed after a charge multiplies it by ten.
        originSpeed = nav.speed;
    }

    private void Update() {
        timer += Time.deltaTime;
        // Contact damage runs beside the phase logic: with the default 0.5 s cooldown, a player
        // standing in the trigger takes attackDamage twice a second.
        if (timer >= timeBetweenAttacks && playerInRange && enemyHealth.currentHealth > 0) {
            CommonAttack();
        }

        // Phases follow the health fraction: with startingHealth 1000, health above 660 is phase
        // one, above 330 is phase two, and above 0 is phase three.
        if (enemyHealth.currentHealth > enemyHealth.startingHealth*0.66 && playerHealth.currentHealth > 0) {
            timer1 += Time.deltaTime;
            FollowPlayer();
            if (timer1 >= timeBetweenAttacks1) {
                Attack1();
            }
        } else if(enemyHealth.currentHealth > enemyHealth.startingHealth * 0.33 && playerHealth.currentHealth > 0) {
            timer2 += Time.deltaTime;
            anim.SetTrigger("PreState2");
            // One cycle with the defaults: the flame starts at 2 s and stops at 10 s, then timer2
            // resets and the wind-up repeats.
            if(timer2 > preState2Time) {
                if (!flagState2) {
                    StartAttack2();
                }
                if(timer2 > preState2Time + 8) {
                    // finish attack2 and pre state3
                    anim.SetTrigger("BackPreState2");
                    StopAttack2();
                    timer2 = 0;
                }
            }
        } else if (enemyHealth.currentHealth > 0 && playerHealth.currentHealth > 0) {
            // Switches off any flame still burning when health drops out of phase two in the
            // middle of a cycle.
            StopAttack2();
            timer1 += Time.deltaTime;
            if (timer1 >= timeBetweenAttacks1) {
                Attack1();
            }
            timer3 += Time.deltaTime;
            // With the defaults the boss follows for 3 s and charges from 3 s to 7 s, then
            // StopAttack3 zeroes timer3 and the loop repeats.
            if (timer3 > preState3Time) {
                if (!flagState3) {
                    StartAttack3();
                }
                if(timer3 > preState3Time + 4) {
                    StopAttack3();
                }
            } else {
                anim.SetTrigger("State3");
                FollowPlayer();
            }
        } else if (enemyHealth.currentHealth > 0 && flagStop == false) {
            flagStop = true;
            anim.SetTrigger("Idle");
            anim.applyRootMotion = false;
            nav.enabled = false;
        }
    }

    private void FollowPlayer() {
        anim.SetBool("IsWalking", true);
        nav.SetDestination(player.transform.position);
    }

    private void OnTriggerEnter(Collider other) {
        if (other.gameObject == player) {
            playerInRange = true;
        }
    }

    private void OnTriggerExit(Collider other) {
        if (other.gameObject == player) {
            playerInRange = false;
        }
    }

    private void CommonAttack() {
        timer = 0;
        if (playerHealth.currentHealth > 0) {
            playerHealth.TakeDamage(attackDamage);
        }
    }

    /// <summary>
    /// Clones the gas template at the boss's position and rotation and activates the clone; n
    /// counts the spawns.
    /// </summary>
    private void Attack1() {
        timer1 = 0;
        n++;
        Instantiate(gas, transform.position, transform.rotation).SetActive(true);
        print(n);
    }

    private void StartAttack2() {
        flagState2 = true;
        anim.SetTrigger("State2");
        flame.SetActive(true);
    }

    private void StopAttack2() {
        flagState2 = false;
        flame.SetActive(false);
    }

    /// <summary>
    /// The target is captured once per charge, so the boss runs at ten times normal speed to where
    /// the player was, not to where the player moves.
    /// </summary>
    private void StartAttack3() {
        flagState3 = true;
        anim.SetTrigger("AttackState3");
        if (!flagAimSet) {
            flagAimSet = true;
            aim = player.transform.position;
        }
        nav.speed = originSpeed * 10;
        nav.SetDestination(aim);
    }

    /// <summary>
    /// Clears both flags so the next charge takes a new aim, and resets timer3 to restart the
    /// follow period.
    /// </summary>
    private void StopAttack3() {
        flagState3 = false;
        flagAimSet = false;
        anim.SetTrigger("BackToState3");
        nav.speed = originSpeed;
        FollowPlayer();
        timer3 = 0;
    }
}
