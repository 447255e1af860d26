/*
 * Applies swordDamage to each Enemy-tagged trigger it enters through EnemyController.GetDamage,
 * with no hit cooldown, so each entry counts.
 */
using UnityEngine;

public class SwordScript : MonoBehaviour
{
    public float swordDamage;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Enemy")
        {
            other.GetComponent<EnemyController>().GetDamage(swordDamage);
        }
    }
    private void OnCollisionEnter(Collision other)
    {
       
    }

}
