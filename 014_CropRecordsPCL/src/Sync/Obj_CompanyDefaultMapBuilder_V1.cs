/*
 * Opt-in JSON row naming the contact tied to a company's default map builder.
 */
using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{    
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_CompanyDefaultMapBuilder_V1 : ISyncObject
    {
        /// <summary>
        /// Aliases CompanyID itself rather than a separate row ID, so setting RowID changes the
        /// company reference.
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
        public Guid CompanyID { get; set; }
        [JsonProperty]
        public Guid ContactID { get; set; }

        public Obj_CompanyDefaultMapBuilder_V1()
        {
            CompanyID = Guid.Empty;
            ContactID = Guid.Empty;
        }
    }
}
