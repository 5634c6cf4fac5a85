/*
 * Tags its object "Bounce" and holds a bounce flag and a 0.5 second recovery time for other code
 * to read and set.
 */
using UnityEngine;
using entities;
using player;

namespace blocks
{
    public class Bounce : Entity
    {
        private float recoverTime = 0.5f;
        private bool hasBounced;
        private PlayerPhysics p;
        
        private void Start() {
            gameObject.tag = "Bounce";
            // Requires an object named "Player" with a PlayerPhysics component in the scene when
            // Start runs.
            p = GameObject.Find("Player").GetComponent<PlayerPhysics>();
        }

        public bool getHasBounced()
        {
            return hasBounced;
        }

        public void setHasBounced(bool hasBounced)
        {
            this.hasBounced = hasBounced;
        }

        public float getRecoverTime()
        {
            return recoverTime;
        }
    }
}
