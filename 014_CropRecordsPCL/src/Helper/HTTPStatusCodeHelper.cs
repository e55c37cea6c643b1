using System.Net;

namespace CropRecordsPCL.Helper
{
    /// <summary>
    /// helpers to simplify interpreting the http status codes
    /// </summary>
    public class HttpStatusCodeHelper
    {
        /// <summary>
        /// Only 401 means the token is invalid. A null code or 403 gives false.
        /// </summary>
        public static bool StatusCodeMeansTokenIsInvalid(HttpStatusCode? statusCode) =>
            statusCode is HttpStatusCode.Unauthorized;
    }
}
