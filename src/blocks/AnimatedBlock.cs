/*
 * Makes a block animate itself: on Start it hands the Animation on the same object to its
 * SingleAnimator and starts the loop, and RequireComponent keeps both components present.
 */
using UnityEngine;
using entities;
using customAnimator;

namespace blocks
{
    [RequireComponent (typeof (customAnimator.Animation))]
    [RequireComponent (typeof (SingleAnimator))]

    public class AnimatedBlock : Entity
    {
        private void Start()
        {
            GetComponent<SingleAnimator>().setAni(GetComponent<customAnimator.Animation>());
            GetComponent<SingleAnimator>().startAnimation();
        }
    }
}
