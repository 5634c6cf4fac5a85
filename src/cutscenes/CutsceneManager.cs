using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using data;
using entities;

namespace cutscenes {

    // Manages the start of actions (step by step) of all entities of a scene
    // Uses data in the Dialog and AnimatedCharacter scripts to start the animations
    public class CutsceneManager : MonoBehaviour
    {
        /// <summary>
        /// isWaiting stops Update from starting a new step until every dialog and character of the
        /// current one has finished.
        /// </summary>
        bool isWaiting = false;

        [SerializeField]
        Dialog dialog;
        [SerializeField]
        AnimatedCharacter[] characters;

        // Update is called once per frame
        void Update()
        {
            if (!this.isWaiting)
            {
                this.isWaiting = true;
                // Once the dialog has run out of steps the cutscene ends and the next build scene
                // loads.
                if (this.dialog.isFinished())
                {
                    GameData.gotoNextScene();
                }
                else
                {
                    this.performStep();
                }
            }
        }
        //Starts all the actions of a step
        private void performStep()
        {
            this.playStep();
            StartCoroutine(this.waitForActive(this.characters, this.dialog));
        }
        // After starting the actions of the step wait for the animations to finish
        // Compares keeping record of animations that play (first with step 0, then when they are finished with next step)
        private IEnumerator waitForActive(AnimatedCharacter[] c = null, Dialog d = null)
        {
            // Polls every 0.1 s: first until the dialog is done, then until no character is
            // active, then advances.
            yield return new WaitForSeconds(0.1f);
            if (d != null)
            {
                if (d.isActive())
                {
                    this.StartCoroutine(this.waitForActive(c, d));
                }
                else
                {
                    this.StartCoroutine(waitForActive(c, null));
                }
            }
            else if (c.Length != 0)
            {
                // Each pass keeps only characters still active, so the list shrinks to empty.
                this.StartCoroutine(waitForActive(this.getActiveAnimatedCharacters(c)));
            }
            else
            {
                this.incrementStep();
                this.isWaiting = false;
            }
        }
        // Goes to next step 
        private void incrementStep()
        {
            // Dialog and every character step together so their indices stay aligned.
            this.dialog.incrementStep();
            for (int i = 0; i < this.characters.Length; i++)
            {
                this.characters[i].incrementStep();
            }
        }
        // Gets the characters that are still in the middle of playing
        private AnimatedCharacter[] getActiveAnimatedCharacters(AnimatedCharacter[] c)
        {
            List<AnimatedCharacter> ac = new List<AnimatedCharacter>();
            for (int i = 0; i < c.Length; i++)
            {
                if (c[i].isActive())
                {
                    ac.Add(c[i]);
                }
            }
            return ac.ToArray();
        }
        // plays all the Animatedcharacters & the dialog of a step
        private void playStep()
        {
            StartCoroutine(this.dialog.playDialog());
            for (int i = 0; i < this.characters.Length; i++)
            {
                StartCoroutine(this.characters[i].playAnimatedCharacter());
            }
        }

        /// <summary>
        /// Sets the dialog.
        /// </summary>
        /// <param name="dialog">Dialog.</param>
        public void setDialog(Dialog dialog)
        {
            this.dialog = dialog;
        }

        /// <summary>
        /// Sets the characters stepped along with the dialog.
        /// </summary>
        public void setCharacters(AnimatedCharacter[] characters)
        {
            this.characters = characters;
        }
    }
}
