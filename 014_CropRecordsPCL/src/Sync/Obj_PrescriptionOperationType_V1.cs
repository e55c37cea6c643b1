/*
 * Carries one prescription operation type (id, name and enabled flag) as opt-in JSON for sync,
 * with RowID forwarding to PrescriptionOperationTypeId outside the JSON.
 */
using System;

using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_PrescriptionOperationType_V1 : ISyncObject
    {
        public Guid RowID
        {
            get { return PrescriptionOperationTypeId; }
            set { PrescriptionOperationTypeId = value; }
        }

        [JsonProperty]
        public Guid PrescriptionOperationTypeId { get; set; } = Guid.Empty;

        [JsonProperty]
        public string Name { get; set; } = string.Empty;

        /// <summary>
        /// Starts true, so a new instance, or JSON without an Enabled field, counts as enabled.
        /// </summary>
        [JsonProperty]
        public bool Enabled { get; set; } = true;
    }
}
