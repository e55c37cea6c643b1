/*
 * Requests LorbeBex points for one farm, field and source between two dates. Date.ToPostgresDate
 * turns each date into a string before the request is sent.
 */
using CropRecordsPCL.Helper;

namespace CropRecordsPCL.ServerConnection
{
    public static class GetLorbeBexPointsForFarmFieldRangedRequest
    {
        public static async Task<string?> GetLorbeBexPointsForFarmFieldRanged(this MELLAREXServerConnection serverConnection, string farm, string field, string source, DateTime start, DateTime end)
        {
            var dto = new GetLorbeBexPointsForFarmFieldRangedRequestDTO() { Farm = farm, Field = field, Source = source, Start = Date.ToPostgresDate(start), End = Date.ToPostgresDate(end) };
            // No cancellation can be requested from here, and the string reply is returned
            // unchanged.
            var resultAsBytes = await serverConnection.SimpleServerDownloadBytesRequest(dto, System.Threading.CancellationToken.None).ConfigureAwait(false);
            return resultAsBytes;
        }
    }
}
