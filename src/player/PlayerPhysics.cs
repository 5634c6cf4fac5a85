/*
 * Estimates the body's vertical acceleration with v² = u² + 2as. The start point is the highest Y
 * reached since the body last had zero vertical velocity, and the initial velocity is fixed at
 * zero. Update keeps that peak current, getForce scales the estimate by 0.2, and every estimate
 * logs its inputs.
 */
using UnityEngine;

namespace player
{
    public class PlayerPhysics : MonoBehaviour
    {
        private Rigidbody2D r;
        float s = 0f;//Max Height
        private readonly float u = 0f;//initial Y velocity = 0
        float v;//Velocity
        float s2;//Position
        float a;//Acceleration

        // Start is called before the first frame update
        void Start()
        {
            r = GetComponent<Rigidbody2D>();
        }

        // Update is called once per frame
        void Update()
        {
            // The peak rises with the body and resets to the current height whenever vertical
            // velocity is exactly zero, so each new rise is measured from where it started.
            if (r.transform.position.y > s || r.velocity.y == 0)
            {
                s = r.transform.position.y;
            }
        }

        public float getAcceleration()
        {
            v = r.velocity.y;
            s2 = gameObject.transform.position.y;

            // Rearranged for a with u = 0, for example v = -2, peak 3 and current height 1 give 4
            // / (2 × 2) = 1. At the peak, rising or at rest, nothing has fallen yet, so a is 0.
            a = s == s2 ? 0f : ((v * v) - (u * u)) / (2.0f * (s - s2));

            printSUVAT();
            return a;
        }

        public float getForce()
        {
            return getAcceleration() * 0.2f;
        }

        public void printSUVAT()
        {
            Debug.Log("s = " + s);
            Debug.Log("u = " + u);
            Debug.Log("v = " + v);
            Debug.Log("a = " + a);
            Debug.Log("s2 = " + s2);
        }
    }
}
