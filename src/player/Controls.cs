/*
 * Drives the player each frame from the condition checks, choosing one animation or action per
 * frame in a fixed priority order. Melee and throws run as coroutines that play a one-shot
 * animation with idle passed as the follow-up. When the shared static playable flag is cleared, it
 * spawns the dancer object, gives it the dance animation and deactivates the player; isDancing
 * makes this happen once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using customAnimator;
using ui;
using healthsystem;
using data;

namespace player
{
    [RequireComponent(typeof(SingleAnimator))]
    [RequireComponent(typeof(HSPlayer))]
    public class Controls : Conditions
    {
        //Static Variables 
        public static bool playable = true;

        SingleAnimator animator;

        [SerializeField] HSPlayer hp;
        [SerializeField] PlayerAnimations animations;
        [SerializeField] GameObject dancer;
        [SerializeField] GameObject levelComplete;

        // Start is called before the first frame update
        void Start()
        {
            animator = GetComponent<SingleAnimator>();
            animator.setAni(animations.getIdle());
            animator.startAnimation();
        }

        // Update is called once per frame
        void Update()
        {
            //normal playable controls
            if(playable)
            {
                controls();
            } else
            {
                if (!isDancing)
                {
                    // Set before spawning so the dancer is created only once.
                    isDancing = true;
                    //end level
                    GameObject g = spawnInstance(dancer, transform.position);
                    g.GetComponent<SingleAnimator>().setAni(animations.getDance());

                    // Deactivating the player stops its Update and its running coroutines.
                    gameObject.SetActive(false);
                }
            }
        }

        public IEnumerator damage()
        {
            // Finishes only when the animator's coroutine finishes, so callers that wait on it
            // wait for the whole animation.
            yield return StartCoroutine(animator.noneLoopAnimation(animations.getDamage(), animations.getIdle()));
        }

        public IEnumerator flash()
        {
            yield return StartCoroutine(animator.noneLoopAnimation(animations.getFlash(), animations.getIdle()));
        }

        public IEnumerator meleeAttack()
        {
            // While the melee flag is set it blocks the crouch, fire, run and idle checks, and the
            // attack collider is enabled only for the length of the strike.
            setIsMelee(true);
            setCircleColliderEnabled(attack, true);
            // Damage is applied at once, at the start of the swing, not when the animation ends.
            attack.GetComponent<Attack>().attack();
            yield return StartCoroutine(animator.noneLoopAnimation(animations.getMelee(), animations.getIdle()));
            setIsMelee(false);
            setCircleColliderEnabled(attack, false);
        }

        public IEnumerator projectileAttack()
        {
            // canFire already set the flag; it is cleared when the projectile returns to the
            // player, not when this coroutine ends.
            setIsWeaponFired(true);

            float x = 0.2f;
            float y = 0;

            Vector3 offset;

            if (isRight())
            {
                offset = new Vector3(x, y);
            }
            else
            {
                offset = new Vector3(-x, y);
            }

            // The weapon is chosen by offense: offense 1 picks weapons[0] and offense 2 picks
            // weapons[1], so offense must be between 1 and weapons.Length.
            GameObject g = spawnInstance(weapons[hp.getOffense()-1], getPos() + offset);
            // The thrower must be assigned before the projectile's Start runs, because Start reads
            // the thrower's facing.
            g.GetComponent<Projectile>().setPlayer(this.GetComponent<HSPlayer>());

            yield return StartCoroutine(animator.noneLoopAnimation(animations.getThrowing(), animations.getIdle()));
            setIsRunning(false);
        }

        bool isJumpFinished()
        {
            // Landing edge: a jump was recorded and the controller reports the player grounded
            // again.
            return (getHasJumped() && !isJumping());
        }

        bool isJumpStart()
        {
            // Takeoff edge: the player is airborne and no jump has been recorded yet.
            return (isJumping() && !getHasJumped());
        }

        void controls()
        {
            {//Conditionals
                // Only the first matching branch runs each frame: idle, then landing, then
                // takeoff, then actions driven by input or motion.
                if (canIdle())
                {
                    animator.setAni(animations.getIdle());
                }
                else if (isJumpFinished())//After Jump
                {
                    setHasJumped(false);
                    GetComponent<Rigidbody2D>().drag = 1;
                    animator.setAni(animations.getRun());
                }
                else if (isJumpStart())//Jump
                {
                    animator.setAni(animations.getJump());
                    setHasJumped(true);
                }
                else if (isInput() || isMoving())
                {
                    // Inside this branch crouch beats melee, melee beats throw and throw beats
                    // run, so a crouch press on the same frame suppresses an attack.
                    if (canCrouch())
                    {
                        animator.setAni(animations.getCrouch());
                    }
                    else if (canMelee())
                    {
                        StartCoroutine(meleeAttack());
                    }
                    else if (canFire())
                    {
                        StartCoroutine(projectileAttack());
                    }
                    else if (canRun())
                    {
                        animator.setAni(animations.getRun());
                    }
                }
            }
        }
    }
}
