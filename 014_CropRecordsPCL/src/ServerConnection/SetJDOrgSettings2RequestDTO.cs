/*
 * Request payload for the org link: two company Guids and an org string, all defaulting to empty.
 */
using System;

namespace CropRecordsPCL.ServerConnection
{
    public class SetJDOrgSettings2RequestDTO
    {
        public Guid CompanyID { get; set; } = System.Guid.Empty;
        public string JDOrgID { get; set; } = "";
        public Guid NewCompanyID { get; set; } = System.Guid.Empty;
    }
}
