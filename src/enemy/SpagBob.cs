using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using customAnimator;

namespace enemy
{
    /// <summary>
    /// Boss that climbs one wall, leaps across 20 units to the other and repeats.
    /// </summary>
    public class SpagBob : Boss
    {
        private bool onRightWall = true;
        private SingleAnimator ani;
        [SerializeField]
        private customAnimator.Animation idle, climbing, jumping;

        public override IEnumerator begin()
        {
            // Boss bar is activated from the boss's health as the fight begins.
            GetComponent<healthsystem.HSBoss>().activateBossBar();
            ani = GetComponent<SingleAnimator>();
            ani.setAni(idle);
            ani.startAnimation();
            yield return new WaitForSeconds(0.2f);
            // Short step off the starting spot before the climb loop starts.
            move(0.62f, 0f, true);
            this.flipX();
            StartCoroutine(climb());
        }
        /*
         * climb();
         * parameters: none
         * return: IEnumerator
         * 
         * This method basically moves the enemies up the wall and wait.
         */
        IEnumerator climb()
        {
            ani.setAni(climbing);
            setSpeed(0.15f);
            yield return StartCoroutine(moveLine(0, 10, false));
            yield return new WaitForSeconds(0.5f);
            StartCoroutine(jump());
        }
        /*
         * jump();
         * parameters: none
         * return: IEnumerator
         * 
         * This method is to move the enemy towards the other frame (wall) and go back to climb (call climb method). 
         */
        IEnumerator jump()
        {
            this.flipX();
            setSpeed(0.5f);
            ani.setAni(jumping);
            int distance = 20;
            if (onRightWall)
            {
                // Starting on the right wall, the first jump goes left; the flag is toggled only
                // after landing.
                distance *= -1;
            }
            yield return StartCoroutine(moveLine(distance, 0, false));
            ani.setAni(climbing);
            yield return new WaitForSeconds(0.5f);
            // climb and jump call each other, so the loop runs until the object is destroyed.
            this.onRightWall = !onRightWall;
            StartCoroutine(climb());
        }
    }
}
