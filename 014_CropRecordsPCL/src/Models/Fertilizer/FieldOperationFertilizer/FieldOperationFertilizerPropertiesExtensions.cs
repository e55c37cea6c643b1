/*
 * Copies field-operation fertilizer values into a new FieldOperationFertilizerDto, or onto an
 * existing object whose FieldOperationFertilizerID changes only when includeId is true.
 */
namespace CropRecordsPCL.Models.Fertilizer.FieldOperationFertilizer;

public static class FieldOperationFertilizerPropertiesExtensions
{
	public static FieldOperationFertilizerDto ToDto(this IFieldOperationFertilizerProperties source)
		=> new()
		{
			FertilizerID = source.FertilizerID,
			FieldOperationFertilizerID = source.FieldOperationFertilizerID,
			FieldOperationID = source.FieldOperationID,
			FieldWorkOrderFertilizerID = source.FieldWorkOrderFertilizerID,
			Rate = source.Rate,
			RateUnit = source.RateUnit,
			SortOrder = source.SortOrder
		};

	/// <summary>
	///     Excludes FieldOperationFertilizerID
	/// </summary>
	public static void FromDto(this IFieldOperationFertilizerProperties target,
		IFieldOperationFertilizerProperties source,
		bool includeId = false)
	{
		target.FertilizerID = source.FertilizerID;
		target.FieldOperationID = source.FieldOperationID;
		target.FieldWorkOrderFertilizerID = source.FieldWorkOrderFertilizerID;
		target.Rate = source.Rate;
		target.RateUnit = source.RateUnit;
		target.SortOrder = source.SortOrder;
		// By default the target keeps its own ID while the fertilizer, operation and work-order
		// fertilizer links, rate, unit and sort order are overwritten, so a dto can update an
		// existing row without giving it a new key.
		if (includeId)
		{
			target.FieldOperationFertilizerID = source.FieldOperationFertilizerID;
		}
	}
}
