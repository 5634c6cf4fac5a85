using UnityEngine;

namespace data
{
    /// <summary>
    /// Thin wrappers over Unity's input manager; each name must be defined as a button in the input
    /// settings.
    /// </summary>
    public static class InputData
    {
        /*
         * isPressed()
         * parameters: compares the id of input with Unities' default buttons
         * return: a boolean of true or false
         * 
         * The method basically, retrieves a keybinding and returns if that buttion is being pressed
         */
        public static bool isPressed(string input)
        {
            // GetButtonDown is true only in the frame the button goes down, so holding it does not
            // repeat.
            return UnityEngine.Input.GetButtonDown(input);
        }

        /*
         * isMeleePressed()
         * parameters: none
         * return: boolean
         * 
         * The method is specifically for identifying the melee attack key
         */
        public static bool isMeleePressed()
        {
            return isPressed("Melee");
        }
        /*
         * isFirePressed()
         * parameters: none
         * return: boolean
         * 
         * The method is specifically for identifying the fire key 
         */
        public static bool isFirePressed()
        {
            return isPressed("Fire");
        }

        /*
         * isCrouchPressed()
         * parameters: void
         * return: boolean
         * 
         * The method is specifically for identifying if the crouch button is being pressed
         */
        public static bool isCrouchPressed()
        {
            return isPressed("Crouch");
        }

        public static bool isJumpPressed()
        {
            return isPressed("Jump");
        }

        public static bool isPausePressed()
        {
            return isPressed("Pause");
        }
    }
}
