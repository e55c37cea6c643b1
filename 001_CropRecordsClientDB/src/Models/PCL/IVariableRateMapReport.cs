/*
 * Gives a map report's id and farm, and returns its prescriptions from a method instead of a
 * property.
 */
using System;
using System.Collections.Generic;

namespace CropRecordsPCL.Models
{
    /// <summary>
    /// A variable-rate map report.
    /// </summary>
    public interface IVariableRateMapReport
    {
        IFarm IFarm { get; set; }
        List<IVariableRateMapReportPrescription> IVariableRateMapReportPrescriptions();
        Guid VariableRateMapReportID { get; set; }
    }
}
