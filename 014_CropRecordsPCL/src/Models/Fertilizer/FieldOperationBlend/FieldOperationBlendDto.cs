/*
 * Carries one blend used in a field operation, with its rate, rate unit and sort position.
 */
namespace CropRecordsPCL.Models.Fertilizer.FieldOperationBlend;

public class FieldOperationBlendDto : IFieldOperationBlendProperties
{
	public Guid BlendID { get; set; }
	public Guid FieldOperationBlendID { get; set; }
	public Guid FieldOperationID { get; set; }
	public Guid FieldWorkOrderBlendID { get; set; }
	public double Rate { get; set; }
	public string RateUnit { get; set; }
	public long SortOrder { get; set; }
}
