/*
 * Base for generators that describe a structure as an int grid indexed [y, x] and place prefabs
 * from it. Subclasses supply the grid through setBlocks and the prefabs through setBlockObjects,
 * then call refreshOnce or start the refresh coroutine. Both delete all objects and place a prefab
 * for every positive cell, but only when the count of positive cells differs from the last
 * rebuild.
 */
using System.Collections;
using UnityEngine;

namespace generator
{
    public class RefreshableStructureGenerator : ChunkGenerator
    {
        // value-number to array of objects connections:
        // 0 = empty
        // 1 = block1_Object
        // 2 = block2_Object
        // 3 = block3_Object
        // n... same for n

        private int noOfBlocks;
        /// <summary>
        /// A single zero cell, so countBlocks works before setBlocks is called.
        /// </summary>
        private int[,] blocks = new int[1,1];
        private int[,] copyOfBlocks;
        private GameObject[] blockObjects;

        /// <summary>
        /// Keeps the caller's array itself, so the caller's later writes show up on the next count.
        /// </summary>
        public void setBlocks(int[,] blocks)
        {
            this.blocks = blocks;
        }

        public void setBlockObjects(GameObject[] blockObjects)
        {
            this.blockObjects = blockObjects;
        }

        public IEnumerator refresh()
        {
            yield return new WaitForSeconds(0.1f);

            if (noOfBlocks != countBlocks())
            {
                noOfBlocks = countBlocks();
                updateStructure();
            }

            StartCoroutine(refresh());
        }

        /// <summary>
        /// An edit that keeps the number of positive cells, such as swapping one code for another,
        /// does not rebuild.
        /// </summary>
        public void refreshOnce()
        {
            if (noOfBlocks != countBlocks())
            {
                noOfBlocks = countBlocks();
                updateStructure();
            }
        }

        private int countBlocks()
        {
            int num = 0;

            for (int x = 0; x < blocks.GetLength(1); x++)
            {
                for (int y = 0; y < blocks.GetLength(0); y++)
                {
                    if (blocks[y, x] > 0)
                    {
                        num++;
                    }
                }
            }

            return num;
        }

        private void updateStructure()
        {
            deleteAllGameObjects();

            // Assigns the same array, not a copy.
            copyOfBlocks = blocks;

            for (int x = 0; x < copyOfBlocks.GetLength(1); x++)
            {
                for (int y = 0; y < copyOfBlocks.GetLength(0); y++)
                {
                    if (copyOfBlocks[y, x] > 0)
                    {
                        //assigns appropriate object in array to current point
                        addGameObject(blockObjects[copyOfBlocks[y, x] - 1], vec2(x, y));
                    }
                }
            }
        }
    }
}
