/*
 * Uploads data to the field platform in two steps. First a POST to /uploads announces the content
 * type, base64 MD5 hash and byte length, then the returned upload id is used to PUT the raw bytes
 * in one ranged request. Both public methods share this path through PostUploadData, and every
 * request is built by CreateHttpRequestMessage with the bearer token and API key. Status codes map
 * the same way at each step: 401 raises AuthenticationException, 429 raises
 * TooManyRequestsException, and anything unexpected raises a general Exception. A caught
 * WebException goes to HandleWebExceptionAsync, which can leave the result null.
 */
using System.Dynamic;
using System.Net;
using System.Net.Http.Headers;
using System.Security.Authentication;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;
using NLog;
using CropRecordsPCL.ClimateFieldView;

namespace RenraTec.ClimateFieldView
{
    public class ClimateFieldViewApiClient
    {
        #region Private Fields

        /// <summary>
        /// Page size sent as x-limit on each paged GET built by
        /// CreateHttpGetRequestMessageWithNextToken.
        /// </summary>
        private const int TokenRequestLimit = 100;

        #endregion Private Fields

        #region Protected Fields

        protected static readonly Logger logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// One HttpClient is shared by every call in this class and its subclasses, so headers are
        /// set on each HttpRequestMessage rather than on the client.
        /// </summary>
        protected static readonly HttpClient client = new HttpClient();

        #endregion Protected Fields

        #region Protected Constants

        protected const string ApiBaseUri = "https://platform.climate.com/v4";
        /// <summary>
        /// Sent as the x-api-key header on each request built by CreateHttpRequestMessage.
        /// </summary>
        protected const string ApiKey = "<api-key>";

        #endregion Protected Constants

        #region Public Methods

        public static async Task<dynamic?> PostFieldUploadAsync(string data, string accessToken)
        {
            dynamic? returnValue = null;

            var requestUri = ApiBaseUri + "/uploads";
            var httpPost = CreateHttpRequestMessage(HttpMethod.Post, requestUri, accessToken);
            byte[] dataHash;

            // The hash and length are computed over the UTF-8 bytes, which are the same bytes
            // PostUploadData sends, so they agree with the body. For example, "é" is one character
            // but two bytes, giving a length of 2.
            using (var md5 = new MD5CryptoServiceProvider())
            {
                dataHash = md5.ComputeHash(Encoding.UTF8.GetBytes(data));
            }

            var postData = "{\"contentType\":\"application/vnd.climate.field.geojson\",\"md5\":\"" + Convert.ToBase64String(dataHash) + "\",\"length\":" + Encoding.UTF8.GetByteCount(data).ToString() + ",\"metadata\":{\"additionalProp1\":{}}}";

            httpPost.Content = new StringContent(postData, Encoding.UTF8, "application/json");

            try
            {
                var response = await client.SendAsync(httpPost);

                if (response.StatusCode == HttpStatusCode.Created) //201
                {
                    // Only a 201 moves on to the second step; the data is encoded again here so
                    // that exactly the hashed bytes are sent.
                    returnValue = await PostUploadData(Encoding.UTF8.GetBytes(data), accessToken, response);
                }
                else if (response.StatusCode == HttpStatusCode.Unauthorized) //401
                {
                    throw new AuthenticationException();
                }
                else if (response.StatusCode == HttpStatusCode.TooManyRequests) //429
                {
                    throw new TooManyRequestsException();
                }
                else
                {
                    throw new Exception("Unexpected HttpClient response status code: " + response.StatusCode);
                }
            }
            catch (WebException ex)
            {
                await HandleWebExceptionAsync(ex);
            }

            return returnValue;
        }

        public static async Task<dynamic?> PostGeoTiffUploadAsync(byte[] data, string accessToken, Guid sourceId)
        {
            dynamic? returnValue = null;

            var requestUri = ApiBaseUri + "/uploads";
            var httpPost = CreateHttpRequestMessage(HttpMethod.Post, requestUri, accessToken);

            // Binary data is hashed and measured as it is, with no text encoding step.
            var postData = "{\"contentType\":\"image/vnd.climate.rgb.geotiff\",\"md5\":\"" + Convert.ToBase64String(MD5.HashData(data)) + "\",\"length\":" + data.Length + ",\"metadata\":{\"additionalProp1\":{}}}";

            httpPost.Content = new StringContent(postData, Encoding.UTF8, "application/json");

            try
            {
                var response = await client.SendAsync(httpPost);

                if (response.StatusCode == HttpStatusCode.Created) //201
                {
                    returnValue = await PostUploadData(data, accessToken, response);
                }
                else if (response.StatusCode == HttpStatusCode.Unauthorized) //401
                {
                    throw new AuthenticationException();
                }
                else if (response.StatusCode == HttpStatusCode.TooManyRequests) //429
                {
                    throw new TooManyRequestsException();
                }
                else
                {
                    throw new Exception("Unexpected HttpClient response status code: " + response.StatusCode);
                }
            }
            catch (WebException ex)
            {
                await HandleWebExceptionAsync(ex);
            }

            return returnValue;
        }

        #endregion Public Methods

        #region Private Methods

        private static async Task<dynamic?> PostUploadData(byte[] data, string accessToken, HttpResponseMessage uploadRequestResponse)
        {
            dynamic? returnValue = null;

            // The 201 body is read as a JSON string and deserialized to plain text, which strips
            // its quotes and leaves the upload id.
            var uploadId = JsonConvert.DeserializeObject<string>(await ReadResponseAsync(await uploadRequestResponse.Content.ReadAsStreamAsync()));

            var requestUri = ApiBaseUri + "/uploads/" + uploadId;

            var httpPut = CreateHttpRequestMessage(HttpMethod.Put, requestUri, accessToken);
            httpPut.Content = new ByteArrayContent(data);

            // The whole payload goes in one range, so 1000 bytes give "bytes 0-999/1000". An empty
            // array would make the end -1, which the header type rejects.
            httpPut.Content.Headers.ContentRange = new ContentRangeHeaderValue(0, data.Length - 1, data.Length);
            httpPut.Content.Headers.ContentType = new MediaTypeHeaderValue("application/octet-stream");

            try
            {
                var response = await client.SendAsync(httpPut);

                // The PUT accepts 204 as well as 201, and the response body is parsed into an
                // ExpandoObject that becomes the upload result.
                if (response.StatusCode == HttpStatusCode.NoContent || response.StatusCode == HttpStatusCode.Created) //204 or 201
                {
                    var responseString = await ReadResponseAsync(await response.Content.ReadAsStreamAsync());

                    returnValue = JsonConvert.DeserializeObject<ExpandoObject>(responseString);
                }
                else if (response.StatusCode == HttpStatusCode.Unauthorized) //401
                {
                    throw new AuthenticationException();
                }
                else if (response.StatusCode == HttpStatusCode.TooManyRequests) //429
                {
                    throw new TooManyRequestsException();
                }
                else
                {
                    throw new Exception("Unexpected HttpClient response status code: " + response.StatusCode);
                }
            }
            catch (WebException ex)
            {
                await HandleWebExceptionAsync(ex);
            }

            return returnValue;
        }

        /// <summary>
        /// Adds paging headers. x-limit is always 100, and x-next-token is added only when a token
        /// is given, so a null token asks for the first page.
        /// </summary>
        protected static HttpRequestMessage CreateHttpGetRequestMessageWithNextToken(string requestUri, string accessToken, string nextToken)
        {
            var requestMessage = CreateHttpRequestMessage(HttpMethod.Get, requestUri, accessToken);
            requestMessage.Headers.Add("x-limit", TokenRequestLimit.ToString());

            if (nextToken != null)
            {
                requestMessage.Headers.Add("x-next-token", nextToken);
            }

            return requestMessage;
        }

        /// <summary>
        /// Each request asks for JSON and carries the bearer access token and the API key; callers
        /// add content and any extra headers afterwards.
        /// </summary>
        protected static HttpRequestMessage CreateHttpRequestMessage(HttpMethod method, string requestUri, string accessToken)
        {
            var requestMessage = new HttpRequestMessage(method, requestUri);
            requestMessage.Headers.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));
            requestMessage.Headers.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", accessToken);
            requestMessage.Headers.Add("x-api-key", ApiKey);

            return requestMessage;
        }

        /// <summary>
        /// A protocol error that carries an HttpWebResponse has its body read and discarded, is
        /// logged at Info level and is then swallowed, so the calling method returns its null
        /// result. A protocol error without a response is swallowed without logging, and any other
        /// status is rethrown.
        /// </summary>
        protected static async Task HandleWebExceptionAsync(WebException ex)
        {
            if (ex.Status == WebExceptionStatus.ProtocolError)
            {
                HttpWebResponse? response = ex.Response as HttpWebResponse;

                if (response != null)
                {
                    using (var reader = new StreamReader(response.GetResponseStream()))
                    {
                        await reader.ReadToEndAsync();
                        logger.Info(ex, "Recovering from expected ProtocolError | " + System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + System.Reflection.MethodBase.GetCurrentMethod().Name);
                    }
                }
            }
            else
            {
                throw ex;
            }
        }

        /// <summary>
        /// Disposing the reader also disposes the response stream passed in.
        /// </summary>
        protected static async Task<string> ReadResponseAsync(Stream responseStream)
        {
            using (var userinfoResponseReader = new StreamReader(responseStream))
            {
                return await userinfoResponseReader.ReadToEndAsync();
            }
        }

        #endregion Private Methods
    }
}
