/*
 * Extension method that reports the caller's current version and platform strings to the server.
 * It returns the response DTO, or null when the wrapper's Success is false.
 */
namespace CropRecordsPCL.ServerConnection
{
    public static class LastAccessedRequest
    {
        public static async Task<LastAccessedResultDTO> LastAccessed(
            this MELLAREXServerConnection serverConnection,
            string currentVersion,
            string platform
        )
        {
            var request = new LastAccessedRequestDTO()
            {
                CurrentVersion = currentVersion,
                Platform = platform
            };

            var result = await serverConnection.SimpleServerRequest<LastAccessedRequestDTO, LastAccessedResultDTO>(request, CancellationToken.None).ConfigureAwait(false);
            // LastAccessedResultDTO has no Success member, so a non-null return must be judged by
            // its Errors flag.
            if (!result.Success) return null;
            return result.Result;
        }
    }
}
