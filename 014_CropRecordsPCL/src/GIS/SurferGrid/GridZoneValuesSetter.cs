using RenraTec.GIS.SurferGrid;

namespace CropRecordsPCL.GIS.SurferGrid
{
    public static class GridZoneValuesSetter
    {
        /// <summary>
        /// Gives each cell of a clone of a SWAT zone map the value of its zone (zone 1 takes
        /// valuesByZone[0]) and the units given; null cells stay null. The zone map is left as it was.
        /// </summary>
        public static Grid CloneAndConvertEachZoneToDefinedValue(Grid zoneGrid, double[] valuesByZone, string units)
        {
            var gOut = GridCloner.Clone(zoneGrid);
            foreach (GridPoint p in gOut.Points)
            {
                if (!zoneGrid.IsNullValueForThisGrid(p.Value))
                {
                    int zone = zoneGrid.GetZoneOfThisValueWithinTheGridAsIfItWereAZoneMap(p.Value);
                    p.Value = valuesByZone[zone - 1];
                }
            }
            gOut.Units = units;
            GridUpdateXYZLoAndHi.UpdateValueLowAndValueHigh(gOut);
            return gOut;
        }
    }
}
