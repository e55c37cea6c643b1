/*
 * Fetches the map layer summaries for one field of one organization. The method fills a request
 * DTO with the company Guid, the org ID and the field ID, sends it through SimpleServerRequest,
 * and returns the result DTO, or null when the call wrapper's Success is false. The result echoes
 * all three IDs.
 */
using System.Threading.Tasks;
using CropRecordsPCL.Sync;

namespace CropRecordsPCL.ServerConnection;

public static class GetJDMapLayerSummaries2Request
{
    public static async Task<GetJDMapLayerSummaries2ResultDTO?> GetJDMapLayerSummaries2(
        this MELLAREXServerConnection serverConnection,
        Guid companyID,
        string orgID,
        string fieldID)
    {
        var request = new GetJDMapLayerSummaries2RequestDTO
        {
            CompanyID = companyID,
            OrgID = orgID,
            FieldID = fieldID
        };

        var result = await serverConnection.SimpleServerRequest<GetJDMapLayerSummaries2RequestDTO, GetJDMapLayerSummaries2ResultDTO>(request)
            .ConfigureAwait(false);

        // A null return covers only a failed call; a result with Errors set or an empty summary
        // list is still returned.
        if (!result.Success)
            return null;

        return result.Result;
    }
}

public class GetJDMapLayerSummaries2RequestDTO
{
    public Guid CompanyID { get; set; } = Guid.Empty;
    public string OrgID { get; set; } = "";
    public string FieldID { get; set; } = "";
}

public class GetJDMapLayerSummaries2ResultDTO
{
    public Guid CompanyID { get; set; } = Guid.Empty;
    public string OrgID { get; set; } = "";
    public string FieldID { get; set; } = "";
    public string ErrorMessage { get; set; } = "";
    public bool Errors { get; set; }
    /// <summary>
    /// Starts as an empty list, so a result that carries no summaries can be iterated without a
    /// null check.
    /// </summary>
    public List<ServerSync_JohnDeere_GetMapLayerSummaries_MapLayerSummary_Result_V1> MapLayerSummaries { get; set; } = [ ];
    public bool Success { get; set; }
}
