/*
 * Downloads the shapefile zip of a JD field operation to a local path and returns the true or
 * false from SimpleServerDownloadFileRequest, not a result DTO.
 */
using CropRecordsPCL.Models;

namespace CropRecordsPCL.ServerConnection;

public static class GetJDFieldOperationShpZip2Request
{
    public async static Task<bool> GetJDFieldOperationShpZip2(this MELLAREXServerConnection serverConnection, Guid companyID, string fieldOperationID, FilePathApp destinationFilePath)
    {
        var requestDTO = new GetJDFieldOperationShpZip2RequestDTO()
        {
            CompanyID = companyID,
            FieldOperationID = fieldOperationID,
            DestinationFilePath = destinationFilePath.ToString(),
            DestinationFileName = Path.GetFileName(destinationFilePath.ToString()),
        };
        return await serverConnection.SimpleServerDownloadFileRequest(requestDTO, cancellationToken: CancellationToken.None).ConfigureAwait(false);
    }
}

/// <summary>
/// Derives from SRServerDownloadFileRequestBaseDTO so it can be passed to
/// SimpleServerDownloadFileRequest.
/// </summary>
public class GetJDFieldOperationShpZip2RequestDTO : SRServerDownloadFileRequestBaseDTO
{
    public Guid CompanyID { get; set; } = Guid.Empty;
    public string FieldOperationID { get; set; } = "";
    public string DestinationFilePath { get; set; } = "";
    public string DestinationFileName { get; set; } = "";
}
