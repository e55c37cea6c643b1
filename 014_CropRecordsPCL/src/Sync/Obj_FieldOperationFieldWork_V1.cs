/*
 * Describes one field-work entry of a field operation as an opt-in JSON sync record. It links
 * FieldOperationID and FieldWorkOrderFieldWorkID, with RowID aliasing FieldOperationFieldWorkID.
 */
using System;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_FieldOperationFieldWork_V1 : ISyncObject
    {
        public Guid RowID { get { return FieldOperationFieldWorkID; } set { FieldOperationFieldWorkID = value; } }

        [JsonProperty] public Guid FieldOperationFieldWorkID { get; set; }
        [JsonProperty] public Guid FieldOperationID { get; set; }
        [JsonProperty] public String Notes { get; set; }
        [JsonProperty] public Guid FieldWorkOrderFieldWorkID { get; set; }
        [JsonProperty] public String FieldWorkType { get; set; }

        /// <summary>
        /// Sets every key to Guid.Empty and both strings to empty before deserialization, so absent
        /// JSON keys never leave null strings.
        /// </summary>
        public Obj_FieldOperationFieldWork_V1()
        {
            FieldOperationFieldWorkID = Guid.Empty;
            FieldOperationID = Guid.Empty;
            Notes = "";
            FieldWorkOrderFieldWorkID = Guid.Empty;
            FieldWorkType = "";
        }
    }
}
