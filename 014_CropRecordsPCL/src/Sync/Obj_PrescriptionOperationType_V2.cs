/*
 * Carries one prescription operation type as opt-in JSON for sync, adding a SortOrder to the id,
 * name and enabled flag, and also exposes these through
 * Models.IPrescriptionOperationTypeProperties.
 */
using System;

using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_PrescriptionOperationType_V2 : ISyncObject, Models.IPrescriptionOperationTypeProperties
    {
        public Guid RowID
        {
            get { return PrescriptionOperationTypeId; }
            set { PrescriptionOperationTypeId = value; }
        }

        /// <summary>
        /// A long with no initializer, so it starts at 0 when JSON omits it.
        /// </summary>
        [JsonProperty]
        public long SortOrder { get; set; }

        [JsonProperty]
        public Guid PrescriptionOperationTypeId { get; set; } = Guid.Empty;

        [JsonProperty]
        public string Name { get; set; } = string.Empty;

        /// <summary>
        /// Defaults to true, so an omitted Enabled field deserializes as enabled.
        /// </summary>
        [JsonProperty]
        public bool Enabled { get; set; } = true;
    }
}
