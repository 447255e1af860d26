/*
 * Destroys the projectile on any trigger not tagged Sword; Enemy hits also apply spellDamage,
 * which still runs because Destroy takes effect at frame end.
 */
using UnityEngine;

public class SpellHability : MonoBehaviour
{
    public float spellDamage;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag != "Sword")
        {
            Destroy(gameObject);
        }

        if (other.tag == "Enemy")
        {
            other.GetComponent<EnemyController>().GetDamage(spellDamage);
            Destroy(gameObject);
        }
    }

}
