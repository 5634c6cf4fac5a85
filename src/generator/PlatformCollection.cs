/*
 * Holds one named set of platform prefabs set in the inspector: two top corners, a top center
 * piece, a middle fill and two side pieces. TextToLevelGenerator finds the set by comparing
 * getName with the block name in each text entry and builds that platform from these getters.
 */
using UnityEngine;

namespace generator
{
    public class PlatformCollection : MonoBehaviour
    {
        [SerializeField] 
        private GameObject leftCorner;
        [SerializeField] 
        private GameObject rightCorner;
        [SerializeField] 
        private GameObject topCenter;
        [SerializeField] 
        private GameObject middle;
        [SerializeField] 
        private GameObject leftSide;
        [SerializeField] 
        private GameObject rightSide;
        [SerializeField] 
        private string collectionName;

        public GameObject getLeftCorner()
        {
            return leftCorner;
        }
        
        public GameObject getRightCorner()
        {
            return rightCorner;
        }
        
        public GameObject getTopCenter()
        {
            return topCenter;
        }
        
        public GameObject getMiddle()
        {
            return middle;
        }

        public GameObject getLeftSide()
        {
            return leftSide;
        }
        
        public GameObject getRightSide()
        {
            return rightSide;
        }

        public string getName()
        {
            return collectionName;
        }
    }    
}
