
/*
 * Declares a report that groups 3D map records for a farm and a contact and lists its report
 * fields and IMap3D entries. SaveObject takes the revision flag that plain Save does not.
 */
namespace CropRecordsPCL.Models
{
   public interface IMap3DReport
   {
      string Description { get; set; }
      IFarmContact IFarmContact { get; set; }
      Guid FarmContactID { get; set; }
      Guid FarmID { get; set; }
      Guid Map3DReportID { get; set; }
      long ReportDateTicks { get; set; }

      void Delete();

      void Delete(bool AddRevision);

      Guid RowID();

      void Save();

      void SaveObject(bool AddRevision);

      List<IMap3DReportField> IGetMap3DReportFields();

      List<IMap3D> IMap3DReportObservations();
   }
}
