using System;
using System.Collections.Generic;

namespace CropRecordsPCL.Models
{
    /// <summary>
    /// A variable-rate zone report.
    /// </summary>
    public interface IVRZoneReport
    {
        IFarm IFarm { get; set; }
        List<IVRZoneReportObservation> IVRZoneReportObservations();
    }
}
