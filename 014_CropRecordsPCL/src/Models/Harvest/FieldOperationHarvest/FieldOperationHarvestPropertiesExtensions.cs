/*
 * Copies harvest field-operation values between IFieldOperationHarvestProperties implementations.
 * ToDto snapshots a source into a new FieldOperationHarvestDto, and FromDto writes a source's
 * values onto an existing target.
 */
namespace CropRecordsPCL.Models.Harvest.FieldOperationHarvest;

public static class FieldOperationHarvestPropertiesExtensions
{
    public static FieldOperationHarvestDto ToDto(this IFieldOperationHarvestProperties source)
    {
        return new FieldOperationHarvestDto
        {
            FieldOperationHarvestID = source.FieldOperationHarvestID,
            FieldWorkOrderHarvestID = source.FieldWorkOrderHarvestID,
            FieldOperationID = source.FieldOperationID,
            Notes = source.Notes,
            HarvestOperationType = source.HarvestOperationType
        };
    }
    
    /// <summary>
    /// includeId defaults to false, so by default the target keeps its own FieldOperationHarvestID.
    /// Only the two link IDs, the notes and the type are overwritten.
    /// </summary>
    public static void FromDto(this IFieldOperationHarvestProperties target, IFieldOperationHarvestProperties source, bool includeId = false)
    {
        target.FieldOperationID = source.FieldOperationID;
        target.FieldWorkOrderHarvestID = source.FieldWorkOrderHarvestID;
        target.Notes = source.Notes;
        target.HarvestOperationType = source.HarvestOperationType;
        
        if (includeId)
        {
            target.FieldOperationHarvestID = source.FieldOperationHarvestID;
        }
    }
}
