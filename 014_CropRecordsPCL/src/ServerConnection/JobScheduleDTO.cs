/*
 * Carries one job schedule record exchanged with the server, and implements IJobScheduleProperties
 * so it can be used wherever that interface is expected.
 */
using CropRecordsPCL.Models.JobScheduler.JobSchedule;

namespace CropRecordsPCL.ServerConnection;

public class JobScheduleDTO : IJobScheduleProperties
{
    public Guid JobScheduleID { get; set; }
    public Guid EntityID { get; set; }
    public Guid EntityOwnerID { get; set; }
    public Guid UserID { get; set; }
    public string? JobType { get; set; }
    public string? Origin { get; set; }
    public string? Status { get; set; }
    public string? SQSMessageID { get; set; }
    public string? FileHash { get; set; }
    public long FileSize { get; set; }
    public bool Success { get; set; }
    public string? ErrorMessage { get; set; }
    /// <summary>
    /// Dates are plain long values, not DateTime, so any conversion is left to the caller.
    /// </summary>
    public long CreateDate { get; set; }
    public long StartedDate { get; set; }
    public long CompletedDate { get; set; }
    public string? Parameters { get; set; }
}
