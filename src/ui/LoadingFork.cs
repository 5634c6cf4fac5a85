/*
 * Spins the fork by running rotateTransition(10, 360, 1f) to completion and then starting it
 * again, for as long as the object's coroutines run.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using entities;

namespace ui
{
    public class LoadingFork : Structure
    {
        private void Start()
        {
            StartCoroutine(rotateFork());
        }

        private IEnumerator rotateFork()
        {  
            yield return StartCoroutine(rotateTransition(10, 360, 1f));
            StartCoroutine(rotateFork());
        }
    }
}
