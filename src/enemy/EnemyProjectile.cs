using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using healthsystem;
using entities;

namespace enemy
{
    /// <summary>
    /// A thrown object that damages the player through its own HSEnemy offense and expires after
    /// lifetime seconds.
    /// </summary>
    [RequireComponent(typeof(SpriteRenderer))]
    [RequireComponent(typeof(Rigidbody2D))]
    [RequireComponent(typeof(HSEnemy))]
    public class EnemyProjectile : Entity
    {
        [SerializeField]
        private int force;
        [SerializeField]
        private int rotation;
        [SerializeField]
        bool horizontal = true;
        [SerializeField]
        private float lifetime;
        [SerializeField]
        private GameObject player;

        void Start()
        {
            // Without an assigned player it finds one at start, and aims only once, toward the
            // player's side at spawn time.
            if (this.player == null)
            {
                this.player = getPlayer();
            }
            if (horizontal)
            {
                horiThrow(isGameObjectRight(this.player));
            }
            else
            {
                Debug.Log("Vertical not implemented yet...");
            }
        }
        /*
         * horiThrow();
         * parameters: a boolean - right - aka player is at the right or not (false = left)
         * return: void
         * 
         * The method is to throw the projectiles horizontally - i.e, upon player at which position
         * of enemy - the enemy (a projectile) will be thrown at that particular direction. 
         * The force is based on the respective value of enemy's inspector's setting value.
         */
        void horiThrow(bool right)
        {
            if (!right)
            {
                // force is negated in place, so later uses such as reverse see the signed
                // direction.
                force = -force;
            }
            else
            {
                flipX();
            }
            // A single impulse; the projectile then moves under physics with no further steering.
            GetComponent<Rigidbody2D>().AddForce(new Vector2(force, 0));
            if (rotation != 0)
            {
                StartCoroutine(rotate());
            }
            StartCoroutine(countdown());
        }
        /*
         * countdown();
         * parameters: none
         * return: IEnumerator
         * 
         * The method basically is used to destroy at certain given time (lifetime)
         * The time is sometimes used to let particles finish.
         */
        IEnumerator countdown()
        {
            yield return new WaitForSeconds(lifetime);
            Destroy(this.gameObject);
        }
        /*
         * rotate();
         * parameters: none
         * return: IEnumerator
         * 
         * This is a recursive method - it basically rotates the projectile timely.
         * 
         * if rotation is 0, it WON'T rotate.
         */
        IEnumerator rotate()
        {
            // Rotates every 0.05 s for as long as the object lives; each pass starts a fresh
            // coroutine.
            this.rotate(rotation);
            yield return new WaitForSeconds(0.05f);
            StartCoroutine(rotate());
        }
        /*
         * reverse();
         * parameters: none
         * return: void
         * 
         * According to name, the method basically will push the projectile back the other way and flip it.
         */
        public void reverse()
        {
            // Twice the force against the current travel both cancels the original impulse and
            // sends it back at the same strength.
            GetComponent<Rigidbody2D>().AddForce(new Vector2(-force * 2, 0));
            flipX();
        }

        void Update()
        {

        }
        /*
         * OnTriggerEnter2D();
         * parameters: coll
         * return: void
         * 
         * The method basically detects if the projectile hits a projectile or an interactive object.
         */
        void OnTriggerEnter2D(Collider2D coll)
        {
            // Both projectiles damage each other by offense; this one is destroyed at once.
            if (coll.CompareTag("Projectile"))
            {
                coll.GetComponent<HSEnemy>().damage(this.GetComponent<HSEnemy>().getOffense());
                Destroy(this.gameObject);
            }
            if (coll.CompareTag("Interactive"))
            {
                Destroy(this.gameObject);
            }
        }
    }
}
