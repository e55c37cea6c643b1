/*
 * Response payload for the company list. It has no Success flag, so callers judge the outcome by
 * Errors and ErrorMessage.
 */
using System.Collections.Generic;
using CropRecordsPCL.Models.Reports.LivingReports;

namespace CropRecordsPCL.ServerConnection
{
    public class GetLivingReportCompaniesResultDTO
    {
        public bool Errors { get; set; }
        public string ErrorMessage { get; set; } = "";
        public List<LivingReportCompany> Companies { get; set; } = new List<LivingReportCompany>();
    }
}
