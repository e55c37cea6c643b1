/*
 * Fetches a URI's whole body into memory, writes it to a file, and reports success as true or
 * false.
 */
namespace CropRecordsClientDB.Http
{
    public static class HttpUtils
    {
        /// <summary>
        /// One client is shared by all calls, each allowed up to five minutes.
        /// </summary>
        private static readonly HttpClient HttpClient = new HttpClient()
        {
            Timeout = TimeSpan.FromMinutes(5)
        };

        public static async Task<bool> DownloadFromUriAsync(string requestUri, string destinationFileName)
        {
            try
            {
                // Any failure, such as network errors, a non-success status or a failed file
                // write, ends in the catch and returns false.
                var fileBytes = await HttpClient.GetByteArrayAsync(requestUri);
                await File.WriteAllBytesAsync(destinationFileName, fileBytes);

                return true;
            }
            catch (Exception)
            {
                //ignore
                return false;
            }
        }
    }
}
