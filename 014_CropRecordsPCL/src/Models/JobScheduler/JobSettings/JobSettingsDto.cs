/*
 * Carries one named job setting value scoped by job type and origin; CreateDate is a long here,
 * not a DateTime.
 */
namespace CropRecordsPCL.Models.JobScheduler.JobSettings;

public class JobSettingsDto : IJobSettingsProperties {
	public Guid JobSettingsID { get; set; }
	public string SettingName { get; set; } = "";
	public string SettingValue { get; set; } = "";
	public string? Description { get; set; }
	public string JobType { get; set; } = "";
	public string Origin { get; set; } = "";
	public long CreateDate { get; set; }
}
