/*
 * Holds an axis-aligned rectangle of grid cells by its two corner coordinates. The corners are set
 * directly, or by placing another object's Area at a new origin so the copy keeps the template's
 * size. Both bounds are inclusive, so x2 - x1 is one less than the number of columns covered, and
 * AreaMap walks the cells the same way.
 */
using UnityEngine;

namespace area 
{
    public class Area : MonoBehaviour
    {
        /// <summary>
        /// x1/y1 is the lower corner and x2/y2 the upper one, and both ends belong to the area.
        /// </summary>
        [SerializeField] private int x1;
        [SerializeField] private int x2;
        [SerializeField] private int y1;
        [SerializeField] private int y2;
        private float block = 0.16f;

        public Area(int x1, int y1, int x2, int y2)
        {
            this.x1 = x1;
            this.x2 = x2;
            this.y1 = y1;
            this.y2 = y2;
        }

        /// <summary>
        /// Reads the size from the Area component on g, so g must carry one; otherwise GetComponent
        /// returns null and the size lookup throws.
        /// </summary>
        public Area(int x, int y, GameObject g)
        {
            this.x1 = x;
            this.y1 = y;
            Area A = g.GetComponent<Area>();
            int width = A.getWidth();
            int height = A.getHeight();
            // getWidth is already one less than the cell count, so a template of four cells
            // placed at x=3 gives x2=6.
            this.x2 = x + width;
            this.y2 = y + height;
        }

        public int getX1()
        {
            return x1;
        }

        public int getY1()
        {
            return y1;
        }

        public int getX2()
        {
            return x2;
        }

        public int getY2()
        {
            return y2;
        }

        public void setArea(int x1, int y1, int x2, int y2)
        {
            this.x1 = x1;
            this.x2 = x2;
            this.y1 = y1;
            this.y2 = y2;
        }

        public int getWidth()
        {
            return this.getX2() - this.getX1();
        }

        public int getHeight()
        {
            return this.getY2() - this.getY1();
        }

        /// <summary>
        /// For corners (3,2) and (6,5) this gives the corner line, a newline, then Width = 3 and
        /// Height = 3.
        /// </summary>
        public string toString()
        {
            string s = "(" + x1 + "," + y1 + ") (" + x2 + "," + y2 + ")";
            s += System.Environment.NewLine;
            int width = this.x2 - this.x1;
            int height = this.y2 - this.y1;
            s += "Width = " + width + "    Height = " + height;
            return s;
        }

    }
}
