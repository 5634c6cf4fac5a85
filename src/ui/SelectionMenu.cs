/*
 * A concrete menu that polls its controls every frame while pressed is false.
 */
using UnityEngine;

namespace ui
{
    public class SelectionMenu : AbstractMenu 
    {
        private bool pressed;
        private void Start()
        {

        }

        private void Update() 
        {
            if(!pressed)
            {
                controls();
            }
        }
    }
}
