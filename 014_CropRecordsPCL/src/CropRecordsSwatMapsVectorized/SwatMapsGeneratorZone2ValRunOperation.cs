using System;

namespace CropRecordsSwatMapsVectorized
{
    /// <summary>
    /// The inputs and timings of the zone-to-value map run, kept as an operations performance record (serialized to JSON).
    /// </summary>
    public class SwatMapsGeneratorZone2ValRunOperation
    {
        public DateTime dt01_started;
        public DateTime dt02_ended;
        public double elapsedTime;
        public string VersionAndComputer;
        public string filenameZoneMap;
        public string filenameSaveAsGrid;
        public string filenameSaveAsKMZ;
        public string gridColorMap;
        public string gridType;
        public string gridSmoothing;
        public bool gridCustomRange;
        public double gridCustomRangeMax;
        public double gridCustomRangeMin;
        public bool saveGrid;
        public bool saveKMZ;

        /// <summary>
        /// Resets every value so the object can record the next run.
        /// </summary>
        public void ClearObject()
        {
            dt01_started = default;
            dt02_ended = default;
            elapsedTime = default;
            VersionAndComputer = default;
            filenameZoneMap = default;
            filenameSaveAsGrid = default;
            filenameSaveAsKMZ = default;
            gridColorMap = default;
            gridType = default;
            gridSmoothing = default;
            gridCustomRange = default;
            gridCustomRangeMax = default;
            gridCustomRangeMin = default;
            saveGrid = default;
            saveKMZ = default;
        }
    }
}
