/*
 * Declares a variable-rate zone observation: its id, a date held as ticks, notes and crop
 * planting, plus get-only file references for the field and for zones one to five, which callers
 * cannot replace through the interface.
 */
using System;
using System.Collections.Generic;

namespace CropRecordsPCL.Models
{
    /// <summary>
    /// An observation of a variable-rate zone.
    /// </summary>
    public interface IVRZoneObservation
    {
        long ObservationDateTicks { get; set; }
        string Notes { get; set; }
        ICropPlanting ICropPlanting { get; set; }
        IFileReference IFieldFileReference { get; }
        IFileReference IFileReferenceZone1 { get; }
        IFileReference IFileReferenceZone2 { get; }
        IFileReference IFileReferenceZone3 { get; }
        IFileReference IFileReferenceZone4 { get; }
        IFileReference IFileReferenceZone5 { get; }
        Guid VRZoneObservationID { get; set; }
    }
}
