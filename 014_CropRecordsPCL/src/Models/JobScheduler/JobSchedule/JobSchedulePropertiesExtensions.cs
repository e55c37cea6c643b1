/*
 * Copies job schedule fields between any two IJobScheduleProperties implementers. ToDto builds a
 * new JobScheduleDto snapshot, and FromDto overwrites an existing target field by field. The id is
 * handled apart from the other fields, so updating a stored row from incoming data leaves its key
 * unchanged unless asked.
 */
namespace CropRecordsPCL.Models.JobScheduler.JobSchedule;

public static class JobSchedulePropertiesExtensions {
	/// <summary>
	/// Copies all sixteen properties, JobScheduleID included, so the result is a full snapshot of
	/// the source.
	/// </summary>
	public static JobScheduleDto ToDto(this IJobScheduleProperties source) => new JobScheduleDto {
		JobScheduleID = source.JobScheduleID,
		EntityID = source.EntityID,
		EntityOwnerID = source.EntityOwnerID,
		UserID = source.UserID,
		JobType = source.JobType,
		Origin = source.Origin,
		Status = source.Status,
		SQSMessageID = source.SQSMessageID,
		FileHash = source.FileHash,
		FileSize = source.FileSize,
		Success = source.Success,
		ErrorMessage = source.ErrorMessage,
		CreateDate = source.CreateDate,
		StartedDate = source.StartedDate,
		CompletedDate = source.CompletedDate,
		Parameters = source.Parameters,
	};

	/// <summary>
	/// Overwrites every target field except JobScheduleID, nulls included; a source with a null
	/// ErrorMessage clears the target's message.
	/// </summary>
	public static void FromDto(this IJobScheduleProperties target, IJobScheduleProperties source, bool includeId = false) {
		target.EntityID      = source.EntityID;
		target.EntityOwnerID = source.EntityOwnerID;
		target.UserID        = source.UserID;
		target.JobType       = source.JobType;
		target.Origin        = source.Origin;
		target.Status        = source.Status;
		target.SQSMessageID  = source.SQSMessageID;
		target.FileHash      = source.FileHash;
		target.FileSize      = source.FileSize;
		target.Success       = source.Success;
		target.ErrorMessage  = source.ErrorMessage;
		target.CreateDate    = source.CreateDate;
		target.StartedDate   = source.StartedDate;
		target.CompletedDate = source.CompletedDate;
		target.Parameters    = source.Parameters;

		// The key moves over only when includeId is true; the default false keeps the target's
		// existing JobScheduleID.
		if (includeId)
			target.JobScheduleID = source.JobScheduleID;
	}
}
