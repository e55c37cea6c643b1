/*
 * Extension method that sends an empty login request and times the round trip with a Stopwatch. It
 * writes the elapsed milliseconds to the console and returns the response, or null when the
 * wrapper reports failure.
 */
namespace CropRecordsPCL.ServerConnection
{
    public static class Login2Request
    {
        public static async Task<Login2ResultDTO> Login2(
            this MELLAREXServerConnection serverConnection
        )
        {
            var request = new Login2RequestDTO() { };

            var watch = System.Diagnostics.Stopwatch.StartNew();
            var result = await serverConnection.SimpleServerRequest<Login2RequestDTO, Login2ResultDTO>(request, CancellationToken.None).ConfigureAwait(false);
            // The watch is stopped before logging, so the printed figure covers only the awaited
            // request.
            watch.Stop();
            Console.WriteLine($"Login2 took {watch.ElapsedMilliseconds} ms");


            if (!result.Success) return null;
            return result.Result;
        }
    }
}
