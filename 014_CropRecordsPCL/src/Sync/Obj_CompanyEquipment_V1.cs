/*
 * Serializable link record that pairs one company with one piece of equipment and marks whether
 * that company owns it or rents it. Json.NET writes only the members marked [JsonProperty], so
 * RowID, which reads and writes CompanyEquipmentID, stays out of the JSON.
 */
using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_CompanyEquipment_V1 : ISyncObject
    {
        public Guid RowID { get { return CompanyEquipmentID; } set { CompanyEquipmentID = value; } }

        [JsonProperty] public Guid CompanyEquipmentID { get; set; }
        [JsonProperty] public Guid EquipmentID { get; set; }
        [JsonProperty] public Guid CompanyID { get; set; }
        /// <summary>
        /// IsOwner and IsRenter are separate flags, so nothing here stops both, or neither, from
        /// being true.
        /// </summary>
        [JsonProperty] public bool IsOwner { get; set; }
        [JsonProperty] public bool IsRenter { get; set; }
    
        public Obj_CompanyEquipment_V1()
        {
            CompanyEquipmentID = Guid.Empty;
            EquipmentID = Guid.Empty;
            CompanyID = Guid.Empty;
            IsOwner = false;
            IsRenter = false;
        }
    }
}
