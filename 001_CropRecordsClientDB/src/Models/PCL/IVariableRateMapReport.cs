using System;

namespace CropRecordsPCL.Models
{
    /// <summary>
    /// A variable-rate map report.
    /// </summary>
    public interface IVariableRateMapReport
    {
        Guid VariableRateMapReportID { get; set; }
    }
}
