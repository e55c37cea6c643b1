/*
 * Opt-in JSON row naming a company's default soil test report format.
 */
using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_CompanyDefaultSoilTestFormat_V1 : ISyncObject
    {
        /// <summary>
        /// Aliases CompanyID, so the company ID doubles as the row key.
        /// </summary>
        public Guid RowID
        {
            get
            {
                return CompanyID;
            }
            set
            {
                CompanyID = value;
            }
        }
        [JsonProperty]
        public Guid CompanyID { get; set; } = Guid.Empty;
        [JsonProperty]
        public Guid SoilTestReportFormatID { get; set; } = Guid.Empty;
    }
}
