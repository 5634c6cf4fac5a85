using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using entities;

namespace enemy
{
    /// <summary>
    /// Test enemy that loops a rectangular path forever.
    /// </summary>
    public class EnemyTest : Enemy
    {
        void Start()
        {
            this.StartCoroutine(this.movement());
        }

        void Update()
        {

        }
        /*
         * movement();
         * parameters: none
         * return: IEnumerator
         * 
         * The method basically moves the enemy in the shape of a rectangle and restarts.
         */
        IEnumerator movement()
        {
            // Waits for a full rectangle before starting the next, so loops never overlap.
            yield return StartCoroutine(moveRectangle(4, 6));
            this.StartCoroutine(movement());
        }
    }

}
