/*
 * Tags its object Event at Start; subclasses override activate, whose default only logs.
 */
using UnityEngine;

namespace entities
{
    // Event class
    public class Event : Movement
    {
        private void Start()
        {
            gameObject.tag = "Event";
        }

        // Virtual Functions
        public virtual void activate()
        {
            Debug.Log("Empty event...");
        }
    }
}
