/*
 * Builds a chunk's ground from a boolean column array. Each run of true entries becomes top tiles
 * at row 1 over bottom tiles at row 0, capped with left and right end pieces. A coroutine polls
 * every 0.1 s and rebuilds every spawned tile when the count of true columns changes. Start
 * replaces the serialized array with an all-false one of chunkWidth entries, and curGround refers
 * to that same array.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using entities;
using generator;
using blocks;

namespace generator
{
    //Holes are possible, but shouldn't be too large. (5-1 ideal)
    public class GroundGenerator : ChunkGenerator
    {
        /// <summary>
        /// The last count that was seen; it starts at 0, so an all-false ground never triggers a
        /// build.
        /// </summary>
        int noOfBlocks;//To refresh the blocks

        [SerializeField] bool[] ground;
        bool[] curGround;
        
        [SerializeField] GameObject left;
        [SerializeField] GameObject middle;
        [SerializeField] GameObject right;

        [SerializeField] GameObject lBottom;
        [SerializeField] GameObject rBottom;
        [SerializeField] GameObject mBottom;

        // Start is called before the first frame update
        void Start()
        {
            ground = new bool[chunkWidth];
            curGround = ground;
            StartCoroutine(refresh());
        }

        //Updates the view every 0.1 seconds
        public IEnumerator refresh()
        {
            yield return new WaitForSeconds(0.1f);

            // Only the total is compared, so moving a column without changing how many are true
            // does not rebuild.
            if(noOfBlocks != countBlocks())
            {
                noOfBlocks = countBlocks();
                updateGround();
            }

            StartCoroutine(refresh());       
        }

        //Rebuilds the ground from the block arrangement
        void updateGround()
        {
            deleteAllGameObjects();
            curGround = ground;

            for (int i = 0; i < curGround.Length; i++)
            {
                if (curGround[i])
                {
                    // Jumps to the run's last column, and the loop's increment then moves past it.
                    i = spawnGround(i);
                }
            }       
        }

        int spawnGround(int start)
        {
            int end = start;

            //Determines End Point
            while (end < curGround.Length && curGround[end])
            {
                end++;
            }

            // Steps back from the first false column, or the array end, to the run's last true
            // column.
            end--;

            //Spawns Left
            addGameObject(left, vec2(start, 1));
            addGameObject(lBottom, vec2(start, 0));

            //Spawns Middle
            for (int x = start + 1; x < end; x++)
            {
                // Columns 3 to 6 give a left piece at 3, middle pieces at 4 and 5, and a right
                // piece at 6; a one-column run puts the left and right pieces on the same cell.
                addGameObject(middle, vec2(x, 1));
                addGameObject(mBottom, vec2(x, 0));
            }

            //Spawns Right
            addGameObject(right, vec2(end, 1));
            addGameObject(rBottom, vec2(end, 0));

            return end;
        }

        //Used to check if the list has been updated
        int countBlocks()
        {
            int x = 0;
            for(int i = 0; i < curGround.Length; i++)
            {
                if(curGround[i])
                {
                    x++;
                }
            }
            return x;
        }
    }
}
