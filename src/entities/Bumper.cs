/*
 * Launches a given Rigidbody2D by adding a fixed force and setting its drag, with a hook for
 * subclasses to do more.
 */
using UnityEngine;
using player;

namespace entities 
{
    public class Bumper : Structure 
    {
        [SerializeField] private Vector2 force;
        [SerializeField] private float drag;
        
        public void activate(Rigidbody2D player)
        {
            Debug.Log(player.velocity.y);
            player.AddForce(force);
            // The new drag stays on the body afterwards; nothing here resets it.
            player.drag = drag;
            additionalAction();
            Debug.Log(player.velocity.y);
        }

        protected virtual void additionalAction()
        {

        }
    }
}
