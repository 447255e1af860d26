using UnityEngine;

public class EnemySwordScript : MonoBehaviour
{
    public float swordDamage;
    // Start is called before the first frame update
    void Start()
    {

    }
    /// <summary>
    /// Only objects tagged Player take damage; they must carry a PlayerController.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            other.GetComponent<PlayerController>().GetDamage(swordDamage);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
