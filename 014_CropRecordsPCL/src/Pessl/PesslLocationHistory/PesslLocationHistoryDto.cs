/*
 * Holds one Pessl location history entry as a plain settable DTO, and copies such entries between
 * implementations of IPesslLocationHistoryProperties. ToDto and FromDto cover the same eight
 * properties, and FromDto leaves the entry's own id alone unless asked to copy it.
 */
using System;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.FileSync;
using CropRecordsPCL.Models.Field;
using Newtonsoft.Json;
using NodaTime;

namespace CropRecordsPCL.Pessl.PesslLocationHistory
{
    public class PesslLocationHistoryDto: IPesslLocationHistoryProperties
    {
        
        /// <summary>
        /// Both ids start as Guid.Empty and StationId starts as an empty string rather than null,
        /// so a newly built DTO can be read before it is filled.
        /// </summary>
        public Guid PesslLocationHistoryId { get; set; } = Guid.Empty;
        public Guid PesslLocationsId { get; set; } = Guid.Empty;
        public string StationId { get; set; } = "";
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        /// <summary>
        /// Instant is a value type, so an unset activation or deactivation time reads as the Unix
        /// epoch, not as null.
        /// </summary>
        public Instant TimeActivatedUtc { get; set; }
        public Instant TimeDeactivatedUtc { get; set; }
        public bool Deleted { get; set; }
    }

    public static class PesslLocationHistoryExtensions
    {
        /// <summary>
        /// Copies all eight properties, the history id included.
        /// </summary>
        public static PesslLocationHistoryDto ToDto(this IPesslLocationHistoryProperties that)
        {
            return new PesslLocationHistoryDto
            {
                PesslLocationHistoryId = that.PesslLocationHistoryId,
                PesslLocationsId = that.PesslLocationsId,
                StationId = that.StationId,
                Latitude = that.Latitude,
                Longitude = that.Longitude,
                TimeActivatedUtc = that.TimeActivatedUtc,
                TimeDeactivatedUtc = that.TimeDeactivatedUtc,
                Deleted = that.Deleted
            };
        }

        /// <summary>
        /// Overwrites all fields on the target from the source. The history id is copied only when
        /// includedId is true, so passing false keeps the target's own id.
        /// </summary>
        public static void FromDto(this IPesslLocationHistoryProperties that, IPesslLocationHistoryProperties dto,
    bool includedId = false)
        {
            // These are unconditional overwrites, so default values in the source replace the
            // target's values.
            that.PesslLocationsId = dto.PesslLocationsId;
            that.StationId = dto.StationId;
            that.Latitude = dto.Latitude;
            that.Longitude = dto.Longitude;
            that.TimeActivatedUtc = dto.TimeActivatedUtc;
            that.TimeDeactivatedUtc = dto.TimeDeactivatedUtc;
            that.Deleted = dto.Deleted;

            if (includedId)
            {
                that.PesslLocationHistoryId = dto.PesslLocationHistoryId;
            }
        }
    }
}
