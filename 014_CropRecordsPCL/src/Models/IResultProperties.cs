/*
 * A result envelope holding an HTTP status and error messages, with IResult adding a typed Data
 * payload.
 */
using System.Net;

namespace CropRecordsPCL.Models
{
    public interface IResultProperties
    {
        string[] Errors { get; set; }
        HttpStatusCode Status { get; set; }
    }

    public interface IResult<T> : IResultProperties
    {
        T Data { get; set; }
    }
}
