/*
 * Loads the text resource named txtName and parses it into parallel arrays of speaker names and
 * lines. It then creates a new object holding a Dialog with that data and the scene's dialog box,
 * portrait and icons, and a CutsceneManager linked to that Dialog and the scene's characters. The
 * text is split on single quotes: each entry is a quoted name followed by a quoted line, so every
 * four quotes make one entry.
 */
using System.Collections.Generic;
using UnityEngine;
using cutscenes;

namespace generator
{
    public class DialogGenerator : entities.Entity
    {
        [SerializeField] string txtName;
        string[] names;
        string[] dialog;

        [SerializeField] DialogIcons di;
        [SerializeField] GameObject dialogBox;
        [SerializeField] UnityEngine.UI.Image iconDisplay;
        [SerializeField] AnimatedCharacter[] characters;

        // Start is called before the first frame update
        void Start()
        {
            sortData(getTxtToString());

            GameObject g = new GameObject();
            Dialog d = g.AddComponent<Dialog>();

            d.setDialog(dialog, names);
            d.findGUIs();
            d.setGUIs(dialogBox, iconDisplay, di);

            CutsceneManager c = g.AddComponent<CutsceneManager>();
            c.setDialog(d);
            c.setCharacters(characters);
        }

        /// <summary>
        /// Keeps the first copy of each non-empty string in its original order, so {"A", "", "B",
        /// "A"} becomes {"A", "B"}.
        /// </summary>
        string[] removeDuplicates(string[] str)
        {
            List<string> strings = new List<string>();

            for (int i = 0; i < str.Length; i++)
            {
                if (!strings.Contains(str[i]) && str[i] != "")
                {
                    strings.Add(str[i]);
                }
            }

            return strings.ToArray();
        }

        string getTxtToString()
        {
            // Resources.Load returns null when no resource has this name, and reading .text then
            // throws.
            TextAsset txt = (TextAsset)Resources.Load(txtName);
            return txt.text;
        }

        void sortData(string data)
        {
            int size = getNoOfEntries(data);
            string[] names = new string[size];
            string[] dialog = new string[size];

            //Str manipulation variables

            int curPos = 0;
            int curQ = 0;
            // Starts at -1 so that the first increment gives index 0.
            int curChar = -1;
            char s = '\'';
            int arrayIndex = 0;

            foreach (char x in data)
            {
                curChar++;
                if (x == s)
                {
                    curQ++;

                    // An odd-numbered quote opens a span, and the span's text begins just after
                    // it.
                    if (curQ % 2 != 0)
                    {
                        curPos = curChar + 1;
                    }
                    else
                    {
                        string newData = data.Substring(curPos, curChar - curPos);
                        // The second quote of every four closes a name and the fourth closes a
                        // line and advances the entry. For "'Ann' 'Hi'" the quotes at 0, 4, 6 and
                        // 9 give name "Ann" and line "Hi". Every quote counts as a delimiter, and
                        // text outside quotes is ignored.
                        if (curQ % 4 == 0)
                        {
                            dialog[arrayIndex] = newData;
                            arrayIndex++;
                        }
                        else
                        {
                            names[arrayIndex] = newData;
                        }
                    }

                }
            }
            this.names = names;

            this.dialog = dialog;
        }

        int getNoOfEntries(string data)
        {
            int x = 0;
            char s = '\'';

            foreach (char y in data)
            {
                if (y == s)
                {
                    x++;
                }
            }

            if (x % 4 != 0)
            {
                // Rounds up, so six quotes give two entries, the second with a name and a null
                // line.
                return x / 4 + 1;
            }

            return x / 4;
        }
    }
}
