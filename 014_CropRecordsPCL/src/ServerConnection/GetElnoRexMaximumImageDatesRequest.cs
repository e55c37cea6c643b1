/*
 * Fetches, with an empty request, a list of the latest ElnoRex image dates for each field and crop
 * pair, or returns null on failure.
 */
using CropRecordsPCL.Sync;

namespace CropRecordsPCL.ServerConnection;

public static class GetElnoRexMaximumImageDatesRequest
{
    public static async Task<GetElnoRexMaximumImageDatesResultDTO?> GetElnoRexMaximumImageDates(this MELLAREXServerConnection serverConnection)
    {
        var request = new GetElnoRexMaximumImageDatesRequestDTO();

        // The reply's own Success and Errors flags are returned unread.
        var result = await serverConnection.SimpleServerRequest<GetElnoRexMaximumImageDatesRequestDTO, GetElnoRexMaximumImageDatesResultDTO>(request, cancellationToken: CancellationToken.None).ConfigureAwait(false);

        if (!result.Success)
            return null;

        return result.Result;
    }
}

public class GetElnoRexMaximumImageDatesRequestDTO
{

}

public class GetElnoRexMaximumImageDatesResultDTO
{
    public bool Errors { get; set; }
    public bool Success { get; set; }

    /// <summary>
    /// Starts empty rather than null on a new reply.
    /// </summary>
    public List<ServerSync_ElnoRex_FieldCropMaximumImageDate_Result_V1> ElnoRexFieldCropMaximumImageDates { get; set; } = [];
}
