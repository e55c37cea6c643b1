/*
 * Carries the outcome of a POST call, plus the HTTP status code when one is known.
 */
namespace CropRecordsPCL.Http
{
    public class PostRequestResult
    {
        public string ErrorMessage = "";
        public object Result;
        public bool Errors = false;
        public bool CouldNotConnect = false;
        public System.Net.HttpStatusCode? HttpStatusCode = null;
    }
}
