/*
 * Opens and closes one menu panel by pausing and resuming time, and shares the static GameIsPaused
 * flag with other menus. A pause menu toggles on the pause key. Any other menu opens on melee and
 * closes on crouch, but only while the player overlaps this object. prevCheck records whether this
 * instance's panel is open, which decides whether a toggle pauses or resumes.
 */
using UnityEngine;
using player;

namespace ui
{
    public class PopupMenu : MonoBehaviour 
    {
        public static bool GameIsPaused = false;
        [SerializeField] private bool isPauseMenu = true;
        private bool prevCheck;
        [SerializeField] private UnityEngine.Vector2 collOffset;
        [SerializeField] private GameObject pauseMenuUI;
        [SerializeField] private Attack player;
        
        private void Start()
        {
            pauseMenuUI.SetActive(false);    
        }

        private void Update()
        {
            // Unity still calls Update at timeScale 0, so input keeps being read while the game is
            // paused.
            refresh();
        }
        
        public void refresh()
        {
            if (!global::player.Controls.playable)
            {
                return;
            }
            // A resume elsewhere, such as from a menu, is caught when the flag is cleared while
            // this menu is open; a pause by another menu leaves this one closed.
            if (isPauseToggled() || (prevCheck && !GameIsPaused))
            {
                if (prevCheck)
                {
                    resume();
                }
                else
                {
                    pause();
                }
                // prevCheck now matches the flag just set: true after pause and false after
                // resume.
                prevCheck = GameIsPaused;
            }
        }

        private bool isPauseToggled()
        {
            return isPauseMenuToggled() || isNonPauseMenuToggled();
        }

        private bool isPauseMenuToggled()
        {
            return data.InputData.isPausePressed() && isPauseMenu;
        }

        private bool isNonPauseMenuToggled()
        {
            // Opening requires that no pause is in effect; closing requires one.
            return (
                (
                    !isPauseMenu && GameIsPaused
                    && data.InputData.isCrouchPressed()
                    && isOverlap()
                )
                || 
                (
                    !isPauseMenu && !GameIsPaused
                    && data.InputData.isMeleePressed()
                    && isOverlap()
                )
            );
        }

        private bool isOverlap()
        {
            // Asks the player for colliders with the arguments "Interactive" and 0.15f, then looks
            // for one on this object.
            Collider2D[] colliders = player.getColliders("Interactive", 0.15f);
            if(colliders.Length != 0)
            {
                for(int i = 0; i < colliders.Length; i++)
                {
                    if(colliders[i].gameObject == gameObject)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public void pause()
        {
            pauseMenuUI.SetActive(true);
            Time.timeScale = 0f;
            GameIsPaused = true;
        }

        public void resume()
        {
            pauseMenuUI.SetActive(false);
            Time.timeScale = 1f;
            GameIsPaused = false;
        }
    }
}
