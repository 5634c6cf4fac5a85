using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using customAnimator;

namespace enemy
{
    /// <summary>
    /// Idle until the player is within 3 units in x, runs toward them, then throws while within 1.5
    /// units.
    /// </summary>
    public class ThrowingPizzaTrooper : ComplexEnemy
    {
        [SerializeField]
        private customAnimator.Animation idle, running, throwing;
        [SerializeField]
        private Vector2 offset = new Vector2(0, 0);
        [SerializeField]
        private GameObject player, projectile;

        private SingleAnimator animator;

        void Start()
        {
            if (this.player == null)
            {
                this.player = getPlayer();
            }
            animator = GetComponent<SingleAnimator>();
            this.animator.setAni(idle);
            this.animator.startAnimation();
            this.StartCoroutine(refresh());
        }
        void Update()
        {
            flipControl(this.player);
        }
        /*
         * refresh();
         * parameters: none
         * return: IEnumerator
         * 
         * The method basically checks if player is in range of Throw or Run or sets to idle.
         */
        IEnumerator refresh()
        {
            // Polls range every 0.1 s; exactly one of refresh, throwAction or runAction is active
            // at a time.
            yield return new WaitForSeconds(0.1f);
            if (this.isInThrowRange())
            {
                this.animator.setAni(throwing);
                this.StartCoroutine(throwAction());
            }
            else if (this.isInRunRange())
            {
                this.animator.setAni(running);
                this.StartCoroutine(runAction());
            }
            else
            {
                this.animator.setAni(idle);
                this.StartCoroutine(refresh());
            }
        }
        /*
         * throwAction();
         * parameters: none
         * return: IEnumerator
         * 
         * The method basically, as name, - makes the enemy to throw the projectile. - i.e, method above and checks for interval and calls refresh.
         */
        IEnumerator throwAction(int count = 0)
        {
            yield return new WaitForSeconds(0.1f);
            count++;
            // Throws after ten 0.1 s ticks in range, about once per second; the count resets to 0
            // after each throw.
            if (count >= 10)
            {
                this.throwProjectile(this.offset, this.projectile);
                this.StartCoroutine(throwAction());
            }
            else if (this.isInThrowRange())
            {
                this.StartCoroutine(throwAction(count));
            }
            else
            {
                this.StartCoroutine(refresh());
            }
        }
        /*
         * runAction();
         * parameters: none
         * return: IEnumerator
         * 
         * The method basically,as name, - makes the enemy to toward player and checks if in run range, it will run,
         * if it is in thrown range, it will stop and throw projectile.
         */
        IEnumerator runAction()
        {
            moveTowardsPlayer(this.player, 0.1f, true);
            yield return new WaitForSeconds(0.1f);
            if (isInRunRange())
            {
                this.StartCoroutine(runAction());
            }
            else
            {
                this.StartCoroutine(refresh());
            }
        }
        bool isInRunRange()
        {
            // Run range excludes throw range, so 1.5 to 3 units runs and under 1.5 throws.
            return isInXRange(this.player, 3f) && !isInThrowRange();
        }
        bool isInThrowRange()
        {
            return isInXRange(player, 1.5f);
        }
    }

}
