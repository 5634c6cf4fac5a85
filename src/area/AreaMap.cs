/*
 * Tracks which grid cells are taken in a boolean occupancy grid, so a caller can test an Area for
 * free space and then mark it taken.
 */
using UnityEngine;

namespace area
{
    public class AreaMap : MonoBehaviour
    {
        private bool[ , ] map;

        public AreaMap(int x, int y)
        {
            map = new bool[x,y];
        }

        /// <summary>
        /// Checks every cell from (x1,y1) to (x2,y2) inclusive and stops at the first taken one;
        /// the area must lie inside the grid or the array index throws.
        /// </summary>
        public bool isAreaEmpty(Area a)
        {
            for(int i = a.getX1(); i <= a.getX2(); i++)
            {
                for(int j = a.getY1(); j <= a.getY2(); j++)
                {
                    if(map[i,j] == true)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Marks the same inclusive range as taken without testing for overlap, so call isAreaEmpty
        /// first.
        /// </summary>
        public void addArea(Area a)
        {
            for(int i = a.getX1(); i <= a.getX2(); i++)
            {
                for(int j = a.getY1(); j <= a.getY2(); j++)
                {
                    map[i,j] = true;
                }
            }
        }
    }
}
