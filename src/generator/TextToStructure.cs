/*
 * Two text-driven builders that share one quoted-value parser. TextToStructure reads a block name,
 * x, y, width and height per entry and fills a width by height rectangle of the named prefab at
 * each position. TextToRoof reuses the parser but reads an amount and per-step offsets instead,
 * and places that many blocks along a line. In both, the last value of a row goes to case 0, and
 * TextToRoof can rebuild at runtime when its update flag is ticked.
 */
using System.Globalization;
using UnityEngine;

namespace generator
{
    public class TextToRoof : TextToStructure
    {
        [SerializeField] private bool update;
        
        //enables to test it in runtime
        private void Update()
        {
            // Ticking update in the inspector destroys every object in builtObjects, clears the
            // list, and runs Start again to re-read the text and rebuild.
            if (update)
            {
                update = false;

                foreach (GameObject block in builtObjects)
                {
                    Destroy(block);
                }
                builtObjects.Clear();
                
                Start();
            }
        }

        //changed because blocks going up
        protected override void insertData(string str, int columnNo, int entry)
        {
            // Case 0 takes a row's last value, as sortData computes it; cases 4 and 5 hold the
            // offset added per block.
            switch (columnNo)
            {
                //amount
                case 0:
                    amount[entry] = int.Parse(str);
                    break;
                //given block
                case 1:
                    block[entry] = str;
                    break;
                //x-position
                case 2:
                    position[entry] = new Vector2(float.Parse(str, CultureInfo.InvariantCulture), 0);
                    break;
                //y-position
                case 3:
                    position[entry] += new Vector2(0, float.Parse(str, CultureInfo.InvariantCulture));
                    break;
                //incX
                case 4:
                    incX[entry] = float.Parse(str, CultureInfo.InvariantCulture);
                    break;
                //incY
                case 5:
                    incY[entry] = float.Parse(str, CultureInfo.InvariantCulture);
                    break;
            }
        }

        //changed because roof blocks should be built on top of one another
        protected override void buildStructure()
        {
            // Block j of entry i goes at position + j × (incX, incY). For example, amount 3,
            // position (1, 2) and offsets (1, 0.5) give (1, 2), (2, 2.5) and (3, 3).
            for (int i = 0; i < block.Length; i++)
            {
                Vector2 next = new Vector2(position[i].x, position[i].y);

                for (int j = 0; j < amount[i]; j++)
                {
                    buildBlock(findBlock(block[i]), next + new Vector2(incX[i] * j, incY[i] * j));
                }
            }
        }
    }

    public class TextToStructure : TextfileToData
    {
        protected string [] block;
        protected int [] width, height;
        protected Vector2 [] position;
        protected float [] incX, incY;
        protected int [] amount;

        [SerializeField] protected GameObject [] blocks;

        /// <summary>
        /// Not virtual; TextToRoof's Update calls it to re-parse and rebuild.
        /// </summary>
        protected void Start()
        {
            sortData(getTxtToString());
            buildStructure();
        }

        /// <summary>
        /// Steps by 1 from a float start, so position (0.5, 0) with width 2 and height 1 gives
        /// (0.5, 0) and (1.5, 0).
        /// </summary>
        protected virtual void buildStructure()
        {
            for (int i = 0; i < block.Length; i++)
            {
                for (float j = position[i].x; j < position[i].x + width[i]; j++)
                {
                    for (float k = position[i].y; k < position[i].y + height[i]; k++)
                    {
                        buildBlock(findBlock(block[i]), new Vector2(j, k));
                    }
                }
            }
        }

        /// <summary>
        /// Matches the GameObject name exactly and returns the first match, or null when none
        /// matches.
        /// </summary>
        protected GameObject findBlock(string name)
        {
            for (int i = 0; i < blocks.Length; i++)
            {
                if (blocks[i].name == name)
                {
                    return blocks[i];
                }
            }

            return null;
        }

        private void setArraySizes(int size)
        {
            block = new string [size];
            width = new int [size];
            height = new int [size];
            position = new Vector2 [size];
            incX = new float [size];
            incY = new float [size];
            amount = new int [size];
        }

        /// <summary>
        /// Parses quotes the same way as TextToLevelGenerator, but insertData is virtual here, so
        /// TextToRoof's override receives the values.
        /// </summary>
        private void sortData(string data)
        {
            int size = getNoOfEntries(data);
            setArraySizes(size);
        
            int i = 0, sum = 0;
            int c = -1, colNo = 0;
            char fence = '\'';
        
            foreach (char ch in data)
            {
                c++;
            
                if (ch == fence)
                {
                    sum++;
                

                    if (sum % 2 != 0)
                    {
                        i = c + 1;
                    }
                    else
                    {
                        // Starts just after the opening quote and stops before the closing one, so
                        // the quotes are left out.
                        string entry = data.Substring(i, c - i);

                        int s = sum%(getNoOfColumns() * 2);
                        int index = s / 2;
                        insertData(entry, index, colNo);

                        if (s == 0)
                        {
                            colNo++;
                        }
                    }
                }
            }
        }

        protected virtual void insertData(string str, int columnNo, int entry)
        {
            switch (columnNo)
            {
                //height
                case 0:
                    height[entry] = int.Parse(str);
                    break;
                //given block
                case 1:
                    block[entry] = str;
                    break;
                //x-position
                case 2:
                    // InvariantCulture makes '.' the decimal separator whatever the system locale
                    // is.
                    position[entry] = new Vector2(float.Parse(str, CultureInfo.InvariantCulture), 0);
                    break;
                //y-position
                case 3:
                    position[entry] += new Vector2(0, float.Parse(str, CultureInfo.InvariantCulture));
                    break;
                //width
                case 4:
                    width[entry] = int.Parse(str);
                    break;
            }
        }
    }
}
