/*
 * One scheduled job record. It holds the entity, owner and user it concerns, job type, origin,
 * status, a message ID, file hash and size, and success and error details. It also has creation,
 * start and completion times as longs and optional parameters.
 */
using System;

namespace CropRecordsPCL.Models.JobScheduler.JobSchedule
{
    public interface IJobScheduleProperties
    {
        Guid JobScheduleID { get; set; }
        Guid EntityID { get; set; }
        Guid EntityOwnerID { get; set; }    
        Guid UserID { get; set; }
        string JobType { get; set; }
        string Origin { get; set; }
        string Status { get; set; }
        string SQSMessageID { get; set; }
        string FileHash { get; set; }
        long FileSize { get; set; }
        bool Success { get; set; }
        string ErrorMessage { get; set; }
        long CreateDate { get; set; }
        long StartedDate { get; set; }
        long CompletedDate { get; set; }
        /// <summary>
        /// Nullable string, so a job may carry no parameters at all.
        /// </summary>
        string? Parameters { get; set; }
    }
}
