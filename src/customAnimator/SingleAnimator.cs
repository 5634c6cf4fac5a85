/*
 * A concrete animator that lets callers pick its single animation, which then restarts at frame
 * zero.
 */
using UnityEngine;

namespace customAnimator
{
    public class SingleAnimator : AbstractAnimator
    {
        public void setAni(Animation ani)
        {
            setCurrentAnimation(ani);
        }
    }
}
