/*
 * Reads a text source at start, splits it into platform entries, and builds each entry as a filled
 * rectangle from the PlatformCollection it names. sortData fills parallel arrays indexed by entry
 * with the collection name, position, width and height. buildPlatform puts corners on the top row,
 * top center pieces between them, side pieces below them and middle pieces in the interior.
 */
using UnityEngine;

namespace generator
{
    public class TextToLevelGenerator : TextfileToData
    {
        private string [] collection;
        private int [] width, height;
        private Vector2Int [] position;
        
        [SerializeField] private PlatformCollection [] pCollection;
        
        private void Start()
        {
            sortData(getTxtToString());
            buildLevel();
        }

        private void buildLevel()
        {
            for (int i = 0; i < collection.Length; i++)
            {
                buildPlatform(i);
            }
        }

        private PlatformCollection getPlatformCollection(string name)
        {
            for (int i = 0; i < pCollection.Length; i++)
            {
                if (pCollection[i].getName() == name)
                {
                    return pCollection[i];
                }
            }
            
            // Returns null here; buildPlatform then skips this platform.
            Debug.Log("Platform not found!!!");
            return null;
        }

        //i - this platform
        private void buildPlatform(int i)
        {
            // corY is the top row and corX the right column. For position (3, 4), width 6 and
            // height 2 they are 5 and 8, and with width 1 both corners land on one cell.
            int corY = position[i].y - 1 + height[i];
            int corX = position[i].x - 1 + width[i];
            Vector2Int top = new Vector2Int(position[i].x, corY);
            Vector2Int tright = new Vector2Int(position[i].x - 1 + width[i], corY);
            PlatformCollection p = getPlatformCollection(collection[i]);
            if (p == null)
            {
                return;
            }
            
            //corners
            buildBlock(p.getLeftCorner(), top);
            buildBlock(p.getRightCorner(), tright);
            
            //top
            for (int x = position[i].x+1; x < corX; x++ )
            {
                buildBlock(p.getTopCenter(), new Vector2Int(x, corY));
            }
            
            //left/right
            for (int y = position[i].y; y < corY; y++)
            {
                // Sides cover every row below the top row, and the corners sit above them.
                buildBlock(p.getLeftSide(), new Vector2Int(position[i].x, y));
                
                buildBlock(p.getRightSide(),new Vector2Int(corX, y));
            }
            
            //center
            for (int x = position[i].x + 1; x < corX; x++)
            {
                // The interior spans columns x + 1 to corX - 1 on those rows, which is x 4 to 7 on
                // row 4 in the example.
                for (int y = position[i].y; y < corY; y++)
                {
                    buildBlock(p.getMiddle(),new Vector2Int(x, y));
                }
            }
        }
        
        private void setArraySizes(int size)
        {
            collection = new string [size];
            width = new int [size];
            height = new int [size];
            position = new Vector2Int [size];
        }

        /// <summary>
        /// Each value sits between a pair of single quotes: an odd quote marks its start and the
        /// matching even quote its end. sum % (columns * 2) / 2 gives the value's column, so with
        /// getNoOfColumns at 5 a row maps to 1, 2, 3, 4 and then 0, and the last value moves on to
        /// the next entry. Example: 'house' '3' '4' '6' '2' gives name house, position (3, 4),
        /// width 6 and height 2.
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
                        string entry = data.Substring(i, c - i);
                        int s = sum % (getNoOfColumns() * 2);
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

        private void insertData(string str, int columnNo, int entry)
        {
            if (columnNo == 1)
            {
                collection[entry] = str;
            }
            else if (columnNo == 2)
            {
                // Column 2 sets x and resets y to 0, and column 3 then adds y, so x must come
                // before y within a row.
                position[entry] = new Vector2Int(int.Parse(str), 0);
            }
            else if (columnNo == 3)
            {
                position[entry] += new Vector2Int(0, int.Parse(str));
            }
            else if (columnNo == 4)
            {
                width[entry] = int.Parse(str);
            }
            else if (columnNo == 0)
            {
                height[entry] = int.Parse(str);
            }
        }
    }
}
