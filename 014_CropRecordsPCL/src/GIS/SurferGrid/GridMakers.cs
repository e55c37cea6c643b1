/*
 * Resamples one grid onto another's row and column layout by nearest-index lookup, in a sequential
 * and a parallel form. Both rebuild the result through PutGridPointArrayBackIntoCloneOfThisGrid,
 * which drops null cells and refreshes the value range.
 */
using CropRecordsPCL.Helper;
using System;
using System.Reflection;
using System.Threading.Tasks;

namespace CropRecordsPCL.GIS.SurferGrid
{
    public class GridMakers
    {
        public static Grid MakeGridWithThisManyRowsAndColumnsFromThisOtherOneParallel(Grid source, Grid otherOne)
        {
            GridPoint2DCollection xyValuesNewGrid = GridPoint2DCollectionFactory.Make2DPointArrayByCloneFromGridParallel1(source);
            GridPoint2DCollection xyValuesOldGrid = GridPoint2DCollectionFactory.Make2DPointArrayByCloneFromGridParallel1(otherOne);
            // Each column is handled by its own iteration and writes only its own cells, so the
            // iterations share no written state.
            Parallel.For(0, source.XCols, (x) =>
            {
                for (int y = 0; y < source.YRows; y++)
                {
                    // Positions map proportionally and round half to even; for example, x 1 of 5
                    // columns onto 4 columns gives 1 / 4 * 3 = 0.75, so column 1. A source with
                    // one column gives 0 / 0 = NaN, and Convert.ToInt32 then throws
                    // OverflowException.
                    int OldCol = Convert.ToInt32(Math.Round((double)x / (source.XCols - 1) * (otherOne.XCols - 1), 0));
                    int OldRow = Convert.ToInt32(Math.Round((double)y / (source.YRows - 1) * (otherOne.YRows - 1), 0));
                    xyValuesNewGrid[x,y].Value = xyValuesOldGrid[OldCol,OldRow].Value;
                }
            });
            return PutGridPointArrayBackIntoCloneOfThisGrid(source,xyValuesNewGrid);
        }

        /// <summary>
        /// Does the same mapping as the parallel version, one column at a time.
        /// </summary>
        public static Grid MakeGridWithThisManyRowsAndColumnsFromThisOtherOne(Grid source, Grid otherOne)
        {
            GridPoint2DCollection xyValuesNewGrid = GridPoint2DCollectionFactory.Make2DPointArrayByCloneFromGridParallel1(source);
            GridPoint2DCollection xyValuesOldGrid = GridPoint2DCollectionFactory.Make2DPointArrayByCloneFromGridParallel1(otherOne);
            for (int x = 0; x < source.XCols; x++)
            {
                for (int y = 0; y < source.YRows; y++)
                {
                    int OldCol = Convert.ToInt32(Math.Round((double)x / (source.XCols - 1) * (otherOne.XCols - 1), 0));
                    int OldRow = Convert.ToInt32(Math.Round((double)y / (source.YRows - 1) * (otherOne.YRows - 1), 0));
                    xyValuesNewGrid[x,y].Value = xyValuesOldGrid[OldCol,OldRow].Value;
                }
            }
            return PutGridPointArrayBackIntoCloneOfThisGrid(source,xyValuesNewGrid);
        }

        /// <summary>
        /// Clones thisGrid, then fills its cleared point list with the collection's non-null
        /// points. Points may therefore end up shorter than columns times rows. A size mismatch
        /// throws.
        /// </summary>
        public static Grid PutGridPointArrayBackIntoCloneOfThisGrid(Grid thisGrid, GridPoint2DCollection gridPoint2DCollection)
        {
            var retval = GridCloner.Clone(thisGrid);
            retval.Points.Clear();
            if (retval.XCols != gridPoint2DCollection.NumXColumns || retval.YRows != gridPoint2DCollection.NumYRows) 
            {
                throw new Exception(TimeStamped.StringMessage(MethodBase.GetCurrentMethod()!.DeclaringType!.FullName + "." + MethodBase.GetCurrentMethod()!.Name + ": Error r84zKZe2VLy359Tmf9aH. Grids can't be merged together because they're different sizes."));
            }

            foreach (var point in gridPoint2DCollection.AllPoints())
            {
                if (point.Value != retval.NullValueFloat)
                {
                    retval.Points.Add(point);
                }
            }

            // The low and high values are recomputed from the points that were kept.
            GridUpdateXYZLoAndHi.UpdateValueLowAndValueHigh(retval);
            return retval;
        }
    }
}
