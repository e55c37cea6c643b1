/*
 * Records one owner's share of a field, tied to a company and keyed by FieldOwnerID through RowID.
 */
using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_FieldOwner_V1 : ISyncObject
    {
        [JsonProperty]
        public Guid FieldOwnerID { get; set; }
        [JsonProperty]
        public Guid FieldID { get; set; }
        [JsonProperty]
        public Guid CompanyID { get; set; }
        [JsonProperty]
        public string OwnerName { get; set; }
        /// <summary>
        /// The constructor sets Percentage to 0; no range is enforced here, and nothing checks that
        /// shares for a field add up.
        /// </summary>
        [JsonProperty]
        public double Percentage { get; set; }

        public Guid RowID { get => FieldOwnerID; set => FieldOwnerID = value; }

        public Obj_FieldOwner_V1()
        {
            this.FieldOwnerID = Guid.Empty;
            this.FieldID = Guid.Empty;
            this.CompanyID = Guid.Empty;
            this.OwnerName = "";
            this.Percentage = 0;
        }
    }
}
