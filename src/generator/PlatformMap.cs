/*
 * Stores platform cells as one bool array per column and is serializable so the inspector can edit
 * it. Index 0 is the top of a column, and the query methods turn an index into a height counted
 * from the bottom. PlatformGenerator reads block counts and each column's top block from here, and
 * writes filled cells back into the column arrays.
 */
using System.Collections.Generic;
using UnityEngine;

namespace generator
{
    [System.Serializable]
    public class PlatformMap
    {
        public PlatformColumn [] columns;

        /// <summary>
        /// Replaces every column with a fresh default-sized one, so any cells drawn earlier are
        /// lost.
        /// </summary>
        public void setColumns(int x)
        {
            columns = new PlatformColumn[x];
            for (int i = 0; i < x; i++)
            {
                columns[i] = new PlatformColumn();
            }
        }

        public int getNoOfBlocks()
        {
            int size = 0;

            for (int i = 0; i < columns.Length; i++)
            {
                size += columns[i].countTrue();
            }
            
            return size;
        }

        //returns array with highest block for each platform
        public List<Vector2Int> getHighestBlocks()
        {
            // Only columns with at least one block appear, in ascending x, so x values can skip.
            // Each entry is (column index, top height).
            List<Vector2Int> highest = new List<Vector2Int>();

            for (int i = 0; i < columns.Length; i++)
            {
                if (columns[i].hasBlocks())
                {
                    highest.Add(new Vector2Int(i, columns[i].getHighest()));
                }
            }

            return highest;
        }
    }

    [System.Serializable]
    public class PlatformColumn
    {
        /// <summary>
        /// 22 cells until setSize replaces the array.
        /// </summary>
        public bool [] column = new bool [22];
        private int lowest;

        public void setSize(int y)
        {
            column = new bool[y];
        }
        
        public bool hasBlocks()
        {
            for (int i = 0; i < column.Length; i++)
            {
                if (column[i])
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Scans from the top; the first set index i gives height Length - i - 1, so index 19 of 22
        /// is height 2. An empty column also returns 0, the same as a block at the bottom, so check
        /// hasBlocks first.
        /// </summary>
        public int getHighest()
        {
            for (int i = 0; i < column.Length; i ++)
            {
                //if block is true, return y
                if (column[i])
                {
                    return column.Length - i - 1;
                }
            }

            return 0;
        }
        
        /// <summary>
        /// Scans from the bottom and uses the same index-to-height conversion as getHighest.
        /// </summary>
        public int getLowest()
        {
            for (int i = column.Length-1; i >= 0; i--)
            {
                //if block is true, return y
                if (column[i])
                {
                    return column.Length - i - 1;
                }
            }

            return 0;
        }

        public int countTrue()
        {
            int num = 0;
            
            if (column == null)
            {
                return 0;
            }
            
            for (int i = 0; i < column.Length; i++)
            {
                if (column[i])
                {
                    num++;
                }
            }

            return num;
        }
    }
}
