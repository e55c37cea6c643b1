/*
 * Copies mapping values into a new FieldOperationMappingDataDto, or onto an existing object,
 * moving FieldOperationID only when includeId is true.
 */
namespace CropRecordsPCL.Models.FieldWorkOrder.FieldOperationMappingData;

public static class FieldOperationMappingDataPropertiesExtensions
{
	public static FieldOperationMappingDataDto ToDto(this IFieldOperationMappingDataProperties source)
		=> new()
		{
			FieldOperationID = source.FieldOperationID,
			LorbeBexName = source.LorbeBexName,
			ElevationSource = source.ElevationSource
		};

	/// <summary>
	///     Excludes FieldOperationID.
	/// </summary>
	public static void FromDto(this IFieldOperationMappingDataProperties target,
		IFieldOperationMappingDataProperties source, bool includeId = false)
	{
		target.LorbeBexName = source.LorbeBexName;
		target.ElevationSource = source.ElevationSource;
		// By default only the two strings change, so the target stays tied to its own field
		// operation.
		if (includeId)
		{
			target.FieldOperationID = source.FieldOperationID;
		}
	}
}
