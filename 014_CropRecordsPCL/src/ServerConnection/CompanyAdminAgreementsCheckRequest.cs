/*
 * Asks the server about company admin agreements by sending a request with no data. It returns a
 * flag that can block login, plus a list of warning messages, or null when the request does not
 * succeed.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace CropRecordsPCL.ServerConnection
{
    [SRDISingleton]
    public class CompanyAdminAgreementsCheckRequest
    {
        /// <summary>
        /// Every call goes through this connection, which is set once in the constructor.
        /// </summary>
        MELLAREXServerConnection serverConnection;
        public CompanyAdminAgreementsCheckRequest( MELLAREXServerConnection serverConnection, CropRecordsPCL.Models.IContactRepository contactRepository, CropRecordsPCL.Models.IClientDeviceUser clientDeviceUser )
        {
            this.serverConnection = serverConnection;
        }

        public async Task<CompanyAdminAgreementsCheckResultDTO> CheckForCompanyAdminAgreements()
        {
            var request = new CompanyAdminAgreementsCheckRequestDTO();
            var result = await serverConnection.SimpleServerRequest<CompanyAdminAgreementsCheckRequestDTO, CompanyAdminAgreementsCheckResultDTO>( request, System.Threading.CancellationToken.None ).ConfigureAwait( false );
            // Null here means the request wrapper failed, which is different from a result with
            // PreventLogin false and an empty warning list.
            return !result.Success ? null : result.Result;
        }
    }

    public class CompanyAdminAgreementsCheckRequestDTO
    {

    }

    public class CompanyAdminAgreementsCheckResultDTO
    {
        public bool PreventLogin { get; set; } = false;
        public System.Collections.Generic.List<CompanyAgreementWarning> CompanyAgreementWarnings { get; set; } = new System.Collections.Generic.List<CompanyAgreementWarning>();
    }

    public class CompanyAgreementWarning
    {
        /// <summary>
        /// Starts as an empty string, not null, so a warning with no text from the server stays
        /// safe to display.
        /// </summary>
        public string WarningMessage { get; set; } = "";
    }
}
