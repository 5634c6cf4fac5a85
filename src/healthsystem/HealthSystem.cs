using UnityEngine;
using entities;

namespace healthsystem
{
    /// <summary>
    /// Shared health and offense store; health may go below zero and isAlive treats zero or less as
    /// dead.
    /// </summary>
    public abstract class HealthSystem : MonoBehaviour
    {
        [SerializeField]
        private int health;

        [SerializeField]
        private int offense;

        /*
         * getHealth();
         * parameters: none
         * return: int
         * 
         * The method returns the private value of health.
         */
        public int getHealth()
        {
            return health;
        }
        /*
         * addHealth();
         * parameters: int, adding hp
         * return: void
         * 
         * The method adds hp - i.e, healing. The method accepts a int parameter
         * for adding hp.
         */
        public void addHealth(int hp)
        {
            // Negative values deal damage; nothing caps the result at a maximum.
            this.health += hp;
        }
        /*
         * loseHealth();
         * parameters: int, reduce hp
         * return: void
         * 
         * The method reduces hp by the given amount - i.e, player and enemy
         * take damage.
         */
        public void loseHealth(int hp)
        {
            // No lower bound; health can go negative.
            this.health -= hp;
        }
        /*
         * getOffense();
         * parameters: none
         * return: the damage value
         * 
         * The method basically gets the damage value that was set for each and every players.
         */
        public int getOffense()
        {
            return this.offense;
        }
        /*
         * setOffense();
         * parameters: damage
         * return: void
         * 
         * The method sets offense which is bascially damage of the player initiated.
         */
        public void setOffense(int offense)
        {
            this.offense = offense;
        }
        /*
         * isAlive();
         * parameters: none
         * return: boolean
         * 
         * The method checks if the health is above zero.
         */
        public bool isAlive()
        {
            return this.health > 0;
        }
        /*
         * death();
         * parameters: none
         * return: void
         * 
         * Does nothing by default; the other classes override it.
         */
        public virtual void death() { }
    }
}
