/*
 * Serializable master record for one piece of equipment: identity, make and model, serial number
 * and VIN, drivetrain, fluids and filters, dimensions, meters, ownership and an Active flag. Other
 * records in this namespace, such as fuel, maintenance, machine controller and the company and
 * farm links, carry an EquipmentID field with the same name. Only [JsonProperty] members are
 * serialized, and RowID, an alias of EquipmentID, is left out.
 */
using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_Equipment_V1 : ISyncObject
    {
        public Guid RowID { get { return EquipmentID; } set { EquipmentID = value; } }

        [JsonProperty] public Guid EquipmentID { get; set; }
        [JsonProperty] public string EquipmentName { get; set; }
        [JsonProperty] public string Description { get; set; }
        /// <summary>
        /// EquipmentType and Manufacturer are strings, not Guid keys, unlike EquipmentTypeID and
        /// EquipmentManufacturerID in the lookup records.
        /// </summary>
        [JsonProperty] public string EquipmentType { get; set; }
        /// <summary>
        /// MfgYear defaults to 0, and a reader has to tell that value apart from a real year.
        /// </summary>
        [JsonProperty] public int MfgYear { get; set; }
        [JsonProperty] public string Manufacturer { get; set; }
        [JsonProperty] public string Model { get; set; }
        [JsonProperty] public string SerialNumber { get; set; }
        [JsonProperty] public string Engine { get; set; }
        [JsonProperty] public string Transmission { get; set; }
        [JsonProperty] public string Tires { get; set; }
        [JsonProperty] public string EngineOil { get; set; }
        [JsonProperty] public string TransmissionFluid { get; set; }
        [JsonProperty] public string Notes { get; set; }
        [JsonProperty] public string PlateNumber { get; set; }
        [JsonProperty] public string Condition { get; set; }
        [JsonProperty] public string EngineSize { get; set; }
        [JsonProperty] public string Ownership { get; set; }
        [JsonProperty] public string Fuel { get; set; }
        [JsonProperty] public string Coolant { get; set; }
        [JsonProperty] public bool Active { get; set; }
        [JsonProperty] public string Meter1 { get; set; }
        [JsonProperty] public string Meter2 { get; set; }
        [JsonProperty] public string VIN { get; set; }
        [JsonProperty] public string Category { get; set; }
        [JsonProperty] public string OilFilter { get; set; }
        [JsonProperty] public string AirFilter { get; set; }
        [JsonProperty] public string FuelFilter { get; set; }
        /// <summary>
        /// Weight and the dimensions are strings with no separate unit field, unlike fuel's
        /// Quantity and QuantityUnit, so any unit has to be part of the text.
        /// </summary>
        [JsonProperty] public string Weight { get; set; }
        [JsonProperty] public string Length { get; set; }
        [JsonProperty] public string Width { get; set; }
        [JsonProperty] public string Height { get; set; }
        [JsonProperty] public string WheelBase { get; set; }
        [JsonProperty] public string Axles { get; set; }

        public Obj_Equipment_V1()
        {
            EquipmentID = Guid.Empty;
            EquipmentName = "";
            Description = "";
            EquipmentType = "";
            MfgYear = 0;
            Manufacturer = "";
            Model = "";
            SerialNumber = "";
            Engine = "";
            Transmission = "";
            Tires = "";
            EngineOil = "";
            TransmissionFluid = "";
            Notes = "";
            PlateNumber = "";
            Condition = "";
            EngineSize = "";
            Ownership = "";
            Fuel = "";
            Coolant = "";
            // Active is the only flag that starts true, so a new record counts as active until it
            // is cleared. Every other field starts empty, zero or Guid.Empty.
            Active = true;
            Meter1 = "";
            Meter2 = "";
            VIN = "";
            Category = "";
            OilFilter = "";
            AirFilter = "";
            FuelFilter = "";
            Weight = "";
            Length = "";
            Width = "";
            Height = "";
            WheelBase = "";
            Axles = "";
        }
    }
}
