/*
 * Request payload linking external org, farm and field IDs to local company, farm and new field
 * IDs. Guids default to Guid.Empty and strings to empty.
 */
using System;

namespace CropRecordsPCL.ServerConnection
{
    public class SetJDOrgFarmFieldSettings2RequestDTO
    {
        public Guid CompanyID { get; set; } = System.Guid.Empty;
        public Guid FarmID { get; set; } = System.Guid.Empty;
        public string JDOrgID { get; set; } = "";
        public string JDFarmID { get; set; } = "";
        public string JDFieldID { get; set; } = "";
        public Guid NewFieldID { get; set; } = System.Guid.Empty;
    }
}
