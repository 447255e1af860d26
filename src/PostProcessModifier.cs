using UnityEngine;
using UnityEngine.Rendering;

public class PostProcessModifier : MonoBehaviour
{
    [SerializeField] private VolumeProfile m_profile;
    [SerializeField] private PlayerController player;
    void Awake()
    {

    }
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Reads the player's health each frame without using it yet.
        var playerCurrentHealth = player.health;
    }

}
