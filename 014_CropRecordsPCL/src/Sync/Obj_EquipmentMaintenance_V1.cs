/*
 * Serializable record of one maintenance job on a piece of equipment: its type, date range, who
 * did it, the vendor, an optional work order link, and several cost and tax figures. Json.NET
 * writes only the members marked [JsonProperty], and RowID is an unserialized alias of
 * EquipmentMaintenanceID.
 */
using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_EquipmentMaintenance_V1 : ISyncObject
    {
        public Guid RowID { get { return EquipmentMaintenanceID; } set { EquipmentMaintenanceID = value; } }

        [JsonProperty] public Guid EquipmentMaintenanceID { get; set; }
        [JsonProperty] public Guid EquipmentID { get; set; }
        [JsonProperty] public string MaintenanceType { get; set; }
        /// <summary>
        /// DateFrom and DateTo are stored separately, and nothing here checks that DateFrom is not
        /// later than DateTo.
        /// </summary>
        [JsonProperty] public DateTime DateFrom { get; set; }
        [JsonProperty] public DateTime DateTo { get; set; }
        [JsonProperty] public string Description { get; set; }
        [JsonProperty] public string Notes { get; set; }
        /// <summary>
        /// Cost, Cost2, Cost3, PartsCost and LabourCost are independent doubles, and none of them
        /// is derived from the others here.
        /// </summary>
        [JsonProperty] public double Cost { get; set; }
        [JsonProperty] public string PerformedBy { get; set; }
        [JsonProperty] public Guid FarmContactID { get; set; }
        [JsonProperty] public double Cost2 { get; set; }
        [JsonProperty] public double Cost3 { get; set; }
        [JsonProperty] public string Vendor { get; set; }
        [JsonProperty] public Guid EquipmentWorkOrderID { get; set; }
        [JsonProperty] public double Tax1 { get; set; }
        [JsonProperty] public double Tax2 { get; set; }
        [JsonProperty] public double PartsCost { get; set; }
        [JsonProperty] public double LabourCost { get; set; }

        public Obj_EquipmentMaintenance_V1()
        {
            EquipmentMaintenanceID = Guid.Empty;
            EquipmentID = Guid.Empty;
            MaintenanceType = "";
            // Both dates default to the current UTC time, so a new record covers a single instant
            // until the dates are set.
            DateFrom = DateTime.UtcNow;
            DateTo = DateTime.UtcNow;
            Description = "";
            Notes = "";
            Cost = 0.0;
            PerformedBy = "";
            FarmContactID = Guid.Empty;
            Cost2 = 0.0;
            Cost3 = 0.0;
            Vendor = "";
            EquipmentWorkOrderID = Guid.Empty;
            Tax1 = 0.0;
            Tax2 = 0.0;
            PartsCost = 0;
            LabourCost = 0;
        }
    }
}
