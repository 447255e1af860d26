/*
 * Handles left-click attacks with a cooldown: each accepted click raises onPlayerAttack for
 * listeners such as audio, triggers the animator and steps a combo value that selects the attack
 * animation.
 */
using UnityEngine;

public class PlayerCombat : MonoBehaviour
{
    public Animator animator;
    public float attackRate = 2f;
    float nextAttackTime = 0f;
    public float attackType;
    [SerializeField] SwordScript sword;
    public System.Action onPlayerAttack;

    // Start is called before the first frame update
    void Start()
    {
        attackType = 0f;
    }
     
    // Update is called once per frame
    void Update()
    {
        if (Time.time >= nextAttackTime)
        {
            if (Input.GetMouseButtonDown(0))
            {
                onPlayerAttack?.Invoke();
                Attack();
                nextAttackTime = Time.time + 1f / attackRate;
            }
        }
    }

    /// <summary>
    /// Cycles AttackType through 0.5, 1 and 0 on successive attacks, e.g. three clicks give 0.5, 1,
    /// 0; exact float compares hold because only these literals are stored.
    /// </summary>
    void Attack()
    {
         animator.SetTrigger("Attack");
        if (attackType == 0f)
        {
            animator.SetFloat("AttackType", 0.5f);
            attackType = 0.5f;
        }
        else
        {
            
            if(attackType == 0.5f)
            {
                animator.SetFloat("AttackType", 1f);
                attackType = 1f;
            }
            else
            {
                animator.SetFloat("AttackType", 0);
                attackType = 0f;
            }
            
           
        }
    }
}
