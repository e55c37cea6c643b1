/*
 * Wraps a payload together with its HTTP status and error details.
 */
using System.Net;

namespace CropRecordsPCL.Models;

public class OperationResult<T> : IResult<T>, IResultProperties
{
    public  T? Data { get; set; }
    public HttpStatusCode Status { get; set; }
    /// <summary>
    /// Requires a 2xx status, non-null Data, no Errors (null counts as none) and an empty
    /// ErrorMessage.
    /// </summary>
    public bool Succeeded => (int) Status is >= 200 and <= 299 && Data != null && (Errors?.Length ?? 0) == 0 && ErrorMessage == string.Empty;

    public bool Failed => !Succeeded;
    public string ErrorMessage { get; set; } = string.Empty;
    public string[]? Errors { get; set; } = [];
}
