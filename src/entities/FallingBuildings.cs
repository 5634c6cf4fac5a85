/*
 * Sinks a set of buildings with a coroutine that restarts itself. If the array is empty, fall
 * first collects root scene objects whose x lies within x1..x2, minus those tagged Death or Enemy.
 * Each pass then lowers every building 0.01 world units and waits 0.1 s.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace entities
{
    public class FallingBuildings : Movement
    {
        [SerializeField]
        private GameObject[] buildings;
        [SerializeField]
        private float x1;
        [SerializeField]
        private float x2;

        public bool fallEnabled;

        private void removeNonBuildings()
        {
            for (int i = 0; i < buildings.Length; i++)
            {
                if (buildings[i].tag == "")
                {
                }
            }
        }

        public IEnumerator fall()
        {
            if (buildings.Length == 0)
            {
                buildings = getAllGameObjectsInRange(x1, x2);
                buildings = removeGameobjectsWithTag(buildings, "Death");
                buildings = removeGameobjectsWithTag(buildings, "Enemy");
            }

            for (int i = 0; i < buildings.Length; i++)
            {
                buildings[i].transform.position -= new Vector3(0, 0.01f);
            }
            yield return new WaitForSeconds(0.1f);
            // Restarting here rather than looping means this method has no stop condition.
            StartCoroutine(fall());
        }
    }
}
