using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using entities;
using player;
using ui;
using customAnimator;
using enemy;
using UnityEngine.SceneManagement;
using blocks;

namespace healthsystem
{
    /// <summary>
    /// Player health: hearts display, knockback invulnerability, and dispatch of every touched
    /// hazard or pickup by tag.
    /// </summary>
    public class HSPlayer : HealthSystem
    {
        private bool recovering = false, bumping = false;
        private HealthBar hpBar;

        void Start()
        {
            // Needs an object named "HP Bar"; max is set from the starting health, so health must
            // be configured before Start.
            hpBar = GameObject.Find("HP Bar").GetComponent<HealthBar>();
            hpBar.setMaxPos(this.getHealth());
            hpBar.updateHearts(this.getHealth());
            // Player offense is fixed at 1 here, overriding the inspector value; this is the
            // damage dealt by bouncing on enemies.
            this.setOffense(1);
        }
        /*
         * isRecovering();
         * parameters: none
         * return: a boolean, recovering or not
         * 
         * The method returns a boolean that checks if player is recovering or not.
         */
        public bool isRecovering()
        {
            return recovering;
        }
        /*
         * setRecovering();
         * parameters: a boolean, recovering or not
         * return: void
         * 
         * The method checks for the condition (boolean) for player or the enemy is recovering or not.
         */
        public void setRecovering(bool recovering)
        {
            this.recovering = recovering;
        }
        /*
         * onEnemyTrigger();
         * parameters: a collider2D
         * return: void
         * 
         * Upon collision, the method first checks for offense, if there is any offense, recovering will be True, it will
         * then go to updateHearts (ingame's HUD), continues with isAlive(), if not alive, player is dead.
         * If alive, trigger takes place in recovering.
         */
        void onEnemyTrigger(Collider2D coll)
        {
            // Every enemy, projectile or boss collider needs a HealthSystem; offense 0 means
            // touching it does no harm.
            int dm = coll.GetComponent<HealthSystem>().getOffense();
            if (dm == 0)
            {
                return;
            }
            this.setRecovering(true);
            this.loseHealth(dm);
            hpBar.updateHearts(this.getHealth());
            if (!this.isAlive())
            {
                this.death();
            }
            else
            {
                // A disabled object cannot start coroutines, and recovering would then stay true
                // forever.
                if (isActiveAndEnabled)
                {
                    StartCoroutine(this.recover());
                }
            }
        }
        /*
         * OnTriggerStay2D();
         * parameters: a collider2D
         * return: void
         * 
         * The method basically checks for enemy, projectile or boss and when remained collided, the method
         * will call onEnemyTrigger to do the logic behind it.
         */
        void OnTriggerStay2D(Collider2D coll)
        {
            // Stay is checked as well as Enter so a player still overlapping an enemy after
            // recovery is hit again.
            if (coll.CompareTag("Enemy") || coll.CompareTag("Projectile") || coll.CompareTag("Boss"))
            {
                if (!recovering)
                {
                    this.onEnemyTrigger(coll);
                }
            }
        }

        /*
         * OnTriggerEnter2D();
         * parameters: a collider2D
         * return: void
         * 
         * The method basically checks for enemy, projectile, boss, bounce, death, bumper, falling building, vent and event and tq.
         */
        void OnTriggerEnter2D(Collider2D coll)
        {
            if (coll.CompareTag("Enemy") || coll.CompareTag("Projectile") || coll.CompareTag("Boss"))
            {
                if (!recovering)
                {
                    this.onEnemyTrigger(coll);
                }
            }
            else if (coll.CompareTag("Bounce") && GetComponent<Controls>().isJumping() && !coll.GetComponent<Bounce>().getHasBounced())
            {
                StartCoroutine(this.bounce(coll.GetComponent<Bounce>()));
                // The Bounce collider must have a parent; only an "Enemy"-tagged parent takes
                // damage, using the player's offense.
                if (coll.transform.parent.CompareTag("Enemy"))
                {
                    coll.transform.parent.GetComponent<HSEnemy>().damage(getOffense());
                }
            }
            else if (coll.CompareTag("Death"))
            {
                death();
            }
            else if (coll.CompareTag("Bumper") && !bumping)
            {
                // bumping blocks repeat triggers for 0.5 s so one bumper contact applies its force
                // once.
                bumping = true;
                coll.GetComponent<Bumper>().activate(this.GetComponent<Rigidbody2D>());

                StartCoroutine(this.bump());
            }
            else if (coll.CompareTag("FallingBuildings"))
            {
                FallingBuildings fb = coll.GetComponent<FallingBuildings>();

                // fallEnabled marks the building so the fall starts only on the first touch.
                if (!fb.fallEnabled)
                {
                    fb.fallEnabled = true;
                    StartCoroutine(fb.fall());
                }
            }
            else if (coll.CompareTag("Vent"))
            {
                coll.GetComponent<Vent>().perform(GetComponent<Player>());
            }
            else if (coll.CompareTag("Event"))
            {
                coll.GetComponent<entities.Event>().activate();
            }
        }
        /*
         * bump();
         * parameters: none 
         * return: IEnumerator
         * 
         * The method waits 0.5 seconds before the player can be bumped again.
         */
        public IEnumerator bump()
        {
            yield return new WaitForSeconds(0.5f);
            bumping = false;
        }

        /*
         * bounce();
         * parameters: b, Bounce, offset, float
         * return: IEnumerator 
         * 
         * The method basically pushes player 2 times of rigidbody's down force and move
         * upwards by 60f height.
         * It then wait for the Bounce.getRecoverTime() before setting hasBounced to false.
         */
        public IEnumerator bounce(Bounce b, float offset = 60f)
        {
            var rb = GetComponent<Rigidbody2D>();
            // Downward speed is converted into extra lift: falling at -5 adds 10, so 60 becomes
            // 70. Rising speed reduces the push.
            var power = offset + 2 * -rb.velocity.y;
            b.setHasBounced(true);
            rb.AddForce(new Vector2(0f, power));
            yield return new WaitForSeconds(b.getRecoverTime());
            b.setHasBounced(false);
        }

        /*
         * recover();
         * parameters: none
         * return: IEnumerator
         * 
         * The method basically starts the coroutine called damage starting from the controls script. Then it will flash
         * 5 times and finally player is not recovering (invincibility). 
         */
        IEnumerator recover()
        {
            // The damage animation plays first, then the flashes one after another; together they
            // set how long invulnerability lasts.
            yield return StartCoroutine(GetComponent<Controls>().damage());
            for (int x = 0; x < 5; x++)
            {
                yield return StartCoroutine(this.GetComponent<Controls>().flash());
            }
            this.setRecovering(false);
        }
        /*
         * death();
         * parameters: none
         * return: void
         * 
         * The method deactivates the player and reloads the current scene.
         */
        public override void death()
        {
            Debug.Log("Death only partially implemented...");
            // The player is disabled first so no further triggers fire before the scene reload
            // completes.
            this.gameObject.SetActive(false);
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        }
    }

}
