/*
 * Extension on MELLAREXServerConnection that fetches the images recorded for one field on one
 * operation date. The request DTO carries the field id and date, and SimpleServerRequest sends it
 * with CancellationToken.None. The method returns the result DTO, whose ElnoRexImages list holds
 * the images, or null when the call fails.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection.ElnoRex.GetElnoRexImagesForFieldIdAndOperationDateRequests;

public static class GetElnoRexImagesForFieldIdAndOperationDateRequest
{
    public static async Task<GetElnoRexImagesForFieldIdAndOperationDateResultDto?> GetElnoRexImagesDateClustersForFieldId(this MELLAREXServerConnection serverConnection, Guid fieldId, DateTime operationDate)
    {
        GetElnoRexImagesForFieldIdAndOperationDateRequestDto request = new GetElnoRexImagesForFieldIdAndOperationDateRequestDto
        {
            FieldId = fieldId,
            OperationDate = operationDate
        };

        SRServerRequestResult<GetElnoRexImagesForFieldIdAndOperationDateResultDto> result =
            await serverConnection.SimpleServerRequest<GetElnoRexImagesForFieldIdAndOperationDateRequestDto, GetElnoRexImagesForFieldIdAndOperationDateResultDto>(request, CancellationToken.None).ConfigureAwait(false);

        return result.Success == false ? null : result.Result;
    }
}
