using System;
using System.Collections.Generic;

namespace CropRecordsPCL.Models
{
    /// <summary>
    /// A prescription of a variable-rate map report.
    /// </summary>
    public interface IVariableRateMapReportPrescription
    {
        Guid VariableRatePrescriptionID { get; set; }
        IVariableRatePrescription IVariableRatePrescription { get; set; }
    }
}
