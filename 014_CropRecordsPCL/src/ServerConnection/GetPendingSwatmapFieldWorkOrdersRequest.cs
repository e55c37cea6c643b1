/*
 * Requests one page of pending SwatMap field work orders, given a starting offset and a limit. It
 * returns the result DTO, or null when the request wrapper reports failure.
 */
namespace CropRecordsPCL.ServerConnection;

public static class GetPendingSwatmapFieldWorkOrdersRequest
{
    public static async Task<GetPendingSwatmapFieldWorkOrdersResultDTO?> GetPendingSwatmapFieldWorkOrders(this MELLAREXServerConnection serverConnection, int startingOffset, int limit)
    {
        // Both numbers are copied into the request unchecked, so zero or negative values reach the
        // server as given.
        GetPendingSwatmapFieldWorkOrdersRequestDTO request = new GetPendingSwatmapFieldWorkOrdersRequestDTO()
        {
            StartingOffset = startingOffset,
            Limit = limit,

        };

        var result = await serverConnection.SimpleServerRequest<GetPendingSwatmapFieldWorkOrdersRequestDTO, GetPendingSwatmapFieldWorkOrdersResultDTO>(request).ConfigureAwait(false);

        if (!result.Success)
            return null;

        return result.Result;
    }
}
