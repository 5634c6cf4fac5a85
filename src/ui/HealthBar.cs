/*
 * Shows the player's health as up to six hearts, starting full and repainted on each update.
 */
using UnityEngine;

namespace ui 
{
    public class HealthBar : AbstractBar
    {
        [SerializeField] private Sprite heart;
        [SerializeField] private Sprite empty;
        
        private void Start()
        {
            setMaxPos(6);
            setPos(6);
            updateBar();
        }

        public void updateHearts(int hp)
        {
            // An hp of 8 shows 6 hearts, and an hp of 3 shows 3 hearts with the rest empty. hp
            // must not be negative.
            if(hp > getMaxPos())
            {
                setPos(getMaxPos());
            }
            else
            {
                setPos(hp);
            }
            updateBar();
        }

        public void updateBar()
        {
            for(int i = 0; i < getPos(); i++)
            {
                setIndicatorSprite(i, heart);
            }
            for(int i = getPos(); i < getIndicators().Length; i++)
            {
                setIndicatorSprite(i, empty);
            }
        }
    }
}
