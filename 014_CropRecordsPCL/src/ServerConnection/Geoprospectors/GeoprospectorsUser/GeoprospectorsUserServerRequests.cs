/*
 * Extension methods on the server connection for one company's Geoprospectors login configs: fetch
 * them by company, add one, delete one by login id, and ask whether a login's access token is
 * valid. Each method builds a request object, sends it through SimpleServerRequest with no
 * cancellation, and returns null when the request fails, otherwise the reply's Result. Result is
 * returned without a null-forgiving operator, so a successful request with no Result also comes
 * back as null. A null return therefore does not by itself mean the server call failed.
 */
using CropRecordsPCL.ServerConnection;
using System;
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection.Geoprospectors.GeoprospectorsUser;
public static class GeoprospectorsUserServerRequests
{
    /// <summary>
    /// GetGeoprospectorsUserConfigsByCompanyId
    /// </summary>
    /// <param name="serverConnection"></param>
    /// <param name="companyId"></param>
    /// <returns></returns>
    public static async Task<GeoprospectorsGetUserByCompanyResult?> GetGeoprospectorsUserConfigsByCompanyId(this MELLAREXServerConnection serverConnection, Guid companyId)
    {

        GeoprospectorsGetUserByCompanyRequest requestObject = new GeoprospectorsGetUserByCompanyRequest()
        {
            CompanyId = companyId
        };

        var serverResult = await serverConnection.SimpleServerRequest<GeoprospectorsGetUserByCompanyRequest, GeoprospectorsGetUserByCompanyResult>(requestObject, System.Threading.CancellationToken.None)
            .ConfigureAwait(false);

        // The Success flag checked here belongs to the server wrapper, not to the reply object the
        // caller receives.
        if (!serverResult.Success)
        {
            return null;
        }
        else
            return serverResult.Result;
    }

    /// <summary>
    /// AddGeoprospectorsUserConfigs
    /// </summary>
    /// <param name="serverConnection"></param>
    /// <param name="userName"></param>
    /// <param name="password"></param>
    /// <param name="serialNumber"></param>
    /// <param name="description"></param>
    /// <param name="companyId"></param>
    /// <returns></returns>
    public static async Task<GeoprospectorsAddUserConfigResult?> AddGeoprospectorsUserConfigs(this MELLAREXServerConnection serverConnection, string userName, string password, string serialNumber, string description, Guid companyId)
    {
        // All four strings are positional, so swapping two of them would still compile; keep this
        // order in step with the request constructor.
        var requestbj = new GeoprospectorsAddUserConfigRequest(userName, password, serialNumber, description, companyId);

        var serverResult = await serverConnection.SimpleServerRequest<GeoprospectorsAddUserConfigRequest, GeoprospectorsAddUserConfigResult>(requestbj, System.Threading.CancellationToken.None)
            .ConfigureAwait(false);

        if (!serverResult.Success)
        {
            return null;
        }
        else
            return serverResult.Result;
    }


    /// <summary>
    /// DeleteGeoprospectorsUserConfigs
    /// </summary>
    /// <param name="serverConnection"></param>
    /// <param name="loginId"></param>
    /// <returns></returns>
    public static async Task<GeoprospectorsDeleteUserConfigResult?> DeleteGeoprospectorsUserConfigs(this MELLAREXServerConnection serverConnection, Guid loginId)
    {
        var requestbj = new GeoprospectorsDeleteUserConfigRequest(loginId);

        var serverResult = await serverConnection.SimpleServerRequest<GeoprospectorsDeleteUserConfigRequest, GeoprospectorsDeleteUserConfigResult>(requestbj, System.Threading.CancellationToken.None)
            .ConfigureAwait(false);

        if (!serverResult.Success)
        {
            return null;
        }
        else
            return serverResult.Result;
    }

    /// <summary>
    /// IsAccessTokenValid
    /// </summary>
    /// <param name="serverConnection"></param>
    /// <param name="loginId"></param>
    /// <returns></returns>
    public static async Task<GeoprospectorsIsTokenValidResult?> IsAccessTokenValid(this MELLAREXServerConnection serverConnection, Guid loginId)
    {
        var requestbj = new GeoprospectorsIsTokenValidRequest(loginId);

        // The token check runs on the server. Null here means no answer came back, not that the
        // token is invalid, so callers should not read null as false.
        var serverResult = await serverConnection.SimpleServerRequest<GeoprospectorsIsTokenValidRequest, GeoprospectorsIsTokenValidResult>(requestbj, System.Threading.CancellationToken.None)
            .ConfigureAwait(false);

        if (!serverResult.Success)
        {
            return null;
        }
        else
            return serverResult.Result;
    }

}
