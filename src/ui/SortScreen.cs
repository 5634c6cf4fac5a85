/*
 * Lays out a set of option objects in a line at Start, evenly spaced and centred on an offset
 * along the vertical or horizontal axis, with the other axis and z at 0.
 */
using UnityEngine;
using entities;

namespace ui
{
    public class SortScreen : Entity 
    {
        [SerializeField] private float gap;
        [SerializeField] private float[] offset = new float[2];
        [SerializeField] private bool vertical = true;
        [SerializeField] private GameObject[] options;

        private void Start() 
        {
            sortPosition();
        }
        #region positions
        /// <summary>
        /// Later indices go down (vertical) or left (horizontal) from the first position.
        /// </summary>
        private void sortPosition()
        {
            for (int i = 0; i < options.Length; i++)
            {
                if(vertical)
                {
                    options[i].transform.position = new UnityEngine.Vector3(0, getFirstPos() - (getSpace() * i));
                }
                else
                {
                    options[i].transform.position = new UnityEngine.Vector3(getFirstPos() - (getSpace() * i), 0);
                }
            }
        }

        private float getCentre()
        {
            if(vertical)
            {
                return offset[1];
            }
            return offset[0];
        }

        /// <summary>
        /// The spacing is the first option's height or width, read through an Entity component
        /// added to it, plus gap; every option is treated as that size.
        /// </summary>
        private float getSpace()
        {
            if(vertical)
            {
                return options[0].AddComponent<Entity>().getHeight() + gap;
            }
            return options[0].AddComponent<Entity>().getWidth() + gap;
        }

        private float getOffset()
        {
            if(vertical)
            {
                return offset[1];
            }
            return offset[0];
        }

        /// <summary>
        /// Puts the middle of the row on the offset. Four options with spacing s sit at
        /// offset+1.5s, +0.5s, -0.5s and -1.5s; three sit at offset+s, offset and offset-s.
        /// </summary>
        private float getFirstPos()
        {
            if(options.Length % 2 == 0)
            {
                return (getOffset() + (0.5f * getSpace()) + (getSpace() * (options.Length / 2 - 1)));
            }
            return (getOffset() + (getSpace() * (options.Length / 2)));
        }
        #endregion
    }
}
