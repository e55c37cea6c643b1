/*
 * Downloads one map layer image to a local file. The method copies the company ID, the layer ID,
 * the full destination path and its bare file name into a download request DTO, then returns the
 * bool from SimpleServerDownloadFileRequest unchanged.
 */
using System.Threading.Tasks;
using CropRecordsPCL.Models;

namespace CropRecordsPCL.ServerConnection;

public static class GetJDMapLayerImage2Request
{
    public static async Task<bool> GetJDMapLayerImage2(
        this MELLAREXServerConnection serverConnection,
        Guid companyID,
        string mapLayerID,
        FilePathApp destinationFilePath)
    {
        // Path.GetFileName keeps only the last path segment, so a destination of
        // "/data/maps/layer.png" sends "layer.png" as the file name alongside the full path.
        var request = new GetJDMapLayerImage2RequestDTO
        {
            CompanyID = companyID,
            MapLayerID = mapLayerID,
            DestinationFilePath = destinationFilePath.ToString(),
            DestinationFileName = Path.GetFileName(destinationFilePath.ToString()),
        };

        return await serverConnection.SimpleServerDownloadFileRequest(request)
            .ConfigureAwait(false);
    }
}

public class GetJDMapLayerImage2RequestDTO : SRServerDownloadFileRequestBaseDTO
{
    public Guid CompanyID { get; set; } = Guid.Empty;
    public string MapLayerID { get; set; } = "";
    public string DestinationFilePath { get; set; } = "";
    public string DestinationFileName { get; set; } = "";
}
