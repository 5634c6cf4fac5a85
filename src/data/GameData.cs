/*
 * Static helpers that treat scene build indices as levels, cutscenes and menus, load scenes by
 * index, and pick the player's spawn point. getSpawnPoint reads the active scene index, and for
 * the city wreckage level it also reads the checkpoint in SaveLoad.savedGame, so that record must
 * be loaded first. gotoLevel resets the checkpoint to 0 before loading, which also writes the save
 * file. gotoNextScene advances by build index and falls back to index 1 after the last scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace data
{
    public static class GameData
    {
        /// <summary>
        /// Enum values are build indices; they are cast to int and handed to
        /// SceneManager.LoadScene.
        /// </summary>
        public enum Levels
        {
            village = 1,
            cityWreckage = 3
        }

        public enum Scenes
        {
            opening = 2
        }

        enum Menus
        {
            mainMenu = 0,
            village = 1,
        }

        public static Vector2 getSpawnPoint()
        {
            var scene = getCurrentScene();

            // Any index can be cast to Levels; indices other than 1 and 3 reach the default and
            // give (0, 0).
            switch ((Levels)scene)
            {
                case (Levels.village):
                    {
                        return new Vector2(2f, 1f);
                    }
                case (Levels.cityWreckage):
                    {
                        // Checkpoints 0 to 5 each map to a fixed world position; any other value
                        // gives (0, 0).
                        switch (SaveLoad.savedGame.getCheckpoint())
                        {
                            case 0:
                                {
                                    return new Vector2(0.8f, 0.7f);
                                }
                            case 1:
                                {
                                    return new Vector2(16.8f, 1.4f);
                                }
                            case 2:
                                {
                                    return new Vector2(24.3f, 0.7f);
                                }
                            case 3:
                                {
                                    return new Vector2(35.1f, 5.3f);
                                }
                            case 4:
                                {
                                    return new Vector2(59.5f, 5.6f);
                                }
                            case 5:
                                {
                                    return new Vector2(70.6f, 0.7f);
                                }
                            default:
                                {
                                    return new Vector2(0f, 0f);
                                }
                        }
                    }
                default:
                    {
                        return new Vector2(0f, 0f);
                    }
            }
        }

        public static void loadScene(int scene)
        {
            SceneManager.LoadScene(scene);
        }

        public static void gotoLevel(Levels level)
        {
            // setCheckpoint writes the save file, so entering a level always starts from its first
            // spawn point, even after reloads.
            SaveLoad.savedGame.setCheckpoint(0);
            loadScene((int)level);
        }

        public static void gotoScene(Scenes scene)
        {
            loadScene((int)scene);
        }

        public static void gotoMainMenu()
        {
            loadScene(0);
        }

        public static bool isVillageScene()
        {
            return getCurrentScene() == 1;
        }

        public static void gotoLevelSelection()
        {
            loadScene(1);
        }

        public static void gotoNextScene()
        {
            // Example: with 5 scenes in build settings and the current index 4, 5 <= 5 holds, so
            // play returns to index 1 instead of loading a nonexistent index 5.
            if(getNumberOfScenes() <= getCurrentScene() + 1)
            {
                gotoLevelSelection();
                return;
            }
            loadScene(SceneManager.GetActiveScene().buildIndex + 1);
        }

        public static int getNumberOfScenes()
        {
            return SceneManager.sceneCountInBuildSettings;
        }


        public static int getCurrentScene()
        {
            return SceneManager.GetActiveScene().buildIndex;
        }

    }

}
