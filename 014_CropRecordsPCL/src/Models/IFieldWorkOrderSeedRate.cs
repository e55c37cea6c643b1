/*
 * Declares persistence calls for a seed rate line whose data lives in
 * IFieldWorkOrderSeedRateProperties.
 */
namespace CropRecordsPCL.Models
{
   public interface IFieldWorkOrderSeedRate : IFieldWorkOrderSeedRateProperties
   {
      void Delete();

      void Delete(bool AddRevision);

      bool Load(Guid FieldWorkOrderSeedRateIDToLoad);
      bool Reload();
      Guid RowID();
      void Save();
   }
}
