using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace entities
{
    public class ManHole : Bumper
    {
        private bool isGrounded = true;

        private void Start()
        {
            // The starting tilt of -5 degrees centres the shake, which then swings +10 and -10
            // degrees.
            rotate(-5);
            StartCoroutine(shake());
        }

        protected override void additionalAction()
        {
            isGrounded = false;
            StartCoroutine(rise());
        }

        private IEnumerator shake()
        {
            yield return StartCoroutine(rotateTransition(1, 10, 0.1f));
            yield return StartCoroutine(rotateTransition(-1, -10, 0.1f));
            // When a bump clears the flag the loop stops after the current swing; rise restarts
            // it.
            if (isGrounded)
            {
                StartCoroutine(shake());
            }
        }

        private IEnumerator rise()
        {
            // The flag is set again after the wait, once the running shake has seen it cleared, so
            // only the restarted shake keeps looping.
            yield return new WaitForSeconds(0.5f);
            isGrounded = true;
            StartCoroutine(shake());
        }
    }
}
