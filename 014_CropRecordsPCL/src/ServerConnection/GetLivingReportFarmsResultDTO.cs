/*
 * Response payload for the farm list: status flags, an error message and a Farms list that starts
 * empty instead of null.
 */
using System.Collections.Generic;
using CropRecordsPCL.Models.Reports.LivingReports;

namespace CropRecordsPCL.ServerConnection
{
    public class GetLivingReportFarmsResultDTO
    {
        public bool Errors { get; set; }
        public string ErrorMessage { get; set; } = "";
        public bool Success { get; set; }
        public List<LivingReportFarm> Farms { get; set; } = new List<LivingReportFarm>();
    }   
}
