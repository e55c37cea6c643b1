/*
 * HTTP response exposing its status code and body stream. It can be closed directly and is also
 * IDisposable.
 */
using System;
using System.Net;

namespace CropRecordsPCL.Http
{
    public interface ICRHttpWebResponse : IDisposable
    {
        HttpStatusCode StatusCode { get; }
        System.IO.Stream GetResponseStream();
        void Close();
    }
}
