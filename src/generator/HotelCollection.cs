/*
 * Holds one hotel style's prefabs, all set in the inspector: body corners, edges and center, roof
 * corners, edges and center, a window and a door. getCollection joins most of them into one flat
 * array. HotelGenerator passes that array to setBlockObjects, where a grid value n picks element n
 * - 1, so the array lengths decide which prefab each value selects.
 */
using System.Collections.Generic;
using UnityEngine;

namespace generator
{
    public class HotelCollection : MonoBehaviour
    {
        [SerializeField] private GameObject[] bodyCorners;
        [SerializeField] private GameObject[] bodyEdges;
        [SerializeField] private GameObject[] bodyCenter;
        [SerializeField] private GameObject[] roofCorners;
        [SerializeField] private GameObject[] roofEdges;
        [SerializeField] private GameObject roofCenter;
        [SerializeField] private GameObject window;
        [SerializeField] private GameObject door;

        public GameObject[] getBodyCorners()
        {
            return bodyCorners;
        }

        public GameObject[] getBodyEdges()
        {
            return bodyEdges;
        }

        public GameObject[] getBodyCenter()
        {
            return bodyCenter;
        }

        public GameObject[] getRoofBlocks()
        {
            return roofCorners;
        }

        public GameObject getWindow()
        {
            return window;
        }

        public GameObject getDoor()
        {
            return door;
        }

        /// <summary>
        /// The order is body corners, body edges, body center, roof corners, the single roof
        /// center, roof edges, then the window. Resizing or reordering any part shifts the prefab
        /// picked by every later grid value.
        /// </summary>
        public GameObject[] getCollection()
        {
            List<GameObject> collection = new List<GameObject>();

            collection.AddRange(bodyCorners);
            collection.AddRange(bodyEdges);
            collection.AddRange(bodyCenter);
            collection.AddRange(roofCorners);
            collection.Add(roofCenter);
            collection.AddRange(roofEdges);
            collection.Add(window);

            return collection.ToArray();
        }
    }
}
