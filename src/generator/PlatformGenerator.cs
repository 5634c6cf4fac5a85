/*
 * Turns a PlatformMap edited in the inspector into platform objects. A coroutine polls the map
 * about every 0.1 seconds and calls buildMap when the block count changes. buildMap takes the
 * topmost block of each filled column and chooses a left, middle or right top piece from its
 * neighbours. It then fills the column below with a matching bottom piece and writes those lower
 * cells back into the map the first time a column is built.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

namespace generator
{
    public class PlatformGenerator : ChunkGenerator
    {
        [SerializeField] private PlatformMap map;
        private bool[,] mapCopy;
        /// <summary>
        /// One flag per chunk column, set once buildColumn has written that column's lower cells
        /// into the map; it is never cleared.
        /// </summary>
        private bool[] isColGen;
        [SerializeField] private GameObject left;
        [SerializeField] private GameObject middle;
        [SerializeField] private GameObject right;
        [SerializeField] private GameObject lBottom;
        [SerializeField] private GameObject rBottom;
        [SerializeField] private GameObject mBottom;

        private int noOfBlocks = 0;

        private void Start()
        {
            // A map serialized at the chunk's width is kept; otherwise empty columns of the chunk's
            // height are made for the inspector to fill.
            if (map.columns == null || map.columns.Length != chunkWidth)
            {
                map.setColumns(chunkWidth);
                foreach (PlatformColumn column in map.columns)
                {
                    column.setSize(height);
                }
            }
            isColGen = new bool [chunkWidth];
            
            StartCoroutine(refresh());
        }

        private IEnumerator refresh()
        {
            yield return new WaitForSeconds(0.1f);
            
            if (noOfBlocks != map.getNoOfBlocks())
            {
                buildMap();
                // The count is read after buildMap, so cells that buildColumn just marked do not
                // trigger another rebuild.
                noOfBlocks = map.getNoOfBlocks();
            }

            StartCoroutine(refresh());
        }

        /// <summary>
        /// Right counts as open at the last column, when the next column is adjacent and lower, or
        /// when a gap follows.
        /// </summary>
        private bool isRightEmpty(Vector2Int [] highest, int pos)
        {
            if (pos == highest.Length-1)
            {
                return true;
            }
            
            if (highest[pos + 1].x - 1 == highest[pos].x)
            {
                if (highest[pos + 1].y < highest[pos].y)
                {
                    return true;
                }

                return false;
            }
            
            return true;
        }
        
        /// <summary>
        /// Open at the first entry, after a gap, or when the adjacent left column is lower; equal
        /// or higher counts as closed.
        /// </summary>
        private bool isLeftEmpty(Vector2Int [] highest, int pos)
        {
            if (pos == 0)
            {
                return true;
            }
            
            if (highest[pos - 1].x + 1 != highest[pos].x)
            {
                //if left is gap
                return true;
            }
            
            if (highest[pos - 1].x + 1 == highest[pos].x)
            {
                if (highest[pos - 1].y < highest[pos].y)
                {
                    //if left is lower
                    return true;
                }

                //if left is higher
                return false;
            }

            return false;
        }
        
        /// <summary>
        /// Places blocks from one row below the top piece down to y 0. Map rows are stored top
        /// first, so height y is index height - y - 1; with height 22, y 0 is index 21.
        /// </summary>
        private void buildColumn(GameObject block, Vector2Int [] highest, int x)
        {
            for (int i = highest[x].y-1; i >= 0; i--)
            {
                //mark as filled already

                if (!isColGen[highest[x].x])
                {
                    map.columns[highest[x].x].column[height - i - 1] = true;
                }

                //build next block in column 
                if (hasBlocksLR(highest, x) && i <= highest[x + 1].y)
                {
                    addGameObject(mBottom, vec2(highest[x].x, i));
                }
                else
                {
                  addGameObject(block, vec2(highest[x].x, i));
                }
            }

            //mark building column as done
            isColGen[highest[x].x] = true;
        }
        
        /// <summary>
        /// True when the entries on both sides are the columns directly left and right, such as x 3
        /// and 5 around 4. Always false for the first and last entries.
        /// </summary>
        private bool hasBlocksLR(Vector2Int[] blocks, int pos)
        {
            if (pos == 0 || pos >= blocks.Length-1)
            {
                return false;
            }
            
            int leftX = blocks[pos-1].x;
            int rightX = blocks[pos + 1].x;

            return rightX - leftX == 2;
        }
        
        /// <summary>
        /// The three branches cover every case, so each column gets exactly one top piece. A column
        /// open on both sides takes the left piece.
        /// </summary>
        private void buildMap()
        {
            //build Map only from highest level
            Vector2Int[] highest = map.getHighestBlocks().ToArray();
            
            deleteAllGameObjects();

            for (int i = 0; i < highest.Length; i++)
            {
                if (!isLeftEmpty(highest, i) && isRightEmpty(highest, i))
                {
                    addGameObject(right, vec2(highest[i].x, highest[i].y));
                    buildColumn(rBottom, highest, i);
                }
                else if (i == 0 || isLeftEmpty(highest, i))
                {
                    addGameObject(left, vec2(highest[i].x, highest[i].y));
                    buildColumn(lBottom, highest, i);
                }
                else if (!isLeftEmpty(highest, i) && !isRightEmpty(highest, i))
                {
                    addGameObject(middle, vec2(highest[i].x, highest[i].y));
                    buildColumn(mBottom, highest, i);
                }
            }
        }
    }
}
