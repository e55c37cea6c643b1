/*
 * Response payload for the field list: status flags, an error message and a Fields list that
 * starts empty rather than null.
 */
using System.Collections.Generic;
using CropRecordsPCL.Models.Reports.LivingReports;

namespace CropRecordsPCL.ServerConnection
{
    public class GetLivingReportFieldsResultDTO
    {
        public bool Errors { get; set; }
        public string ErrorMessage { get; set; } = "";
        public bool Success { get; set; }
        public List<LivingReportField> Fields { get; set; } = new List<LivingReportField>();
    }   
}
