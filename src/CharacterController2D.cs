using UnityEngine;
using UnityEngine.Events;

public class CharacterController2D : MonoBehaviour
{
	[SerializeField] private bool m_AirControl = false;                         // Whether or not a player can steer while jumping;
	[SerializeField] private LayerMask m_WhatIsGround;                          // A mask determining what is ground to the character
	[SerializeField] private Transform m_GroundCheck;                           // A position marking where to check if the player is grounded.
	[SerializeField] private Transform m_CeilingCheck;                          // A position marking where to check for ceilings
	[SerializeField] private Collider2D m_CrouchDisableCollider;                // A collider that will be disabled when crouching

	const float k_GroundedRadius = .2f; // Radius of the overlap circle to determine if grounded
	private bool m_Grounded;            // Whether or not the player is grounded.
	const float k_CeilingRadius = .2f; // Radius of the overlap circle to determine if the player can stand up
	private Rigidbody2D m_Rigidbody2D;
	private bool m_FacingRight = true;  // For determining which way the player is currently facing.
	private Vector3 m_Velocity = Vector3.zero;
    [Header("Stairs")]
    [Space]
	private bool m_onStairs = false;
    [SerializeField] private LayerMask stairs;
    private RaycastHit2D hitInfo;
    const float k_stairsLenght = 1f;
    [Header("Events")]
    [Space]
    public UnityEvent OnLandEvent;

	[System.Serializable]
	public class BoolEvent : UnityEvent<bool> { }
    public BoolEvent OnCrouchEvent;
	private bool m_wasCrouching = false;
    internal bool goingOnStairs = false;

    private void Awake()
    {
        m_Rigidbody2D = GetComponent<Rigidbody2D>();

        if (OnLandEvent == null)
            OnLandEvent = new UnityEvent();

        if (OnCrouchEvent == null)
            OnCrouchEvent = new BoolEvent();
    }

    private void FixedUpdate()
    {
        // A downward ray of length 1 against the stairs mask decides stair mode every physics
        // step.
        hitInfo = Physics2D.Raycast(transform.position, Vector2.down, k_stairsLenght, stairs);

        if (hitInfo) {
            // Moving on stairs snaps to the stair's x and goes kinematic; standing still only
            // freezes physics.
            if (m_Rigidbody2D.velocity != Vector2.zero) {
                onStairs(true);
            } else {
                m_Rigidbody2D.bodyType = RigidbodyType2D.Kinematic;
            }
            
            // Grounded stays false on stairs, so jumping is unavailable there.
            m_Grounded = false;
    
        } else {
            // Leaving stairs restores a dynamic body before the ground test.
            onStairs(false);

            bool wasGrounded = m_Grounded;
            m_Grounded = false;

            // The player is grounded if a circlecast to the groundcheck position hits anything designated as ground
            // This can be done using layers instead but Sample Assets will not overwrite your project settings.
            Collider2D[] colliders = Physics2D.OverlapCircleAll(m_GroundCheck.position, k_GroundedRadius, m_WhatIsGround);
            for (int i = 0; i < colliders.Length; i++)
            {
                // Ignores the player's own collider, so its layer may be in the ground mask.
                if (colliders[i].gameObject != gameObject)
                {
                    m_Grounded = true;

                    // Landing fires only on the step where grounded turns from false to true.
                    if (!wasGrounded)
                    {
                        OnLandEvent.Invoke();
                        // Restores dynamics if the player landed while still kinematic from the
                        // stairs.
                        if (m_Rigidbody2D.bodyType == RigidbodyType2D.Kinematic)
                        {
                            m_Rigidbody2D.bodyType = RigidbodyType2D.Dynamic;
                        }
                    }
                }
            }
        }
    }

    public void Move(float move, bool crouch, bool jump) {
        if (hitInfo) {
            // On stairs, input drives vertical speed directly; e.g. move 0.5 gives 1.5 upward.
            m_Rigidbody2D.velocity = new Vector2(0, move * 3);
            goingOnStairs = true;
        } else {
            goingOnStairs = false;
            // If crouching, check to see if the character can stand up
            if (!crouch) {
                // If the character has a ceiling preventing them from standing up, keep them crouching
                if (Physics2D.OverlapCircle(m_CeilingCheck.position, k_CeilingRadius, m_WhatIsGround)) {
                    // Forces crouch while a ceiling is within 0.2 of the check point.
                    crouch = true;
                }
            }

            //only control the player if grounded or airControl is turned on
            if (m_Grounded || m_AirControl) {
                // If crouching
                if (crouch) {
                    // The crouch event fires once on entering crouch, not every frame.
                    if (!m_wasCrouching) {
                        m_wasCrouching = true;
                        OnCrouchEvent.Invoke(true);
                    }
                }
                else {
                    // Move the character by finding the target velocity
                    Vector3 targetVelocity = new Vector2(move * 10f, m_Rigidbody2D.velocity.y);
                    // And then smoothing it out and applying it to the character
                    m_Rigidbody2D.velocity = Vector3.SmoothDamp(m_Rigidbody2D.velocity, targetVelocity, ref m_Velocity, 0.05f);

                    // If the input is moving the player right and the player is facing left...
                    if (move > 0 && !m_FacingRight)
                    {
                        // ... flip the player.
                        Flip();
                    }
                    // Otherwise if the input is moving the player left and the player is facing right...
                    else if (move < 0 && m_FacingRight)
                    {
                        // ... flip the player.
                        Flip();
                    }

                    if (m_wasCrouching)
                    {
                        m_wasCrouching = false;
                        OnCrouchEvent.Invoke(false);
                    }
                }
            }
            // If the player should jump...
            if (m_Grounded && jump)
            {
                // Add a vertical force to the player.
                m_Grounded = false;
                // An impulse of 400 as force in one step; clearing grounded stops a repeat next
                // call.
                m_Rigidbody2D.AddForce(new Vector2(0f, 400f));
            }
        }

        
    }

    private void Flip()
    {
        // Switch the way the player is labelled as facing.
        m_FacingRight = !m_FacingRight;

        // Multiply the player's x local scale by -1.
        Vector3 theScale = transform.localScale;
        // Flipping the scale mirrors children too, including colliders and spawn points.
        theScale.x *= -1;
        transform.localScale = theScale;
    }
    void onStairs(bool state) {
        m_Rigidbody2D.bodyType = (state == true) ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic;
        // Centres the player on the stair's x and keeps height when entering stair mode.
        transform.position = (state == true) ? new Vector2(hitInfo.transform.position.x, transform.position.y) : transform.position;
    }
}
