/*
 * Plain data carrier for IFieldOperationHarvestProperties, linking a harvest work order to a field
 * operation, with optional notes and type.
 */
namespace CropRecordsPCL.Models.Harvest.FieldOperationHarvest;

public class FieldOperationHarvestDto : IFieldOperationHarvestProperties
{
    public Guid FieldOperationHarvestID { get; set; }
    
    public Guid FieldWorkOrderHarvestID { get; set; }
    public Guid FieldOperationID { get; set; }
    public string? Notes { get; set; }
    public string? HarvestOperationType { get; set; }
}
