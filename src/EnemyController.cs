/*
 * Runs a simple enemy state machine every frame: Update dispatches on currentState to idle, patrol
 * or pursuit logic, then casts a sphere from the eye transform and switches to Pursuit on any hit
 * in the masked layers. Pursuit faces the player, walks closer until within pursuitDistance and
 * attacks on a cooldown, with the sword collider enabled only while the animator is in its Attack
 * state. GetDamage lowers the inherited health, forcing Pursuit on a survivable hit and disabling
 * the component on death.
 */
using System.Collections.Generic;
using UnityEngine;

public enum EnemyStates
{
    Idle,
    Pursuit,
    Patrol,

}

public enum EnemyTypes
{
    Soldier,
    Archer,
    Boss,
}
public class EnemyController : Entity
{
    [SerializeField] EnemyStates currentState;
    [SerializeField] Transform player;
    [SerializeField] float speed;
    [SerializeField] float pursuitDistance;
    [SerializeField] Animator enemyAnim;
    [SerializeField] EnemySwordScript sword;

    public float attackRate = 2f;
    public float attackDuration = 1f;

    private float nextAttackTime = 0f;
    public float attackTimer;
    [SerializeField] int m_startingWaypoint;
    [SerializeField] float m_distanceThreshold;
    int currentTargetIndex;
    public List<Transform> listWaypoints = new List<Transform>();
    public Dictionary<EnemyTypes, EnemyController> enemyTypesDic = new Dictionary<EnemyTypes, EnemyController>();
    [SerializeField] Transform m_eyeView;
    [SerializeField] float m_eyeViewDistance = 10;
    [SerializeField] LayerMask m_layerToCollide;
    public void SetCurrentState(EnemyStates state)
    {
        switch (state)
        {
            case EnemyStates.Idle:
                ExecuteIdle();
                break;

            case EnemyStates.Pursuit:
                ExecutePursuit();
                break;

            case EnemyStates.Patrol:
                ExecutePatrol();
                break;

            default:
                Debug.Log("Cuurrent state is unavailable");
                break;

        }

    }

    // Start is called before the first frame update
    void Start()
    {
        // Start runs after the subclass Awake has set damage, so the child sword takes the
        // per-type value, e.g. 30 for a soldier.
        GetComponentInChildren<EnemySwordScript>().swordDamage = damage;
    }

    // Update is called once per frame
    void Update()
    {
        SetCurrentState(currentState);
        CreateRayCast();
    }

    void CreateRayCast()
    {
        RaycastHit hit;
        // Casts a sphere of radius 10 along the eye's forward up to m_eyeViewDistance; a hit on
        // any masked layer switches to Pursuit.
        if (Physics.SphereCast(m_eyeView.position, 10, m_eyeView.forward, out hit, m_eyeViewDistance, m_layerToCollide))
        {
            currentState = EnemyStates.Pursuit;
        }
    }

    void ExecuteIdle()
    {

        enemyAnim.SetFloat("Speed", 0);
    }

    void ExecutePursuit()
    {
        Collider enemySword = sword.GetComponent<Collider>();
        // The animator enters Attack only after the frame its trigger is set, so the sword follows its state here.
        enemySword.enabled = enemyAnim.GetCurrentAnimatorStateInfo(0).IsName("Attack");
        Vector3 toPlayer;

        toPlayer = player.position - transform.position;
        float distance = toPlayer.magnitude;
        LookAtPlayer();

        // Movement stops once within pursuitDistance, so the enemy holds that range instead of
        // walking into the player, while the walk animation speed stays 1.
        if (distance > pursuitDistance)
        {
            transform.position += toPlayer.normalized * (speed * Time.deltaTime);
        }

        enemyAnim.SetFloat("Speed", 1);

        if (distance <= pursuitDistance)
        {
            if (Time.time >= nextAttackTime)
            {
                ExecuteAttack();
            }

        }


    }

    void ExecuteAttack()
    {
        Collider enemySword = sword.GetComponent<Collider>();
        enemyAnim.SetTrigger("Attack");
        // The state here is still the one before this trigger; ExecutePursuit turns the sword on
        // once the animator is in Attack.
        if (enemyAnim.GetCurrentAnimatorStateInfo(0).IsName("Attack"))
        {
            enemySword.enabled = true;
        }
        else
        {
            enemySword.enabled = false;
        }
        // With attackRate 2 the next attack is allowed 0.5 s later; the cooldown only restarts
        // when an attack actually fires.
        nextAttackTime = Time.time + 1f / attackRate;
    }
    void DisableCollider()
    {
        sword.GetComponent<Collider>().enabled = false;
    }

    void ExecutePatrol()
    {
        if (listWaypoints.Count == 0)
        {
            return;
            //Beacasue if the list if empy, creashes the scrips
        }
        enemyAnim.SetFloat("Speed", 1);
        transform.LookAt(listWaypoints[currentTargetIndex].position);
        Vector3 dir = listWaypoints[currentTargetIndex].position - transform.position;
        dir.Normalize();
        transform.position += dir * speed * Time.deltaTime;

        // Within 0.5 units a waypoint counts as reached and the index advances, wrapping to 0
        // after the last, so the patrol loops.
        if (Vector3.Distance(transform.position, listWaypoints[currentTargetIndex].position) < 0.5)
        {
            currentTargetIndex++;

            if (currentTargetIndex >= listWaypoints.Count)
            {
                currentTargetIndex = 0;
            }
        }
    }

    void LookAtPlayer()
    {
        transform.LookAt(player.position);
    }


    public void GetDamage(float cantDamageReceived)
    {
        // A hit that leaves health above 0 plays Hit and forces Pursuit, so striking an idle or
        // patrolling enemy draws it in; otherwise Die runs.
        health -= cantDamageReceived;
        if (health > 0)
        {
            enemyAnim.SetTrigger("Hit");
            currentState = EnemyStates.Pursuit;
        }
        else if (health <= 0)
        {
            Die();
        }

    }

    public void Die()
    {
        enemyAnim.SetBool("IsDead?", true);
        // Disabling the component stops Update, so state logic and raycasts halt for the dead
        // enemy.
        this.enabled = false;
        // Removes the EnemySwordScript component that holds the damage handler, so the sword can
        // no longer hurt the player; its GameObject stays.
        Destroy(sword);
    }

    public bool IsDead()
    {
        Debug.Log(health <= 0);
        return health <= 0;
    }
}
