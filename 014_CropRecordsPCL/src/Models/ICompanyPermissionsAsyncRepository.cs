/*
 * Async repository for company permissions with two on/off switches.
 */
using System;
using System.Threading.Tasks;

namespace CropRecordsPCL.Models {
    /// <summary>
    /// Repository for <see cref="ICompanyPermissions"/>
    /// </summary>
    public interface ICompanyPermissionsAsyncRepository : IAsyncRepository<ICompanyPermissionsProperties> {
        /// <summary>
        /// Each setter takes the company ID and the new state and returns a bool task.
        /// </summary>
        Task<bool> SetRxExportEnabledAsync(Guid companyID, bool isEnabled);
        Task<bool> SetTelveVexReportingEnabledAsync(Guid companyID, bool isEnabled);
    }
}
