/*
 * Plays one cutscene step for one character. playAnimatedCharacter marks the character active,
 * looks up the AnimateAction for the current step, and runs its animation and movement. It then
 * marks the character inactive, so anything polling isActive can move on. The step counter from
 * SceneEntity indexes the animations and actions arrays in parallel. When no action exists for the
 * step, the character only restarts the animation stored at that index.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using customAnimator;
using entities;

namespace cutscenes
{
    /*
     * A character that can play animations
     * Serves data for the cutscene manager to manage
     * Goes through the animated actions and activates them
     */
    public class AnimatedCharacter : SceneEntity
    {
        [SerializeField]
        customAnimator.Animation[] animations;
        [SerializeField]
        SingleAnimator ani;
        [SerializeField]
        AnimateAction[] actions;

        /// <summary>
        ///  Plays an animated character 
        /// </summary>
        public IEnumerator playAnimatedCharacter()
        {
            this.setActive(true);
            if (this.isAnimatedSequence())
            {
                // Overwrites this step's slot with the action's clip, so getCurrentAnimation and
                // playLoopedAnimation later use it.
                this.animations[this.getStep()] = this.getAnimatedAction().getAnimation();
                if (this.getAnimatedAction().isFlip())
                {
                    this.flipX();
                }
                // Waiting here keeps setActive(false) from running until the whole sequence,
                // including its trailing 0.1 second pause, has finished.
                yield return this.StartCoroutine(this.playAnimatedSequence());
            }
            else
            {
                this.playLoopedAnimation();
            }
            this.setActive(false);
        }

        private bool isAnimatedSequence()
        {
            // Steps past the end of actions count as having no action, and a null entry also means
            // none.
            if(this.getStep() >= this.actions.Length)
            {
                return false;
            }
            return this.actions[this.getStep()] != null;
        }

        private IEnumerator playAnimatedSequence()
        {
            // A looped clip keeps playing while the move runs, and only the move is awaited.
            if (this.getAnimatedAction().isLoopAnimation())
            {
                this.playLoopedAnimation();
                yield return this.playMovement();
            }
            else if (this.getAnimatedAction().isAnyMovement())
            {
                // The non-looped clip is started without waiting, so the step ends when the
                // movement ends, not when the clip does.
                this.StartCoroutine(this.playNonLoopedAnimation());
                yield return this.StartCoroutine(this.playMovement());
            }
            else
            {
                // With no movement, the step lasts exactly as long as the one-shot clip.
                yield return this.StartCoroutine(this.playNonLoopedAnimation());
            }
            yield return new WaitForSeconds(0.1f);
        }
        private IEnumerator playMovement()
        {
            // The moveLine coroutine is hosted on the action's own component and uses the action's
            // x and y offsets; the true flag is passed straight to moveLine.
            yield return this.getAnimatedAction().StartCoroutine(this.moveLine(this.getAnimatedAction().getMovementX(), this.getAnimatedAction().getMovementY(), true));
        }
        private IEnumerator playNonLoopedAnimation()
        {
            // The current clip is passed as both arguments of noneLoopAnimation.
            yield return this.StartCoroutine(this.ani.noneLoopAnimation(this.getCurrentAnimation(), this.getCurrentAnimation()));
        }
        private void playLoopedAnimation()
        {
            if(this.animations[this.getStep()] != null)
            {
                // Stops, swaps and restarts the animator, so this step's clip replaces whatever
                // was playing; a null slot leaves the animator untouched.
                this.ani.stopAnimation();
                this.ani.setCurrentAnimation(this.getCurrentAnimation());
                this.ani.startAnimation();
            }
        }
        private AnimateAction getAnimatedAction()
        {
            return this.actions[this.getStep()];
        }

        private customAnimator.Animation getCurrentAnimation()
        {
            return this.animations[this.getStep()];
        }
    }
}
