using UnityEngine;
using customAnimator;
using entities;

namespace healthsystem
{
    /// <summary>
    /// An enemy whose death also topples a separate structure instead of only vanishing.
    /// </summary>
    public class Monument : HSEnemy
    {

        /*
         * death();
         * parameters: none
         * return: void
         * 
         * Upon death, the method will rotate backwards, play smoke and get destroyed
         */
        public override void death()
        {
            // Starts the rotation on affect before this object is destroyed; affect must be
            // assigned and carry a Structure.
            affect.GetComponent<Structure>().rotateStructure(10, 90, 1f);
            playSmoke();
            Destroy(this.gameObject);
        }

        [SerializeField]
        private GameObject affect;
    }
}
