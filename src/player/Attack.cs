/*
 * Performs one melee strike on the colliders inside a small circle beside the attack object.
 * Enemies and bosses take the player's offense value as damage, and enemy projectiles are
 * reversed. After each boss hit, the on-screen boss bar is refreshed from that boss's remaining
 * health.
 */
using UnityEngine;
using healthsystem;
using ui;

namespace player
{
    public class Attack : entities.Entity
    {
        [SerializeField] HSPlayer player;

        public void attack()
        {
            Collider2D[] colls = getColliders("Enemy");

            //Attack the entities
            for (int i = 0; i < colls.Length; i++)
            {
                // The tag check filters the overlap results, so only objects carrying the matching
                // tag are affected.
                if (colls[i].CompareTag("Enemy"))
                {
                    colls[i].GetComponent<HSEnemy>().damage(player.getOffense());
                }
            }

            //Reverse the projectile
            colls = getColliders("Projectile");

            for (int i = 0; i < colls.Length; i++)
            {
                if (colls[i].CompareTag("Projectile"))
                {
                    colls[i].GetComponent<enemy.EnemyProjectile>().reverse();
                }
            }

            //Damage boss
            colls = getColliders("Boss");

            for (int i = 0; i < colls.Length; i++)
            {
                if (colls[i].CompareTag("Boss"))
                {
                    colls[i].GetComponent<HSBoss>().damage(player.getOffense());
                   
                    //Update Bar
                    GameObject.Find("Boss Health").GetComponent<BossBar>().updateHPBar(colls[i].GetComponent<HSBoss>().getHealth());
                    
                }
            }
        }

        public Collider2D[] getColliders(string name, float radius = 0.15f)
        {
            // The circle centre sits 0.12 units from this object on the side the player faces, and
            // the radius defaults to 0.15.
            return Physics2D.OverlapCircleAll(transform.position + new Vector3(player.GetComponent<Controls>().isRight() ? 0.12f : -0.12f, 0), radius, LayerMask.NameToLayer(name));
        }
    }
}
