/*
 * Holds grid points in a fixed columns-by-rows array addressed as [column, row], and lets the
 * indexer absorb out-of-range column and row numbers.
 */
using System;
using System.Collections.Generic;

namespace CropRecordsPCL.GIS.SurferGrid;

/// <summary>
/// Wraps the GridPoint[,] data to allow out of bounds access to coordinates.
/// </summary>
public class GridPoint2DCollection
{
    [Obsolete("Trying to get rid of GridPoint[,] everywhere and switch to GridPoint2DCollection")]
    public GridPoint[,] GridPoints { get; }
    
    public int NumYRows { get;  }
    public int NumXColumns { get; }

    public GridPoint2DCollection(int columnsX, int rowsY)
    {
        NumXColumns = columnsX;
        NumYRows = rowsY;
        GridPoints = new GridPoint[columnsX, rowsY];
    }

    /// <summary>
    /// Reading past the last column or row returns null, and writing there is dropped. A sweep can
    /// step one past an edge without its own check.
    /// </summary>
    public GridPoint this[int columnX, int rowY]
    {
        get
        {
            if (columnX >= NumXColumns)
                return null;
            
            if(rowY >= NumYRows)
                return null;

            return GridPoints[columnX, rowY];
        }
        set
        {
            if (columnX >= NumXColumns)
                return;
            
            if(rowY >= NumYRows)
                return;

            GridPoints[columnX, rowY] = value;
        }
    }
    /// <summary>
    /// Yields column by column with rows inner. Cells that were never assigned come back as null.
    /// </summary>
    public IEnumerable<GridPoint> AllPoints()
    {
        for(var x = 0; x < NumXColumns; x++)
        {
            for (var y = 0; y < NumYRows; y++)
            {
                yield return GridPoints[x, y];
            }
        }
    }
}
