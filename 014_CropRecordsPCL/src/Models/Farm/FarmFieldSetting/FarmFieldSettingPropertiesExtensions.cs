/*
 * Copies farm-field setting values into a new FarmFieldSettingDto, or back onto an existing
 * object, where the setting's own ID moves only on request.
 */
using CropRecordsPCL.Models.FieldWorkOrder.FieldOperation;

namespace CropRecordsPCL.Models.Farm.FarmFieldSetting;

public static class FarmFieldSettingPropertiesExtensions
{
	public static FarmFieldSettingDto ToDto(this IFarmFieldSettingProperties source)
		=> new()
		{
			Active = source.Active,
			FarmFieldSettingID = source.FarmFieldSettingID,
			FarmID = source.FarmID,
			FieldID = source.FieldID
		};

	/// <summary>
	///     Excludes FarmFieldSettingID
	/// </summary>
	public static void FromDto(this IFarmFieldSettingProperties target, IFarmFieldSettingProperties source,
		bool includeId = false)
	{
		target.Active = source.Active;
		target.FieldID = source.FieldID;
		target.FarmID = source.FarmID;
		// Without includeId the target keeps its own FarmFieldSettingID, while Active, FarmID and
		// FieldID still change.
		if (includeId)
		{
			target.FarmFieldSettingID = source.FarmFieldSettingID;
		}
	}
}
