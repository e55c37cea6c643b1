/*
 * Declares one fuel fill for a piece of equipment. It records who filled it, with a farm contact
 * link, the time, fuel type, machine hours, quantity and price with units, taxes, total cost,
 * vendor and transaction number.
 */
using System;


namespace CropRecordsPCL.Models
{
    public interface IEquipmentFuel
    {
        System.String Description { get; set; }
        System.Guid EquipmentFuelID { get; set; }
        System.Guid EquipmentID { get; set; }
        System.Guid FarmContactID { get; set; }
        System.String FilledBy { get; set; }
        /// <summary>
        /// FuelTimeStamp is a full DateTime, not ticks.
        /// </summary>
        System.DateTime FuelTimeStamp { get; set; }
        System.String FuelType { get; set; }
        System.Double MachineHours { get; set; }
        System.String Notes { get; set; }
        System.Double Price { get; set; }
        System.String PriceUnit { get; set; }
        System.Double Quantity { get; set; }
        System.String QuantityUnit { get; set; }
        /// <summary>
        /// Tax1, Tax2 and TotalCost are separate doubles stored beside Price and Quantity. Nothing
        /// in this contract computes one from the others.
        /// </summary>
        System.Double Tax1 { get; set; }
        System.Double Tax2 { get; set; }
        System.Double TotalCost { get; set; }
        System.String TransactionNumber { get; set; }
        System.String Vendor { get; set; }

        void Delete();
        void Delete(System.Boolean AddRevision);
        System.Boolean Load(System.Guid EquipmentFuelIDToLoad);
        System.Boolean Reload();
        System.Guid RowID();
        void Save();
    }
}
