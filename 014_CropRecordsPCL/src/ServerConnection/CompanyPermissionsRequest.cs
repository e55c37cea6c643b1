/*
 * Two extension methods send RX export permission changes. One sends only the flag, and its result
 * carries an UpdatedCount; the other sends the flag with one company ID and is marked obsolete.
 * Both wrap their arguments in a request DTO and send it through SimpleServerRequest with no
 * cancellation. Both return null unless the wrapper reports success.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using ValueOf;

namespace CropRecordsPCL.ServerConnection
{
	public static class CompanyPermissionsSetRxExportEnabledForAllConsultantGroups
	{
		public static async System.Threading.Tasks.Task<AdminCompanyPermissionsSetRxExportEnabledForAllConsultantGroupsResultDTO> AdminSetRxExportEnabledForAllConsultantGroups( this MELLAREXServerConnection serverConnection, bool rxExportEnabled )
		{
			var request = new AdminCompanyPermissionsSetRxExportEnabledForAllConsultantGroupsRequestDTO()
			{
				RxExportEnabled = rxExportEnabled,
			};

			var result = await serverConnection.SimpleServerRequest<AdminCompanyPermissionsSetRxExportEnabledForAllConsultantGroupsRequestDTO, AdminCompanyPermissionsSetRxExportEnabledForAllConsultantGroupsResultDTO>( request, CancellationToken.None ).ConfigureAwait( false );
			if( !result.Success )
				return null;

			return result.Result;
		}
	}

	public class AdminCompanyPermissionsSetRxExportEnabledForAllConsultantGroupsRequestDTO : BaseRequestDTO
	{
		/// <summary>
		/// Declared as a public field, not a property, so it is only sent if the serializer used
		/// for the request includes fields.
		/// </summary>
		public bool RxExportEnabled;
	}

    public class AdminCompanyPermissionsSetRxExportEnabledForAllConsultantGroupsResultDTO : BaseResultDTO<object>
    {
        /// <summary>
        /// Also a public field, and it stays 0 unless the response sets it.
        /// </summary>
        public int UpdatedCount;
    }

    public static class CompanyPermissionsSetRxExportEnabled
    {
        /// <summary>
        /// Still callable, but the compiler warns on each use, so new code should call
        /// SetCompanyPermissions.
        /// </summary>
        [ Obsolete( "Use SetCompanyPermissions instead." ) ]
        public static async System.Threading.Tasks.Task<CompanyPermissionsSetRxExportEnabledResultDTO> SetRxExportEnabled( this MELLAREXServerConnection serverConnection, Guid companyId, bool rxExportEnabled )
        {
            var request = new CompanyPermissionsSetRxExportEnabledRequestDTO
            {
                CompanyID = companyId,
                RxExportEnabled = rxExportEnabled,
            };

            var result = await serverConnection.SimpleServerRequest<CompanyPermissionsSetRxExportEnabledRequestDTO, CompanyPermissionsSetRxExportEnabledResultDTO>( request, CancellationToken.None ).ConfigureAwait( false );
            if( !result.Success )
                return null;

            return result.Result;
        }

    }

}
