/*
 * Drives scene 3 through Game's Load, Play and Teleport helpers, then reads transforms,
 * components, static flags and the save file to check the level's scripted pieces. Each test gets
 * a fresh engine and its own save folder from the Game constructor, so the pause flag, the
 * playable flag and the saved game start over every time. Placing the player by setPos or Teleport
 * and then stepping frames is how each test reaches a trigger on the street.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using data;
using entities;
using player;
using ui;

namespace tests
{
    /// <summary>Jobs 8-11 and 13-15: pushes, falling buildings, checkpoints, the boss, the level's end, its intro and pause.</summary>
    public class LevelTests : Game
    {
        /// <summary>
        /// Each row is an x on the street, the upward force expected there and the drag the body
        /// should have. After one frame the vertical speed should be about force times 0.02: for
        /// 300 that is 6, accepted down to 5.7.
        /// </summary>
        [Theory]
        [InlineData(9f, 300f, 0.5f)]
        [InlineData(11f, 250f, 1f)]
        public void BumperAndVentPushThePlayerUp(float x, float force, float drag)
        {
            Load(3);
            Play(15);
            // setPos with a single frame, not Teleport, so the speed is read after exactly one
            // step instead of three.
            Player.setPos(new Vector3(x, 0.6f));
            Play(1);
            var body = Player.m_Rigidbody2D;
            Assert.InRange(body.velocity.y, force * 0.02f - 0.3f, force * 0.02f);
            Assert.Equal(drag, body.drag);
        }

        /// <summary>The Man Hole lid's lowest and highest tilt over the frames, in degrees.</summary>
        static (double, double) Swing(int frames)
        {
            // One frame per sample, with the angle rounded to a tenth of a degree so the exact
            // minimum and maximum the callers compare are not spoiled by float noise.
            double[] angles = Enumerable.Range(0, frames).Select(_ =>
            {
                Play(1);
                return System.Math.Round(Angle("Man Hole"), 1);
            }).ToArray();
            return (angles.Min(), angles.Max());
        }

        [Fact]
        public void ManHoleLidSwingsAndSwingsTheSameAfterABump()
        {
            Load(3);
            // Forty frames are enough for the lid to reach both ends of its swing.
            Assert.Equal((-5.0, 5.0), Swing(40));
            Player.setPos(new Vector3(10, 0.6f));
            // At 0.02 s a frame, 40 frames are 0.8 s, which outlasts the half-second rise.
            Play(40);
            // After the bump and its half-second rise one shake runs again.
            Assert.Equal((-5.0, 5.0), Swing(40));
        }

        [Fact]
        public void TouchingTheCollapseSinksTheBuildings()
        {
            Load(3);
            // The ruin's height before the collapse, for comparison afterwards.
            float y = Obj("Ruin").transform.position.y;
            Teleport(13);
            Play(50);
            // Fifty-three frames in all (three from Teleport) must lower the ruin by more than
            // 0.03.
            Assert.True(Obj("Ruin").transform.position.y < y - 0.03f);
            Assert.True(Get<FallingBuildings>("Collapse").fallEnabled);
        }

        [Fact]
        public void BreakingTheMonumentTopplesTheStatue()
        {
            Load(3);
            // At x 15.65 a single melee frame reaches the monument.
            Teleport(15.65f);
            Play(1, "melee");
            Play(60);
            Assert.DoesNotContain(Engine.Objects, g => g.name == "Monument");
            // Angle turns the rotation's z and w into degrees about z; 90 means the statue lies on
            // its side, checked to one decimal place.
            Assert.Equal(90.0, Angle("Statue"), 1);
        }

        [Fact]
        public void CheckpointAdvancesTheBarAndTheSaveAndTheReloadSpawnsThere()
        {
            Load(3);
            // Touching the checkpoint at x 16.5 moves the bar to 1 and writes checkpoint 1 into
            // savedGames.gd in the test's own folder.
            Teleport(16.5f);
            Assert.Equal(1, Get<CheckpointBar>("Progression Bar").getPos());
            Assert.Contains("\"checkpoint\":1", System.IO.File.ReadAllText(Application.persistentDataPath + "/savedGames.gd"));
            // Going to x 45 reloads the level within Teleport's three frames; the player then
            // stands at the checkpoint's x of 16.8, the intro stays hidden and the bar keeps 1.
            Teleport(45);
            Assert.Equal(16.8f, Player.getXpos(), 3);
            Assert.False(Obj("Introduction").activeSelf);
            Assert.Equal(1, Get<CheckpointBar>("Progression Bar").getPos());
        }

        [Fact]
        public void BossFightRaisesTheBarMovesTheCameraAndTheBossDeathEndsIt()
        {
            Load(3);
            Assert.False(Obj("Boss Bar").activeSelf);
            float wall = Obj("Wall Left").transform.position.y;
            // Reaching x 74.2 starts the fight: the boss bar shows, the left wall drops by 2.2475,
            // the camera settles at x 73.3 and the boss shows 3 health.
            Teleport(74.2f);
            Assert.True(Obj("Boss Bar").activeSelf);
            Assert.Equal(wall - 2.2475f, Obj("Wall Left").transform.position.y, 3);
            Assert.Equal(73.3f, Obj("Main Camera").transform.position.x, 3);
            Assert.Equal(3, Get<BossBar>("Boss Health").getPos());

            // One melee takes the boss from 3 to 2, and the bar follows.
            Play(1, "melee");
            Assert.Equal(2, Get<healthsystem.HSBoss>("Spaghetti Bob").getHealth());
            Assert.Equal(2, Get<BossBar>("Boss Health").getPos());
            // After 200 frames the boss is above y 1, 0.16 over the fire wall, and has spawned
            // building clones.
            Play(200);
            Assert.True(Obj("Spaghetti Bob").transform.position.y > 1);
            Assert.Equal(0.16f, Obj("Spaghetti Bob").transform.position.y - Obj("Fire Wall").transform.position.y, 2);
            Assert.Contains(Engine.Objects, g => g.name == "Building(Clone)");

            // Two points of damage take the last of the boss's health; controls are taken away at
            // once, before any frame runs.
            Get<healthsystem.HSBoss>("Spaghetti Bob").damage(2);
            Assert.False(Controls.playable);
            Play(2);
            Assert.DoesNotContain(Engine.Objects, g => g.name == "Spaghetti Bob");
            Assert.Contains(Engine.Objects, g => g.name == "smoke(Clone)");
            Play(20);
            // Twenty frames later the player's special camera is back to none.
            Assert.Equal(Player.SpecialCamera.none, Field(Player, "specialCam"));
        }

        [Fact]
        public void LevelEndDancesFadesInTheCompletionAndAnyKeyUnlocksTheNextLevel()
        {
            Load(3);
            Play(130);
            // With play taken away after the intro, two frames hide the player and ten more show
            // the dancer's dance sprite and the completion screen.
            Controls.playable = false;
            Play(2);
            Assert.False(Obj("Player").activeSelf);
            Play(10);
            Assert.StartsWith("dance", SpriteOf("Dancer(Clone)"));
            Assert.True(Obj("Complete").activeSelf);
            // A press before the completion has faded in does nothing: the scene stays 3.
            Play(1, "melee");
            Assert.Equal(3, UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
            Play(150);
            Assert.Equal(1f, Get<CanvasRenderer>("Complete").GetColor().a, 2);
            // Once its alpha reaches 1, a press returns to scene 1 and the save counts two levels
            // unlocked.
            Play(1, "melee");
            Assert.Equal(1, UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
            Assert.Equal(2, SaveLoad.savedGame.getLevelsUnlocked());
        }

        [Fact]
        public void IntroFadesOutAtTheStartOfTheLevel()
        {
            Load(3);
            Assert.False(Obj("Complete").activeSelf);
            // At 70 frames the title is partway through its fade; by 210 frames it is gone and the
            // intro is hidden.
            Play(70);
            Assert.InRange(Get<CanvasRenderer>("Title").GetColor().a, 0.05f, 0.95f);
            Play(140);
            Assert.False(Obj("Introduction").activeSelf);
            Assert.Equal(0f, Get<CanvasRenderer>("Title").GetColor().a, 2);
        }

        [Fact]
        public void PauseFreezesTimeUntilResumedFromItsMenu()
        {
            Load(3);
            Play(1, "pause");
            Assert.True(PopupMenu.GameIsPaused);
            Assert.Equal(0f, Time.timeScale);
            Assert.True(Obj("Pause Screen").activeSelf);
            // With the time scale at 0 the title's fade stalls, so 100 frames leave its alpha
            // unchanged.
            float alpha = Get<CanvasRenderer>("Title").GetColor().a;
            Play(100);
            Assert.False(Obj("Notice").activeSelf);
            Assert.Equal(alpha, Get<CanvasRenderer>("Title").GetColor().a);
            // Melee on the pause menu's first option resumes, clears the flag and restores the
            // time scale to 1.
            Play(1, "melee");
            Assert.False(PopupMenu.GameIsPaused);
            Assert.Equal(1f, Time.timeScale);
            Assert.False(Obj("Pause Screen").activeSelf);
        }

        [Fact]
        public void NoticeBoardOpensWithMeleeAndClosesWithCrouch()
        {
            Load(3);
            // At x 19.9 a melee opens the notice; the frame after shows it is not the pause
            // screen, and crouching closes it.
            Teleport(19.9f);
            Play(1, "melee");
            Assert.True(Obj("Notice").activeSelf);
            Play(1);
            Assert.False(Obj("Pause Screen").activeSelf);
            Play(1, "down");
            Assert.False(Obj("Notice").activeSelf);
            Assert.Equal(1f, Time.timeScale);
        }
    }
}
