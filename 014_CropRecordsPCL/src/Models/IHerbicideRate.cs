
/*
 * Declares one rate option for a herbicide, keyed by HerbicideID, with a description, a
 * formulation, a numeric rate and the rate's unit as text.
 */
namespace CropRecordsPCL.Models
{
   public interface IHerbicideRate
   {
      string Description { get; set; }
      string Formulation { get; set; }
      Guid HerbicideID { get; set; }
      Guid HerbicideRateID { get; set; }
      string HerbicideRateUnit { get; set; }
      double Rate { get; set; }
      void Delete();

      void Delete(bool AddRevision);

      bool Load(Guid HerbicideRateIDToLoad);

      Guid RowID();

      void Save();
   }
}
