using System;
using System.Collections.Generic;

namespace CropRecordsPCL.Models
{
    /// <summary>
    /// An observation of a variable-rate zone report.
    /// </summary>
    public interface IVRZoneReportObservation
    {
        IField IField { get; set; }
        IVRZoneObservation IVRZoneObservation { get; set; }
    }
}
