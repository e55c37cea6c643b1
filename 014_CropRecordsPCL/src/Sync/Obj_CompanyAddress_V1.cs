/*
 * Opt-in JSON row joining a company to an address. It carries a description and a default-address
 * flag, and RowID aliases CompanyAddressID.
 */
using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_CompanyAddress_V1 : ISyncObject
    {
        public Guid RowID
        {
            get
            {
                return CompanyAddressID;
            }
            set
            {
                CompanyAddressID = value;
            }
        }
        [JsonProperty]
        public Guid CompanyAddressID { get; set; }
        [JsonProperty]
        public Guid CompanyID { get; set; }
        [JsonProperty]
        public Guid AddressID { get; set; }
        [JsonProperty]
        public string Description { get; set; }
        [JsonProperty]
        public bool DefaultAddress { get; set; }

        /// <summary>
        /// Fills every serialized property, so a new object carries Guid.Empty keys and an empty
        /// Description rather than null.
        /// </summary>
        public Obj_CompanyAddress_V1()
        {
            CompanyAddressID = Guid.Empty;
            CompanyID = Guid.Empty;
            AddressID = Guid.Empty;
            DefaultAddress = false;
            Description = "";
        }
    }
}
