using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using data;
using customAnimator;

namespace ui
{
    public class LevelEnd : MonoBehaviour
    {
        private bool ended;
        
        private void Start()
        {
            GetComponent<SingleAnimator>().startAnimation();
            StartCoroutine(endLevel());
        }

        private IEnumerator endLevel()
        {
            // Waits for the completion fade to finish, so key presses during the fade do not skip
            // ahead.
            yield return StartCoroutine(GameObject.Find("Displays").GetComponent<LevelIntroduction>().end());
            ended = true;
        }

        private void Update()
        {
            // Any key, held or new, leaves for the village once the fade is done.
            if(ended && Input.anyKey)
            {
                // City wreckage is the first level; marking it complete unlocks the next in the
                // save, which gotoLevel writes.
                SaveLoad.savedGame.getLevel(0).setComplete();
                GameData.gotoLevel(GameData.Levels.village);
            }
        }
    }
}
