/*
 * Persists one SavedData record as JSON in savedGames.gd under Application.persistentDataPath,
 * kept in the static savedGame field that the rest of the game reads. Load writes a default file
 * when none exists, then reads it back. If parsing throws ArgumentException or yields null, Load
 * replaces the data with a new default and writes that out. SavedData tracks the checkpoint and
 * six Level entries, each with three collectible flags and a completion flag, and
 * getLevelsUnlocked derives how many levels are open from how many leading levels are complete.
 */
using UnityEngine;
using System;
using System.IO;

namespace data
{
    public static class SaveLoad
    {
        public static SavedData savedGame;

        public static void Save()
        {
            // Saving while nothing is loaded writes a default record instead of serializing null.
            if (savedGame == null)
            {
                savedGame = new SavedData();
            }

            File.WriteAllText(Application.persistentDataPath + "/savedGames.gd", JsonUtility.ToJson(savedGame));
        }

        public static void Create()
        {
            savedGame = new SavedData();
            Save();
        }

        public static void Load()
        {
            if (!fileExists())
            {
                Create();
            }

            // On a first run, Create has just written the defaults, so this branch reads them
            // straight back.
            if (fileExists())
            {
                try
                {
                    savedGame = JsonUtility.FromJson<SavedData>(File.ReadAllText(Application.persistentDataPath + "/savedGames.gd"));
                }
                catch (ArgumentException)
                {
                    // A malformed file is treated like a missing one and gets overwritten by
                    // Create below.
                    savedGame = null;
                }
                if (savedGame == null)
                {
                    Create();
                }
            }
        }

        public static bool fileExists()
        {
            return File.Exists(Application.persistentDataPath + "/savedGames.gd");
        }
    }

    [System.Serializable]
    public class SavedData
    {
        [SerializeField]
        private int checkpoint, pasta;
        /// <summary>
        /// This initializer is replaced by the six-entry array built in the constructor.
        /// </summary>
        [SerializeField]
        private Level[] levels = { new Level() };

        public SavedData()
        {
            // getLevel indexes this array directly, so valid level indices are 0 to 5.
            levels = new Level[6];
            for (int i = 0; i < levels.Length; i++)
            {
                levels[i] = new Level();
            }
        }

        public int getCheckpoint()
        {
            return checkpoint;
        }

        public void setCheckpoint(int checkpoint)
        {
            this.checkpoint = checkpoint;
            // SaveLoad.Save serializes SaveLoad.savedGame, not necessarily this instance, so the
            // change reaches disk only when this object is that record.
            SaveLoad.Save();
        }

        public Level getLevel(int level)
        {
            return this.levels[level];
        }

        public int getLevelsComplete()
        {
            // Counts complete levels from the first one and stops at the first incomplete level.
            // Example: complete, incomplete, complete returns 1.
            for(int i = 0; i < levels.Length; i++)
            {
                if (!levels[i].isComplete())
                {
                    return i;
                }
            }
            return levels.Length;
        }

        public int getLevelsUnlocked()
        {
            var x = getLevelsComplete();
            // Example: 0 or 1 complete unlocks 1 or 2; 2 or 3 complete unlocks 4; 4 complete
            // unlocks 5; all 6 complete gives 7.
            if(x < 2)
            {
                return x + 1;
            } else if(x < 4)
            {
                return 4;
            } else
            {
                return x + 1;
            }
        }



    }

    [System.Serializable]
    public class Level
    {
        [SerializeField]
        private bool[] collectibles = new bool[3];
        [SerializeField]
        private bool complete;

        public Level()
        {
            // Three slots, so setCollectible takes indices 0 to 2, and isCollectibleComplete
            // checks exactly these three.
            collectibles = new bool[3];
            complete = false;
        }

        public bool[] getCollectibles()
        {
            return collectibles;
        }
        /*
         * setCollectible();
         * parameters: int collectible, which is identified by the collectible id in COllectibles.cs
         * return: void
         * 
         * This method basically sets the boolean array of collectibles to true given the id of the collectible picked up
         */
        public void setCollectible(int collectible)
        {
            this.collectibles[collectible] = true;
        }
        /*
         * setComplete();
         * parameters: void
         * return: void
         * 
         * This method basically sets the boolean complete to true
         */
        public void setComplete()
        {
            this.complete = true;
        }
        /*
         * isComplete();
         * parameters: void
         * return: boolean
         * 
         * This method returns complete
         */
        public bool isComplete()
        {
            return complete;
        }
        /*
         * isCollectibleComplete();
         * parameters: void
         * return: boolean
         * 
         * method checks if all elements of collectibles array is set to true and returns that boolean
         */
        public bool isCollectibleComplete()
        {
            return this.collectibles[0] && this.collectibles[1] && this.collectibles[2];
        }
    }
}
