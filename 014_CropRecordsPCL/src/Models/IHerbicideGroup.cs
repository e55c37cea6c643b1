
/*
 * Declares a herbicide group with a name and sort order. Save and Delete return bool.
 */
namespace CropRecordsPCL.Models
{
   public interface IHerbicideGroup
   {
      Guid HerbicideGroupID { get; set; }

      string HerbicideGroupName { get; set; }

      long SortOrder { get; set; }

      bool Delete();

      bool Delete(bool AddRevision);

      Guid RowID();

      bool Save();
   }
}
