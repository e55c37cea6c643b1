/*
 * Adds an extension method that reports whether a summary image row has an image file attached,
 * meaning its SummaryImageFileReferenceID is not Guid.Empty.
 */
namespace CropRecordsClientDB {
    /// <summary>
    /// CropPlantingSummaryImage Methods Targets
    /// </summary>
    public static class CropPlantingSummaryImageManager {

        public static bool SummaryImageIsAttached(this CropPlantingSummaryImage plantStandObservation) {
            bool returnValue = false;
            if (plantStandObservation.SummaryImageFileReferenceID != Guid.Empty) {
                returnValue = true;
            }
            return returnValue;
        }
    }
}
