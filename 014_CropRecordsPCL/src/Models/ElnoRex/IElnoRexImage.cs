/*
 * Describes one captured image record as a read-only view: only ElnoRexImageId can be assigned,
 * and the location, farm, field and planting links, size and coordinate members expose getters
 * alone.
 */
using System;

namespace CropRecordsPCL.Models.ElnoRex
{
    public interface IElnoRexImage
    {
        Guid ElnoRexImageId { get; set; }
        string ElnoRexName { get; }
        /// <summary>
        /// The system and local times are carried as raw long tick counts, not as date types.
        /// </summary>
        long SystemTimeTicks { get; }
        string PointLatLon { get; }
        string ImagePath { get; }
        Guid FarmId { get; }
        Guid FieldId { get; }
        Guid CropPlantingId { get; }
        string SwatZone { get; }
        string Crop { get; }
        string CropGroup { get; }
        string BucketName { get; }
        bool JunkImage { get; }
        int FileSize { get; }
        long LocalTimeTicks { get; }
        int ImageSpacing { get; }
        int ImageWidth { get; }
        int ImageHeight { get; }
        double GpsAccuracy { get; }
        /// <summary>
        /// Location appears both as the PointLatLon string and as two numeric pairs, one plain and
        /// one with the Utm suffix.
        /// </summary>
        double Latitude { get; }
        double Longitude { get; }
        double LatitudeUtm { get; }
        double LongitudeUtm { get; }
    }
}
