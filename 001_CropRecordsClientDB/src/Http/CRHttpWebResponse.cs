/*
 * Wraps an HttpWebResponse behind ICRHttpWebResponse, and every member checks for a null response
 * instead of throwing.
 */
using System.Net;
using CropRecordsPCL.Http;

namespace CropRecordsClientDB.Http
{
    public class CRHttpWebResponse : ICRHttpWebResponse
    {
        public HttpWebResponse httpWebResponse;
        public CRHttpWebResponse(HttpWebResponse httpWebResponse)
        {
            this.httpWebResponse = httpWebResponse;
        }
        public HttpStatusCode StatusCode
        {
            get
            {
                if(httpWebResponse != null)
                {
                    return httpWebResponse.StatusCode;
                }

                // With no response the status reads as BadRequest, so a caller checking for
                // success treats it as a failed request.
                return HttpStatusCode.BadRequest;
            }
        }

        public void Dispose()
        {
            if(httpWebResponse == null)
            {
                return;
            }
            httpWebResponse.Dispose();
        }

        public Stream GetResponseStream()
        {
            if(httpWebResponse == null)
            {
                // Callers must handle a null stream here when no response was wrapped.
                return null;
            }
            return httpWebResponse.GetResponseStream();
        }

        public void Close()
        {
            if(httpWebResponse == null)
            {
                return;
            }
            httpWebResponse.Close();
        }
    }
}
