/*
 * Asynchronously fetches a desktop usage report for one company as a list of contact DTOs.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CropRecordsPCL.ServerConnection;

namespace CropRecordsPCL.Models
{
    public interface IDesktopUsageReportRepository
    {
        Task<List<AdminDesktopUsageReportContactDTO>> GetDesktopUsageReportAsync(Guid companyID);
    }
}
