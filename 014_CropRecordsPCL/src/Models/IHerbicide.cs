
/*
 * Declares a herbicide product record. It holds the group, manufacturer, country and product type,
 * text guidance such as rain-fast hours, tank mixes, water volumes and recropping restrictions,
 * and additive, do-not-freeze and obsolete flags.
 */
namespace CropRecordsPCL.Models
{
   public interface IHerbicide
   {
      bool Additive { get; set; }
      string Country { get; set; }
      bool DoNotFreeze { get; set; }
      string HerbicideGroup { get; set; }
      Guid HerbicideID { get; set; }
      string HoursRainFast { get; set; }
      string Manufacturer { get; set; }
      string Name { get; set; }
      bool Obsolete { get; set; }
      string ProductType { get; set; }
      string RecroppingRestrictions { get; set; }
      string Surfactant { get; set; }
      string TankMixes { get; set; }
      string WaterVolumes { get; set; }
      void Delete();

      void Delete(bool AddRevision);

      Guid RowID();

      void Save();
   }
}
