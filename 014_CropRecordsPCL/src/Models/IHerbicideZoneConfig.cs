
/*
 * Declares a link between a herbicide and a zone config, with an obsolete flag. Delete returns
 * bool, but Save returns nothing.
 */
namespace CropRecordsPCL.Models
{
   public interface IHerbicideZoneConfig
   {
      Guid HerbicideID { get; set; }
      Guid HerbicideZoneConfigID { get; set; }
      bool Obsolete { get; set; }
      Guid ZoneConfigID { get; set; }

      bool Delete();

      bool Delete(bool AddRevision);

      bool Load(Guid HerbicideZoneConfigIDToLoad);

      bool Reload();

      Guid RowID();

      void Save();
   }
}
