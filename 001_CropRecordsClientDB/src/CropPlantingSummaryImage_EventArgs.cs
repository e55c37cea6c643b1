namespace CropRecordsClientDB {
    /// <summary>
    /// Params containing base data for all the CropPlantingSummaryImage event system
    /// When a change to a summary image for a crop planting occur this class is used to pass informatin about what object had the change
    /// </summary>
    public class CropPlantingSummaryImage_EventArgs : CR_EventArgs {
        /// <summary>
        /// Identifies which image changed, together with its field, so listeners can filter events
        /// by field.
        /// </summary>
        public Guid FieldID = Guid.Empty;
        public Guid CropPlantingSummaryImageID = Guid.Empty;

        public CropPlantingSummaryImage_EventArgs() : base() { }
    }
}
