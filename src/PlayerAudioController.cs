/*
 * Drives player sounds from events: the footstep source is enabled while movement input is held
 * and disabled when idle, and the attack clip plays once per attack event.
 */
using UnityEngine;

public class PlayerAudioController : MonoBehaviour
{
    [SerializeField] private AudioSource m_audioSource;
    [SerializeField] private PlayerController m_playerController;
    [SerializeField] private PlayerCombat m_playerCombat;
    [SerializeField] private AudioClip m_attackSound;
    [SerializeField] private AudioSource m_attackAudioSource;
    // Start is called before the first frame update
    void Start()
    {
        // The controllers raise these events with ?.Invoke, so no sound plays until these
        // subscriptions exist.
        m_playerController.onPlayerMovement += MoveSound;
        m_playerController.onPlayerIdle += MoveSoundStop;
        m_playerCombat.onPlayerAttack += AttackSound;
    }

    void MoveSound()
    {
        m_audioSource.enabled = true;
    }

    void MoveSoundStop()
    {
        m_audioSource.enabled = false;
    }
    void AttackSound()
    {
        m_attackAudioSource.PlayOneShot(m_attackSound);
    }
}
