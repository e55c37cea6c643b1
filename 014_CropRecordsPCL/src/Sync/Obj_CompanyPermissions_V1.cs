/*
 * Carries a company permission flag keyed by CompanyID. RowID aliases CompanyID and lacks
 * [JsonProperty], so opt-in serialization skips it.
 */
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_CompanyPermissions_V1 : ISyncObject
    {
        [JsonProperty()]
        public Guid CompanyID { get; set; } = Guid.Empty;

        /// <summary>
        /// RxExportEnabled has no initializer, so it stays false unless the payload sets it.
        /// </summary>
        [JsonProperty()]
        public bool RxExportEnabled { get; set; }

        public Guid RowID { get { return CompanyID; } set { CompanyID = value; } }

    }
}
