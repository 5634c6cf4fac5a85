/*
 * Maps speaker names to icon sprites through two inspector arrays matched by index, names[i] to
 * icons[i].
 */
using System.Collections.Generic;
using UnityEngine;

namespace cutscenes
{
    public class DialogIcons : MonoBehaviour
    {
        [SerializeField] private string[] names;
        [SerializeField] private Sprite[] icons;

        /// <summary>
        /// Builds a map for just the given names; a repeated name makes Dictionary.Add throw.
        /// </summary>
        public Dictionary<string, Sprite> getIconMap(string[] names)
        {
            Dictionary<string, Sprite> map = new Dictionary<string, Sprite>();
            for (int i = 0; i < names.Length; i++)
            {
                int ind = getNameIndex(names[i]);
                map.Add(names[i], icons[ind]);
            }

            return map;
        }

        /// <summary>
        /// An unknown name falls back to index 0, so it gets the first icon instead of an error.
        /// </summary>
        private int getNameIndex(string name)
        {
            for (int i = 0; i < names.Length; i++)
            {
                if (name == names[i])
                {
                    return i;
                }
            }

            return 0;
        }

        public Sprite getIcon(string name)
        {
            return icons[getNameIndex(name)];
        }
    }
}
