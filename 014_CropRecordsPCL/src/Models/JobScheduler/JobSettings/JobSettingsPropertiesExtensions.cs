/*
 * Follows the same copy pattern as job schedules: ToDto snapshots all seven fields into a new
 * JobSettingsDto, while FromDto overwrites an existing target.
 */
namespace CropRecordsPCL.Models.JobScheduler.JobSettings;

public static class JobSettingsPropertiesExtensions {
	public static JobSettingsDto ToDto(this IJobSettingsProperties source) => new JobSettingsDto {
		JobSettingsID = source.JobSettingsID,
		SettingName = source.SettingName,
		SettingValue = source.SettingValue,
		Description = source.Description,
		JobType = source.JobType,
		Origin = source.Origin,
		CreateDate = source.CreateDate,
	};

	/// <summary>
	/// Copies the six non-key fields unconditionally, nulls included; JobSettingsID changes only
	/// when includeId is true.
	/// </summary>
	public static void FromDto(this IJobSettingsProperties target, IJobSettingsProperties source, bool includeId = false) {
		target.SettingName  = source.SettingName;
		target.SettingValue = source.SettingValue;
		target.Description  = source.Description;
		target.JobType      = source.JobType;
		target.Origin       = source.Origin;
		target.CreateDate   = source.CreateDate;

		if (includeId)
			target.JobSettingsID = source.JobSettingsID;
	}
}
