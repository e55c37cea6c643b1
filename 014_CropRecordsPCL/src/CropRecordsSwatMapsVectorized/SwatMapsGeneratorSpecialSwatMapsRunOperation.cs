using System;

namespace CropRecordsSwatMapsVectorized
{
    /// <summary>
    /// The inputs and timings of the special SWAT maps run, kept as an operations performance record (serialized to JSON).
    /// </summary>
    public class SwatMapsGeneratorSpecialSwatMapsRunOperation
    {
        public DateTime dt01_started;
        public DateTime dt04_ended;
        public double elapsedTime;
        public string versionAndComputer;
        public string filenameE3BGrid;
        public string filenameBRANELOR;
        public bool branelorInvertGrid;
        public string multiSavePrefix;
        public bool multiXYZ;
        public bool multiRainbow;
        public bool multiSaveGrids;
        public string multiSaveGridsDirectory;
        public bool multiKMeansClassify;

        /// <summary>
        /// Resets every value so the object can record the next run.
        /// </summary>
        public void ClearObject()
        {
            dt01_started = default;
            dt04_ended = default;
            elapsedTime = default;
            versionAndComputer = default;
            filenameE3BGrid = default;
            filenameBRANELOR = default;
            branelorInvertGrid = default;
            multiSavePrefix = default;
            multiXYZ = default;
            multiRainbow = default;
            multiSaveGrids = default;
            multiSaveGridsDirectory = default;
            multiKMeansClassify = default;
        }
    }
}
