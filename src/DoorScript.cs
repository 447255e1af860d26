using UnityEngine;

public class DoorScript : MonoBehaviour
{
    [SerializeField]
    private EnemyController boss;

    // Update is called once per frame
    void Update()
    {
        // The door collider is turned off once the boss is dead, letting the player through.
        if (boss.health <= 0)
        {
            GetComponent<Collider>().enabled = false;
        }
    }
}
