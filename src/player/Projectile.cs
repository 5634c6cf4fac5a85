/*
 * Controls the thrown returning weapon. It is pushed forward in the thrower's facing direction,
 * spins continuously, and turns back after hitting an enemy, boss or interactive object, or after
 * travelling 1.6 units from its starting X. On the way back it gets one push and then steps its
 * height toward the player every 0.01 s. Once close, it clears the player's fired flag and
 * destroys itself. setPlayer must be called before Start runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using healthsystem;
using ui;

namespace player
{
    public class Projectile : entities.Entity
    {
        HSPlayer player;
        float distance = 1.6f;
        float origin;
        bool enemyHit = false;
        bool returning = false;

        Rigidbody2D rb;

        // Start is called before the first frame update
        void Start()
        {
            // The starting X is recorded once, and canReturn measures the outward travel from it.
            origin = getXpos();
            rb = GetComponent<Rigidbody2D>();

            int force = 100;

            if (!player.gameObject.GetComponent<Controls>().isRight())
            {
                force *= -1;
            }

            StartCoroutine(refreshRotate());
            rb.AddForce(new Vector2(force, 0));
        }

        IEnumerator refreshRotate()
        {
            // Each call rotates 15 degrees and then starts a fresh copy of itself after 0.05 s, so
            // the spin lasts for the projectile's lifetime.
            rotate(15);
            yield return new WaitForSeconds(0.05f);
            StartCoroutine(refreshRotate());
        }

        // Update is called once per frame
        void Update()
        {
           if(!returning && canReturn())
            {
                // Set before the return push so that the push and the return loop start only once.
                returning = true;
                beginReturnThrow();
            }
        }

        void OnTriggerEnter2D(Collider2D coll)
        {
            if (coll.CompareTag("Enemy") || coll.CompareTag("Boss"))
            {
                HSEnemy hSEnemy = coll.GetComponent<HSEnemy>();

                hSEnemy.damage(this.player.getOffense());
                // A hit makes canReturn true, so the weapon turns back on the next Update.
                enemyHit = true;

               
                if (coll.CompareTag("Boss"))
                {
                    GameObject.Find("Boss Health").GetComponent<BossBar>().updateHPBar(hSEnemy.getHealth());
                }
            }

            if (coll.CompareTag("Interactive"))
            {
                enemyHit = true;
            }
        }

        void beginReturnThrow()
        {
            // The return push is 200, twice the outward 100, with its sign taken from
            // isGameObjectRight for the player.
            int force = 200;
            // Clears the hit flag set during the outward flight.
            enemyHit = false;
            if (!isGameObjectRight(player.gameObject))
            {
                force *= -1;
            }

            rb.AddForce(new Vector2(force, 0));
            StartCoroutine(returnThrow());
        }

        IEnumerator returnThrow()
        {
            float speed = 0.01f;
            float threshold = 0.05f;

            // The vertical step is 0.01 per tick, its sign depends on isGameObjectAbove for the
            // player, and it becomes zero once within 0.05 in Y.
            if(!isGameObjectAbove(player.gameObject))
            {
                speed *= -1;
            }

            if (isInYRange(player.gameObject, threshold))
            {
                speed = 0;
            }

            transform.position = getPos() + new Vector3(0, speed);

            // The weapon is caught when within 0.05 overall or in X alone, and clearing the fired
            // flag lets canFire succeed again.
            if (isInRange(player.gameObject, threshold) || isInXRange(player.gameObject, threshold))
            {
                player.gameObject.GetComponent<Controls>().setIsWeaponFired(false);
                Destroy(this.gameObject);
            }

            yield return new WaitForSeconds(0.01f);
            StartCoroutine(returnThrow());
        }

        public void setPlayer(HSPlayer player)
        {
            this.player = player;
        }

        bool canReturn()
        {
            // With an origin of 2.0, the weapon turns back at X 3.6 or above, or at X 0.4 or
            // below, even without a hit.
            return (enemyHit || getXpos() >= origin + distance || getXpos() <= origin - distance);
        }
    }
}
