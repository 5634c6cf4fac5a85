/*
 * Holds the settings for one character's step in a cutscene: an animation, whether it loops,
 * whether to flip, and a whole-number movement offset. AnimatedCharacter reads them through these
 * getters for its current step.
 */
using UnityEngine;
using entities;
using customAnimator;

namespace cutscenes
{
    // Part of a set of methods that together make a cutscene
    // Represents one action of one character
    public class AnimateAction : Movement
    {
        [SerializeField]
        private Vector2Int movement;
        [SerializeField]
        private bool looped, flip;
        [SerializeField]
        private customAnimator.Animation ani;

        public customAnimator.Animation getAnimation()
        {
            return this.ani;
        }

        public bool isLoopAnimation()
        {
            return this.looped;
        }

        public bool isAnyMovement()
        {
            // A zero vector means the step only animates; for example, (0, 3) still counts as
            // movement because y is nonzero.
            return (this.movement.x != 0 || this.movement.y != 0);
        }

        public int getMovementX()
        {
            return this.movement.x;
        }

        public int getMovementY()
        {
            return this.movement.y;
        }

        public bool isFlip()
        {
            return this.flip;
        }
    }
}
