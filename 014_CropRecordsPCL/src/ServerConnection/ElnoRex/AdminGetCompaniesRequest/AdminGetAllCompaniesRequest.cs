/*
 * Extension on the server connection that fetches the company list through one simple server
 * request, which the caller cannot cancel.
 */
using System.Threading;
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection.ElnoRex.AdminGetCompaniesRequest
{
    public static class AdminGetAllCompaniesRequest
    {
        public static async Task<AdminGetCompaniesResultDto> AdminGetAllCompanies(this MELLAREXServerConnection serverConnection)
        {
            var request = new AdminGetCompaniesRequestDto();          

            var result = await serverConnection.SimpleServerRequest<AdminGetCompaniesRequestDto, AdminGetCompaniesResultDto>(request, CancellationToken.None).ConfigureAwait(false);

            // A failed call yields null, so callers need a null check before reading the list.
            return !result.Success ? null : result.Result;
        }
    }
}
