/*
 * Request payload for the performance-history call, where each field starts at a default that the
 * extension method overwrites.
 */
using System;

namespace CropRecordsPCL.ServerConnection
{
    public class AddOperationsPerformanceHistoryRequestDTO
    {
        public System.Guid OperationsPerformanceRecordID { get; set; } = System.Guid.Empty;
        public System.Guid CreatedByCompanyID { get; set; } = System.Guid.Empty;
        public System.Guid CompanyID { get; set; } = System.Guid.Empty;
        public System.Guid FarmID { get; set; } = System.Guid.Empty;
        public System.Guid FieldID { get; set; } = System.Guid.Empty;
        /// <summary>
        /// CreatedTimeStamp has no initializer, so it starts at 0.
        /// </summary>
        public long CreatedTimeStamp { get; set; }
        public string DetailsJson { get; set; } = "";
        public string Operation { get; set; } = "UNKNOWN";
        /// <summary>
        /// The NaN default compares false with everything, so test for an unset value with
        /// double.IsNaN.
        /// </summary>
        public double ElapsedTime { get; set; } = double.NaN;
    }
}
