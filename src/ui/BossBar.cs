/*
 * Shows boss health as a row of full and empty indicators, scaling hit points to the number of
 * indicators.
 */
using UnityEngine;

namespace ui
{
    public class BossBar : AbstractBar
    {
        [SerializeField] private Sprite full;
        [SerializeField] private Sprite empty;
        
        public void setBossHPBar(int hp)
        {
            setMaxPos(hp);
            setPos(hp);
            updateBossHPBar(hp);
        }

        private void updateBossHPBar(int curHP)
        {
            for(int i = 0; i < getRelativeHP(curHP); i++)
            {
                setIndicatorSprite(i, full);
            }
            for(int i = getRelativeHP(curHP); i < getIndicators().Length; i++)
            {
                setIndicatorSprite(i, empty);
            }
        }

        /// <summary>
        /// Uses integer division: 10 indicators over 3 HP gives 3 per point, so 2 HP fills 6 and
        /// leaves 4 empty.
        /// </summary>
        private int getHPStep()
        {
            return (getIndicators().Length / getMaxPos());
        }

        private int getRelativeHP(int curHP)
        {
            // At full health every indicator fills, which covers the remainder the division drops
            // (10, not 9).
            if(getMaxPos() == curHP)
            {
                return getIndicators().Length;
            }
            return curHP * getHPStep();
        }

        public void updateHPBar(int hp)
        {
            // Clamps only above the maximum, so hp must not be negative.
            if(hp > getMaxPos())
            {
                setPos(getMaxPos());
            }
            else
            {
                setPos(hp);
            }
            updateBossHPBar(getPos());
        }
    }
}
