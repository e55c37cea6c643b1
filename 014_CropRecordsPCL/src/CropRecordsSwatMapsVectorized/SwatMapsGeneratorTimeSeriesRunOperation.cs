using System;
using System.Collections.Generic;

namespace CropRecordsSwatMapsVectorized
{
    /// <summary>
    /// The inputs and timings of the time series KMZ run, kept as an operations performance record (serialized to JSON).
    /// </summary>
    public class SwatMapsGeneratorTimeSeriesRunOperation
    {
        public DateTime dt01_started;
        public DateTime dt04_ended;
        public double elapsedTime;
        public string versionAndComputer;
        public List<string> listOfGrids = new List<string>();
        public string KMZTitle;
        public int GridUTMZone;
        public bool saveKMZ;
        public string filenameKMZ;

        /// <summary>
        /// Resets every value so the object can record the next run.
        /// </summary>
        public void ClearObject()
        {
            dt01_started = default;
            dt04_ended = default;
            elapsedTime = default;
            versionAndComputer = default;
            listOfGrids.Clear();
            KMZTitle = default;
            GridUTMZone = default;
            saveKMZ = default;
            filenameKMZ = default;
        }
    }
}
