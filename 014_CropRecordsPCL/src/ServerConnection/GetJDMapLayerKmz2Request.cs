/*
 * Downloads one map layer as a KMZ file to a local path. The request is built the same way as the
 * image download, with company ID, layer ID, full path and file name, and is sent through
 * SimpleServerDownloadFileRequest.
 */
using System.Threading.Tasks;
using CropRecordsPCL.Models;

namespace CropRecordsPCL.ServerConnection;

public static class GetJDMapLayerKmz2Request
{
    public static async Task<bool> GetJDMapLayerKmz2(this MELLAREXServerConnection serverConnection,
        Guid companyID,
        string mapLayerID,
        FilePathApp destinationFilePath)
    {
        var request = new GetJDMapLayerKmz2RequestDTO
        {
            CompanyID = companyID,
            MapLayerID = mapLayerID,
            DestinationFilePath = destinationFilePath.ToString(),
            DestinationFileName = Path.GetFileName(destinationFilePath.ToString()),
        };

        // The download call's bool is passed straight back, so there is no null case, unlike the
        // requests that return a result DTO.
        return await serverConnection.SimpleServerDownloadFileRequest(request)
            .ConfigureAwait(false);
    }
}

public class GetJDMapLayerKmz2RequestDTO : SRServerDownloadFileRequestBaseDTO
{
    public Guid CompanyID { get; set; } = Guid.Empty;
    public string MapLayerID { get; set; } = "";
    public string DestinationFilePath { get; set; }
    public string DestinationFileName { get; set; } = "";
}
