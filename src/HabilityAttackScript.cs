/*
 * Casts a spell on right click when mana is at least 25 and the cooldown has passed: it triggers
 * the animation, spends 25 mana, updates the mana bar and launches a spawned projectile along the
 * fire point's up axis with an impulse.
 */
using UnityEngine;

public class HabilityAttackScript : MonoBehaviour
{
    public float maxMana;
    public float currentMana;
    public float habilityRate = 2f;
    public Animator animator;
    private float nextHabilityTime = 0;
    public GameObject spellPrefab;
    public Transform firePoint;
    public float spellSpeed;

    public ManaBar manaBar;
    // Start is called before the first frame update
    void Start()
    {
        manaBar.SetMaxMana(maxMana);
    }

    // Update is called once per frame
    void Update()
    {
        if (Time.time >= nextHabilityTime)
        {
            if (currentMana >= 25)
            {
                if (Input.GetMouseButtonDown(1))
                {
                    HabilityAttack();
                    // With habilityRate 2 the next cast is allowed 0.5 s later; the cooldown only
                    // starts on a successful cast.
                    nextHabilityTime = Time.time + 1f / habilityRate;
                }
            }
        }
    }

    void HabilityAttack()
    {
        animator.SetTrigger("Hability");
        currentMana -= 25;
        manaBar.SetMana(currentMana);
        GameObject spell = Instantiate(spellPrefab, firePoint.position, firePoint.rotation);

        Rigidbody rb = spell.GetComponent<Rigidbody>();
        rb.AddForce(firePoint.up * spellSpeed, ForceMode.Impulse);
    }
}
