using CropRecordsPCL.ServerConnection;
using System;
using System.Linq;
using System.Threading.Tasks;
using CropRecordsPCL.Sync;

namespace CropRecordsPCL.ServerConnection
{
    /// <summary>
    /// Request to edit a consultant group's name and/or sync directory names
    /// </summary>
    public class ConsultantGroupManagementEditConsultantGroupNameRequestDTO
    {
        /// <summary>
        /// The parameterless constructor leaves every property at its initializer, so a request
        /// built without setting a field sends an empty Guid or an empty string for it.
        /// </summary>
        public ConsultantGroupManagementEditConsultantGroupNameRequestDTO()
        {
        }
        /// <summary>
        /// Guid.Empty is the default, so a caller that forgets to set this sends an all-zero key
        /// rather than failing on the client.
        /// </summary>
        public Guid CompanyID { get; set; } = Guid.Empty;
        /// <summary>
        /// Sent as given; an empty string is passed through, and this class does not check it.
        /// </summary>
        public string NewCompanyName { get; set; } = "";

        /// <summary>
        /// Tell the server the new file sync root directory that the
        /// current user is using.  
        /// </summary>
        public string NewFileSyncRootDirectoryName { get; set; } = "";

        /// <summary>
        /// Tell the server the new file sync directory that the
        /// current user is using.  
        /// </summary>
        public string NewFileSyncDirectoryName { get; set; } = "";
    }

    /// <summary>
    /// The value returned from the request to edit a consultant groups name and/or sync directory names
    /// </summary>
    public class ConsultantGroupManagementEditConsultantGroupNameResultDTO
    {
        /// <summary>
        /// Set by the server; a transport failure never reaches this flag, because the helper
        /// returns null instead.
        /// </summary>
        public bool Errors { get; set; }

        /// <summary>
        /// The companyID tableKey of the consultant group in question
        /// </summary>
        public Guid CompanyID { get; set; } = Guid.Empty;

        /// <summary>
        /// The name of the consultant group in question
        /// </summary>
        public string CompanyName { get; set; } = "";

        /// <summary>
        /// The file sync root directory name used by this consultant group
        /// </summary>
        public string FileSyncRootDirectoryName { get; set; } = "";

        /// <summary>
        /// The file sync directory name used by this consultant group
        /// </summary>
        public string FileSyncDirectoryName { get; set; } = "";
    }

    /// <summary>
    /// Extension class for the ServerConnection object
    /// Which handles the outgoing request and incoming response
    /// </summary>
    public static class ConsultantGroupManagementEditConsultantGroupNameRequest
    {
        /// <summary>
        /// ConsultantGroupManagementEditConsultantGroupName
        /// </summary>
        /// <param name="serverConnection"></param>
        /// <param name="companyID"></param>
        /// <param name="newCompanyName"></param>
        /// <param name="newFileSyncRootDirectoryName"></param>
        /// <param name="newFileSyncDirectoryName"></param>
        /// <returns></returns>
        public async static Task<ConsultantGroupManagementEditConsultantGroupNameResultDTO?> ConsultantGroupManagementEditConsultantGroupName(
                this MELLAREXServerConnection serverConnection,
                Guid companyID,
                string newCompanyName,
                string newFileSyncRootDirectoryName = "",
                string newFileSyncDirectoryName = "")
        {
            // The two directory names default to empty strings, so a caller that only renames the
            // group still sends both fields, empty.
            ConsultantGroupManagementEditConsultantGroupNameRequestDTO data = new ConsultantGroupManagementEditConsultantGroupNameRequestDTO()
            {
                CompanyID = companyID,
                NewCompanyName = newCompanyName,
                NewFileSyncRootDirectoryName = newFileSyncRootDirectoryName,
                NewFileSyncDirectoryName = newFileSyncDirectoryName,
            };

            // ConfigureAwait(false) resumes off the caller's context, so nothing after this await
            // may touch UI state.
            var result = await serverConnection.SimpleServerRequest<ConsultantGroupManagementEditConsultantGroupNameRequestDTO,
                                                                ConsultantGroupManagementEditConsultantGroupNameResultDTO>(data).ConfigureAwait(false);

            // A failed request yields null rather than an exception, so callers must null-check
            // before reading Errors or the names.
            if (!result.Success)
            {
                return null;
            }

            return result.Result;
        }
    }
}
