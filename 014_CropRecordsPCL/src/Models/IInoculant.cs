
/*
 * Declares an inoculant whose name, type and standard rates are held as text, with persistence
 * calls that return bool.
 */
namespace CropRecordsPCL.Models
{
   public interface IInoculant
   {
      Guid InoculantID { get; set; }

      string InoculantName { get; set; }

      string InoculantType { get; set; }
      string StandardRates { get; set; }

      bool Delete();

      bool Delete(bool AddRevision);

      bool Load(Guid InoculantIDToLoad);

      Guid RowID();

      bool Save();
   }
}
