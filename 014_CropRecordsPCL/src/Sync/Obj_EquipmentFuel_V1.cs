/*
 * Serializable record of one fuel fill for a piece of equipment: when it happened, how much fuel,
 * at what price, from which vendor and contact, with taxes and a total cost. Only [JsonProperty]
 * members are serialized, so RowID, an alias that reads and writes EquipmentFuelID, stays out of
 * the JSON.
 */
using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_EquipmentFuel_V1 : ISyncObject
    {
        public Guid RowID { get { return EquipmentFuelID; } set { EquipmentFuelID = value; } }

        [JsonProperty] public Guid EquipmentFuelID { get; set; }
        [JsonProperty] public Guid EquipmentID { get; set; }
        [JsonProperty] public DateTime FuelTimeStamp { get; set; }
        [JsonProperty] public double Quantity { get; set; }
        [JsonProperty] public string QuantityUnit { get; set; }
        [JsonProperty] public double Price { get; set; }
        [JsonProperty] public string PriceUnit { get; set; }
        [JsonProperty] public double MachineHours { get; set; }
        [JsonProperty] public string Vendor { get; set; }
        [JsonProperty] public string FilledBy { get; set; }
        [JsonProperty] public Guid FarmContactID { get; set; }
        [JsonProperty] public string FuelType { get; set; }
        [JsonProperty] public string Notes { get; set; }
        [JsonProperty] public string Description { get; set; }
        [JsonProperty] public string TransactionNumber { get; set; }
        /// <summary>
        /// TotalCost is stored as its own value, and nothing here works it out from Quantity,
        /// Price, Tax1 or Tax2.
        /// </summary>
        [JsonProperty] public double TotalCost { get; set; }
        [JsonProperty] public double Tax1 { get; set; }
        [JsonProperty] public double Tax2 { get; set; }

        public Obj_EquipmentFuel_V1()
        {
            EquipmentFuelID = Guid.Empty;
            EquipmentID = Guid.Empty;
            // This defaults to the construction time in UTC. When Json.NET builds the object
            // through this constructor and the JSON has no FuelTimeStamp, that time is kept.
            FuelTimeStamp = DateTime.UtcNow;
            Quantity = 0.0;
            QuantityUnit = "";
            Price = 0;
            PriceUnit = "";
            MachineHours = 0;
            Vendor = "";
            FilledBy = "";
            FarmContactID = Guid.Empty;
            FuelType = "";
            Notes = "";
            Description = "";
            TransactionNumber = "";
            TotalCost = 0;
            Tax1 = 0.0;
            Tax2 = 0.0;
        }
    }
}
