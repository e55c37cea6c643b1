/*
 * Links a party to a price list with a priority and an active flag, carried as opt-in JSON for
 * sync. RowID forwards to PriceListPermissionID and is left out of the JSON; the constructor gives
 * every property a neutral starting value.
 */
using System;

using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_PriceListPermission_V1 : ISyncObject
    {
        public Guid RowID
        {
            get { return PriceListPermissionID; }
            set { PriceListPermissionID = value; }
        }

        [JsonProperty]
        public Guid PriceListPermissionID { get; set; }

        [JsonProperty]
        public Guid PartyID { get; set; }

        [JsonProperty]
        public Guid PriceListID { get; set; }

        /// <summary>
        /// A long that the constructor sets to 0; this class does not itself rank or sort
        /// permissions by it.
        /// </summary>
        [JsonProperty]
        public long Priority { get; set; }

        [JsonProperty]
        public bool Active { get; set; }

        [JsonProperty]
        public string PartyType { get; set; }

        /// <summary>
        /// Sets ids to Guid.Empty, Priority to 0, Active to false and PartyType to "", so a fresh
        /// permission is inactive and has no null string.
        /// </summary>
        public Obj_PriceListPermission_V1()
        {
            PriceListPermissionID = Guid.Empty;
            PartyID = Guid.Empty;
            PriceListID = Guid.Empty;
            Active = false;
            Priority = 0;
            PartyType = "";
        }
    }
}
