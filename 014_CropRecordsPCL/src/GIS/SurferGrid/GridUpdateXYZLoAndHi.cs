using CropRecordsPCL.GIS.SurferGrid.ThematicRanges;
using CropRecordsPCL.Helper;
using System;
using System.Linq;
using System.Threading.Tasks;
using RenraTec.GIS.SurferGrid;


namespace CropRecordsPCL.GIS.SurferGrid
{
    public static class GridUpdateXYZLoAndHi
    {

        /// <summary>
        /// Update the Xlo and Xhi for the current grid 
        /// To be safe, we are looping over all the grid points.
        /// </summary>
        public static void UpdateXloAndXhi(this Grid grid)
        {
            // An empty grid leaves these start values, widened by half a cell.
            double xlo = Double.MaxValue;
            double xhi = Double.MinValue;

            foreach (GridPoint p in grid.Points)
            {
                if (p.X < xlo)
                {
                    xlo = p.X;
                }

                if (p.X > xhi)
                {
                    xhi = p.X;
                }
            }

            // Points are cell centres, so the extent reaches half a cell beyond them. Example:
            // centres at 0 and 10 with resolution 2 give -1 to 11.
            grid.Xlo = xlo - grid.XResolution / ((double)2.0);
            grid.Xhi = xhi + grid.XResolution / ((double)2.0);
        } // End of method UpdateXloAndXhi

        /// <summary>
        /// Update the Ylo and Yhi for the current grid 
        /// To be safe, we are looping over all the grid points.
        /// </summary>
        public static void UpdateYloAndYhi(this Grid grid)
        {
            double ylo = Double.MaxValue;
            double yhi = Double.MinValue;
            double absoluteY;
            foreach (GridPoint p in grid.Points)
            {
                if (p.Y < ylo)
                {
                    ylo = p.Y;
                }

                if (p.Y > yhi)
                {
                    yhi = p.Y;
                }
            }

            // The absolute value is used because YResolution can be negative when rows run from
            // north to south.
            absoluteY = Math.Abs(grid.YResolution);

            grid.Ylo = ylo - absoluteY / ((double)2.0);
            grid.Yhi = yhi + absoluteY / ((double)2.0);

        } // End of method UpdateYloAndYhi

        /// <summary>
        /// Update the Zlo and Zhi for the current grid 
        /// To be safe, we are looping over all the grid points.
        /// </summary>
        public static void UpdateZloAndZhi(this Grid grid)
        {
            double zlo = Double.MaxValue;
            double zhi = Double.MinValue;

            foreach (GridPoint p in grid.Points)
            {
                if (p.Z < zlo)
                {
                    zlo = p.Z;
                }

                if (p.Z > zhi)
                {
                    zhi = p.Z;
                }
            }

            grid.Zlo = zlo;
            grid.Zhi = zhi;
        } // End of method UpdateZloAndZhi

        /// <summary>
        /// It's possible that the user replaced values in the grid quite haphazardly, regardless
        /// of values in the ValueLow or ValueHigh fields. Doing this update will correct the ValueLow and ValueHigh
        /// fields. If used after adding or removing points,
        /// only done if ValueLow or ValueHigh needs changing: Only works well for % grids, not elev grids.
        /// To be safe, we are looping over all the grid points.
        /// </summary>
        public static void UpdateValueLowAndValueHigh(this Grid grid)
        {
            #region Check if grid has points set

            // An empty or all-null grid ends with low at MaxValue and high at MinValue, so callers
            // must check for low greater than high.
            double valueLow = double.MaxValue;
            double valueHigh = double.MinValue;

            if (grid.Points != null)
            {
                foreach (GridPoint p in grid.Points)
                {
                    if (GridNullValues.IsNullValueForThisGrid(grid, p.Value) == false)
                    {
                        if (p.Value < valueLow)
                        {
                            valueLow = p.Value;
                        }

                        if (p.Value > valueHigh)
                        {
                            valueHigh = p.Value;
                        }
                    }
                }
			}

            grid.ValueLow = valueLow;
            grid.ValueHigh = valueHigh;

            #endregion
        }

        /// <summary>
        /// It's possible that the user replaced values in the grid quite haphazardly, regardless
        /// of values in the ValueLow or ValueHigh fields. Doing this update will correct the ValueLow and ValueHigh
        /// fields. If used after adding or removing points,
        /// only done if ValueLow or ValueHigh needs changing: Only works well for % grids, not elev grids.
        /// To be safe, we are looping over all the grid points.
        /// </summary>
        public static void UpdateValueLowAndValueHighParallel(this Grid grid)
        {
            if (grid.Points == null || !grid.Points.Any())
            {
                grid.ValueLow = double.MaxValue;
                grid.ValueHigh = double.MinValue;
                return;
            }

            double valueMin = double.MaxValue;
            double valueMax = double.MinValue;
            object lockObject = new object();

            Parallel.ForEach(grid.Points, p =>
            {
                // This uses IsGridNullValue while the serial version uses IsNullValueForThisGrid,
                // so the two may treat null cells differently.
                if (!GridNullValues.IsGridNullValue(grid, p.Value))
                {
                    lock (lockObject)
                    {
                        if (p.Value < valueMin)
                            valueMin = p.Value;
                        if (p.Value > valueMax)
                            valueMax = p.Value;
                    }
                }
            });

            grid.ValueLow = valueMin;
            grid.ValueHigh = valueMax;
        }

    }
}
