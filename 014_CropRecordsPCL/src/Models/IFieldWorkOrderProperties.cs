
/*
 * Declares the plain data of a field work order. It links to a company, field, region, crop
 * planting and farm contact, and holds dates, a time window, approval and cancellation flags, and
 * work order type flags.
 */
namespace CropRecordsPCL.Models
{
   public interface IFieldWorkOrderProperties
   {
      double Acres { get; set; }
      bool ApprovedByConsultant { get; set; }
      bool ApprovedByFarmer { get; set; }
      bool CancelledByConsultant { get; set; }
      bool CancelledByFarmer { get; set; }
      Guid CompanyID { get; set; }
      bool Completed { get; set; }
      bool CompletedWithChanges { get; set; }
      Guid CropPlantingID { get; set; }
      string Description { get; set; }
      Guid FarmContactID { get; set; }
      Guid FieldID { get; set; }
      Guid FieldRegionID { get; set; }
      Guid FieldWorkOrderID { get; set; }
      /// <summary>
      /// Each work order kind is its own bool, twelve in all. Nothing in this interface stops
      /// several being true at once or requires any of them to be true.
      /// </summary>
      bool IsFertilizerWorkOrder { get; set; }
      bool IsFieldWorkWorkOrder { get; set; }
      bool IsGroundTruthWorkOrder { get; set; }
      bool IsHarvestWorkOrder { get; set; }
      bool IsMappingWorkOrder { get; set; }
      bool IsReportingWorkOrder { get; set; }
      bool IsSeedWorkOrder { get; set; }
      bool IsSoilTestWorkOrder { get; set; }
      bool IsSprayWorkOrder { get; set; }
      bool IsSwatMapsWorkOrder { get; set; }
      bool IsVariableRateWorkOrder { get; set; }
      bool IsWeedObservationWorkOrder { get; set; }
      string Notes { get; set; }
      string Season { get; set; }
      /// <summary>
      /// The window is held both as text and as WindowStart and WindowEnd; the interface does not
      /// tie these together.
      /// </summary>
      string Window { get; set; }
      DateTime WindowEnd { get; set; }
      DateTime WindowStart { get; set; }
      DateTime WorkOrderDate { get; set; }
      string WorkOrderSubType { get; set; }
      Guid WorkOrderSubTypeID1 { get; set; }
   }
}
