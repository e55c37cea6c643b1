/*
 * Defines FieldOperationDto, a plain object holding a field operation's values, and the extensions
 * that move those values between IFieldOperationProperties implementations. ToDto assigns every
 * value, FieldOperationID included. FromDto works the other way but leaves the ID untouched unless
 * includeId is true.
 */
namespace CropRecordsPCL.Models.FieldWorkOrder.FieldOperation;

public class FieldOperationDto : IFieldOperationProperties
{
	public double Acres { get; set; }
	public Guid CropPlantingID { get; set; }
	public DateTime EndTimeStamp { get; set; }
	public Guid FarmContactID { get; set; }
	public Guid FieldID { get; set; }
	public Guid FieldOperationID { get; set; }
	public string? FieldOperationSubType { get; set; }
	public Guid FieldRegionID { get; set; }
	public Guid FieldWorkOrderID { get; set; }
	public string? Notes { get; set; }
	public DateTime StartTimeStamp { get; set; }
}

public static class FieldOperationPropertiesExtensions
{
	/// <summary>
	/// Fills a new FieldOperationDto with all eleven values, so passing it back to FromDto with
	/// includeId true puts the source's values on the target.
	/// </summary>
	public static FieldOperationDto ToDto(this IFieldOperationProperties source)
		=> new()
		{
			Acres = source.Acres,
			CropPlantingID = source.CropPlantingID,
			EndTimeStamp = source.EndTimeStamp,
			FarmContactID = source.FarmContactID,
			FieldID = source.FieldID,
			FieldOperationID = source.FieldOperationID,
			FieldOperationSubType = source.FieldOperationSubType,
			FieldRegionID = source.FieldRegionID,
			FieldWorkOrderID = source.FieldWorkOrderID,
			Notes = source.Notes,
			StartTimeStamp = source.StartTimeStamp
		};

	/// <summary>
	///     Copy properties from source to target, except for ID.
	/// </summary>
	public static void FromDto(this IFieldOperationProperties target, IFieldOperationProperties source,
		bool includeId = false)
	{
		target.Acres = source.Acres;
		target.CropPlantingID = source.CropPlantingID;
		target.EndTimeStamp = source.EndTimeStamp;
		target.FarmContactID = source.FarmContactID;
		target.FieldID = source.FieldID;
		target.FieldOperationSubType = source.FieldOperationSubType;
		target.FieldRegionID = source.FieldRegionID;
		target.FieldWorkOrderID = source.FieldWorkOrderID;
		target.Notes = source.Notes;
		target.StartTimeStamp = source.StartTimeStamp;
		// The default of false keeps the target's FieldOperationID, so copying from another
		// operation updates timing, acres, links and notes without giving the target a new key.
		if (includeId)
		{
			target.FieldOperationID = source.FieldOperationID;
		}
	}
}
