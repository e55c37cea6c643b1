using System;

namespace CropRecordsSwatMapsVectorized
{
    /// <summary>
    /// The inputs and timings of the layer preparation run, kept as an operations performance record (serialized to JSON).
    /// </summary>
    public class SwatMapsGeneratorLayerPrepRunOperation
    {
        public DateTime dt01_started;
        public DateTime dt02_generatedBreakpoint;
        public DateTime dt03_continued;
        public DateTime dt04_ended;
        public double elapsedTime;
        public string VersionAndComputer;
        public string filenameDepressions;
        public string filenameElevation;
        public string filenameECDeep;
        public string filenameECShallow;
        public string filenameFlowAccumulationMain;
        public string filenameShapefile;
        public bool lowMemoryMode;
        public string shallowAndDeepGridBlendChosen;
        public double breakpointValueCalculated;
        public double breakpointValueActuallyUsed;

        /// <summary>
        /// Resets every value so the object can record the next run.
        /// </summary>
        public void ClearObject()
        {
            dt01_started = default;
            dt02_generatedBreakpoint = default;
            dt03_continued = default;
            dt04_ended = default;
            elapsedTime = default;
            VersionAndComputer = default;
            filenameDepressions = default;
            filenameElevation = default;
            filenameECDeep = default;
            filenameECShallow = default;
            filenameFlowAccumulationMain = default;
            filenameShapefile = default;
            lowMemoryMode = default;
            shallowAndDeepGridBlendChosen = default;
            breakpointValueCalculated = default;
            breakpointValueActuallyUsed = default;
        }
    }
}
