/*
 * Defines Units, a holder for three names, and ZoneMapDataPoints, a zone ID and value pair that
 * both default to 1.
 */
using CropRecordsPCL.GIS;

namespace CropRecordsPCL.ZoneModel
{
    public class Units
    {
        public string fullName;
        public string shortName;
        public string shortRepresentation;
        public Units()
        {
        }
    }


    public class ZoneMapDataPoints
    {

        public double zoneID = 1;
        public double zoneValue = 1;

        public bool CheckParametersForThisZoneAreWithinLimits()
        {
            // Returns true for every instance; no field is checked.
            return true;
        }

    }


}
