/*
 * Builds a hotel as an integer grid of block codes and passes it to the inherited structure
 * builder about every 0.1 seconds. On each tick, setHotelSize either keeps the grid or replaces it
 * with a zeroed one of bodyHeight + roofHeight rows by bodyWidth columns. addBase then writes
 * codes over the lower bodyHeight rows, and addRoof writes codes above them when roofHeight is at
 * least bodyWidth. The grid is indexed [y, x], and later writes overwrite earlier ones, so the
 * order of the build steps matters.
 */
using System.Collections;
using UnityEngine;

namespace generator
{
    public class HotelGenerator : RefreshableStructureGenerator
    {
        // 0 = empty, 1 = left corner, 2 = right corner, 3 = left side, 4 = right side, 5 = middle, 6 = bottom, 7 = middle
        // 8 = top left, 9 = top right, 10 = top middle, 11 = center, 12 = side left, 13 = side right, 14 = window

        [SerializeField] [Range(1, 3)] 
        private int version = 1;

        /// <summary>
        /// Sizes below 2 are never built, because isBaseValid rejects them and setHotelSize then
        /// keeps the old grid.
        /// </summary>
        [SerializeField] [Range(2, 100)] 
        private int bodyWidth = 1;

        [SerializeField] [Range(2, 100)] 
        private int bodyHeight = 1;

        /// <summary>
        /// A roof is added only when this is at least bodyWidth; otherwise the top body row is
        /// filled flat.
        /// </summary>
        [SerializeField] [Range(2, 100)] 
        private int roofHeight = 1;

        /// <summary>
        /// 1 builds a symmetrical roof, 2 a slope rising toward higher column indices, 3 its
        /// mirror; 0 adds no roof.
        /// </summary>
        [SerializeField] [Range(0, 3)] 
        private int roofType;

        /// <summary>
        /// Index version - 1 is used, so this needs an entry for every version chosen.
        /// </summary>
        [SerializeField] 
        private HotelCollection[] blocks;

        /// <summary>
        /// When set, addWindows places code 14 on every third cell in both directions inside the
        /// body.
        /// </summary>
        [SerializeField] 
        private bool windows;

        /// <summary>
        /// Starts as 1 by 1 until a valid size is seen; 0 means no block.
        /// </summary>
        private int[,] hotelRef = new int[1, 1];
        /// <summary>
        /// Stays true until the first tick with a valid size. That tick only allocates the grid,
        /// and building starts on the next one.
        /// </summary>
        private bool empty = true;
        private int prevVersion = 1;
        private int prevRoofType;

        private void Start()
        {
            // Prefabs are set before the loop starts, so the first build has objects to place.
            setBlockObjects(blocks[version - 1].getCollection());
            StartCoroutine(updateReference());
        }

        private IEnumerator updateReference()
        {
            hotelRef = setHotelSize();

            if (!empty)
            {
                addBase();

                if (isRoofValid())
                {
                    addRoof();
                }

                setBlocks(hotelRef);
                refreshOnce();
            }

            // isEmpty is true only while empty is still set and both body sizes exceed 1; once
            // cleared, empty stays false.
            if (isEmpty())
            {
                empty = false;
            }

            yield return new WaitForSeconds(0.1f);
            // Restarts itself instead of looping, which gives one pass about every 0.1 seconds.
            StartCoroutine(updateReference());
        }

        private bool isEmpty()
        {
            return empty && (bodyHeight > 1 && bodyWidth > 1);
        }

        private bool isRoofValid()
        {
            return roofHeight >= bodyWidth;
        }

        private bool hasSizeChanged()
        {
            bool hotelHeightEqual = hotelRef.GetLength(0) == bodyHeight + roofHeight;
            bool hotelWidthEqual = hotelRef.GetLength(1) == bodyWidth;

            return !(hotelHeightEqual && hotelWidthEqual);
        }

        /// <summary>
        /// Records a detected change into prevRoofType and prevVersion, so each change is reported
        /// once.
        /// </summary>
        private bool hasTypeChanged()
        {
            if (prevRoofType == roofType && prevVersion == version)
            {
                return false;
            }

            prevRoofType = roofType;
            prevVersion = version;

            return true;
        }

        private bool isBaseValid()
        {
            return bodyHeight >= 2 && bodyWidth >= 2;
        }

        private int[,] setHotelSize()
        {
            if (!isBaseValid())
            {
                return hotelRef;
            }

            // Because || short-circuits, hasTypeChanged is skipped when the size changed. A type
            // change made at the same time is then recorded on a later tick and gives one more
            // fresh grid.
            if (hasSizeChanged() || hasTypeChanged())
            {
                setBlockObjects(blocks[version - 1].getCollection());
                // The new grid is all zeros, which drops roof cells left over from a larger or
                // different roof.
                return new int[bodyHeight + roofHeight, bodyWidth];
            }

            //level is not empty, size hasn't changed. return the original one built previous frame
            return hotelRef;
        }

        /// <summary>
        /// Fill, then edges, then corners, then windows; each step overwrites cells written by the
        /// one before.
        /// </summary>
        private void addBase()
        {
            buildBaseRectangle();
            buildBaseEdges();
            buildBaseCorners();
            addWindows();
        }

        private void buildBaseRectangle()
        {
            rewriteArea(7, 0, bodyWidth - 1, 0, bodyHeight - 1);
        }

        private void buildBaseEdges()
        {
            //left edge
            rewriteArea(3, 0, 0, 0, bodyHeight - 1);

            //right edge
            rewriteArea(4, bodyWidth - 1, bodyWidth - 1, 0, bodyHeight - 1);

            //filler for bottom (if structure isn't supposed to have a roof)
            if (!isRoofValid())
            {
                // Without a roof, the top body row becomes code 5 across its full width.
                // buildBaseCorners then replaces its two ends.
                rewriteArea(5, 0, bodyWidth - 1, bodyHeight - 1, bodyHeight - 1);
            }
        }

        private void buildBaseCorners()
        {
            //corners
            hotelRef[bodyHeight - 1, 0] = 1;
            hotelRef[bodyHeight - 1, bodyWidth - 1] = 2;
        }

        /// <summary>
        /// Remainder after splitting roofHeight into equal steps. Example: roofType 2, bodyWidth 5,
        /// roofHeight 9 gives 9 % 4 = 1.
        /// </summary>
        private int getRoofExcess()
        {
            if (roofType == 1)
            {
                return roofHeight % (bodyWidth / 2 + 1);
            }

            if (roofType == 2 || roofType == 3)
            {
                return roofHeight % (bodyWidth - 1);
            }

            return 0;
        }

        /// <summary>
        /// Rise per column, using integer division. roofType 1 with bodyWidth 6 and roofHeight 8
        /// gives 8 / 4 = 2. Type 2 with bodyWidth 5 and roofHeight 9 gives 9 / 4 - 1 = 1.
        /// </summary>
        private int getRoofStep()
        {
            if (roofType == 1)
            {
                return roofHeight / (bodyWidth / 2 + 1);
            }

            if (roofType == 2 || roofType == 3)
            {
                return roofHeight / (bodyWidth - 1) - 1;
            }

            return 0;
        }

        private void addRoof()
        {
            //iterates thru array, assigns values to specific places.
            if (roofType == 1)
            {
                symetricalRoof();
            }
            else if (roofType == 2 || roofType == 3)
            {
                rightAngledRoof();
            }
        }

        /// <summary>
        /// Each column gets code 11 from bodyHeight up acc more rows, then a corner at row min.
        /// Since min equals bodyHeight + acc, the corner overwrites the top of that run. Example:
        /// bodyHeight 2, bodyWidth 3, roofHeight 4, type 2 gives step 1 and excess 0, with corners
        /// at rows 2, 3 and 4 in columns 0, 1 and 2.
        /// </summary>
        private void rightAngledRoof()
        {
            int count = 0;
            int acc = 0;
            int min = bodyHeight;

            for (int i = 0; i < bodyWidth; i++)
            {
                if (roofType == 2)
                {
                    Debug.Log(acc);
                    buildRoofCenter(i, acc);
                }
                else if (roofType == 3)
                {
                    // Type 3 writes the center run into the mirrored column.
                    buildRoofCenter(getInverse(i), acc);
                }

                buildRoofCorners(min, i, getInverse(i));

                // The first getRoofExcess columns each climb one extra row, which spreads the
                // remainder.
                if (count < getRoofExcess())
                {
                    count++;
                    acc++;
                    min++;
                }

                min += getRoofStep();
                acc += getRoofStep();
            }
        }

        /// <summary>
        /// Builds the left half column by column and mirrors each column into the right half; hMax
        /// is the corner row. Example: bodyHeight 2, bodyWidth 6, roofHeight 8 gives step 2 and
        /// excess 0. count reaches 1 on the first pass only, so corners sit on rows 3, 5 and 7 in
        /// columns 0 to 2 and 5 to 3.
        /// </summary>
        private void symetricalRoof()
        {
            int count = 0;
            int hMax = 0;
            int prev = bodyHeight - 1;

            for (int i = 0; i < bodyWidth / 2; i++)
            {
                // Because the test is <=, count reaches excess + 1, so even the first column's
                // corner sits one row above the body.
                if (count <= getRoofExcess())
                    count++;

                hMax = bodyHeight + getRoofStep() * i + count;

                symetricalRoofColumn(i, hMax, prev);
                prev = hMax;
            }
        }

        /// <summary>
        /// The center fills up to one row below the previous corner, and the edges fill the rows
        /// between the previous corner and this one. With prev 3 and y2 5, the center covers rows 2
        /// to 3, the edge row 4 and the corner row 5. For the first column prev is bodyHeight - 1,
        /// so the center writes nothing.
        /// </summary>
        private void symetricalRoofColumn(int x1, int y2, int prev)
        {
            bool middle = bodyWidth / 2 - 1 == x1; //is side gap is currently being built
            int yprev = prev - bodyHeight; //roof corners y-pos
            int yedge = y2 - 1 - (prev + 1); //roof side blocks y-pos

            buildRoofCorners(y2, x1, getInverse(x1));
            buildRoofCenter(x1, yprev);
            buildRoofEdges(x1, prev + 1, yedge);

            // With an odd width, the middle column is not covered by the mirrored halves and is
            // filled once after the last pair.
            if (middle && bodyWidth % 2 == 1)
            {
                buildMiddleCorner();
            }
        }

        /// <summary>
        /// Code 10 goes in the grid's top row of the middle column, and code 11 fills from
        /// bodyHeight up to the row below it.
        /// </summary>
        private void buildMiddleCorner()
        {
            if (roofType == 1)
            {
                rewriteColumn(10, getMiddlePosX(), getMaxPosY(), 0);
                rewriteColumn(11, getMiddlePosX(), bodyHeight, roofHeight - 2);
            }
        }

        private int getMaxPosY()
        {
            return bodyHeight + roofHeight - 1;
        }

        private int getMiddlePosX()
        {
            return bodyWidth % 2 == 1 ? bodyWidth / 2 : bodyWidth / 2 + 1;
        }

        private void buildRoofEdges(int x, int y, int size)
        {
            if (roofType == 1)
            {
                rewriteColumn(12, x, y, size);
                rewriteColumn(13, getInverse(x), y, size);
            }

            if (roofType == 2)
            {
                rewriteColumn(13, x, y, size);
            }

            if (roofType == 3)
            {
                rewriteColumn(12, x, y, size);
            }
        }

        /// <summary>
        /// Type 1 writes both corners, type 2 only code 8 at xleft and type 3 only code 9 at
        /// xright, one cell each.
        /// </summary>
        private void buildRoofCorners(int y, int xleft = 0, int xright = 0)
        {
            if (roofType == 1 || roofType == 2)
            {
                rewriteColumn(8, xleft, y);
            }

            if (roofType == 1 || roofType == 3)
            {
                rewriteColumn(9, xright, y);
            }
        }

        private void buildRoofCenter(int x, int size)
        {
            rewriteColumn(11, x, bodyHeight, size);

            if (roofType == 1)
            {
                rewriteColumn(11, getInverse(x), bodyHeight, size);
            }
        }

        /// <summary>
        /// Mirrors a column index; with bodyWidth 6, 0 maps to 5 and 2 maps to 3.
        /// </summary>
        private int getInverse(int x1)
        {
            return bodyWidth - 1 - x1;
        }

        private void addWindows()
        {
            //window object replaces side blocks
            int fromEdge = 2;

            // The window area begins two cells in from the low edges and ends two cells in from
            // the high edges. Gap 2 makes rewriteArea step by 3, so with bodyWidth 10 windows land
            // in columns 2 and 5.
            if (windows)
                rewriteArea(14, fromEdge, bodyWidth - 1 - fromEdge, fromEdge, bodyHeight - 1 - fromEdge, fromEdge);
        }

        /// <summary>
        /// Writes val into the inclusive range x1..x2 by y1..y2, with x as the second index. gap is
        /// added on top of the normal increment, so gap 0 fills every cell and gap 2 every third.
        /// </summary>
        private void rewriteArea(int val, int x1, int x2, int y1, int y2, int gap = 0)
        {
            for (int i = x1; i < x2 + 1; i += gap, i++)
            {
                for (int j = y1; j < y2 + 1; j += gap, j++)
                {
                    hotelRef[j, i] = val;
                }
            }
        }

        /// <summary>
        /// Writes from y1 through y1 + size inclusive: size 0 writes one cell, and a negative size
        /// writes none.
        /// </summary>
        private void rewriteColumn(int val, int x, int y1, int size = 0)
        {
            for (int i = y1, maxPos = y1 + size; i <= maxPos; i++)
            {
                hotelRef[i, x] = val;
            }
        }
    }
}
