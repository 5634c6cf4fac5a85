/*
 * Adds a numbered step counter and an active flag to a Movement object so callers can track its
 * progress and whether it is in use.
 */
using UnityEngine;
using entities;

namespace cutscenes
{
    public class SceneEntity : Movement
    {
        private int step;
        private bool active;

        public void incrementStep()
        {
            step++;
        }

        public bool isActive()
        {
            return active;
        }

        public void setActive(bool active)
        {
            this.active = active;
        }

        public int getStep()
        {
            return step;
        }

        public void setStep(int step)
        {
            this.step = step;
        }
    }
}
