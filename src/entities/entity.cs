using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using UnityEngine.SceneManagement;

namespace entities
{
    // An entity is any object inside the game;
    //  Examples: Player, Platform, Scenery, ...
    // Usage: Attach this class to any GameObject.
    public class Entity : MonoBehaviour
    {
        /// <summary>
        /// One block is 0.155 world units, so a move of 4 blocks covers 0.62 units; Movement scales
        /// every step by this value.
        /// </summary>
        public const float blockSize = 0.155f; // world units in 1 block

        /******************Object management**********************/
        // <summary>
        // Gets all active GameObjects within the scene.
        // </summary>
        public GameObject[] getAllGameObjects()
        {
            // Only root objects are returned, so children of a root are never seen by the range
            // and tag helpers below.
            return SceneManager.GetActiveScene().GetRootGameObjects();
        }

        // <summary>
        // Gets all active GameObjects within x1 and x2 world pos.
        // </summary>
        // <param name = "x1">starting xpos</param>
        // <param name = "x2">ending xpos</param>
        public GameObject[] getAllGameObjectsInRange(float x1, float x2)
        {
            // Filtering uses each root's own position; a wide object whose pivot lies outside
            // x1..x2 is left out even if it overlaps the range.
            GameObject[] g = getAllGameObjects();
            List<GameObject> result = new List<GameObject>();
            for (int i = 0; i < g.Length; i++)
            {
                // Both bounds are inclusive, so an object exactly at x1 or x2 is kept.
                if (g[i].transform.position.x >= x1 && g[i].transform.position.x <= x2)
                {
                    result.Add(g[i]);
                }
            }
            return result.ToArray();
        }

        // <summary>
        // Remove gameobjects with a specific tag.
        // </summary>
        // <param name = "g">array of gameobjects</param>
        // <param name = "tag">tag to be removed</param>
        // <return>Array of remaining gameobjects.</return>
        public GameObject[] removeGameobjectsWithTag(GameObject[] g, string tag)
        {
            // The input array is left unchanged; a new array without the tagged objects is
            // returned, and an empty input gives an empty result.
            List<GameObject> result = new List<GameObject>();
            for (int i = 0; i < g.Length; i++)
            {
                if (g[i].tag != tag)
                {
                    result.Add(g[i]);
                }
            }
            return result.ToArray();
        }

        // <summary>
        // Checks if g is within x horizontally and vertically.
        // </summary>
        // <param name = "g">targeted gameobject</param>
        // <param name = "x">distance from g</param>
        public bool isInRange(GameObject g, float x)
        {
            // The same distance x is used on both axes, so the test is a square around this
            // entity, not a circle.
            return (isInXRange(g, x) && isInYRange(g, x));
        }

        public bool isInXRange(GameObject g, float x)
        {
            float xtarget = g.transform.position.x;
            // Bounds are strict, so a target exactly x away on this axis counts as out of range.
            return (getXpos() - x < xtarget && getXpos() + x > xtarget);
        }

        public bool isInYRange(GameObject g, float x)
        {
            float ytarget = g.transform.position.y;
            return (getYpos() < ytarget + x && getYpos() > ytarget - x);
        }

        public bool isGameObjectRight(GameObject g)
        {
            return g.transform.position.x > getXpos();
        }

        public bool isGameObjectAbove(GameObject g)
        {
            return g.transform.position.y > getYpos();
        }

        // <summary>
        // Spawns GameObject g at position.
        // </summary>
        public void spawn(GameObject g, Vector3 position)
        {
            Instantiate(g, position, Quaternion.identity);
        }

        // <summary>
        // Spawns GameObject g at position.
        // </summary>
        // <param name = "g">GameObject to be spawned</param>
        // <param name = "position">Where to spawn GameObject</param>
        // <return>spawned object</return>
        public GameObject spawnInstance(GameObject g, Vector3 position)
        {
            // Same as spawn but hands back the new instance so the caller can keep working with
            // it.
            return Instantiate(g, position, Quaternion.identity);
        }

        public GameObject getGameObjectResource(string name)
        {
            // The cast throws if the resource exists but is not a GameObject; a missing resource
            // gives null.
            return (GameObject)Resources.Load(name);
        }

        /******************Input management**********************/
        // <summary>
        // Gets the axis at str.
        public float getAxis(string str)
        {
            return CrossPlatformInputManager.GetAxis(str);
        }

        // <summary>
        // Returns if the input str is pressed.
        // </summary>
        // <param name = "input">Name of the button.</param>
        // <returns>if the input str is pressed.</returns>
        public bool isPressed(string input)
        {
            // Reads the legacy Input manager, not CrossPlatformInput, so on-screen touch buttons
            // are not seen here.
            return Input.GetButton(input);
        }

        public bool isInput()
        {
            return Input.anyKey;
        }
        /*******************Collider management*******************/
        public void setEdgeColliderEnabled(GameObject g, bool b)
        {
            // Throws if g has no component of this type; the same holds for the two methods below.
            g.GetComponent<EdgeCollider2D>().enabled = b;
        }

        public void setBoxColliderEnabled(GameObject g, bool b)
        {
            g.GetComponent<BoxCollider2D>().enabled = b;
        }

        public void setCircleColliderEnabled(GameObject g, bool b)
        {
            g.GetComponent<CircleCollider2D>().enabled = b;
        }

        /**********************Found entity***********************/
        //<summary>
        // Gets the GameObject with a specific name.
        // </summary>
        // <param name = "str">Name of the gameobject</param>
        // Example: findGameObject("smth").getComponent<Entity>().getHealth()
        public GameObject findGameObject(string str)
        {
            return GameObject.Find(str);
        }

        /**************Position & Rotation Management**************/
        //<summary>
        // Rotates the entity by angle
        // <param name = "angle">Rotation angle relative to its postion</param>
        public void rotate(int angle)
        {
            this.gameObject.transform.Rotate(0, 0, angle);
        }

        //<summary>
        // Rotates the entity back to 0,0,0,1. meaning no angled rotation.
        public void resetRotate()
        {
            transform.rotation = Quaternion.identity;
        }

        public float getWidth()
        {
            // Renderer bounds are in world space, so the value already includes scale and
            // rotation.
            return gameObject.GetComponent<Renderer>().bounds.size.x;
        }

        public float getHeight()
        {
            return gameObject.GetComponent<Renderer>().bounds.size.y;
        }
        // <summary>
        // Returns boolean, checks if coll is tag
        // </summary>
        // <param name = "coll">collider to be checked</param>
        // <param name = "s">tag to be checked at collider</param>
        public bool isTag(Collider2D coll, string s)
        {
            return coll.tag == s;
        }

        ///<summary>
        // Moves gameobject in terms of world units.
        // </summary>
        // <param name = "x">x offset</param>
        // <param name = "y">y offset</param>
        public void move(float x = 0, float y = 0, bool checkOverlap = true)
        {
            // The probe sits half a width or height ahead in the direction of travel, not at the
            // destination itself.
            Vector2 vect = GetMoveOffset(x, y);
            // With checkOverlap true the whole move is skipped when anything lies at the probe
            // point, including this object's own collider.
            if (!checkOverlap || !isOverlap(vect.x, vect.y))
            {
                // The actual move uses x and y; vect only decides whether the move is allowed.
                Vector3 v3 = new Vector3(getXpos() + x, getYpos() + y, getZpos());
                this.gameObject.transform.position = v3;
            }
        }

        private Vector2 GetMoveOffset(float x = 0, float y = 0)
        {
            // Offsets always point right/up unless the move is negative; a zero move on an axis
            // still probes the positive half extent on that axis.
            Vector2 offset = new Vector2(getWidth() / 2, getHeight() / 2);
            if (x < 0)
            {
                offset.x *= (-1);
            }
            if (y < 0)
            {
                offset.y *= -1;
            }
            return offset;
        }

        public bool isOverlap(float x = 0, float y = 0)
        {
            // Any 2D collider at the point counts, on every layer.
            return (Physics2D.OverlapPoint(getPos() + new Vector3(x, y)));
        }

        // Returns X position
        public float getXpos()
        {
            return getPos().x;
        }

        // Returns Z position
        public float getZpos()
        {
            return getPos().z;
        }

        // Returns Y position
        public float getYpos()
        {
            return getPos().y;
        }
        // Returns position
        public Vector3 getPos()
        {
            return this.gameObject.transform.position;
        }

        // Increment pos by inc
        public void incrementPos(Vector3 inc)
        {
            setPos(getPos() + inc);
        }

        public void updatePosY(float y)
        {
            Vector3 curr = getPos();
            curr.y = y;
            setPos(curr);
        }

        public void setPos(Vector3 v)
        {
            this.gameObject.transform.position = v;
        }

        /************************Animations***********************/
        public void flipX()
        {
            SpriteRenderer k = this.gameObject.GetComponent<SpriteRenderer>();
            // Toggles the current facing, so two calls cancel out.
            if (k.flipX)
            {
                k.flipX = false;
            }
            else
            {
                k.flipX = true;
            }
        }

        public GameObject getPlayer()
        {
            // Returns null if nothing is tagged Player.
            return GameObject.FindGameObjectWithTag("Player");
        }


    }
}
