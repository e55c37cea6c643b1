/*
 * Request payload for the farm list with no initializers, so unset values are Guid.Empty and
 * DateTime.MinValue.
 */
using System;

namespace CropRecordsPCL.ServerConnection
{
    public class GetLivingReportFarmsRequestDTO
    {
        public Guid CompanyID { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
    }
}
