/*
 * Holds the player's state flags and the checks that decide which action may begin this frame.
 * Most can* checks are edge triggers: they return true only on the frame a state is entered, by
 * flipping their flag, and they clear the flag once the condition lapses. That way callers switch
 * an animation once rather than every frame. Crouching and standing swap which box collider is
 * enabled, the main body's or the crouch object's. Grounding and movement come from the linked
 * character controller, and button presses come from InputData.
 */
using UnityEngine;
using entities;
using healthsystem;
using data;

namespace player
{
    public class Conditions : Entity
    {
        //Booleans
        bool isClimbing = false;
        bool isMelee = false;
        bool isRunning = false;
        bool isCrouched = false;
        /// <summary>
        /// Blocks further throws while true, and canFire sets it when a throw begins.
        /// </summary>
        bool isWeaponFired = false;
        /// <summary>
        /// Set when the jump animation starts and cleared on landing, which lets the caller detect
        /// takeoff and landing as separate edges.
        /// </summary>
        bool hasJumped = false;
        protected bool isDancing = false;
        /// <summary>
        /// Starts true, so canIdle does not report an idle edge on the first frame.
        /// </summary>
        private bool isStationary = true;

        //GameObjects
        [SerializeField] public GameObject crouch;
        [SerializeField] public GameObject attack;
        [SerializeField] public GameObject groundLine;
        [SerializeField] PlatformerCharacter2D p;
        [SerializeField] public GameObject[] weapons;

        //Getters and Setters
        public bool getHasJumped()
        {
            return hasJumped;
        }

        public void setHasJumped(bool b)
        {
            hasJumped = b;
        }

        //Setters
        public void setIsClimbing(bool isClimbing)
        {
            this.isClimbing = isClimbing;
        }

        public void setIsMelee(bool isMelee)
        {
            this.isMelee = isMelee;
        }

        public void setIsWeaponFired(bool isWeaponFired)
        {
            this.isWeaponFired = isWeaponFired;
        }

        public void setIsRunning(bool isRunning)
        {
            this.isRunning = isRunning;
        }

        public void setIsStationary(bool isStationary)
        {
            this.isStationary = isStationary;
        }

        public void setIsCrouched(bool isCrouched)
        {
            this.isCrouched = isCrouched;
        }

        //Conditions
        public bool isCrouching() //Player presses "S"
        {
            // Pressing down fully gives -1, which passes, while a slight press of -0.3 does not.
            return getAxis("Vertical") < (-0.5);
        }

        public bool isJumping()
        {
            return !p.m_Grounded;
        }

        public bool isMoving()
        {
            return p.isMoving();
        }

        public bool canStand() //Once the player has finished crouching.
        {
            // Standing needs the crouch input released and no overlap reported by isOverlap(0,
            // 0.4f). On success it re-enables the standing collider, so canMelee, canFire, canRun
            // and canIdle, which all call this, also restore the standing collider as a side
            // effect.
            if (!isCrouching() && !isOverlap(0, 0.4f))
            {
                setBoxColliderEnabled(gameObject, true);
                setBoxColliderEnabled(crouch, false);
                return true;
            }

            return false;
        }

        public bool canCrouch()//Player presses "S"
        {
            // A crouch needs the player grounded and not mid-melee, and only the first qualifying
            // frame swaps the colliders and returns true.
            if (isCrouching() && p.m_Grounded && !isMelee)
            {
                if (!isCrouched)
                {
                    // The character reads the same state to refuse a jump while crouched.
                    isCrouched = p.isCrouch = true;
                    setBoxColliderEnabled(gameObject, false);
                    setBoxColliderEnabled(crouch, true);
                    return true;
                }

                return false;
            }

            // Any frame that fails the conditions clears the flag, so the next press counts as a
            // new crouch; the colliders are swapped back only by canStand.
            isCrouched = p.isCrouch = false;
            return false;
        }

        public bool canMelee() // Player presses "Mouse1"
        {
            if (InputData.isMeleePressed() && !isMelee && !isWeaponFired && p.m_Grounded && canStand())
            {
                return true;
            }

            return false;
        }

        public bool canFire() //Player presses "Left Ctrl"
        {
            if (InputData.isFirePressed() && canStand() && !isMelee)
            {
                // Sets the flag here and never clears it within this class, so only one throw
                // happens until the returning projectile resets it.
                if (!isWeaponFired)
                {
                    isWeaponFired = true;
                    return true;
                }

                return false;
            }

            return false;
        }

        public bool canRun()
        {
            if (p.isMoving() && canStand() && !isMelee && p.m_Grounded)
            {
                if (!isRunning)
                {
                    isRunning = true;
                    return true;
                }

                return false;
            }

            isRunning = false;
            return false;
        }

        public bool canIdle()
        {
            // Idle also needs no input, so holding a key without moving prevents the idle edge.
            if (!p.isMoving() && !isInput() && canStand() && !isMelee && p.m_Grounded)
            {
                if (!isStationary)
                {
                    isStationary = true;
                    return true;
                }

                return false;
            }

            isStationary = false;
            return false;
        }

        public bool isRight()
        {
            // Facing comes from the sign of the local X scale: positive means right, and zero or
            // negative counts as left.
            return gameObject.GetComponent<Rigidbody2D>().transform.localScale.x > 0;
        }
    }
}
