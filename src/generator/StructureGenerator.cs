/*
 * Builds a structure from parallel per-row arrays. rows[i] is a row's start column and height,
 * length[i] its block count, and block[i] the index into blockArray of the prefab it repeats.
 * setProperties stores them all and must come before buildStructure. buildStructure spawns every
 * row at blockSize spacing, then gives a named parent's Area the largest row start x and row y and
 * passes the parent to spawn.
 */
using UnityEngine;
using entities;

namespace generator
{
    public class StructureGenerator : Entity
    {
        private string parentName = "";
        private GameObject [] blockArray;
        private Vector2Int [] rows;
        private int [] length;
        private int [] block;

        public void setProperties(string name, GameObject [] blockArray, Vector2Int [] rows, int [] length, int [] block)
        {
            setParentName(name);
            setBlockArray(blockArray);
            setRows(rows);
            setLengthArray(length);
            setBlock(block);
        }
    
        //Assigns array of GameObjects
        public void setBlockArray(GameObject [] blockArray)
        {
            this.blockArray = blockArray;
        }

        //Assigns array of island rows sizes
        public void setLengthArray(int [] length)
        {
            this.length = length;
        }

        //Assigns name to the parent object
        public void setParentName(string parentName)
        {
            this.parentName = parentName;
        }
    
        //Assigns array of island rows positions
        public void setRows(Vector2Int [] rows)
        {
            this.rows = rows;
        }

        /// <summary>
        /// One prefab index per row, matched to rows by position.
        /// </summary>
        public void setBlock(int [] block)
        {
            this.block = block;
        }
    
        //Iterates rows array and builds them with addRow
        public void buildStructure()
        {
            int maxLength = 0;
            int maxHeight = 0;
            GameObject parent = new GameObject();
            parent.name = parentName;
            area.Area parentArea = parent.AddComponent<area.Area>();
        
            for (int i = 0; i < rows.Length; i++)
            {
                addRow(i);

                //adjust area
                if (maxLength < rows[i].x)
                {
                    maxLength = rows[i].x;
                }

                if (maxHeight < rows[i].y)
                {
                    maxHeight = rows[i].y;
                }
            }
            
            parentArea.setArea(0,0,maxLength,maxHeight);
            spawn(parent, new Vector3(0f, 0f));
        }

        //Builds one row of the island
        private void addRow(int y)
        {
            float x = rows[y].x;
            float height = rows[y].y;
            GameObject blockObj = blockArray[block[y]];
        
            // Example: rows[y] = (2, 5) with length 3 spawns at x 2, 3 and 4 times blockSize, all
            // at 5 times blockSize.
            for (float i = x; i < x + length[y]; i++)
            {
                spawn(blockObj, new Vector3(blockSize * i, blockSize * height));
            }
        }
    }
}
