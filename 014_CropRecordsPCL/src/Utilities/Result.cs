using System.Net;

namespace CropRecordsPCL.Utilities
{
    /// <summary>
    /// The outcome of an operation: its data, or the errors that stopped it, with a status.
    /// </summary>
    public class Result<T>
    {
        public T Data { get; set; }
        public string[] Errors { get; set; } = Array.Empty<string>();
        public string AdditionalDetails { get; set; } = string.Empty;
        public HttpStatusCode Status { get; set; }
    }

    public static class ResultFactory
    {
        public static Result<T> Success<T>(T data, HttpStatusCode status, string additionalDetails)
        {
            return new Result<T> { Data = data, Status = status, AdditionalDetails = additionalDetails };
        }
    }
}
