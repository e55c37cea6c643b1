using System;

namespace CropRecordsPCL.Models
{
    /// <summary>
    /// An observation of a variable-rate zone.
    /// </summary>
    public interface IVRZoneObservation
    {
        Guid VRZoneObservationID { get; set; }
    }
}
