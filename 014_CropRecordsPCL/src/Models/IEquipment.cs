/*
 * Declares an equipment record with an Active flag and mostly free-text fields for identity, make,
 * model, fluids, filters, size and ownership. It has persistence calls and three lookups for
 * related implement records.
 */
using System;
using System.Collections.Generic;


namespace CropRecordsPCL.Models
{
    public interface IEquipment
    {
        bool Active { get; set; }
        string AirFilter { get; set; }
        string Axles { get; set; }
        string Category { get; set; }
        string Condition { get; set; }
        string Coolant { get; set; }
        string Description { get; set; }
        string Engine { get; set; }
        string EngineOil { get; set; }
        string EngineSize { get; set; }
        Guid EquipmentID { get; set; }
        string EquipmentName { get; set; }
        string EquipmentType { get; set; }
        string Fuel { get; set; }
        string FuelFilter { get; set; }
        string Height { get; set; }
        string Length { get; set; }
        string Manufacturer { get; set; }
        string Meter1 { get; set; }
        string Meter2 { get; set; }
        /// <summary>
        /// MfgYear is the only integer field. Sizes, weights and both meters are strings, so
        /// nothing here enforces numeric values or units for them.
        /// </summary>
        int MfgYear { get; set; }
        string Model { get; set; }
        string Notes { get; set; }
        string OilFilter { get; set; }
        string Ownership { get; set; }
        string PlateNumber { get; set; }
        string SerialNumber { get; set; }
        string Tires { get; set; }
        string Transmission { get; set; }
        string TransmissionFluid { get; set; }
        string VIN { get; set; }
        string Weight { get; set; }
        string WheelBase { get; set; }
        string Width { get; set; }

        /// <summary>
        /// Delete and Save return void, while Load and Reload return bool.
        /// </summary>
        void Delete();
        void Delete(bool AddRevision);
        bool Load(Guid EquipmentIDToLoad);
        bool Reload();
        Guid RowID();
        void Save();
        /// <summary>
        /// These three lookups return lists of fertilizing units, air carts and air drills related
        /// to this equipment.
        /// </summary>
        List<IFertilizingUnit> IFertilizingUnits();
        List<IAirCart> IAirCarts();
        List<IAirDrill> IAirDrills();
    }
}
