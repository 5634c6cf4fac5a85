/*
 * Turns an entity about z in equal angle steps spread over a time span, either as a coroutine
 * directly or started by rotateStructure.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace entities
{
    public class Structure : Movement
    {
        protected IEnumerator rotateTransition(int angleInc, int angleFinal, float time = 1.0f)
        {
            int inc = angleFinal / angleInc;
            if (inc < 0)
            {
                inc *= -1;
            }
            // For angleInc 1, angleFinal 10 and time 0.1, this gives ten 1-degree turns, each
            // followed by a 0.01 s wait.
            float waitTime = time / (angleFinal / angleInc);
            for (int i = 0; i < inc; i++)
            {
                rotate(angleInc);
                yield return new WaitForSeconds(waitTime);
            }
        }

        public void rotateStructure(int angleInc, int angleFinal, float time = 1.0f)
        {
            StartCoroutine(rotateTransition(angleInc, angleFinal, time));
        }
    }
}
