/*
 * Creates the player's animations at start. Each sprite array goes into its own new GameObject, on
 * a customAnimator.Animation set up by setAnimation with a timing of 0.3 for the three melee steps
 * and 0.1 for the rest. The twelve components are then given to a PlayerAnimations component on
 * one more new GameObject.
 */
using customAnimator;
using UnityEngine;
using entities;

namespace generator
{    
    /// <summary>
    /// Builds twelve animations at start in PlayerAnimations.setAnimations' order: idle, run, jump,
    /// melee1-3, death, crouch, damage, throwing, flash, dance; e.g. 3 to 5 are the three melee steps.
    /// </summary>
    public class PlayerAnimationsGenerator : Entity
    {
        [SerializeField] private Sprite[] idle;
        [SerializeField] private Sprite[] run;
        [SerializeField] private Sprite[] jump;
        
        [SerializeField] private Sprite[] melee1;
        [SerializeField] private Sprite[] melee2;
        [SerializeField] private Sprite[] melee3;
        
        [SerializeField] private Sprite[] death;
        [SerializeField] private Sprite[] crouch;
        [SerializeField] private Sprite[] damage;
        [SerializeField] private Sprite[] throwing;
        [SerializeField] private Sprite[] flash;
        [SerializeField] private Sprite[] dance;

        private void Start()
        {
            customAnimator.Animation [] anims = new customAnimator.Animation[12];
            GameObject animObject = new GameObject();

            anims[0] = spawnAnimation(idle, 0.1f);
            anims[1] = spawnAnimation(run, 0.1f);
            anims[2] = spawnAnimation(jump, 0.1f);
            anims[3] = spawnAnimation(melee1, 0.3f);
            anims[4] = spawnAnimation(melee2, 0.3f);
            anims[5] = spawnAnimation(melee3, 0.3f);
            anims[6] = spawnAnimation(death, 0.1f);
            anims[7] = spawnAnimation(crouch, 0.1f);
            anims[8] = spawnAnimation(damage, 0.1f);
            anims[9] = spawnAnimation(throwing, 0.1f);
            anims[10] = spawnAnimation(flash, 0.1f);
            anims[11] = spawnAnimation(dance, 0.1f);

            animObject.AddComponent<customAnimator.PlayerAnimations>().setAnimations(anims);
        }

        /// <summary>
        /// Adds the component and reads it back with GetComponent from the same object, so each
        /// call makes one GameObject holding one animation.
        /// </summary>
        private customAnimator.Animation spawnAnimation(Sprite [] spr, float t)
        {
            GameObject animObj = new GameObject();
            animObj.AddComponent<customAnimator.Animation>().setAnimation(spr, t);
            
            return animObj.GetComponent<customAnimator.Animation>();
        }
        
    }
}
