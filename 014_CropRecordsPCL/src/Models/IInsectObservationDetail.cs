
/*
 * Declares one insect entry with a name, severity and distribution as text and a creation date,
 * tied to its parent through WeedObservationID.
 */
namespace CropRecordsPCL.Models
{
   public interface IInsectObservationDetail
   {
      DateTime DateCreated { get; set; }
      string Distribution { get; set; }
      string InsectName { get; set; }
      Guid InsectObservationDetailID { get; set; }
      string Severity { get; set; }
      Guid WeedObservationID { get; set; }
      void Delete();

      void Delete(bool AddRevision);

      bool Load(Guid InsectObservationDetailIDToLoad);

      bool Reload();

      Guid RowID();

      void Save();
   }
}
