using UnityEngine;
using customAnimator;

namespace enemy
{
    /// <summary>
    /// An enemy that just plays one looping Animation from the same object.
    /// </summary>
    [RequireComponent(typeof(customAnimator.Animation))]
    public class SimpleEnemy : Enemy
    {
        /*
         * animate();
         * parameters: none
         * return: void
         * 
         * The method animates - the class called Animation
         */
        public void animate()
        {
            // The animation must be set before starting, or the animator has nothing to play.
            GetComponent<SingleAnimator>().setAni(GetComponent<customAnimator.Animation>());
            GetComponent<SingleAnimator>().startAnimation();
        }
        // Start is called before the first frame update
        void Start()
        {
            this.animate();
        }
    }

}
