/*
 * Request payload for the farm link: company and new farm Guids plus external org and farm
 * strings, all defaulting to empty.
 */
using System;

namespace CropRecordsPCL.ServerConnection
{
    public class SetJDOrgFarmSettings2RequestDTO
    {
        public Guid CompanyID { get; set; } = System.Guid.Empty;
        public string JDOrgID { get; set; } = "";
        public string JDFarmID { get; set; } = "";
        public Guid NewFarmID { get; set; } = System.Guid.Empty;
    }
}
