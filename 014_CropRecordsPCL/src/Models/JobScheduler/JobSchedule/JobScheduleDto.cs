/*
 * Plain settable carrier for one scheduled job's fields. It implements IJobScheduleProperties so
 * the extension methods can copy it to and from other implementers. Required strings default to
 * empty, while optional fields such as SQSMessageID, FileSize and StartedDate stay null until set.
 */
namespace CropRecordsPCL.Models.JobScheduler.JobSchedule;

public class JobScheduleDto : IJobScheduleProperties {
	public Guid JobScheduleID { get; set; }
	public Guid EntityID { get; set; }
	public Guid EntityOwnerID { get; set; }
	public long UserID { get; set; }
	public string JobType { get; set; } = "";
	public string Origin { get; set; } = "";
	public string Status { get; set; } = "";
	public string? SQSMessageID { get; set; }
	public string? FileHash { get; set; }
	public long? FileSize { get; set; }
	public bool Success { get; set; }
	public string? ErrorMessage { get; set; }
	public DateTime CreateDate { get; set; }
	public DateTime? StartedDate { get; set; }
	public DateTime? CompletedDate { get; set; }
	public string? Parameters { get; set; }
}
