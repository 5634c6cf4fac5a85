/*
 * Plays sprite animations on the object's SpriteRenderer with a self-restarting coroutine. Each
 * run shows one frame, waits the frame time, then starts another run unless a stop was asked for.
 * startAnimation waits until any running loop has ended before starting a new one. stopAnimation
 * only raises a flag, so the loop ends after its current wait, and a current Animation must be set
 * before starting.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace customAnimator
{
	public abstract class AbstractAnimator : MonoBehaviour, Animator 
	{
		private int frame;
		private Animation currentAnimation;
        private bool stop;
        private bool animateActive;

        public IEnumerator animate()
		{
            animateActive = true;
			// Wraps back to the first frame, so a 4-frame animation shows 0, 1, 2, 3, 0 and so on.
			if(frame >= currentAnimation.getSize())
			{
				frame = 0;
			}
			setSprite(currentAnimation.getFrames()[frame]);
			frame++;
			yield return new WaitForSeconds(currentAnimation.getFrameTime());
            
            if(!stop)
            {
                StartCoroutine(animate());
            }
            else
            {
                animateActive = false;
                // Clearing stop here lets the next startAnimation run normally.
                stop = false;
            }
		}

        public void startAnimation()
        {
            StartCoroutine(QueueAnimation(0.1f));
        }

        private IEnumerator QueueAnimation(float f = 0.1f)
        {
            // Polls every f seconds (0.1 by default) so a new loop does not start while one is
            // still finishing.
            while(animateActive)
            {
                yield return new WaitForSeconds(f);
            }
            StartCoroutine(animate());
        }

        public void stopAnimation()
        {
            if(animateActive)
            {
                stop = true;
            }
        }

        /// <summary>
        /// Plays initial for one cycle time, then switches to after; the running loop keeps drawing
        /// the frames.
        /// </summary>
        public IEnumerator noneLoopAnimation(Animation initial, Animation after)
		{
			setCurrentAnimation(initial);
			yield return new WaitForSeconds(initial.getCycleTime());
			setCurrentAnimation(after);
		}

        public void setCurrentAnimation(Animation ani)
		{
			frame = 0;
			currentAnimation = ani;
		}

		private void setSprite(Sprite spr)
		{
			gameObject.GetComponent<SpriteRenderer>().sprite = spr;
		}
	}
}
