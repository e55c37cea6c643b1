using CropRecordsPCL.Models;
using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{
    /// <summary>
    /// Later version of the permissions record; adds TelveVexReportingEnabled and also implements
    /// ICompanyPermissionsProperties.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_CompanyPermissions_V2 : ISyncObject, ICompanyPermissionsProperties
    {
        [JsonProperty()]
        public Guid CompanyID { get; set; } = Guid.Empty;

        [JsonProperty()]
        public bool RxExportEnabled { get; set; }

        /// <summary>
        /// A V1 payload has no such member, so reading it here leaves this false.
        /// </summary>
        [JsonProperty()]
        public bool TelveVexReportingEnabled { get; set; }

        /// <summary>
        /// Same key as V1: the company ID doubles as the row ID.
        /// </summary>
        public Guid RowID { get { return CompanyID; } set { CompanyID = value; } }

    }
}
