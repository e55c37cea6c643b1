using System;

namespace CropRecordsPCL.Models
{
    /// <summary>
    /// A weed observation row.
    /// </summary>
    public interface IWeedObservation
    {
        Guid WeedObservationID { get; set; }
    }
}
