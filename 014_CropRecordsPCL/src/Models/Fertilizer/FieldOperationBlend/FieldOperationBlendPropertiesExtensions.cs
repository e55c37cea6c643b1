/*
 * Copies field-operation blend values into a new FieldOperationBlendDto, or onto an existing
 * object whose FieldOperationBlendID changes only when includeId is true.
 */
namespace CropRecordsPCL.Models.Fertilizer.FieldOperationBlend;

public static class FieldOperationBlendPropertiesExtensions
{
	public static FieldOperationBlendDto ToDto(this IFieldOperationBlendProperties source)
		=> new()
		{
			BlendID = source.BlendID,
			FieldOperationBlendID = source.FieldOperationBlendID,
			FieldOperationID = source.FieldOperationID,
			FieldWorkOrderBlendID = source.FieldWorkOrderBlendID,
			Rate = source.Rate,
			RateUnit = source.RateUnit,
			SortOrder = source.SortOrder
		};

	/// <summary>
	///     Excludes FieldOperationBlendID
	/// </summary>
	public static void FromDto(this IFieldOperationBlendProperties target, IFieldOperationBlendProperties source,
		bool includeId = false)
	{
		target.BlendID = source.BlendID;
		target.FieldOperationID = source.FieldOperationID;
		target.FieldWorkOrderBlendID = source.FieldWorkOrderBlendID;
		target.Rate = source.Rate;
		target.RateUnit = source.RateUnit;
		target.SortOrder = source.SortOrder;
		// By default the target keeps its own ID while BlendID, FieldOperationID,
		// FieldWorkOrderBlendID, rate, unit and sort order are overwritten, so a dto can update a
		// stored row without giving it a new key.
		if (includeId)
		{
			target.FieldOperationBlendID = source.FieldOperationBlendID;
		}
	}
}
