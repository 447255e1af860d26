/*
 * Moves and turns the player from raw axis input and tracks its health. Update reads input, raises
 * onPlayerMovement or onPlayerIdle each frame, turns toward the input direction and feeds the
 * animator speed; FixedUpdate moves the rigidbody along its facing, at dashSpeed when Space is
 * held and the dash cooldown allows. GetDamage lowers health, updates the health bar and on death
 * disables this and the combat script.
 */
using UnityEngine;

public class PlayerController : Entity
{
    public Animator animator;
    [SerializeField] private float turnSpeed = 360;
    [SerializeField] private float moveSpeed;
    [SerializeField] private Rigidbody _rb;
    private Vector3 _input;
    [SerializeField] private float dashSpeed;
    public float dashRate = 2f;
    float nextDashTime = 0f;
    public HealthBar healthBar;
    [SerializeField] PlayerController m_playerController;
    [SerializeField] PlayerCombat m_playerCombat;
    [SerializeField] PlayerAudioController m_playerAudioController;
    public System.Action onPlayerMovement;
    public System.Action onPlayerIdle;

    // Start is called before the first frame update
    void Start()
    {
        healthBar.SetMaxHealth(health);
    }

    // Update is called once per frame
    void Update()
    {
        GatherInput();
        Look();
        animator.SetFloat("Speed", Mathf.Abs(_input.magnitude));
    }

    private void FixedUpdate()
    {
        Move();
    }

    void GatherInput()
    {
        _input = new Vector3(Input.GetAxisRaw("Horizontal"), 0, Input.GetAxisRaw("Vertical"));
        if (_input != Vector3.zero)
        {
            // Raised on every frame input is held, not only on change, so listeners must tolerate
            // repeats.
            onPlayerMovement?.Invoke();
        }
        else
        {
            onPlayerIdle?.Invoke();
        }
    }

    void Look()
    {
        if (_input != Vector3.zero)
        {
            // Rotating input 45 degrees about Y skews the axes, e.g. pressing up, (0,0,1), becomes
            // about (0.71,0,0.71).
            var matrix = Matrix4x4.Rotate(Quaternion.Euler(0f, 45, 0f));
            var skewedInput = matrix.MultiplyPoint3x4(_input);

            var relative = (transform.position + skewedInput) - transform.position;
            var rotation = Quaternion.LookRotation(relative, Vector3.up);

            transform.rotation = Quaternion.RotateTowards(transform.rotation, rotation, turnSpeed * Time.deltaTime);
        }
    }

    void Move()
    {
        if (Input.GetKey(KeyCode.Space) && Time.time >= nextDashTime)
        {
            HabilityDash();
            nextDashTime = Time.time + 1f / dashRate;
        }
        else
        {
            // Movement follows transform.forward scaled by 1 whenever input is held, so the
            // direction comes from Look's rotation rather than straight from the input.
            _rb.MovePosition(transform.position + (transform.forward * _input.normalized.magnitude) * moveSpeed * Time.deltaTime);
        }
    }

    void HabilityDash()
    {
        _rb.MovePosition(transform.position + (transform.forward * _input.normalized.magnitude) * dashSpeed * Time.deltaTime);
    }

    public void GetDamage(float cantDamageReceived)
    {
        health -= cantDamageReceived;
        healthBar.SetHealth(health);
        if (health > 0)
        {
            animator.SetTrigger("Hit");
        }
        else if (health <= 0)
        {
            animator.SetBool("IsDead?", true);
            this.enabled = false;
            m_playerCombat.enabled = false;
        }

    }
}
