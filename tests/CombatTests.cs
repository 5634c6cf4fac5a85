/*
 * Loads the shipped scene 3, moves the player with Teleport to fixed x positions near the first
 * enemy, a projectile or the boss, and plays frames with buttons held to check damage, reflected
 * projectiles, recovery time and scene reloads. Health is read back by object name, and the player
 * starts each load with six hearts, as the reload tests show.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using example;
using healthsystem;
using player;

namespace tests
{
    /// <summary>Jobs 3, 4, 6 and 12: melee, the thrown weapon, the player's health and the enemies.</summary>
    public class CombatTests : Game
    {
        [Fact]
        public void MeleeHurtsTheEnemyInReach()
        {
            Load(3);
            Teleport(1.85f);
            Play(1, "melee");
            Assert.Equal(1, Health("Meatball Minion"));
            // Besides the hit, the attack object's circle collider is left enabled after the
            // press.
            Assert.True(Get<Controls>("Player").attack.GetComponent<CircleCollider2D>().enabled);
            // Facing left from the minion's right, in reach and not touching it.
            Load(3);
            // At 2.16 the player stands to the minion's right; one frame holding left turns it
            // before the melee press, and six hearts show it never touched the minion.
            Teleport(2.16f);
            Play(1, "left");
            Play(1, "melee");
            Assert.Equal(1, Health("Meatball Minion"));
            Assert.Equal(6, Health("Player"));
        }

        [Fact]
        public void MeleeSendsAnEnemyProjectileBack()
        {
            Load(3);
            Teleport(3);
            // A slice spawned 0.6 to the player's right first flies toward it with negative x
            // velocity, and the melee sends it the other way.
            var slice = Player.spawnInstance(Resources.Load("pizza slice") as GameObject, new Vector3(3.6f, 0.5f));
            Play(20);
            Assert.True(slice.GetComponent<Rigidbody2D>().velocity.x < 0);
            Play(1, "melee");
            Assert.True(slice.GetComponent<Rigidbody2D>().velocity.x > 0);
        }

        [Fact]
        public void ThrownWeaponHitsTheEnemyAndComesBack()
        {
            Load(3);
            Teleport(1.4f);
            Play(1, "fire");
            var weapon = Engine.Objects.Single(g => g.name == "Pizza Cutter(Clone)");
            // After 30 frames the weapon has hit the minion; by 90 frames it has come back and is
            // gone, and firing again makes a new copy.
            Play(30);
            Assert.Equal(1, Health("Meatball Minion"));
            Play(60);
            Assert.True(weapon == null);
            Play(2, "fire");
            Assert.Contains(Engine.Objects, g => g.name == "Pizza Cutter(Clone)");
        }

        [Fact]
        public void ThrownWeaponHurtsTheBossAndTheBossBarShowsIt()
        {
            Load(3);
            // From x 74.2 one throw reaches the boss within two frames, leaving it at 2 health
            // with the boss bar at the same position.
            Teleport(74.2f);
            Play(1, "fire");
            Play(1);
            Assert.Equal(2, Health("Spaghetti Bob"));
            Assert.Equal(2, Get<ui.BossBar>("Boss Health").getPos());
        }

        [Fact]
        public void EnemyContactHurtsThenRecoveryShieldsThePlayer()
        {
            Load(3);
            // Landing on the minion costs one heart at once; at 0.02 s per frame, recovery still
            // shields the player after 30 frames and has ended within 60, when the ongoing contact
            // costs another.
            Teleport(1.95f);
            Assert.Equal(5, Health("Player"));
            Assert.Equal(5, Get<ui.HealthBar>("HP Bar").getPos());
            Assert.True(Get<HSPlayer>("Player").isRecovering());
            Play(30);
            Assert.Equal(5, Health("Player"));
            Play(30);
            Assert.Equal(4, Health("Player"));
        }

        [Fact]
        public void DeathZoneReloadsTheScene()
        {
            Load(3);
            var before = Obj("Player");
            // x 45 lies in a death zone: the old player object is destroyed and scene 3 reloads
            // with the player back at x 0.8.
            Teleport(45);
            Assert.True(before == null);
            Assert.Equal(3, UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
            Assert.Equal(0.8f, Player.getXpos(), 3);
        }

        [Fact]
        public void LosingTheLastHeartReloadsTheScene()
        {
            Load(3);
            // With one heart left, the next contact reloads the scene, which brings the player
            // back with six.
            Scenes.Set(Get<HSPlayer>("Player"), "health", 1);
            var before = Obj("Player");
            Teleport(1.95f);
            Assert.True(before == null);
            Assert.Equal(6, Health("Player"));
        }

        [Fact]
        public void EnemiesMoveThrowAndDieInSmoke()
        {
            Load(3);
            Play(15);
            var olive = Obj("Flying Olive").transform;
            float x = olive.position.x;
            Play(30);
            Assert.True(olive.position.x > x);

            Teleport(4);
            Play(80);
            Assert.Contains(Engine.Objects, g => g.name == "Pizza Slice(Clone)");
            Play(40);
            Assert.Equal(5, Health("Player"));

            // Two melee presses 35 frames apart take both of the minion's hearts; it is removed
            // and leaves a smoke copy whose particles are playing.
            Teleport(1.85f);
            Play(1, "melee");
            Play(35);
            Play(1, "melee");
            Play(2);
            Assert.DoesNotContain(Engine.Objects, g => g.name == "Meatball Minion");
            Assert.Contains(Engine.Objects, g => g.name == "smoke(Clone)" && g.GetComponent<ParticleSystem>().isPlaying);
        }

        [Fact]
        public void EnemyIgnoresHitsWhileRecoveringAndWhenInvincible()
        {
            Load(3);
            var minion = Get<HSEnemy>("Meatball Minion");
            // Two hits in the same frame count once, the second landing while the minion is
            // recovering.
            minion.damage(1);
            minion.damage(1);
            Assert.Equal(1, minion.getHealth());
            Play(10);
            // The field name invinsible is used as it stands.
            Scenes.Set(minion, "invinsible", true);
            minion.damage(1);
            Assert.Equal(1, minion.getHealth());
        }
    }
}
