/*
 * Turns each inspector sprite into a new GameObject with a SpriteRenderer and a BoxCollider2D on
 * layer 8. The collider is then narrowed to a thin strip and handed to a PlatformEffector2D, whose
 * default one-way setting lets objects pass up through it.
 */
using UnityEngine;

namespace generator
{
    public class Sprite2PlatformBlock : MonoBehaviour
    {
        [SerializeField] 
        private Sprite[] spr;
    
        private float width = 0.16f;
    
        void Start()
        {
            for (int i = 0; i < spr.Length; i++)
            {
                createPlatformBlock(i);
            }
        }

        private void createPlatformBlock(int x)
        {
            GameObject newBlock = new GameObject();

            newBlock.AddComponent<SpriteRenderer>().sprite = spr[x];
            newBlock.AddComponent<BoxCollider2D>();

            newBlock.layer = 8;
            addPlatform(newBlock);
        }

        private void addPlatform(GameObject g)
        {
            BoxCollider2D middleCol = g.GetComponent<BoxCollider2D>();
            // The strip is 0.16 wide and 0.04 tall, and the next line raises it by 0.06.
            middleCol.size = new Vector2(width, width / 4);
            middleCol.offset += new Vector2(0, 0.06f);
            g.AddComponent<PlatformEffector2D>();
            middleCol.usedByEffector = true;
        }
    }
}
