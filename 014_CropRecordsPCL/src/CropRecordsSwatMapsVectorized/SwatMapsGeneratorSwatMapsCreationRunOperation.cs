/*
 * Holds one SWAT maps creation run as public fields: four stage timestamps and the elapsed time,
 * the file names it read, the E4B switch and the multi-output options (prefix, XYZ, rainbow, saved
 * grids and their directory, k-means classing). ClearObject sets all nineteen fields back to their
 * defaults, so one instance can be reused.
 */
using System;

namespace CropRecordsSwatMapsVectorized
{
    /// <summary>
    /// The inputs and timings of the SWAT maps creation run, kept as an operations performance record (serialized to JSON).
    /// </summary>
    public class SwatMapsGeneratorSwatMapsCreationRunOperation
    {
        public DateTime dt01_started;
        public DateTime dt02_generatedBreakpoint;
        public DateTime dt03_continued;
        public DateTime dt04_ended;
        public double elapsedTime;
        public string VersionAndComputer;
        public string filenameElevation;
        public string filenameBRANELOR;
        public string filenameTopofeatures;
        public string filenameEMC;
        public string filenameEMCModLM;
        public string filenameEMCMod;
        public bool useE4B;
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
            // DateTime's default is DateTime.MinValue, so a cleared record holds that time, not an
            // empty value, until the next run sets it.
            dt01_started = default;
            dt02_generatedBreakpoint = default;
            dt03_continued = default;
            dt04_ended = default;
            elapsedTime = default;
            // The string fields go back to null, not to an empty string.
            VersionAndComputer = default;
            filenameElevation = default;
            filenameBRANELOR = default;
            filenameTopofeatures = default;
            filenameEMC = default;
            filenameEMCModLM = default;
            filenameEMCMod = default;
            // The flags return to false, so a cleared record reads as every option switched off.
            useE4B = default;
            multiSavePrefix = default;
            multiXYZ = default;
            multiRainbow = default;
            multiSaveGrids = default;
            multiSaveGridsDirectory = default;
            multiKMeansClassify = default;
        }
    }
}
