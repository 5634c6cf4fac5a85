/*
 * Adds nothing to Enemy; Boss and ThrowingPizzaTrooper derive from it.
 */
using UnityEngine;
using healthsystem;

namespace enemy
{
    public class ComplexEnemy : Enemy
    {

    }

}
