/*
 * Copies acre figures into a new FieldOperationSwatMapsDataDto, or onto an existing object, moving
 * FieldOperationID only when includeId is true.
 */
namespace CropRecordsPCL.Models.FieldWorkOrder.FieldOperationSwatMapsData;

public static class FieldOperationSwatMapsDataPropertiesExtensions
{
	public static FieldOperationSwatMapsDataDto ToDto(this IFieldOperationSwatMapsDataProperties source)
		=> new()
		{
			FieldOperationID = source.FieldOperationID,
			PreviousAcres = source.PreviousAcres,
			NewAcres = source.NewAcres,
			BillableAcres = source.BillableAcres,
			DemoAcres = source.DemoAcres
		};

	/// <summary>
	///     Excludes FieldOperationID.
	/// </summary>
	public static void FromDto(this IFieldOperationSwatMapsDataProperties target,
		IFieldOperationSwatMapsDataProperties source, bool includeId = false)
	{
		target.PreviousAcres = source.PreviousAcres;
		target.NewAcres = source.NewAcres;
		target.BillableAcres = source.BillableAcres;
		target.DemoAcres = source.DemoAcres;
		// By default all four acre values are overwritten while the target keeps its
		// FieldOperationID, so one dto can update an operation's figures without moving them to
		// another operation.
		if (includeId)
		{
			target.FieldOperationID = source.FieldOperationID;
		}
	}
}
