/*
 * Exercises the main menu (scene 0), level selection (scene 1), the opening cutscene (scene 2),
 * the save file and scene order, pressing inputs a frame at a time through Game's helpers. Menus
 * are read through their private selection and option fields by Field, and console output is
 * caught by Log to check options that only print.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using cutscenes;
using data;
using ui;

namespace tests
{
    /// <summary>Jobs 16-19: the menus, the save and the opening cutscene.</summary>
    public class MenuTests : Game
    {
        static int Scene => SceneManager.GetActiveScene().buildIndex;
        /// <summary>
        /// The same path the level tests read for the checkpoint.
        /// </summary>
        static string SaveFile => Path.Combine(Application.persistentDataPath, "savedGames.gd");

        /// <summary>
        /// Swaps Console.Out for a StringWriter during the action; finally puts the old writer back
        /// even if the action throws, so later tests still print normally.
        /// </summary>
        static string Log(Action action)
        {
            var log = new StringWriter();
            TextWriter console = Console.Out;
            Console.SetOut(log);
            try { action(); }
            finally { Console.SetOut(console); }
            return log.ToString();
        }

        [Fact]
        public void MainMenuMovesTheSelectionAndNewGameWritesAFreshSaveAndOpens()
        {
            Load(0);
            // A save with checkpoint 4 already in place shows that New Game resets it.
            SaveLoad.Create();
            SaveLoad.savedGame.setCheckpoint(4);
            // From the first of four options, jump wraps the selection up to index 3, Quit, whose
            // sprite turns to its selected form while New Game shows its plain one.
            Play(1, "jump");
            Assert.Equal(3, Field(Get<SelectionMenu>("Main Menu"), "selected"));
            Assert.Equal("Quit selected", SpriteOf("Quit"));
            Assert.Equal("New Game", SpriteOf("New Game"));
            // Down wraps from 3 back to 0, and melee opens scene 2 with checkpoint 0 both in
            // memory and on disk.
            Play(1, "down");
            Play(1, "melee");
            Assert.Equal(2, Scene);
            Assert.Equal(0, SaveLoad.savedGame.getCheckpoint());
            Assert.Contains("\"checkpoint\":0", File.ReadAllText(SaveFile));
        }

        [Fact]
        public void ComingSoonOptionsOnlyLogAndQuitEndsTheGame()
        {
            Load(0);
            // The second option only prints and stays on scene 0.
            Play(1, "down");
            Assert.Contains("Coming Soon...", Log(() => Play(1, "melee")));
            Assert.Equal(0, Scene);
            Play(1, "jump");
            Play(1);
            // After going back to option 0, a second jump wraps to Quit, and melee sets hasQuit.
            Play(1, "jump");
            Play(1, "melee");
            Assert.True(Application.hasQuit);
        }

        [Fact]
        public void PauseMenuExitsToTheMainMenu()
        {
            Load(3);
            Play(1, "pause");
            // The second pause option exits; one more frame lets scene 0 load with the time scale
            // and the flag restored.
            Play(1, "down");
            Play(1, "melee");
            Play(1);
            Assert.Equal(0, Scene);
            Assert.Equal(1f, Time.timeScale);
            Assert.False(PopupMenu.GameIsPaused);
        }

        [Fact]
        public void LevelMenuLocksTheLevelsTheSaveHasNotUnlocked()
        {
            Load(1);
            var menu = Get<LevelMenu>("Level Menu");
            // A fresh save offers a single level, shows level 2 locked, and down cannot move past
            // option 0.
            Assert.Single((GameObject[])Field(menu, "options"));
            Assert.Equal("locked1", SpriteOf("Level 2"));
            Play(1, "down");
            Assert.Equal(0, Field(menu, "selected"));

            SaveLoad.savedGame.getLevel(0).setComplete();
            SaveLoad.Save();
            // After level 0 is marked complete and saved, reloading the scene offers two levels
            // and puts the scene's Player at (2, 1).
            Load(1);
            Assert.Equal(2, ((GameObject[])Field(Get<LevelMenu>("Level Menu"), "options")).Length);
            Assert.Equal(2f, Player.getXpos(), 2);
            Assert.Equal(1f, Player.getYpos(), 1);
        }

        [Fact]
        public void SaveRoundTripsAndABrokenFileIsReplaced()
        {
            SaveLoad.Load();
            SaveLoad.savedGame.setCheckpoint(3);
            SaveLoad.savedGame.getLevel(1).setCollectible(2);
            SaveLoad.Save();
            SaveLoad.savedGame = null;
            SaveLoad.Load();
            Assert.Equal(3, SaveLoad.savedGame.getCheckpoint());
            Assert.True(SaveLoad.savedGame.getLevel(1).getCollectibles()[2]);

            // An unreadable file loads as a fresh save: checkpoint 0 and one level unlocked.
            File.WriteAllText(SaveFile, "{ not json");
            SaveLoad.Load();
            Assert.Equal(0, SaveLoad.savedGame.getCheckpoint());
            Assert.Equal(1, SaveLoad.savedGame.getLevelsUnlocked());
        }

        [Fact]
        public void LevelsUnlockFromTheRunOfCompletedLevelsAtTheStart()
        {
            SavedData Completed(params int[] levels)
            {
                var save = new SavedData();
                foreach (int level in levels) save.getLevel(level).setComplete();
                return save;
            }
            Assert.Equal(2, Completed(0).getLevelsUnlocked());
            // Level 2 done without level 1 adds nothing: the run from level 0 stops at the gap,
            // leaving 2.
            Assert.Equal(2, Completed(0, 2).getLevelsUnlocked());
            Assert.Equal(4, Completed(0, 1).getLevelsUnlocked());
            Assert.Equal(5, Completed(0, 1, 2, 3).getLevelsUnlocked());
        }

        [Fact]
        public void ClearShortcutWipesTheSave()
        {
            Load(0);
            SaveLoad.Create();
            SaveLoad.savedGame.setCheckpoint(2);
            // The clear input prints its message and writes checkpoint 0 over the 2.
            Assert.Contains("Data Wiped", Log(() => Play(1, "clear")));
            Assert.Contains("\"checkpoint\":0", File.ReadAllText(SaveFile));
        }

        [Fact]
        public void OpeningCutsceneShowsTheDialogInOrderMovesTheChefAndGoesOn()
        {
            Load(2);
            var text = Get<TMPro.TextMeshProUGUI>("Dialog Text");
            var name = Get<TMPro.TextMeshProUGUI>("Name");
            float x = Obj("Chef").transform.position.x;
            // Sixty frames bring up the chef's first line with portrait0.
            Play(60);
            Assert.Equal("My pizzeria lies in ruins.", text.text);
            Assert.Equal("Chef", name.text);
            Assert.Equal("portrait0", Get<UnityEngine.UI.Image>("Icon").sprite.name);
            Play(100);
            // By 160 frames the chef has moved 3 times 0.155, 0.465 to the right, checked to one
            // decimal place.
            Assert.Equal(x + 3 * 0.155f, Obj("Chef").transform.position.x, 1);
            // Each melee moves on to the next line, here to the rat's with portrait1.
            Play(1, "melee");
            Play(100);
            Assert.Equal("Spaghetti Bob did this. He waits at the end of the street.", text.text);
            Assert.Equal("Rat", name.text);
            Assert.Equal("portrait1", Get<UnityEngine.UI.Image>("Icon").sprite.name);
            Play(1, "melee");
            Play(100);
            Assert.Equal("Then that is where I am going.", text.text);
            Assert.True(Get<SpriteRenderer>("Chef").flipX);
            // After the last line, one press and 40 frames lead to scene 3.
            Play(1, "melee");
            Play(40);
            Assert.Equal(3, Scene);
        }

        [Fact]
        public void NextSceneAfterTheLastReturnsToLevelSelection()
        {
            Load(3);
            // Moving on from scene 3 leads back to level selection once a frame runs.
            GameData.gotoNextScene();
            Play(1);
            Assert.Equal(1, Scene);
        }
    }
}
