/*
 * Carries the outcome of a GET call: error text, result object and connection flags.
 */
namespace CropRecordsPCL.Http
{
    public class GetRequestResult
    {
        public string ErrorMessage = "";
        public object Result;
        public bool Errors = false;
        public bool CouldNotConnect = false;
    }
}
