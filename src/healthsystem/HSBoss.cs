using UnityEngine;
using player;
using ui;

namespace healthsystem
{
    /// <summary>
    /// Enemy health that also drives the on-screen boss bar and ends player control on death.
    /// </summary>
    public class HSBoss : HSEnemy
    {

        private BossBar healthbar;

        /*
         * activateBossBar();
         * parameters: none
         * return: void
         * 
         * -According to the name, the method will be activating the bossbar.
         */
        public void activateBossBar()
        {
            // Needs an active object named "Boss Health" with a BossBar; call it after health is
            // set, since the bar starts from the current value.
            healthbar = GameObject.Find("Boss Health").GetComponent<BossBar>();
            healthbar.setBossHPBar(getHealth());
        }
        /*
         * death();
         * parameters: none
         * return: void
         * 
         * Upon death, the method will destroy the enemy (along with plays the smoke).
         */
        public override void death()
        {
            playSmoke();
            // Camera and controls are reset before the boss object is removed, as nothing runs on
            // it afterwards.
            GameObject.Find("Player").GetComponent<Player>().changeCam(Player.SpecialCamera.none);
            Controls.playable = false;
            Destroy(this.gameObject);
        }
    }
}
