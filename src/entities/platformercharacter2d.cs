using UnityEngine;

namespace entities
{
    // Usage: For player
    public class PlatformerCharacter2D : Movement
    {
        [SerializeField]
        private float m_MaxSpeed = 10f;
        [SerializeField]
        private float m_JumpForce = 400f;
        [Range(0, 1)]
        [SerializeField]
        private float m_CrouchSpeed = .36f;
        [SerializeField]
        private float k_GroundedRadius = .07f;

        [SerializeField]
        private bool m_AirControl;
        [SerializeField]
        private LayerMask m_WhatIsGround;
        public Transform m_GroundCheck;
        public bool m_Grounded;

        public bool isCrouch;
        public Transform m_CeilingCheck;

        private const float k_CeilingRadius = 0.01f;

        public Rigidbody2D m_Rigidbody2D;
        private bool m_FacingRight = true;


        public bool isMoving()
        {
            // checks if player is moving or not
            return (getAxis("Horizontal") != 0);
        }

        private void Awake()
        {
            // Setting up references.
            m_GroundCheck = transform.Find("GroundCheck");
            m_CeilingCheck = transform.Find("CeilingCheck");
            m_Rigidbody2D = GetComponent<Rigidbody2D>();
        }

        private void FixedUpdate()
        {
            // Reset every physics step; only a ground collider overlapping the check circle this
            // step sets it again.
            m_Grounded = false;

            // checks for collisions within the circle, if any of them are in the grounds layer, set grounded to true
            Collider2D[] colliders = Physics2D.OverlapCircleAll(m_GroundCheck.position, k_GroundedRadius, m_WhatIsGround);
            for (int i = 0; i < colliders.Length; i++)
            {
                // This object's own colliders are skipped, so it does not count as standing on
                // itself.
                if (colliders[i].gameObject != gameObject)
                {
                    m_Grounded = true;
                }
            }
        }

        public void Move(float move, bool crouch, bool jump)
        {
            // control while on the ground or can control airborne movemnet
            if (m_Grounded || m_AirControl)
            {
                // Crouch only scales speed; for move 1 the speed is 0.36 * 10 = 3.6.
                move = (crouch ? move * m_CrouchSpeed : move);
                m_Rigidbody2D.velocity = new Vector2(move * m_MaxSpeed, m_Rigidbody2D.velocity.y);
                // Flips direction
                if (move > 0 && !m_FacingRight)
                    Flip();
                else if (move < 0 && m_FacingRight)
                    Flip();
            }

            // A jump also needs zero vertical velocity, and isCrouch, not the crouch argument,
            // blocks it.
            if ((m_Grounded && jump) && !isCrouch && (GetComponent<Rigidbody2D>().velocity.y == 0))
            {
                // Clearing the flag stops a second jump before the next ground check in
                // FixedUpdate.
                m_Grounded = false;
                m_Rigidbody2D.AddForce(new Vector2(0f, m_JumpForce));
            }
        }

        private void Flip()
        {
            // Switch the way the player is labelled as facing.
            m_FacingRight = !m_FacingRight;
            // Multiply the player's x local scale by -1.
            Vector3 theScale = transform.localScale;
            // Flipping the scale mirrors child transforms too, such as the ground and ceiling
            // checks.
            theScale.x *= -1;
            transform.localScale = theScale;
        }
    }
}
