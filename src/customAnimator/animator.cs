/*
 * Declares a contract for objects that supply an animation coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace customAnimator
{
    public interface Animator
    {
        IEnumerator animate();
    }
}
