using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using entities;

namespace cutscenes {

    // Part of a set of methods that together make a cutscene
    // Shows the dialog of a specific step
    // Needs: Two GUI objects by the name of 'Dialog Text' & 'Name'
    public class Dialog : SceneEntity
    {

        /// <summary>
        /// dialogs and charName are read at the same index and must be the same length.
        /// </summary>
        [SerializeField]
        string[] dialogs = { "TESTUNG ", "THREIGBELRKEB EHR" };
        [SerializeField]
        string[] charName = { "al", "alex42" };

        public TextMeshProUGUI textDisplay;
        public TextMeshProUGUI nameDisplay;
        [SerializeField]
        UnityEngine.UI.Image iconDisplay;
        [SerializeField]
        DialogIcons di;
        public bool isTyping;
        [SerializeField]
        GameObject dialogBox;

        float typeSpeed = 0.02f;

        //Sets the speed of the dialog
        public void setTypeSpeed(float typeSpeed)
        {
            this.typeSpeed = typeSpeed;
        }

        public float getTypeSpeed()
        {
            return this.typeSpeed;
        }


        /// <summary>
        ///  Starts the typeDialog() IEnumerator
        /// </summary>
        public IEnumerator playDialog()
        {
            this.setActive(true);

            // An empty name means no line for this step; the box is hidden and the step needs no
            // key press.
            if (!this.isNameEmpty())
                yield return StartCoroutine(this.typeDialog());
            else
            {
                // If no dialog write, turn the object off
                this.setActive(false);
                this.dialogBox.SetActive(false);
            }
        }
        // Ends the step on pressing melee once the text is fully typed
        void Update()
        {
            // Melee is ignored while letters are still being typed, so a line cannot be skipped
            // mid-typing.
            if (data.InputData.isMeleePressed() && !this.isTyping)
            {
                this.setActive(false);
            }
        }
        // Types the dialog step by step using the TMPro interface, the speed is set with typeSpeed
        private IEnumerator typeDialog()
        {
            // Make the dialog appear
            this.dialogBox.SetActive(true);

            textDisplay.text = "";
            // Name and portrait are only updated when the speaker changes from the previous step.
            if (!isNameSame())
            {
                string speaker = charName[this.getStep()];
                nameDisplay.text = speaker;
                // Show a portrait of the character talking according to the name
                iconDisplay.sprite = di.getIcon(speaker);
            }


            this.isTyping = true;
            foreach (char letter in dialogs[this.getStep()].ToCharArray())
            {
                textDisplay.text += letter;
                // About 0.02 s per letter, so a 50-letter line takes roughly one second.
                yield return new WaitForSeconds(this.typeSpeed);
            }
            this.isTyping = false;
        }

        /// <summary>
        /// Determines whether this instance is done with all the steps
        /// </summary>
        /// <returns><c>true</c> if this instance is finished; otherwise, <c>false</c>.</returns>
        public bool isFinished()
        {
            // Finished once the step passes the last dialog entry.
            return this.getStep() >= dialogs.Length;
        }

        /// <summary>
        /// Determines whether the name is empty for this instance.
        /// </summary>
        private bool isNameEmpty()
        {
            return (charName[this.getStep()] == "");
        }
        /// <summary>
        /// Determines whether the name is the same as the last step
        /// </summary>
        private bool isNameSame()
        {
            if (this.getStep() == 0)
            {
                return false;
            }
            return (charName[this.getStep() - 1] == charName[this.getStep()]);
        }
        /// <summary>
        /// Sets the dialog arrays.
        /// </summary>
        /// <param name="dialogs">Dialogs.</param>
        /// <param name="charName">Char name.</param>
        public void setDialog(string[] dialogs, string[] charName)
        {
            this.dialogs = dialogs;
            this.charName = charName;
        }
        
        /// <summary>
        /// Sets the dialog box, the portrait display and the portraits of a dialog made at run time.
        /// </summary>
        public void setGUIs(GameObject dialogBox, UnityEngine.UI.Image iconDisplay, DialogIcons di)
        {
            this.dialogBox = dialogBox;
            this.iconDisplay = iconDisplay;
            this.di = di;
        }

        /// <summary>
        /// Finds the character name and dialogue gameObject and stores a ref in a public variable
        /// </summary>
        public void findGUIs()
        {
            // Needs objects named exactly "Dialog Text" and "Name" carrying TextMeshProUGUI.
            this.textDisplay = GameObject.Find("Dialog Text").GetComponent<TextMeshProUGUI>();
            this.nameDisplay = GameObject.Find("Name").GetComponent<TextMeshProUGUI>();
        }
    }
}
