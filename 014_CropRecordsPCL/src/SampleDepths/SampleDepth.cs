/*
 * Holds a sample layer's top and bottom depths as distances.
 */
using CropRecordsPCL.Calculations.Distances;

namespace CropRecordsPCL.SampleDepths
{
    public class SampleDepth
    {
        public Distance TopDepth { get; set; }
        public Distance BottomDepth { get; set; }
    }
}
