/*
 * The theme and channel enums start at 1, so their default value 0 names no member.
 */
namespace CropRecordsPCL.Services.TeamsMessageService;

public enum TeamsCardTheme
{
	Info = 1,
	Warning = 2,
	Error = 3
}

public enum TeamsChannelType
{
	QualeVexMonitoring = 1
}

public enum TeamsMessageFormat
{
	Paragraph,
	List
}
