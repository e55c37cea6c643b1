using CropRecordsPCL.Models.Reports.LivingReports;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace CropRecordsPCL.Sync
{
    /// <summary>
    /// Parameters for retrieving living reports companies from the server
    /// </summary>
    public class ServerSync_GetLivingReportCompaniesRequest_V1
    {
    }

    /// <summary>
    /// Result containing living reports companies from the server
    /// </summary>
    public class ServerSync_GetLivingReportCompaniesResult_V1
    {
        /// <summary>
        /// Indicates whether the server operation was successful
        /// </summary>
        public bool Success { get; set; } = false;

        /// <summary>
        /// List of living reports companies
        /// </summary>
        public List<LivingReportCompany> Companies { get; set; } = new List<LivingReportCompany>();
    }
}
