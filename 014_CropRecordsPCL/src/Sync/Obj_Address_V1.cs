/*
 * Opt-in JSON record of a postal address for sync. Only the [JsonProperty] members are serialized.
 * Every property starts as Guid.Empty or "", so a new object holds no nulls.
 */
using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_Address_V1 : ISyncObject
    {
        [JsonProperty]
        public Guid AddressID { get; set; } = Guid.Empty;
        [JsonProperty]
        public string Country { get; set; } = "";
        [JsonProperty]
        public string State { get; set; } = "";
        [JsonProperty]
        public string City { get; set; } = "";
        [JsonProperty]
        public string Street { get; set; } = "";
        [JsonProperty]
        public string PostalCode { get; set; } = "";
        [JsonProperty]
        public string Attn { get; set; } = "";
        /// <summary>
        /// Has no [JsonProperty], so it is never written to JSON. It reads and writes AddressID,
        /// which gives ISyncObject code a common key.
        /// </summary>
        public Guid RowID
        {
            get
            {
                return AddressID;
            }
            set
            {
                AddressID = value;
            }
        }
        public Obj_Address_V1()
        {
        }
    }
}
