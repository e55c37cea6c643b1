/*
 * Async repository of job settings. It adds lookup by setting name within a job type, a full
 * listing, and listing by job type.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace CropRecordsPCL.Models.JobScheduler.JobSettings
{
    /// <summary>
    /// Interface.
    /// </summary>
    public interface IJobSettingsAsyncRepository
        : IAsyncRepository<IJobSettingsProperties>
    {
        /// <summary>
        /// A setting name alone does not pick the entry; the job type is passed alongside it.
        /// </summary>
        Task<IJobSettingsProperties> ByNameAsync(string settingName, string jobType, CancellationToken? cancellationToken = null);

        Task<IEnumerable<IJobSettingsProperties>> AllAsync(CancellationToken? cancellationToken = null);

        Task<IEnumerable<IJobSettingsProperties>> ByJobTypeAsync(string jobType, CancellationToken? cancellationToken = null);
    }
}
