using UnityEngine;
using player;

namespace entities 
{
    public class Vent : Structure 
    {
        [SerializeField] private Vector2 force;

        /// <summary>
        /// Pushes the player who walks over the vent with its force.
        /// </summary>
        public void perform(Player player)
        {
            player.m_Rigidbody2D.AddForce(force);
        }
    }
}
