/*
 * Computes screen-space positions for UI bars from the current screen size.
 */
using UnityEngine;
using entities;

namespace ui 
{
    public class UIBar : Entity 
    {
        private void Start() 
        {
        }

        /// <summary>
        /// On a 1920-pixel-wide screen, pos 1 gives x 640, pos 2 gives 960 and pos 3 gives 1280,
        /// while any other pos falls back to 640. y is the screen height minus 0.16.
        /// </summary>
        public Vector2 getBarPos(int pos)
        {
            float offset = getScreenWidth() / 3;
            float height = getScreenHeight() - 0.16f;

            if(pos != 1)
            {
                if(pos == 2)
                {
                    offset += offset / 2;
                }
                else if(pos == 3)
                {
                    offset += offset;
                }
            }

            return new Vector2(offset, height);
        }

        public float getScreenWidth()
        {
            return Screen.width;
        }

        public float getScreenHeight()
        {
            return Screen.height;
        }
    }
}
