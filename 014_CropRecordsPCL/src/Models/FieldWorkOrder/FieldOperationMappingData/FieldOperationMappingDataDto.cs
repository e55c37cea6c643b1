/*
 * Carries a field operation's LorbeBexName and elevation source as optional strings.
 */
namespace CropRecordsPCL.Models.FieldWorkOrder.FieldOperationMappingData;

public class FieldOperationMappingDataDto : IFieldOperationMappingDataProperties
{
	public Guid FieldOperationID { get; set; }
	public string? LorbeBexName { get; set; }
	public string? ElevationSource { get; set; }
}
