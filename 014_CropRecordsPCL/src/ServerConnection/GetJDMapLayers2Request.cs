/*
 * Fetches the map layers that belong to one map layer summary. The method puts the company Guid,
 * org ID and summary ID into a request DTO, sends it through SimpleServerRequest, and returns the
 * result DTO or null on a failed call.
 */
using System.Threading.Tasks;
using CropRecordsPCL.Sync;

namespace CropRecordsPCL.ServerConnection;

public static class GetJDMapLayers2Request
{
    public static async Task<GetJDMapLayers2ResultDTO?> GetJDMapLayers2(
        this MELLAREXServerConnection serverConnection,
        Guid companyID,
        string orgID,
        string mapLayerSummaryID)
    {
        // The parameters arrive as org ID then summary ID, but the initializer sets them by name,
        // so their order here has no effect.
        var request = new GetJDMapLayers2RequestDTO
        {
            CompanyID = companyID,
            MapLayerSummaryID = mapLayerSummaryID,
            OrgID = orgID
        };

        var result = await serverConnection.SimpleServerRequest<GetJDMapLayers2RequestDTO, GetJDMapLayers2ResultDTO>(request)
            .ConfigureAwait(false);

        if (!result.Success)
            return null;

        return result.Result;
    }
}

public class GetJDMapLayers2RequestDTO
{
    public Guid CompanyID { get; set; } = Guid.Empty;
    public string OrgID { get; set; } = "";
    public string MapLayerSummaryID { get; set; } = "";
}

public class GetJDMapLayers2ResultDTO
{
    public Guid CompanyID { get; set; } = Guid.Empty;
    /// <summary>
    /// The result echoes the summary ID and adds a single MapLayerID string, but carries no OrgID.
    /// </summary>
    public string MapLayerSummaryID { get; set; } = "";
    public string MapLayerID { get; set; } = "";
    public string ErrorMessage { get; set; } = "";
    public bool Errors { get; set; }
    public List<ServerSync_JohnDeere_GetMapLayers_MapLayer_Result_V1> MapLayers { get; set; } = [ ];
    public bool Success { get; set; }
}
