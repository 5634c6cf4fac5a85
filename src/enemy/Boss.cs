using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using healthsystem;

namespace enemy
{
    /// <summary>
    /// A complex enemy with an entry sequence; begin is started by outside code to kick off the
    /// fight.
    /// </summary>
    public class Boss : ComplexEnemy
    {
        /*
         * begin();
         * parameters: none
         * return: IEnumerator
         * 
         * This method waits briefly and will be overridden by the classes that needed.
         */
        virtual public IEnumerator begin()
        {
            yield return new WaitForSeconds(0.1f);
        }
    }
}
