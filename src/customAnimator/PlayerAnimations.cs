/*
 * Holds the player's animations in named slots, filled in the inspector or in one call from an
 * array, and hands each one out through a getter.
 */
using UnityEngine;

namespace customAnimator 
{
	public class PlayerAnimations : MonoBehaviour 
	{
		/// <summary>
		/// Each slot stays null unless it is set in the inspector or by setAnimations.
		/// </summary>
		[SerializeField] private Animation idle;
		[SerializeField] private Animation run;
		[SerializeField] private Animation jump;
		[SerializeField] private Animation melee1;
		[SerializeField] private Animation melee2;
		[SerializeField] private Animation melee3;
		[SerializeField] private Animation death;
		[SerializeField] private Animation crouch;
		[SerializeField] private Animation damage;
        [SerializeField] private Animation throwing;
        [SerializeField] private Animation flash;
        [SerializeField] private Animation dance;

        /// <summary>
        /// Expects at least twelve entries in this fixed order: idle, run, jump, three melee
        /// stages, death, crouch, damage, throwing, flash, dance. A shorter array throws partway
        /// through and leaves the earlier slots already changed.
        /// </summary>
        public void setAnimations(Animation[] anis)
        {
			idle = anis[0];
			run = anis[1];
			jump = anis[2];
			melee1 = anis[3];
			melee2 = anis[4];
			melee3 = anis[5];
			death = anis[6];
            crouch = anis[7];
            damage = anis[8];
            throwing = anis[9];
            flash = anis[10];
            dance = anis[11];
        }
        
        public Animation getThrowing()
        {
            return throwing;
        }

		public Animation getIdle()
		{
			return idle;
		}

		public Animation getRun()
		{
			return run;
		}

		public Animation getJump()
		{
			return jump;
		}

		/// <summary>
		/// Returns only the first melee stage.
		/// </summary>
		public Animation getMelee()
		{
			return melee1;
		}

		public Animation getDeath()
		{
			return death;
		}

        public Animation getCrouch()
        {
            return crouch;
        }
        
        public Animation getDamage()
        {
            return damage;
        }

        public Animation getFlash()
        {
            return flash;
        }

        public Animation getDance()
        {
            return dance;
        }
    }
}
