/*
 * A shared base for indicator bars that stores a current and a maximum position plus a row of
 * indicator objects whose sprites subclasses paint.
 */
using UnityEngine;

namespace ui
{
    public abstract class AbstractBar : MonoBehaviour, ProgressBar
    {
        [SerializeField] private GameObject[] indicators;
        private int pos;
        private int maxPos;

        public void setPos(int pos)
        {
            this.pos = pos;
        }
        
        public GameObject[] getIndicators()
        {
            return indicators;
        }

        /// <summary>
        /// The indicator must have a SpriteRenderer, and pos must be a valid index.
        /// </summary>
        public void setIndicatorSprite(int pos, Sprite spr)
        {
            indicators[pos].GetComponent<SpriteRenderer>().sprite = spr;
        }

        public void setMaxPos(int maxPos)
        {
            this.maxPos = maxPos;
        }

        public int getPos()
        {
            return pos;
        }

        public int getMaxPos()
        {
            return maxPos;
        }

        /// <summary>
        /// This method is not virtual, so subclasses' updateBar methods hide it; a call through an
        /// AbstractBar reference runs this empty body.
        /// </summary>
        public void updateBar()
        {

        }
    }
}
