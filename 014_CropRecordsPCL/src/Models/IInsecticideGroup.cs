
/*
 * Declares an insecticide group with a name and sort order. Save and Delete return bool.
 */
namespace CropRecordsPCL.Models
{
   public interface IInsecticideGroup
   {
      Guid InsecticideGroupID { get; set; }

      string InsecticideGroupName { get; set; }

      long SortOrder { get; set; }

      bool Delete();

      bool Delete(bool AddRevision);

      Guid RowID();

      bool Save();
   }
}
