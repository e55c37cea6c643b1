/*
 * Copies Pessl station location data between objects that implement IPesslLocationProperties.
 * ToDto builds a fresh PesslLocationDto from any implementation, and FromDto writes one
 * implementation's values onto an existing one, so data can go out to a DTO and back onto a stored
 * record. Both methods cover the same sixteen properties, but FromDto handles the record id
 * separately from the rest.
 */
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.FileSync;
using CropRecordsPCL.Models.Field;
using Microsoft.Extensions.Logging;
using NodaTime;
using RenraTec.Pessl.PesslLocation;


namespace CropRecordsPCL.Pessl.PesslLocation
{
    public static class PesslLocationExtensions
    {
        

        /// <summary>
        /// Assigns all sixteen properties, PesslLocationsID included, so the returned DTO keeps the
        /// same identity as the source.
        /// </summary>
        public static PesslLocationDto ToDto(this IPesslLocationProperties that)
        {
            return new PesslLocationDto
            {
                PesslLocationsID = that.PesslLocationsID,
                StationID = that.StationID,
                StationName = that.StationName,
                Latitude = that.Latitude,
                Longitude = that.Longitude,
                LatitudeDebounced = that.LatitudeDebounced,
                LongitudeDebounced = that.LongitudeDebounced,
                DebounceDistance = that.DebounceDistance,
                Elevation = that.Elevation,
                RevisionID = that.RevisionID,
                Deleted = that.Deleted,
                Last_Modified_Utc = that.Last_Modified_Utc,
                Last_Data_Utc = that.Last_Data_Utc,
                Last_Checked_In_Utc = that.Last_Checked_In_Utc,
                AdditionalParametersInJson = that.AdditionalParametersInJson,
                StationKey1 = that.StationKey1,
    };
        }

        /// <summary>
        /// Overwrites the target's fields from the source. The identifier is copied only when
        /// includedId is true, so passing false keeps the target's own id.
        /// </summary>
        public static void FromDto(this IPesslLocationProperties that, IPesslLocationProperties dto,
    bool includedId = false)
        {
            // Each assignment overwrites without a check, so a default or null value in the source
            // replaces whatever the target held; nothing is merged field by field.
            that.StationID = dto.StationID;
            that.StationName = dto.StationName;
            that.Latitude = dto.Latitude;
            that.Longitude = dto.Longitude;
            that.LatitudeDebounced = dto.LatitudeDebounced;
            that.LongitudeDebounced = dto.LongitudeDebounced;
            that.DebounceDistance = dto.DebounceDistance;
            that.Elevation = dto.Elevation;
            that.RevisionID = dto.RevisionID;
            that.Deleted = dto.Deleted;
            that.Last_Modified_Utc = dto.Last_Modified_Utc;
            that.Last_Data_Utc = dto.Last_Data_Utc;
            that.Last_Checked_In_Utc = dto.Last_Checked_In_Utc;
            that.AdditionalParametersInJson = dto.AdditionalParametersInJson;
            that.StationKey1 = dto.StationKey1;

            // When this is true, the target takes the source's id as well, so after the call both
            // objects report the same PesslLocationsID.
            if (includedId)
            {
                that.PesslLocationsID = dto.PesslLocationsID;
            }
        }
    }
}
