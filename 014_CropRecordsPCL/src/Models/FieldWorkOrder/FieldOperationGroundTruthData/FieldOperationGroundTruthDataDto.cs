/*
 * Carries a field operation's selected map, that map's history ID, and a percent-correct value
 * stored as text.
 */
namespace CropRecordsPCL.Models.FieldWorkOrder.FieldOperationGroundTruthData;

public class FieldOperationGroundTruthDataDto : IFieldOperationGroundTruthDataProperties
{
	public Guid FieldOperationID { get; set; }
	public Guid SelectedMapFileSyncTopicHistoryID { get; set; }
	public string? SelectedMap { get; set; }
	public string? PercentCorrect { get; set; }
}
