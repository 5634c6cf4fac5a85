using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using enemy;

namespace healthsystem
{
    /// <summary>
    /// Enemy health with a short damage cooldown and an optional invulnerable flag.
    /// </summary>
    public class HSEnemy : HealthSystem
    {
        private float recoverTime = 0.1f;
        [SerializeField]
        private string tagName = "Enemy";
        private bool recovering = false;
        [SerializeField]
        bool invinsible = false;

        void Start()
        {
            // Forces every enemy sprite onto the "Enemy" sorting layer, whatever the prefab set.
            this.GetComponent<SpriteRenderer>().sortingLayerName = "Enemy";
            // Tag comes from the inspector so bosses and projectiles can reuse this class; the
            // player's trigger checks rely on these tags.
            this.tag = tagName;
        }
        /*
         * damage();
         * parameters: a int, damage
         * return: void
         * 
         * Timed for animation, the method basically makes the character recover from damage. When it
         * is dead, the enemy can be destroyed.
         */
        public void damage(int dm)
        {
            if (invinsible)
            {
                return;
            }
            // Hits within recoverTime (0.1 s) of the last one are ignored, so one contact cannot
            // drain health over several frames.
            if (!recovering)
            {
                setRecovering(true);
                this.addHealth(-dm);
                if (!isAlive())
                {
                    // death usually destroys the object; the coroutine below then never resumes,
                    // which is harmless because the object is gone.
                    this.death();
                }
                StartCoroutine(this.recover());
            }
        }
        /*
         * setRecovering();
         * parameters: a boolean, recovering or not 
         * return: void
         * 
         * The method basically checks the condition if the enemy is recovering or not.
         */
        void setRecovering(bool recovering)
        {
            this.recovering = recovering;
        }
        /*
         * recover()
         * parameters: none
         * return: IEnumerator
         * 
         * The method will force wait for the animation timing, before setting recovering to false, to prevent damage bug.
         */
        IEnumerator recover()
        {
            yield return new WaitForSeconds(recoverTime);
            this.setRecovering(false);

        }
        /*
         * death();
         * parameters: none
         * return: void
         * 
         * Upon death, the method will destroy the enemy (along with plays the smoke).
         */
        public override void death()
        {
            this.playSmoke();
            Destroy(this.gameObject);
        }
        /*
         * playSmoke();
         * parameters: none
         * return: void
         * 
         * The method basically plays the smoke (particle system) and goes to that particular position of enemy.
         */
        public void playSmoke()
        {
            // Smoke is only shown when an Enemy component exists, so plain HSEnemy objects die
            // silently.
            Enemy e = GetComponent<Enemy>();
            if (e != null)
            {
                e.spawnInstance(e.getGameObjectResource("smoke"), e.getPos()).GetComponent<ParticleSystem>().Play();
            }
        }

        /*
         * OnTriggerEnter2D();
         * parameters: coll, collider2D
         * return: void
         * 
         * The method detects for collider entering into an enemy, which then use it to check its tag and do the action below.
         */
        void OnTriggerEnter2D(Collider2D coll)
        {
            // A "Death" zone kills an enemy instantly regardless of health or invulnerability.
            if (coll.CompareTag("Death"))
            {
                this.death();
            }
        }
    }

}
