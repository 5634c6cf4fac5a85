/*
 * Keeps this object at a fixed vertical distance from the object tagged "Boss", measured at Start,
 * while its x stays put.
 */
using UnityEngine;

namespace entities 
{
    public class FireWall : Entity 
    {
        GameObject boss;
        float offsetY;
        void Start() 
        {
            boss = GameObject.FindGameObjectWithTag("Boss");
            offsetY = boss.transform.position.y - transform.position.y;
        }

        void Update()
        {
            if(boss != null)
            {
                // The two-argument Vector3 sets z to 0, and Unity's null check stops the following
                // once the boss is destroyed.
                transform.position = new Vector3(transform.position.x, boss.transform.position.y - offsetY);
            }
        }
    }
}
