
/*
 * Declares a role that a farm contact holds on a work order. Load's parameter is named for a work
 * order id.
 */
namespace CropRecordsPCL.Models
{
   public interface IFieldWorkOrderRole
   {
      Guid FieldWorkOrderRoleID { get; set; }
      Guid FieldWorkOrderID { get; set; }
      Guid FarmContactID { get; set; }
      string Role { get; set; }

      void Delete();

      void Delete(bool AddRevision);

      bool Load(Guid FieldWorkOrderIDToLoad);

      Guid RowID();

      void Save();
   }
}
