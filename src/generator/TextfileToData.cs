using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

namespace generator
{
    /// <summary>
    /// Builds level blocks from a text resource whose cells are wrapped in single quotes,
    /// noOfColumns cells per row.
    /// </summary>
    public class TextfileToData : entities.Entity
    {
        [SerializeField]
        private string txtName;

        [SerializeField]
        private int noOfColumns;

        /*
         * getNoOfColumns();
         * parameters: none
         * return: an integer
         * 
         * This method basically returns the value of noOfColumns
         */ 
        public int getNoOfColumns()
        {
            return noOfColumns;
        }

        protected List<GameObject> builtObjects = new List<GameObject>();

        /*
         * buildBlock();
         * parameters: a gameobject, The position in vector2
         * return: void
         * 
         * The method basically places the cells/blocks in its respective Vector3 position
         */
        protected void buildBlock(GameObject block, Vector2 pos)
        {
            // Rows are spaced 0.005 closer than columns, so vertical neighbours overlap slightly;
            // with blockSize 1, row 2 sits at y 1.99.
            var yOffset = 0.005f;

            // Every spawned block is recorded in builtObjects so later code can reach the whole
            // built level.
            builtObjects.Add(spawnInstance(block, new Vector3(blockSize * pos.x, (blockSize - yOffset) * pos.y)));
        }
        /*
         * buildBlock();
         * parameters: a gameobject, The position in vector2int
         * return: void
         * 
         * The method basically places the cells/blocks in its respective Vector3 position
         */
        protected void buildBlock(GameObject block, Vector2Int pos) 
        {
            var yOffset = 0.005f;

            builtObjects.Add(spawnInstance(block, new Vector3(blockSize * pos.x , (blockSize - yOffset) * pos.y)));
        }

        /*
         * removeDuplicates();
         * parameters: a string[] array
         * return: string[] array
         * 
         * The method basically looks for duplicates and removes it from the array and returns a new array.
         */
        public string[] removeDuplicates(string[] str)
        {
            // Keeps first-seen order; a List lookup makes this quadratic in the array length.
            List<string> strings = new List<string>();

            for(int i=0; i < str.Length; i++)
            {
                // Empty strings are dropped as well as repeats, so the result can be shorter than
                // the distinct count of the input.
                if(!strings.Contains(str[i]) && str[i] !="")
                {
                    strings.Add(str[i]);
                }
            }

            return strings.ToArray();
        }

        /*
         * getTxtToString();
         * parameters: none
         * return: string
         * 
         * The method basically casts the .txt file to a string
         */
        public string getTxtToString()
        {
            // txtName is a path under a Resources folder without extension; if nothing is found
            // the cast gives null and the next line throws.
            TextAsset txt = (TextAsset)Resources.Load(txtName);
            return txt.text;
        }

        /*
         * getNoOfEntries();
         * parameters: a string
         * return: int
         * 
         * It  basically returns the number of entries of the .txt file.
         */
        public int getNoOfEntries(string data)
        {
            int count = 0;
            char value = '\'';
            foreach (char c in data)
            {
                if(c == value)
                {
                    count++;
                }
            }
            // Each cell takes two quote marks, so one row uses 2 * noOfColumns quotes. With 3
            // columns and 14 quotes, 14 / 6 is 2 with a remainder, giving 3 entries. A noOfColumns
            // of 0 divides by zero.
            if((count%(noOfColumns*2)) != 0)
            {
                return (count / (2 * noOfColumns)) +1;
            }
            return count / (2 * noOfColumns);
        }

    }
}
