/*
 * Request payload for the field list, where unset IDs are Guid.Empty and unset dates are
 * DateTime.MinValue.
 */
using System;

namespace CropRecordsPCL.ServerConnection
{
    public class GetLivingReportFieldsRequestDTO
    {
        public Guid CompanyID { get; set; }
        public Guid FarmID { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
    }
}
