/*
 * Ties one farm contact to one work order under a role name, as a JSON sync record with its own
 * key.
 */
using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_FieldWorkOrderRole_V1 : ISyncObject
    {
        #region ISyncObject Implementation
        /// <summary>
        /// Keyed by FieldWorkOrderRoleID, not FieldWorkOrderID, so each role row is identified by
        /// its own GUID rather than by its work order's.
        /// </summary>
        public Guid RowID
        {
            get { return FieldWorkOrderRoleID; }
            set { FieldWorkOrderRoleID = value; }
        }

        [JsonProperty]
        public Guid FieldWorkOrderRoleID { get; set; } = Guid.Empty;

        [JsonProperty]
        public Guid FieldWorkOrderID { get; set; } = Guid.Empty;

        [JsonProperty]
        public Guid FarmContactID { get; set; } = Guid.Empty;

        [JsonProperty]
        public string Role { get; set; } = "";
        #endregion
    }
}
