/*
 * Declares a field work order on top of the plain data in IFieldWorkOrderProperties, adding
 * persistence, child collections and completion actions. System.Data is imported because
 * LoadFromDataRow fills the order from a DataRow, as an alternative to Load by id. Delete and Save
 * have overloads that take a source screen id. The Add* methods and
 * CompletedWorkOrderAsRecommended each return an IFieldOperation.
 */
using System.Data;

namespace CropRecordsPCL.Models
{
   public interface IFieldWorkOrder : IFieldWorkOrderProperties
   {
      bool Open { get; }
      string WindowText { get; }
      DateTime WorkOrderDateLocal { get; }
      string PriorityString { get; set; }
      bool ExistsInDatabase { get; set; }
      bool Deleted { get; set; }
      ICropPlanting ICropPlanting { get; set; }
      IFarmContact IFarmContact { get; set; }
      /// <summary>
      /// Priority appears both as the PriorityString text and as this read-only
      /// IFieldWorkOrderPriority object; nothing in the interface links the two.
      /// </summary>
      IFieldWorkOrderPriority IFieldWorkOrderPriority { get; }

      void Delete();

      void Delete(bool AddRevision, Guid SourceScreen);

      void Delete(Guid sourceScreen);

      bool Load(Guid FieldWorkOrderIDToLoad);

      bool LoadFromDataRow(DataRow dr1);

      bool Reload();

      Guid RowID();

      void Save();

      void Save(Guid sourceScreen);

      List<string> IGetChangesList();

      List<IFieldOperation> IFieldOperations();

      List<IFieldWorkOrderProduct> IFieldWorkOrderProducts();

      List<IFieldWorkOrderFertilizer> IFieldWorkOrderFertilizers();

      List<IFieldWorkOrderFieldWork> IFieldWorkOrderFieldWork();

      List<IFieldWorkOrderSoilTest> IFieldWorkOrderSoilTests();

      List<IWeedObservation> IWeedObservations();

      IFieldOperation CompletedWorkOrderAsRecommended(Guid farmContactId, Guid sourceScreen);

      IFieldOperation AddFieldOperation_SwatMaps(Guid farmContactId, Guid sourceScreen, string operation);

      IFieldWorkOrderRole AddWorkOrderRole(Guid contactId, string roleName);

      IFieldOperation AddFieldOperation_GroundTruthing(Guid farmContactID, Guid sourceScreen, string operation);

      IFieldOperation AddFieldOperation_Reporting(Guid FarmContactID, Guid sourceScreen, string fieldOperationSubType);

      IFieldOperation AddFieldOperation_SoilSampling(Guid FarmContactID, Guid sourceScreen, string fieldOperationSubType);

      void CancelCompleted(Guid sourceScreen);
   }
}
