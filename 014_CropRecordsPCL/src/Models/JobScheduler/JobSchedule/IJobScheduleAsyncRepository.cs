using System;

using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace CropRecordsPCL.Models.JobScheduler.JobSchedule
{
    /// <summary>
    /// Interface.
    /// </summary>
    public interface IJobScheduleAsyncRepository
        : IAsyncRepository<IJobScheduleProperties>
    {
        /// <summary>
        /// Jobs of the given type for one entity.
        /// </summary>
        Task<IEnumerable<IJobScheduleProperties>> ForEntityAsync(Guid entityID, string jobType,
            CancellationToken? cancellationToken = null);

        Task<IEnumerable<IJobScheduleProperties>> ForUserAsync(Guid userID, string jobType,
            CancellationToken? cancellationToken = null);

        /// <summary>
        /// Jobs of this type that have not started yet.
        /// </summary>
        Task<IEnumerable<IJobScheduleProperties>> PendingAsync(string jobType, CancellationToken? cancellationToken = null);

        Task<IEnumerable<IJobScheduleProperties>> ByStatusAsync(string status, string jobType,
            CancellationToken? cancellationToken = null);

        /// <summary>
        /// Load job by Entity ID and status
        /// </summary>
        /// <returns>the job schedule for the specified entity and status</returns>
        Task<IJobScheduleProperties> ForEntityWithStatusAsync(Guid entityID, string status, string jobType,
            CancellationToken? cancellationToken = null);

        /// <summary>
        /// Load all entries for the jobtype.
        /// </summary>
        Task<IEnumerable<IJobScheduleProperties>> ByJobTypeAsync(
            string jobType,
            CancellationToken? cancellationToken = null
            );
    }
}
