/*
 * Turns a zone map grid into a grid of water-model values, one value per zone. It rejects grid
 * types whose evapotranspiration side is not configured. It then asks the grid type for each
 * zone's value from that zone's latest evapotranspiration and first soil water properties. Finally
 * it writes those values into a cloned zone map cell by cell and refreshes the grid's low and high
 * values. All zone values are computed before any cell is rewritten.
 */
using CropRecordsPCL.GIS.SurferGrid;
using CropRecordsPCL.QualeVex.HydrologyGrids.HydrologyGridDepths;
using CropRecordsPCL.WaterModel.WaterEstimates;
using Microsoft.Extensions.Logging;

namespace CropRecordsPCL.WaterModel
{
    /// <summary>
    /// Keeps no fields: the constructor takes a logger and a zone water estimate loader but stores
    /// neither, so each call depends only on its arguments.
    /// </summary>
    [SRDISingletonAsInterfaces]
    public class DynamicHydrologyGridGenerator : IDynamicHydrologyGridGenerator
    {
        public DynamicHydrologyGridGenerator(
            ILogger<DynamicHydrologyGridGenerator> logger,
            IZoneWaterEstimateLoader zoneWaterEstimateLoader)
        {
        }



        // Returns a well formatted grid that can be converted to a SWAT grid.
        public Grid CloneAndGenerateDynamicHydrologyGrid(
            Grid zoneMapGrid,
            EvapotranspirationCollection evapotranspirationCollection,
            HydrologyGridType hydrologyGridType,
            IHydrologyGridDepth hydrologyGridDepth)
        {
            // Checked first, so no zone is evaluated for a type that cannot be handled.
            if (!hydrologyGridType.EvapoTranspirationConfigured)
                throw new Exception(
                    $"The type of hydrology grid requested has not been configured. Type = {hydrologyGridType}.");
            
            // Get Model results from each Evapotranspiration class of the EvapotranspirationCollection class.
            WaterModelValuesCollection waterModelValuesCollection =
                LoadWaterModelValuesCollection(
                    evapotranspirationCollection,
                    hydrologyGridType,
                    hydrologyGridDepth);

            // Apply model results to a clone of the zoneMapGrid. Result is to replace the ZoneNumberValues with the model result values.
            return ApplyWaterModelValuesCollectionToGrid(
                zoneMapGrid,
                hydrologyGridType.GridUnits,
                waterModelValuesCollection);
        }

        private WaterModelValuesCollection LoadWaterModelValuesCollection(
            EvapotranspirationCollection evapotranspirationCollection,
            HydrologyGridType hydrologyGridType,
            IHydrologyGridDepth hydrologyGridDepth)
        {
            int numberOfZones = evapotranspirationCollection.NumberOfZones;
            // The buffer has at least 10 slots and grows to hold every zone; unused slots stay 0.
            double[] zoneEstimatesThisDate = new double[Math.Max(10, numberOfZones)];
            // Zones are numbered from 1, and zone n's value goes to slot n − 1; with 3 zones,
            // slots 0 to 2 are filled and slots 3 to 9 stay 0.
            for (int zoneNumber = 1; zoneNumber <= numberOfZones; zoneNumber++)
            {
                Evapotranspiration evapotranspiration =
                    evapotranspirationCollection.GetLastEvapotranspirationForZone(zoneNumber);

                // Only the first entry of the returned soil water properties is passed on.
                var soilWaterProperties =
                    evapotranspirationCollection
                        .GetSoilWaterPropertiesForZone(zoneNumber);

                double value =
                    hydrologyGridType.GetWaterModelValuesFromEvapotranspiration(
                        new GetWaterModelValuesFromEvapotranspirationArgs()
                        {
                            HydrologyGridDepth = hydrologyGridDepth,
                            Evapotranspiration = evapotranspiration,
                            SoilWaterProperties = soilWaterProperties[0]
                        });

                zoneEstimatesThisDate[zoneNumber - 1] = value;
            }

            return new WaterModelValuesCollection(zoneEstimatesThisDate);
        }

        private Grid ApplyWaterModelValuesCollectionToGrid(
            Grid zoneMapGrid,
            string gridUnits,
            WaterModelValuesCollection waterModelValuesCollection)
        {
            Grid grid = GridCloner.Clone(zoneMapGrid);
            grid.Units = gridUnits;

            Parallel.ForEach(
                grid.Points,
                (p) =>
                {
                    // Cells holding the grid's null marker keep it, so no-data areas stay no-data.
                    if (p.Value == grid.NullValueFloat) return;
                    // At this point the cell still holds its zone-map value, which is turned into
                    // a zone number. Each parallel iteration touches only its own point.
                    int zoneNumber = GridColorToSwatZone.GetZoneOfThisValueWithinTheGridAsIfItWereAZoneMap(grid, p.Value);

                    p.Value = waterModelValuesCollection[zoneNumber];
                });

            // Runs after all cells have changed, since the old low and high described zone values.
            GridUpdateXYZLoAndHi.UpdateValueLowAndValueHigh(grid);

            return grid;
        }





    }


}
