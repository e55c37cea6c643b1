using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace CropRecordsPCL.Models
{
    /// <summary>
    /// Reads the prescription groups of a variable-rate map report.
    /// </summary>
    public interface IVariableRateMapReportPrescriptionGroupRepository
    {
        Task<IEnumerable<IVariableRateMapReportPrescriptionGroupProperties>> GetForMapReport(Guid variableRateMapReportId, bool deleted = false, CancellationToken? cancellationToken = null);
    }
}
