/*
 * Adjusts a generated water model grid with temporal depressions taken from a mm-of-rain-to-flood
 * grid, and only at the 12-inch depth. The public method loads the depressions grid. It returns
 * the input grid unchanged when the depth differs or the depressions grid holds no values, and
 * otherwise hands both grids to the application step.
 */
using CropRecordsPCL.GIS.SurferGrid;
using CropRecordsPCL.GIS;
using CropRecordsPCL.Models;
using Microsoft.Extensions.Logging;
using DalbeZo.Views.SWATMaps.SWATMapsWorkFlow;
using CropRecordsPCL.WaterModel;
using CropRecordsPCL.Helper;
using Microsoft.Extensions.DependencyInjection;
using OneOf.Types;
using CropRecordsPCL;
using RenraTec.GIS.SurferGrid;

namespace CropRecordsPCL.WaterModel
{
    [SRDISingleton]
    public class TemporalDepressionsIncorporator
    {
        private readonly ILogger<TemporalDepressionsIncorporator> _logger;

        public TemporalDepressionsIncorporator(ILogger<TemporalDepressionsIncorporator> logger)
        {
            _logger = logger;
        }
        public Grid IncorporateTemporalDepressions(IHydrologyMaps_Generator_ProgressUpdater progressUpdater, HydrologyMaps_Generator_ProcessGrid_Args args, HydrologyMap_FieldInfo hydrologyMapFieldInfo, Grid zoneMapGrid, EvapotranspirationCollection evapotranspirationCollection, int inchDepth, string mmToFloodGridFullFilePath, Grid newlyGeneratedGrid)
        {
            // Any depth other than 12 returns the same grid instance untouched, before any file is
            // read.
            if (inchDepth != 12)
                return newlyGeneratedGrid;

            // Load the mm of rain to flood depressions grid
            Grid depressionsGrid = LoadDepressionsGridOrThrowAnError(args,  mmToFloodGridFullFilePath);

            // If all depressions are the same as all null's. Don't do anything
            double maxRainNeededToFloodADepression = GridMaxValueFinder.IsGridCompletelyEmptyIfItIsNotThenWhatIsMaxValue(depressionsGrid);
            // double.MinValue is the finder's signal for a grid with no values, which is handled
            // the same as having no depressions.
            if (maxRainNeededToFloodADepression == double.MinValue)
            {
                progressUpdater?.UpdateStatusMessage("Requested to apply temporal depressions but the temporal depressions grid doesn't contain any depressions.");
                return newlyGeneratedGrid;
            }

            progressUpdater?.UpdateStatusMessage("Applying temporal depressions.");
            return ApplyTemporalDepressions(args, hydrologyMapFieldInfo,  zoneMapGrid, evapotranspirationCollection, newlyGeneratedGrid, depressionsGrid);
         }

        private Grid ApplyTemporalDepressions(HydrologyMaps_Generator_ProcessGrid_Args args, HydrologyMap_FieldInfo hydrologyMapFieldInfo, Grid zoneMapGrid, EvapotranspirationCollection evapotranspirationCollection, Grid newlyGeneratedGrid, Grid depressionsGrid)
        {

            return null;
        }

        /// <summary>
        /// An explicit file name in the args takes precedence, and the stored path is the fallback.
        /// An exception is thrown only when both are null or empty. Example: an empty args name
        /// with a stored path set loads the stored path.
        /// </summary>
        private Grid LoadDepressionsGridOrThrowAnError(HydrologyMaps_Generator_ProcessGrid_Args args, string mmToFloodGridFullFilePath)
        {
            Grid depressionsGrid = null;
            if (string.IsNullOrEmpty(args.MMToFloodGridFilename))
            {
                if (string.IsNullOrEmpty(mmToFloodGridFullFilePath))
                {
                    var errorMessage = "Error TtuozoLYM586gWaJoh: There is no mm_to_flood stored in S3 for this field. One needs to be made up by running the desktop version once and then synchronizing.";
                    _logger?.LogError(errorMessage);
                    throw new Exception(errorMessage);
                }
                depressionsGrid = GridLoader.LoadGridFromFile(mmToFloodGridFullFilePath);
            }
            else
            {
                depressionsGrid = GridLoader.LoadGridFromFile(args.MMToFloodGridFilename);
            }
            return depressionsGrid;
        }

        /// <summary>
        /// True when any grid in the list was made for exactly this date and time; an empty list
        /// gives false.
        /// </summary>
        private bool AlreadyConsideredThisDateTime(List<DepressionGridsOfRainEvents> lodg, DateTime dt)
        {
            return lodg.Any(dg => dg.dtOfThisGrid == dt);
          }


    }
}
