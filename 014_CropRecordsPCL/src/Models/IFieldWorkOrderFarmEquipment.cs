
/*
 * Declares a link from a work order to a farm equipment record, with notes. Save, Load and both
 * Delete calls return bool.
 */
namespace CropRecordsPCL.Models
{
   public interface IFieldWorkOrderFarmEquipment
   {
      Guid FarmEquipmentID { get; set; }

      Guid FieldWorkOrderFarmEquipmentID { get; set; }

      Guid FieldWorkOrderID { get; set; }

      string Notes { get; set; }

      bool Delete();

      bool Delete(bool AddRevision);

      bool Load(Guid FieldWorkOrderFarmEquipmentIDToLoad);

      Guid RowID();

      bool Save();
   }
}
