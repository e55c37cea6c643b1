/*
 * Copies ground-truth values into a new FieldOperationGroundTruthDataDto, or onto an existing
 * object where FieldOperationID changes only when includeId is true.
 */
namespace CropRecordsPCL.Models.FieldWorkOrder.FieldOperationGroundTruthData;

public static class FieldOperationGroundTruthPropertiesExtensions
{
	public static FieldOperationGroundTruthDataDto ToDto(this IFieldOperationGroundTruthDataProperties source)
		=> new()
		{
			FieldOperationID = source.FieldOperationID,
			SelectedMapFileSyncTopicHistoryID = source.SelectedMapFileSyncTopicHistoryID,
			SelectedMap = source.SelectedMap,
			PercentCorrect = source.PercentCorrect
		};

	/// <summary>
	///     Excludes FieldOperationID.
	/// </summary>
	public static void FromDto(this IFieldOperationGroundTruthDataProperties target,
		IFieldOperationGroundTruthDataProperties source, bool includeId = false)
	{
		target.SelectedMapFileSyncTopicHistoryID = source.SelectedMapFileSyncTopicHistoryID;
		target.SelectedMap = source.SelectedMap;
		target.PercentCorrect = source.PercentCorrect;
		// Without includeId the target stays attached to its own field operation, while the
		// selected map, its history ID and the percent-correct text are replaced.
		if (includeId)
		{
			target.FieldOperationID = source.FieldOperationID;
		}
	}
}
