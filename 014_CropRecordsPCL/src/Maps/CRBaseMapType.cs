namespace CropRecordsPCL.Maps
{
    /// <summary>
    /// Order of this enum is important, because the desktop image stitcher app
    /// loads in the maps in the order of this enum. Before Landsat was added
    /// to the list, the app used to call Naip, and the app expects those
    /// two to be next to each other.
    /// SatelliteOrDefault is used where no specific type of satellite image
    /// should be downloaded.
    /// </summary>
    public enum CRBaseMapType
    {
        /// <summary>
        /// These members are ordered; new values must be appended so the order stays the same for
        /// the stitcher app.
        /// </summary>
        None,
        GoogleSatellite,
        GoogleStreetMap,
        Naip,
        CropRecordsLandSat,
        SatelliteOrDefault
    }
}
