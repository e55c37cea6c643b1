/*
 * Adapts LandMapR from LandMapRLibrary to TopographyModeller_Wrapper. SetTopographyModellerOptions
 * builds the options and a new LandMapR instance. Run executes it and copies its result paths into
 * a TopographyModeller_Wrapper_Result. Options must be set before Run, or Run returns a
 * default-initialized result without running anything.
 */
using System.Text.Json;
using System.Text.Json.Serialization;
using global::LandMapRLibrary;
using CropRecordsPCL.LandMapRLibrary;

namespace CropRecordsPCL.SwatMaps.WorkFlow.LayerPrep
{
    public class TopographyModeller_Wrapper_UnitTests : TopographyModeller_Wrapper
    {
        /// <summary>
        /// Replaced on each SetTopographyModellerOptions call, so Run always uses the most recent
        /// options.
        /// </summary>
        private global::LandMapRLibrary.LandMapR LMR;
		public override void SetTopographyModellerOptions(string outputDirectory, string inputFilePath, double xLLCorner, double yLLCorner, int rows, int columns, double gridSize, long pitArea = 10, double pitDepth = .15, double downslopeArea = 300, double upslopeArea = 300, string outputFilePrefix = "")
        {
            // Every parameter, including the defaults, is passed to LandMapROptions in the same
            // order it arrives.
            global::LandMapRLibrary.LandMapROptions optionsTest = new global::LandMapRLibrary.LandMapROptions(outputDirectory, inputFilePath, xLLCorner, yLLCorner, rows, columns, gridSize, pitArea, pitDepth, downslopeArea, upslopeArea, outputFilePrefix);
            LMR = new global::LandMapRLibrary.LandMapR(optionsTest);
        }

        public override TopographyModeller_Wrapper_Result Run()
        {
            if (LMR == null) { return new TopographyModeller_Wrapper_Result(); }

            global::LandMapRLibrary.LandMapRResult returnObj = LMR.Run();
            // Each path is copied one-to-one. FullResults keeps the raw LandMapR result for
            // callers that need fields not mapped here.
            return new TopographyModeller_Wrapper_Result
            {
                Success = returnObj.Success,
                ErrorMessage = returnObj.ErrorMessage,
                CondensedLSMFuzzyClassesPath = returnObj.CondensedLSMFuzzyClassesPath,
                DemPath = returnObj.DemPath,
                FillPath = returnObj.FillPath,
                FormAllPath = returnObj.FormAllPath,
                IDemPath = returnObj.IDemPath,
				IPitPath = returnObj.IPitPath,
                LenPath = returnObj.LenPath,
                MoldPath = returnObj.MoldPath,
                PitPath = returnObj.PitPath,
                PondPath = returnObj.PondPath,
                RelzAllPath = returnObj.RelzAllPath,
                VoldPath = returnObj.VoldPath,
                FullResults=returnObj
            };
        }
    }
}
