using CropRecordsPCL.Helper;
using System;
using System.Collections.Generic;

namespace CropRecordsPCL.GIS.SurferGrid
{
    /// <summary>
    /// Returns a clone of a grid with its non-null values converted from one unit to another.
    /// </summary>
    public static class GridUnitsConverter
    {
        public static Grid CloneAndConvertGridUnits(this Grid g, String fromUnits, String toUnits)
        {
            var outputGrid = GridCloner.Clone(g);

            // Only the grid's current Units is compared with toUnits; fromUnits is not checked
            // here. When they already match, values are left as they are.
            if (outputGrid.Units == toUnits)
            {
                outputGrid.GridGdw.Units = toUnits;
                return outputGrid;
            }

            outputGrid.Points = new List<GridPoint>();
            foreach (var p in g.Points)
            {
                var p2 = p.Clone();
                // Null values are copied as they are, so the null marker is never converted.
                if (p2.Value != outputGrid.NullValueFloat)
                {
                    p2.Value = UnitConversion.ConvertUnits(p.Value, fromUnits, toUnits);
                }
                outputGrid.Points.Add(p2);
            }
            outputGrid.Units = toUnits;
            outputGrid.GridGdw.Units = toUnits;
            return outputGrid; 
        }
    }
}
