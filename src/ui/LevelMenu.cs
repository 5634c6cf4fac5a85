/*
 * A level picker that, on Awake, keeps only the unlocked levels selectable and shows the rest with
 * locked sprites.
 */
using UnityEngine;
using data;

namespace ui
{
    public class LevelMenu : SelectionMenu 
    {
        [SerializeField] private Sprite[] locked;

        private void lockOptions()
        {
            SaveLoad.Load();
            int numOfUnlocked = SaveLoad.savedGame.getLevelsUnlocked();
            GameObject[] newOptions = new GameObject[numOfUnlocked];
            for(int i = 0; i < numOfUnlocked; i++)
            {
                newOptions[i] = options[i];
            }
            // locked is indexed like the full options list: with three levels and two unlocked,
            // only locked[2] is used. numOfUnlocked must not exceed options.Length.
            for(int i = numOfUnlocked; i < options.Length; i++)
            {
                options[i].GetComponent<SpriteRenderer>().sprite = locked[i];
            }
            options = newOptions;
        }

        private void Awake()
        {
            lockOptions();
        }
    }
}
