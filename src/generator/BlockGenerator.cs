/*
 * Creates one scene object per sprite in spr at Start. The parallel flag arrays at the same index
 * choose its parts: a box collider for ground, collider or platform entries, layer 8 for ground, a
 * platform effector for platforms and an AnimatedBlock for animated entries. Every flag array must
 * be at least as long as spr.
 */
using UnityEngine;
using blocks;

namespace generator
{
    public class BlockGenerator : entities.Entity
    {
        [SerializeField] Sprite[] spr;
        [SerializeField] bool[] isGround;
        [SerializeField] bool[] isPlatform;
        [SerializeField] bool[] isCollider;
        [SerializeField] bool[] isAnimated;

        float width = 0.16f;

        // Start is called before the first frame update
        void Start()
        {
            for (int i = 0; i < spr.Length; i++)
            {
                createBlock(i);
            }
        }

        void createBlock(int x)
        {
            GameObject g = new GameObject();

            g.AddComponent<SpriteRenderer>().sprite = spr[x];

            // A platform needs this collider to exist, because addPlatform reads it back.
            if (isGround[x] || isCollider[x] || isPlatform[x])
            {
                g.AddComponent<BoxCollider2D>();
            }

            if (isGround[x])
            {
                g.layer = 8;
            }

            if(isPlatform[x])
            {
                addPlatform(g);
            }

            if (isAnimated[x])
            {
                g.AddComponent<AnimatedBlock>();
            }
        }

        void addPlatform(GameObject g)
        {
            BoxCollider2D b = g.GetComponent<BoxCollider2D>();
            // For the 0.16 block width, the collider becomes a 0.16 by 0.04 strip.
            b.size = new Vector2(width, width / 4);
            // The block spans -0.08 to 0.08, so a strip centred at 0.06 spans 0.04 to 0.08 and
            // sits flush with the top.
            b.offset += new Vector2(0, 0.06f); //Set a little higher since base size is 0.16

            g.AddComponent<PlatformEffector2D>();
            // The effector acts only on colliders marked usedByEffector.
            b.usedByEffector = true;
        }
    }
}
