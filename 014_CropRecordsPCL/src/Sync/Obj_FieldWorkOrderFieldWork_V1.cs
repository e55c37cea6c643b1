/*
 * Describes one field-work line of a work order as an opt-in JSON sync record. It is tied to its
 * order by FieldWorkOrderID, with RowID aliasing FieldWorkOrderFieldWorkID.
 */
using System;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_FieldWorkOrderFieldWork_V1 : ISyncObject
    {
        public Guid RowID { get { return FieldWorkOrderFieldWorkID; } set { FieldWorkOrderFieldWorkID = value; } }

        [JsonProperty] public Guid FieldWorkOrderFieldWorkID { get; set; }
        [JsonProperty] public Guid FieldWorkOrderID { get; set; }
        [JsonProperty] public string Notes { get; set; }
        [JsonProperty] public string Description { get; set; }
        [JsonProperty] public String FieldWorkType { get; set; }

        /// <summary>
        /// The empty Guids and strings set here remain whenever the matching JSON key is absent.
        /// </summary>
        public Obj_FieldWorkOrderFieldWork_V1()
        {
            FieldWorkOrderFieldWorkID = Guid.Empty;
            FieldWorkOrderID = Guid.Empty;
            FieldWorkType = "";
            Notes = "";
            Description = "";
        }
    }
}
