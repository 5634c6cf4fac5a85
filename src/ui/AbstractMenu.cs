/*
 * Drives a menu from input: crouch moves the highlight down, jump moves it up, and melee runs the
 * highlighted entry's action. The options, selectedOption, unselectedOption and menuOption arrays
 * are parallel and all indexed by selected.
 */
using UnityEngine;
using data;

namespace ui
{
    public class AbstractMenu : MonoBehaviour, Menu 
    {
        [SerializeField] protected Sprite[] unselectedOption;
        [SerializeField] protected Sprite[] selectedOption;
        [SerializeField] protected GameObject[] options;
        [SerializeField] protected MenuOptions[] menuOption;
        protected int selected;
        public enum MenuOptions 
        {
            resume,
            loadGame,
            exitGame,
            exitToWindows,
            village,
            settings,
            newgame
        }

        public void enterSelected()
        {
            switch (menuOption[selected])
            {
                case MenuOptions.resume:
                    // Only clears the shared flag; PopupMenu notices it was cleared while its
                    // panel is open and calls resume, which hides the panel and restores time.
                    PopupMenu.GameIsPaused = false;
                    break;
                case MenuOptions.loadGame:
                    Debug.Log("Coming Soon...");
                    break;
                case MenuOptions.village:
                    Debug.Log("Coming Soon...");
                    break;
                case MenuOptions.settings:
                    Debug.Log("Coming Soon...");
                    break;
                case MenuOptions.exitGame:
                    // Time is restored first, since pausing set timeScale to 0.
                    Time.timeScale = 1f;
                    PopupMenu.GameIsPaused = false;
                    GameData.gotoMainMenu();
                    break;
                case MenuOptions.exitToWindows:
                    Application.Quit();
                    break;
                case MenuOptions.newgame:
                    // Creates a fresh save and loads it before opening the opening scene.
                    SaveLoad.Create();
                    SaveLoad.Load();
                    GameData.gotoScene(GameData.Scenes.opening);
                    break;
                default:
                    break;
            }
        }

        public void controls()
        {
            // The checks run in this order, so at most one action happens per frame: crouch wins
            // over jump, and jump over melee.
            if(InputData.isCrouchPressed())
            {
                changeSelected();
            }
            else if(InputData.isJumpPressed())
            {
                changeSelected(true);
            }
            else if(InputData.isMeleePressed())
            {
                enterSelected();
            }
        }

        /// <summary>
        /// Wraps at both ends: with three options, up from 0 gives 2 and down from 2 gives 0. The
        /// old entry is repainted unselected before the index moves.
        /// </summary>
        public void changeSelected(bool up = false)
        {
            options[selected].GetComponent<SpriteRenderer>().sprite = unselectedOption[selected];
            if(up)
            {
                selected--;
                if(selected < 0)
                {
                    selected = options.Length - 1;
                }
            }
            else
            {
                selected++;   
                if(selected > (options.Length - 1))
                {
                    selected = 0;
                }
            }
            options[selected].GetComponent<SpriteRenderer>().sprite = selectedOption[selected];
        }
    }
}
