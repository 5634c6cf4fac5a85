using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

namespace entities
{
    [RequireComponent(typeof(PlatformerCharacter2D))]
    public class Platformer2DUserControl : MonoBehaviour
    {
        private PlatformerCharacter2D m_Character;
        private bool m_Jump;


        private void Awake()
        {
            // Gets a player.Player component as the character, so this object needs that type as
            // well as the required component.
            m_Character = GetComponent<player.Player>();
        }


        private void Update()
        {
            // Once true the jump stays latched until FixedUpdate consumes it, so a press between
            // physics steps is not lost.
            if (!m_Jump)
            {
                // Read the jump input in Update so button presses aren't missed.
                m_Jump = CrossPlatformInputManager.GetButton("Jump");
            }
        }


        private void FixedUpdate()
        {
            // Read the inputs.
            bool crouch = Input.GetKey(KeyCode.LeftControl);
            float h = CrossPlatformInputManager.GetAxis("Horizontal");
            // Pass all parameters to the character control script.
            m_Character.Move(h, crouch, m_Jump);
            // Cleared after every physics step so one press triggers at most one jump attempt.
            m_Jump = false;
        }
    }
}
