using CropRecordsPCL.Models.Reports.LivingReports;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace CropRecordsPCL.Sync
{
    /// <summary>
    /// Parameters for retrieving living reports fields from the server
    /// </summary>
    public class ServerSync_GetLivingReportFieldsRequest_V1
    {
        /// <summary>
        /// ID of the company to get fields for
        /// </summary>
        public Guid CompanyID { get; set; } = Guid.Empty;

        /// <summary>
        /// ID of the farm to get fields for
        /// </summary>
        public Guid FarmID { get; set; } = Guid.Empty;

        /// <summary>
        /// Start date for filtering fields
        /// </summary>
        public DateTime StartDate { get; set; } = DateTime.MinValue;

        /// <summary>
        /// End date for filtering fields
        /// </summary>
        public DateTime EndDate { get; set; } = DateTime.MinValue;
    }

    /// <summary>
    /// Result containing living reports fields from the server
    /// </summary>
    public class ServerSync_GetLivingReportFieldsResult_V1
    {
        /// <summary>
        /// Indicates whether the server operation was successful
        /// </summary>
        public bool Success { get; set; } = false;

        /// <summary>
        /// List of living reports fields
        /// </summary>
        public List<LivingReportField> Fields { get; set; } = new List<LivingReportField>();
    }
}
