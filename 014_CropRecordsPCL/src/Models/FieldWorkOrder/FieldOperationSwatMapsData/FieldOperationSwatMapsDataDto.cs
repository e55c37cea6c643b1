/*
 * Carries the previous, new, billable and demo acre figures recorded for one field operation.
 */
namespace CropRecordsPCL.Models.FieldWorkOrder.FieldOperationSwatMapsData;

public class FieldOperationSwatMapsDataDto : IFieldOperationSwatMapsDataProperties
{
	public Guid FieldOperationID { get; set; }
	public double PreviousAcres { get; set; }
	public double NewAcres { get; set; }
	public double BillableAcres { get; set; }
	public double DemoAcres { get; set; }
}
