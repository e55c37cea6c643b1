/*
 * Carries one fertilizer used in a field operation, with its rate, rate unit and sort position.
 */
namespace CropRecordsPCL.Models.Fertilizer.FieldOperationFertilizer;

public class FieldOperationFertilizerDto : IFieldOperationFertilizerProperties
{
	public Guid FertilizerID { get; set; }
	public Guid FieldOperationFertilizerID { get; set; }
	public Guid FieldOperationID { get; set; }
	public Guid FieldWorkOrderFertilizerID { get; set; }
	public double Rate { get; set; }
	public string RateUnit { get; set; }
	public long SortOrder { get; set; }
}
