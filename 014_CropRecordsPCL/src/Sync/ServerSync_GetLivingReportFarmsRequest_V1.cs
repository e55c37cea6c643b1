using CropRecordsPCL.Models.Reports.LivingReports;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace CropRecordsPCL.Sync
{
    /// <summary>
    /// Parameters for retrieving living reports farms from the server
    /// </summary>
    public class ServerSync_GetLivingReportFarmsRequest_V1
    {
        /// <summary>
        /// ID of the company to get farms for
        /// </summary>
        public Guid CompanyID { get; set; } = Guid.Empty;

        /// <summary>
        /// Start date for filtering farms
        /// </summary>
        public DateTime StartDate { get; set; } = DateTime.MinValue;

        /// <summary>
        /// End date for filtering farms
        /// </summary>
        public DateTime EndDate { get; set; } = DateTime.MinValue;
    }

    /// <summary>
    /// Result containing living reports farms from the server
    /// </summary>
    public class ServerSync_GetLivingReportFarmsResult_V1
    {
        /// <summary>
        /// Indicates whether the server operation was successful
        /// </summary>
        public bool Success { get; set; } = false;

        /// <summary>
        /// List of living reports farms
        /// </summary>
        public List<LivingReportFarm> Farms { get; set; } = new List<LivingReportFarm>();
    }
}
