/*
 * Debug shortcut that replaces saved progress through SaveLoad.Create whenever the "Clear" input
 * fires, and logs that it did so.
 */
using data;
using entities;
using UnityEngine;

namespace testtools
{
    public class Testing : Entity
    {
        // Update is called once per frame
        void Update()
        {
            shortcuts();
        }

        void shortcuts()
        {
            if(isPressed("Clear"))
            {
                Debug.Log("Data Wiped");
                SaveLoad.Create();
            }
        }
    }
}
