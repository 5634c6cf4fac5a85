using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace entities
{
    // Movement class
    //use addForce(x)
    public class Movement : Entity
    {
        [SerializeField]
        private float speed = 0.1f;
        private const float time = 0.1f;

        // <summary>
        // Sets speed
        // </summary>
        public void setSpeed(float speed)
        {
            this.speed = speed;
        }

        public void moveHorizontal(int x)
        {
            StartCoroutine(moveLine(x, 0));
        }

        public void moveVertical(int y)
        {
            StartCoroutine(moveLine(0, y));
        }

        private float getStep()
        {
            return speed * blockSize;
        }
        // <summary>
        // Moves in a line for the posX and posY blocks
        // </summary>
        // Moves the player in a step of 0.1 from its pos to x units into the xDirection & from its pos to y units into the yDirection
        public IEnumerator moveLine(int x, int y, bool checkOverlap = true)
        {
            Vector2 origin = new Vector2(getPos().x, getPos().y);
            // The endpoint is in blocks: x = 3 from origin 1.0 gives 1.0 + 3 * 0.155 = 1.465.
            Vector2 endpoint = new Vector2(origin.x + x * blockSize, origin.y + y * blockSize);

            // Dividing by x and then negating for negatives leaves one step of speed * blockSize
            // with the sign of x; for x = -3 and speed 0.1 this is -0.0155.
            Vector2 step = new Vector2(x * getStep(), y * getStep());
            if (x != 0)
            {
                step.x /= x;
                if (x < 0)
                {
                    step.x = -step.x;
                }
            }
            if (y != 0)
            {
                step.y /= y;
                if (y < 0)
                {
                    step.y = -step.y;
                }
            }

            Vector2 copy = getPos();
            // A zero axis always counts as reached, since its position equals the endpoint.
            while (!hasReachedEndpoint(origin, endpoint))
            {
                // stop if moving into existing object
                move(step.x, step.y, checkOverlap);
                // check if it change position
                Vector2 currPos = getPos();
                // If move was blocked by an overlap the position does not change, so the loop
                // stops early instead of waiting forever.
                if (copy == currPos)
                {
                    break;
                }
                copy = currPos;
                yield return new WaitForSeconds(Movement.time);
            }
        }

        private bool hasReachedEndpoint(Vector2 origin, Vector2 ep)
        {
            // The last step can overshoot the endpoint; the position is not clamped back.
            bool a = getPos().x >= ep.x;
            bool b = getPos().y >= ep.y;
            if (ep.x < origin.x)
            {
                a = getPos().x <= ep.x;
            }
            if (ep.y < origin.y)
            {
                b = getPos().y <= ep.y;
            }

            return a && b;
        }

        public IEnumerator moveRectangle(int w, int h)
        {
            // Each side waits for the previous one to finish, so the object traces the edges in
            // order and returns to its start unless a side was blocked.
            yield return StartCoroutine(moveLine(w, 0));
            yield return StartCoroutine(moveLine(0, h));
            yield return StartCoroutine(moveLine(-w, 0));
            yield return StartCoroutine(moveLine(0, -h));
        }

        /// Add Force on Object, for ground checking needs to use box rigidbody type (default setting)
        public IEnumerator addForce(Vector2 force, float time, bool goBack = false)
        {
            float t = 0.01f;
            // The per-tick offset is force * 0.01 and shrinks by 0.1% each tick; the position is
            // set directly, bypassing physics.
            Vector3 inc = new Vector3(force.x * t, force.y * t, 0);
            float f = 0;
            while (f < time)
            {
                transform.position += inc;
                inc *= 0.999f;
                yield return new WaitForSeconds(t);
                f += t;
            }
            if (goBack)
            {
                // The return trip uses the opposite force for the same time, so it ends close to
                // the start, not exactly there.
                StartCoroutine(addForce(new Vector2(-force.x, -force.y), time, false));
            }
        }
    }
}
