/*
 * Windows implementation of TopographyModeller_Wrapper over LandMapRLibrary.
 * SetTopographyModellerOptions builds a LandMapR from the grid and terrain settings, and Run
 * executes it and copies its output paths into the wrapper's own result type. Options must be set
 * before Run does any work.
 */
using CropRecordsPCL.LandMapRLibrary;
using LandMapRLibrary;

namespace CropRecordsClientDB_Standard.TopographyModeller
{
    public class TopographyModeller_Wrapper_Windows : TopographyModeller_Wrapper
    {
        LandMapRLibrary.LandMapR LMR;
        public override void SetTopographyModellerOptions(string outputDirectory, string inputFilePath, double xLLCorner, double yLLCorner, int rows, int columns, double gridSize, long pitArea = 10, double pitDepth = 0.15, double downslopeArea = 300, double upslopeArea = 300, string outputFilePrefix = "")
        {
            // Arguments are passed positionally, in the same order as this method's parameters, so
            // the LandMapROptions constructor order must match.
            var landMapROptions = new LandMapRLibrary.LandMapROptions(
                    outputDirectory,
                    inputFilePath,
                    xLLCorner,
                    yLLCorner,
                    rows,
                    columns,
                    gridSize,
                    pitArea,
                    pitDepth,
                    downslopeArea,
                    upslopeArea,
                    outputFilePrefix);

            // Each call replaces the previous instance, so Run always uses the most recent
            // options.
            LMR = new LandMapRLibrary.LandMapR(landMapROptions);
        }

        public override TopographyModeller_Wrapper_Result Run()
        {
            if(LMR == null)
            {
                // Without options, an empty result is returned and LandMapR is never invoked.
                return new TopographyModeller_Wrapper_Result();
            }

            var topoModellerResult = LMR.Run();
            // Each output path is copied field by field, and the library's whole result is also
            // kept in FullResults for anything not mapped.
            return new TopographyModeller_Wrapper_Result()
            {
                Success = topoModellerResult.Success,
                ErrorMessage = topoModellerResult.ErrorMessage,
                CondensedLSMFuzzyClassesPath = topoModellerResult.CondensedLSMFuzzyClassesPath,
                DemPath = topoModellerResult.DemPath,
                FillPath = topoModellerResult.FillPath,
                FormAllPath = topoModellerResult.FormAllPath,
                IDemPath = topoModellerResult.IDemPath,
                IPitPath = topoModellerResult.IPitPath,
                LenPath = topoModellerResult.LenPath,
                MoldPath = topoModellerResult.MoldPath,
                PitPath = topoModellerResult.PitPath,
                PondPath = topoModellerResult.PondPath,
                RelzAllPath = topoModellerResult.RelzAllPath,
                VoldPath = topoModellerResult.VoldPath,
                FullResults = topoModellerResult
            };
        }
    }
}
