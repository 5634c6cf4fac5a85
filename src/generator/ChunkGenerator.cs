/*
 * Base for chunk builders: it spawns prefabs on a grid and remembers every instance so the whole
 * chunk can be destroyed and rebuilt.
 */
using System.Collections.Generic;
using UnityEngine;
using entities;

namespace generator
{
    public abstract class ChunkGenerator : Entity
    {
        float yOffset = 0.005f; //Fixes Any borders
        List<GameObject> goList = new List<GameObject>(); //List of all spawned objects in the chunk

        public int chunkWidth = 30; //Length of the chunk
        public int height = 22; //Height of the chunk

        //Add a gameobject to the list
        public void addGameObject(GameObject g, Vector2Int v)
        {
            // Grid cell (x, y) maps to position (0.155x, 0.15y); the row pitch is 0.005 shorter
            // than the column pitch, so (4, 1) maps to (0.62, 0.15).
            goList.Add(spawnInstance(g, new Vector3(blockSize * v.x, (blockSize - yOffset) * v.y)));
        }

        //Delete all
        public void deleteAllGameObjects()
        {
            if (goList != null && goList.Count != 0)
            {
                foreach (GameObject g in goList)
                {
                    Destroy(g);
                }
                // Clearing the list after destroying its objects keeps a later rebuild from
                // destroying the same objects again.
                goList.Clear();
            }
        }

        public Vector2Int vec2(int x, int y)
        {
            return new Vector2Int(x, y);
        }
    }
}
