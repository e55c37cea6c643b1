/*
 * Property contract for one period of a station's position, linked to its location row by
 * PesslLocationsId and bounded by activation and deactivation Instants.
 */
using NodaTime;
using System;

namespace CropRecordsPCL.Pessl.PesslLocationHistory
{
    public interface IPesslLocationHistoryProperties
    {
        Guid PesslLocationHistoryId { get; set; }

        Guid PesslLocationsId { get; set; }

        string StationId { get; set; }

        double Latitude { get; set; }

        double Longitude { get; set; }

        Instant TimeActivatedUtc { get; set; }

        Instant TimeDeactivatedUtc { get; set; }

        bool Deleted { get; set; }
    }
}
