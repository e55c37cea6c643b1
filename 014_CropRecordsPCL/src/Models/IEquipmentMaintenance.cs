/*
 * One equipment maintenance record: links to equipment, a work order and a farm contact, a date
 * span, several cost and tax amounts, and text about the work and the vendor. Load takes an ID and
 * returns bool, while Save and both Delete overloads return nothing, so they give callers no
 * success flag.
 */
using System;

namespace CropRecordsPCL.Models
{
    public interface IEquipmentMaintenance
    {
        void Delete();

        void Delete(bool AddRevision);

        bool Load(Guid EquipmentMaintenanceIDToLoad);
        bool Reload();

        Guid RowID();
        void Save();

        double Cost { get; set; }
        double Cost2 { get; set; }
        double Cost3 { get; set; }
        DateTime DateFrom { get; set; }
        DateTime DateTo { get; set; }
        string Description { get; set; }
        Guid EquipmentID { get; set; }
        Guid EquipmentMaintenanceID { get; set; }
        Guid EquipmentWorkOrderID { get; set; }
        Guid FarmContactID { get; set; }
        double LabourCost { get; set; }
        string MaintenanceType { get; set; }
        string Notes { get; set; }
        double PartsCost { get; set; }
        string PerformedBy { get; set; }
        double Tax1 { get; set; }
        double Tax2 { get; set; }
        string Vendor { get; set; }
    }
}
