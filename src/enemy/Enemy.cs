using UnityEngine;
using System;
using entities;
using healthsystem;
using customAnimator;

namespace enemy
{
    /// <summary>
    /// An enemy always carries health, sprite, box collider and animator.
    /// </summary>
    [RequireComponent(typeof(HSEnemy))]
    [RequireComponent(typeof(SpriteRenderer))]
    [RequireComponent(typeof(BoxCollider2D))]
    [RequireComponent(typeof(SingleAnimator))]
    public class Enemy : Movement
    {
        /// <summary>
        /// flip records that the sprite currently faces right, so the sprite is flipped only when
        /// the player changes side.
        /// </summary>
        private bool flip = false;
        /*
         * flipControl();
         * parameters: a player gameobject
         * return: void
         * 
         * According to the name, the method will flip the enemy towards the player with the
         * help of Boolean.
         */
        public void flipControl(GameObject player)
        {
            if (isGameObjectRight(player) && !flip)
            {
                flipX();
                flip = true;
            }
            else if(!isGameObjectRight(player) && flip)
            {
                flipX();
                flip = false;
            }
            
        }
        /*
         * moveTowardsPlayer();
         * parameters: player, distance, x-axis, y-axis
         * return: void
         * 
         * This method basically will move the enemies towards player (if needed),
         * the movement will be according to the distance required (z-axis will be static)
         * x-axis means only the movement of x-axis will be allowed, y-axis will not be supported for now.
         */
        public void moveTowardsPlayer(GameObject player, float distance, bool x, bool y = false)
        {
            // Vertical chasing is not supported; asking for it moves nothing at all, even along x.
            if (y)
            {
                Debug.Log("y movement not implemented yet");
                    return;
            }
            if (x)
            {
                if (isGameObjectRight(player))
                {
                    move(distance, 0f, true);
                }
                else
                {
                    move(-distance, 0f, true);
                }
            }
        }

        /*
         * throwProjectile();
         * parameters: offset & projectile
         * return: void 
         * 
         * This method basically spawns the projectile. 
         */
        public void throwProjectile(Vector2 offset, GameObject projectile)
        {
            spawnInstance(projectile, getPos() + getProjectileOffset(offset));
        }

        /*
         * getProjectileOffset();
         * parameters: offset, a Vector2
         * return: Vector3, a coordinate of 3 dimensions (xyz)
         * 
         * The method basically follows the flip of enemy and player. If flip is false, the vector3 will be positive, for flip is true, it will ba negative.
         */
        Vector3 getProjectileOffset(Vector2 offset)
        {
            // Offsets are authored for a left-facing enemy; facing right mirrors x. Offset (0.5,
            // 0.2) spawns at (-0.5, 0.2) when facing left.
            if (flip)
            {
                return new Vector3(offset.x, offset.y);
            }
            return new Vector3(-offset.x, offset.y);
        }
    }

}
