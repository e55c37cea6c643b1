/*
 * Extension on MELLAREXServerConnection that asks for one field's date clusters in a given year.
 * It fills the year request DTO and sends it through SimpleServerRequest with
 * CancellationToken.None. It returns the result DTO, or null if the call failed.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection.ElnoRex.GetElnoRexImageDateClustersForFieldIdAndYearRequest;

public static class GetElnoRexImageDateClustersForFieldIdAndYearRequest
{
    public static async Task<GetElnoRexImageDateClustersForFieldIdAndYear.GetElnoRexImageDateClustersForFieldIdAndYearResultDTO?> GetElnoRexImagesDateClustersForFieldIdAndYear(this MELLAREXServerConnection serverConnection, Guid fieldId, int year)
    {
        // The DTO types live in the GetElnoRexImageDateClustersForFieldIdAndYear namespace. The
        // short prefix resolves because name lookup walks out to the enclosing
        // CropRecordsPCL.ServerConnection.ElnoRex namespace.
        GetElnoRexImageDateClustersForFieldIdAndYear.GetElnoRexImageDateClustersForFieldIdAndYearRequestDTO request = new GetElnoRexImageDateClustersForFieldIdAndYear.GetElnoRexImageDateClustersForFieldIdAndYearRequestDTO
        {
            FieldId = fieldId,
            Year = year
        };

        SRServerRequestResult<GetElnoRexImageDateClustersForFieldIdAndYear.GetElnoRexImageDateClustersForFieldIdAndYearResultDTO> result =
            await serverConnection.SimpleServerRequest<GetElnoRexImageDateClustersForFieldIdAndYear.GetElnoRexImageDateClustersForFieldIdAndYearRequestDTO, GetElnoRexImageDateClustersForFieldIdAndYear.GetElnoRexImageDateClustersForFieldIdAndYearResultDTO>(request, CancellationToken.None).ConfigureAwait(false);

        return result.Success == false ? null : result.Result;
    }
}
