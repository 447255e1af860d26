using UnityEngine;

public class WinCondition : MonoBehaviour
{
    [SerializeField] private GameObject textWin;
    [SerializeField] private GameObject textLoss;
    [SerializeField] private EnemyController enemyBoss;
    [SerializeField] private PlayerController player;


    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Checked every frame, so the loss text is shown again as long as health is zero or below.
        if (player.health <= 0)
        {
            Loss();
        }
    }

    void Loss()
    {
        textLoss.SetActive(true);
    }

    private void OnTriggerEnter(Collider other)
    {
        // The player entering the trigger shows the win text only if the boss is already dead.
        if(other.tag == "Player" && enemyBoss.health <= 0)
        {
            textWin.SetActive(true);
        }
    }
}
