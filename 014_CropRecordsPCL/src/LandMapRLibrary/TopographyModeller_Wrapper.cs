/*
 * Declares the abstract contract for a topography modeller: one method takes the grid layout,
 * input and output locations, and pit and slope-area thresholds, and Run returns a result.
 */
namespace CropRecordsPCL.LandMapRLibrary
{
    public abstract class TopographyModeller_Wrapper
    {
        /// <summary>
        /// When callers leave them out, pitArea defaults to 10, pitDepth to 0.15 and both slope
        /// areas to 300.
        /// </summary>
        public abstract void SetTopographyModellerOptions(string outputDirectory, string inputFilePath, double xLLCorner, double yLLCorner, int rows, int columns, double gridSize,
                                                          long pitArea = 10L,
                                                          double pitDepth = 0.15,
                                                          double downslopeArea = 300,
                                                          double upslopeArea = 300,
                                                          string outputFilePrefix = "");

        public abstract TopographyModeller_Wrapper_Result Run();

    }
}
