/*
 * Shows how many of five checkpoints are reached, reading the count from the save at start and
 * writing it back into the save data as each one is activated.
 */
using UnityEngine;
using data;

namespace ui
{
    public class CheckpointBar : AbstractBar
    {
        [SerializeField] private Sprite checkpoint;
        [SerializeField] private Sprite faded;
        
        private void Start()
        {
            SaveLoad.Load();
            
            setMaxPos(5);
            setPos(SaveLoad.savedGame.getCheckpoint());
            updateBar();
        }

        public void activateCheckPoint()
        {
            int newPos = getPos()+1;

            // Caps at 5: from 4 it goes to 5, and at 5 it stays at 5.
            if(newPos < getMaxPos())
            {
                setPos(newPos);
            }
            else
            {
                setPos(getMaxPos());
            }

            // Updates the loaded save data; no save method is called here.
            SaveLoad.savedGame.setCheckpoint(getPos());

            updateBar();
        }

        public void updateBar()
        {
            // The first getPos indicators show the checkpoint sprite and the rest show the faded
            // one.
            for(int i = 0; i < getPos(); i++)
            {
                setIndicatorSprite(i, checkpoint);
            }
            for(int i = getPos(); i < getIndicators().Length; i++)
            {
                setIndicatorSprite(i, faded);
            }
        }
    }
}
