/*
 * Defines a field work order's properties, a plain data class implementing them, and extensions
 * that copy them in either direction. An order refers by Guid to a company, a farm contact, a
 * field, a region and a crop planting. It holds approval, cancellation and completion flags, one
 * flag per kind of work, and a season and scheduling window. ToDto makes a full copy. FromDto
 * writes into an existing object and leaves its FieldWorkOrderID alone unless asked.
 */
namespace CropRecordsPCL.Models.FieldWorkOrder.FieldWorkOrder;

/// <summary>
/// The members shared by a stored work order and its data copy. The extension methods below read
/// and write only through these.
/// </summary>
public interface IFieldWorkOrderProperties
{
    double Acres { get; set; }
    /// <summary>
    /// Approval and cancellation are tracked as four separate flags, for consultant and farmer.
    /// Nothing in this type keeps them consistent with each other or with Completed.
    /// </summary>
    bool ApprovedByConsultant { get; set; }
    bool ApprovedByFarmer { get; set; }
    bool CancelledByConsultant { get; set; }
    bool CancelledByFarmer { get; set; }
    Guid CompanyID { get; set; }
    bool Completed { get; set; }
    /// <summary>
    /// CompletedWithChanges is a separate boolean from Completed. Neither is derived from the other
    /// here.
    /// </summary>
    bool CompletedWithChanges { get; set; }
    Guid CropPlantingID { get; set; }
    string Description { get; set; }
    Guid FarmContactID { get; set; }
    Guid FieldID { get; set; }
    Guid FieldRegionID { get; set; }
    Guid FieldWorkOrderID { get; set; }
    /// <summary>
    /// These twelve Is...WorkOrder flags are independent, so one order can cover several kinds of
    /// work. IFieldWorkOrderManager.GetWorkOrderTypes joins the set ones into a label.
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
    /// Window is free text stored alongside the WindowStart and WindowEnd dates. No code here
    /// derives one from the others or checks that start precedes end.
    /// </summary>
    string Window { get; set; }
    DateTime WindowEnd { get; set; }
    DateTime WindowStart { get; set; }
    DateTime WorkOrderDate { get; set; }
    /// <summary>
    /// WorkOrderSubType is text and WorkOrderSubTypeID1 is a separate Guid. Both are copied as
    /// given, with no lookup between them.
    /// </summary>
    string WorkOrderSubType { get; set; }
    Guid WorkOrderSubTypeID1 { get; set; }
}

/// <summary>
/// Plain data copy with auto-properties only. With no initialisers, its strings start null and its
/// Guids start empty, unlike FieldMapFileDto.
/// </summary>
public class FieldWorkOrderDto : IFieldWorkOrderProperties
{
    public double Acres { get; set; }
    public bool ApprovedByConsultant { get; set; }
    public bool ApprovedByFarmer { get; set; }
    public bool CancelledByConsultant { get; set; }
    public bool CancelledByFarmer { get; set; }
    public Guid CompanyID { get; set; }
    public bool Completed { get; set; }
    public bool CompletedWithChanges { get; set; }
    public Guid CropPlantingID { get; set; }
    public string Description { get; set; }
    public Guid FarmContactID { get; set; }
    public Guid FieldID { get; set; }
    public Guid FieldRegionID { get; set; }
    public Guid FieldWorkOrderID { get; set; }
    public bool IsFertilizerWorkOrder { get; set; }
    public bool IsFieldWorkWorkOrder { get; set; }
    public bool IsGroundTruthWorkOrder { get; set; }
    public bool IsHarvestWorkOrder { get; set; }
    public bool IsMappingWorkOrder { get; set; }
    public bool IsReportingWorkOrder { get; set; }
    public bool IsSeedWorkOrder { get; set; }
    public bool IsSoilTestWorkOrder { get; set; }
    public bool IsSprayWorkOrder { get; set; }
    public bool IsSwatMapsWorkOrder { get; set; }
    public bool IsVariableRateWorkOrder { get; set; }
    public bool IsWeedObservationWorkOrder { get; set; }
    public string Notes { get; set; }
    public string Season { get; set; }
    public string Window { get; set; }
    public DateTime WindowEnd { get; set; }
    public DateTime WindowStart { get; set; }
    public DateTime WorkOrderDate { get; set; }
    public string WorkOrderSubType { get; set; }
    public Guid WorkOrderSubTypeID1 { get; set; }
}

public static class FieldWorkOrderPropertiesExtensions
{

    /// <summary>
    /// Copies all 34 interface properties one by one, including FieldWorkOrderID. A property added
    /// to the interface must also be added here and in FromDto, or it is silently left at its
    /// default.
    /// </summary>
    public static FieldWorkOrderDto ToDto(this IFieldWorkOrderProperties source)
    {
        return new FieldWorkOrderDto()
        {
            Acres = source.Acres,
            ApprovedByConsultant = source.ApprovedByConsultant,
            ApprovedByFarmer = source.ApprovedByFarmer,
            CancelledByConsultant = source.CancelledByConsultant,
            CancelledByFarmer = source.CancelledByFarmer,
            CompanyID = source.CompanyID,
            Completed = source.Completed,
            CompletedWithChanges = source.CompletedWithChanges,
            CropPlantingID = source.CropPlantingID,
            Description = source.Description,
            FarmContactID = source.FarmContactID,
            FieldID = source.FieldID,
            FieldRegionID = source.FieldRegionID,
            FieldWorkOrderID = source.FieldWorkOrderID,
            IsFertilizerWorkOrder = source.IsFertilizerWorkOrder,
            IsFieldWorkWorkOrder = source.IsFieldWorkWorkOrder,
            IsGroundTruthWorkOrder = source.IsGroundTruthWorkOrder,
            IsHarvestWorkOrder = source.IsHarvestWorkOrder,
            IsMappingWorkOrder = source.IsMappingWorkOrder,
            IsReportingWorkOrder = source.IsReportingWorkOrder,
            IsSeedWorkOrder = source.IsSeedWorkOrder,
            IsSoilTestWorkOrder = source.IsSoilTestWorkOrder,
            IsSprayWorkOrder = source.IsSprayWorkOrder,
            IsSwatMapsWorkOrder = source.IsSwatMapsWorkOrder,
            IsVariableRateWorkOrder = source.IsVariableRateWorkOrder,
            IsWeedObservationWorkOrder = source.IsWeedObservationWorkOrder,
            Notes = source.Notes,
            Season = source.Season,
            Window = source.Window,
            WindowEnd = source.WindowEnd,
            WindowStart = source.WindowStart,
            WorkOrderDate = source.WorkOrderDate,
            WorkOrderSubType = source.WorkOrderSubType,
            WorkOrderSubTypeID1 = source.WorkOrderSubTypeID1,
        };
    }

    /// <summary>
    /// Overwrites every property of target from source except FieldWorkOrderID. That ID is copied
    /// only when includeId is true, so applying an edited copy onto an existing order keeps its
    /// identity by default. The target is changed in memory only and nothing is saved.
    /// </summary>
    public static void FromDto(this IFieldWorkOrderProperties target, IFieldWorkOrderProperties source,
        bool includeId = false)
    {
        target.Acres = source.Acres;
        target.ApprovedByConsultant = source.ApprovedByConsultant;
        target.ApprovedByFarmer = source.ApprovedByFarmer;
        target.CancelledByConsultant = source.CancelledByConsultant;
        target.CancelledByFarmer = source.CancelledByFarmer;
        target.CompanyID = source.CompanyID;
        target.Completed = source.Completed;
        target.CompletedWithChanges = source.CompletedWithChanges;
        target.CropPlantingID = source.CropPlantingID;
        target.Description = source.Description;
        target.FarmContactID = source.FarmContactID;
        target.FieldID = source.FieldID;
        target.FieldRegionID = source.FieldRegionID;
        target.IsFertilizerWorkOrder = source.IsFertilizerWorkOrder;
        target.IsFieldWorkWorkOrder = source.IsFieldWorkWorkOrder;
        target.IsGroundTruthWorkOrder = source.IsGroundTruthWorkOrder;
        target.IsHarvestWorkOrder = source.IsHarvestWorkOrder;
        target.IsMappingWorkOrder = source.IsMappingWorkOrder;
        target.IsReportingWorkOrder = source.IsReportingWorkOrder;
        target.IsSeedWorkOrder = source.IsSeedWorkOrder;
        target.IsSoilTestWorkOrder = source.IsSoilTestWorkOrder;
        target.IsSprayWorkOrder = source.IsSprayWorkOrder;
        target.IsSwatMapsWorkOrder = source.IsSwatMapsWorkOrder;
        target.IsVariableRateWorkOrder = source.IsVariableRateWorkOrder;
        target.IsWeedObservationWorkOrder = source.IsWeedObservationWorkOrder;
        target.Notes = source.Notes;
        target.Season = source.Season;
        target.Window = source.Window;
        target.WindowEnd = source.WindowEnd;
        target.WindowStart = source.WindowStart;
        target.WorkOrderDate = source.WorkOrderDate;
        target.WorkOrderSubType = source.WorkOrderSubType;
        target.WorkOrderSubTypeID1 = source.WorkOrderSubTypeID1;

        // With includeId true, the target takes on the source's identity. This suits filling a new
        // object from a full copy.
        if (includeId)
        {
            target.FieldWorkOrderID = source.FieldWorkOrderID;
        }
    }

}
