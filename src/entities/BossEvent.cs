/*
 * Starts a boss fight when activated. It reveals the boss health bar and links the player to the
 * object tagged "Boss". On the first activation only, it lowers the walls, switches to the boss
 * camera, and starts both the boss routine and a loop that spawns a building every four seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using player;
using enemy;

namespace entities 
{
    public class BossEvent : Event 
    {
        private int numOfBuilds = 1;
        [SerializeField] private GameObject[] wall;
        [SerializeField] private GameObject building;
        [SerializeField] private GameObject bossBar;
        [SerializeField] private Boss boss;
        [SerializeField] private Player player;
        private bool activated;

        /// <summary>
        /// Looks the bar up by name and hides it until the fight, replacing any inspector value.
        /// </summary>
        public void Awake() 
        {
            bossBar = GameObject.Find("Boss Bar");
            bossBar.SetActive(false);
        }
        
        public override void activate()
        {
            bossBar.SetActive(true);
            boss = GameObject.FindGameObjectWithTag("Boss").GetComponent<Boss>();
            player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
            player.setBoss(boss);
            // Runs on every activation, not just the first, and moves the player one blockSize to
            // the right each time.
            player.incrementPos(new Vector3(blockSize, 0));
            if(!activated)
            {
                activated = true;
                foreach (var item in wall)
                {
                    item.transform.position -= new Vector3(0, 2.2475f);
                    player.changeCam(Player.SpecialCamera.boss1);
                }
                StartCoroutine(boss.begin());
                StartCoroutine(expandingBuilding());
            }
        }

        private IEnumerator expandingBuilding()
        {
            // Each spawn sits 10.5 blockSize above the last: first at 27 blockSize, then 37.5,
            // then 48.
            spawn(building, new Vector3(75.175f, blockSize * (16.5f+(10.5f*numOfBuilds))));
            yield return new WaitForSeconds(4f);
            numOfBuilds++;
            // Restarts itself with no exit condition, so spawning continues while this component's
            // coroutines run.
            StartCoroutine(expandingBuilding());
        }
    }
}
