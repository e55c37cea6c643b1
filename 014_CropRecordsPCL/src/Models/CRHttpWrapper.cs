using System.Diagnostics;
using System.Net;
using System.Net.Http.Headers;
using System.Text;
using CropRecordsPCL.Http;
using CropRecordsPCL.Sync;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using NodaTime.Serialization.JsonNet;

namespace CropRecordsPCL.Models;

/// <summary>
/// This class wraps all the JSON calls for the project so low-level http code can be replaced in one place
/// </summary>
public class CRHttpWrapper
{
    //The logger for logging errors and information
    private readonly ILogger<CRHttpWrapper> _logger;

    //a reference to the core io object
    private readonly ICRIO _crio;

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="logger">Logger object that is used for tracing</param>
    /// <param name="crio">Core IO class provides information to connect to CropRecords API</param>
    public CRHttpWrapper(ILogger<CRHttpWrapper> logger, ICRIO crio)
    {
        _logger = logger;
        _crio = crio;
    }

    /// <summary>
    /// Generic method that is used to send a POST request to the CropRecords API
    /// </summary>
    /// <param name="requestURI">complete URI to the API call</param>
    /// <param name="args">object that is to be serialized as the post data text</param>
    /// <param name="wrappedRequest">flag to tell if the args should be wrapped into a JsonDataTemplate object for transimission to the server</param>
    /// <param name="wrappedResponse">flag to tell if the response should be parsed from a JsonData object</param>
    /// <param name="rawResponse">flag to tell if the result should be the raw JSON string</param>
    /// <param name="requestTimeout__ms">the request timeout value</param>
    /// <param name="optionalAuthToken">the JWT auth token for the request</param>
    /// <typeparam name="T">the type that is to be returned</typeparam>
    /// <returns>PostResult object</returns>
    public virtual PostRequestResult PostRequest<T>(string requestURI, object? args, bool wrappedRequest, bool wrappedResponse, bool rawResponse, int requestTimeout__ms, string? optionalAuthToken = null)
    {
        // Every failure is caught below and reported through the result object, so callers check
        // Errors instead of catching exceptions.
        var retval = new PostRequestResult();

        try
        {
            //create the new request object
            var request = (HttpWebRequest)WebRequest.Create(requestURI);

            //setup the default parameters for the request
            request.Method = "POST";
            request.KeepAlive = true;
            request.ContentType = "application/json; charset=utf-8";
            request.Accept = "json";

            //set the timeout
            if (requestTimeout__ms != 0)
            {
                // Zero keeps the HttpWebRequest default timeout; any other value, including a
                // negative one, is passed to Timeout as milliseconds.
                request.Timeout = requestTimeout__ms;
            }

            if (optionalAuthToken != null)
            {
                request.Headers.Add("Authorization", "Bearer " + optionalAuthToken);
            }

            //add the data to the request
            if (args != null)
            {
                var jsonObjectData = JsonConvert.SerializeObject(args);
                var postData = "";
                // When wrapped, the body is the args JSON carried as a string inside a
                // JsonDataTemplate, so it is serialized twice and the inner JSON arrives escaped.
                if (wrappedRequest)
                {
                    var wrapped = new JsonDataTemplate
                    {
                        jsondata = jsonObjectData
                    };
                    postData = JsonConvert.SerializeObject(wrapped);
                }
                else
                {
                    postData = jsonObjectData;
                }

                using (var streamWriter = new StreamWriter(request.GetRequestStream()))
                {
                    streamWriter.Write(postData);
                }
            }
            else
            {
                // With no args there is no body, so the length is set to zero explicitly before
                // the request is sent.
                request.ContentLength = 0;
            }

            // GetResponse throws a WebException for non-success status codes, so those land in the
            // catch and HttpStatusCode stays unset.
            using (var response = (HttpWebResponse)request.GetResponse())
            {
                var reader = new StreamReader(response.GetResponseStream()!);
                var result = reader.ReadToEnd();

                retval.HttpStatusCode = response.StatusCode;

                if (rawResponse)
                {
                    retval.Result = result;
                }
                else
                {
                    if (wrappedResponse)
                    {
                        var settings = new JsonSerializerSettings();
                        // NodaTime settings apply only to the wrapped path; the unwrapped path
                        // below deserializes with default settings.
                        settings.ConfigureForNodaTime(NodaTime.DateTimeZoneProviders.Tzdb);

                        // A wrapped response is a JSON string whose content is itself JSON, so it
                        // is decoded to a string first and then to T.
                        var unwrappedResult = JsonConvert.DeserializeObject<string>(result);
                        // A JSON null payload leaves Result unset rather than failing.
                        if (unwrappedResult != null)
                        {
                            retval.Result = JsonConvert.DeserializeObject<T>(unwrappedResult, settings);
                        }
                    }
                    else
                    {
                        retval.Result = JsonConvert.DeserializeObject<T>(result);
                    }
                }

                response.Close();
            }
        }
        catch (Exception ex)
        {
            retval.Errors = true;
            retval.ErrorMessage = ex.ToString();
            _logger?.LogError($"CRDataContext-->PostRequest Error23499 {requestURI} {ex.ToString()}");
            // Every exception, including a deserialization error, is flagged as CouldNotConnect.
            retval.CouldNotConnect = true;
        }

        return retval;
    }

    /// <summary>
    /// Generic method that is used to send a POST request to the CropRecords API using the async HttpClient method which will perform better than the HttpWebRequest
    /// </summary>
    /// <param name="requestURI">complete URI to the API call</param>
    /// <param name="args">object that is to be serialized as the post data text</param>
    /// <param name="wrappedRequest">flag to tell if the args should be wrapped into a JsonDataTemplate object for transimission to the server</param>
    /// <param name="wrappedResponse">flag to tell if the response should be parsed from a JsonData object</param>
    /// <param name="rawResponse">flag to tell if the result should be the raw JSON string</param>
    /// <param name="cancellationToken">Cancellation token for the async call</param>
    /// <param name="optionalAuthToken">the JWT auth token for the request</param>
    /// <typeparam name="T">the type that is to be returned</typeparam>
    /// <returns>PostResult object</returns>
    public async Task<PostRequestResult> PostRequestAsync<T>(string requestURI, object? args, bool wrappedRequest, bool wrappedResponse, bool rawResponse, CancellationToken cancellationToken, string? optionalAuthToken = null)
    {
        // Only HttpRequestException is caught here; a timeout, cancellation or deserialization
        // error propagates to the caller.
        var retval = new PostRequestResult();
        var stopwatch = new Stopwatch();
        try
        {
            using var httpClient = new HttpClient();
            //set the timeout
            httpClient.Timeout = TimeSpan.FromMinutes(5);

            if (optionalAuthToken != null)
            {
                httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", optionalAuthToken);
            }

            // With null args an empty JSON-typed body is still posted.
            var theData = string.Empty;
            //add the data to the request
            if (args != null)
            {
                stopwatch.Start(); //start the timer
                var jsonObjectData = JsonConvert.SerializeObject(args);
                if (wrappedRequest)
                {
                    var wrapped = new JsonDataTemplate
                    {
                        jsondata = jsonObjectData
                    };

                    theData = JsonConvert.SerializeObject(wrapped);
                }
                else
                {
                    theData = jsonObjectData;
                }
            }

            // The cancellationToken is not passed to PostAsync, so the call can only end by
            // completion or the five minute timeout.
            var bodyContent = new StringContent(theData,Encoding.UTF8,"application/json");
            stopwatch.Restart();
            var response = await httpClient.PostAsync(requestURI,bodyContent).ConfigureAwait(false);

            // The status code is recorded before EnsureSuccessStatusCode, so a failed call still
            // reports it alongside Errors.
            retval.HttpStatusCode = response.StatusCode;

            stopwatch.Stop();
            Console.WriteLine($"Sending POST request took {stopwatch.ElapsedMilliseconds} ms. request uri is {requestURI}");

            //this will throw an HttpRequestException if the server did not return a success code
            response.EnsureSuccessStatusCode(); 
            var result = await response.Content.ReadAsStringAsync().ConfigureAwait(false);

            stopwatch.Restart();

            var settings = new JsonSerializerSettings();
            settings.ConfigureForNodaTime(NodaTime.DateTimeZoneProviders.Tzdb);

            if (rawResponse)
            {
                retval.Result = result;
            }
            else if (wrappedResponse)
            {
                var unwrappedResult = JsonConvert.DeserializeObject<string>(result);
                // A JSON null wrapped payload gives a null string, which is passed on to the
                // second deserialization as is.
                retval.Result = JsonConvert.DeserializeObject<T>(unwrappedResult!,settings);
            }
            else
            {
                // Unlike the wrapped path, this deserializes without the NodaTime settings.
                retval.Result = JsonConvert.DeserializeObject<T>(result);
            }

            stopwatch.Stop();
        }
        catch (HttpRequestException ex)
        {
            retval.Errors = true;
            retval.ErrorMessage = ex.ToString();
            retval.CouldNotConnect = true;
            _logger?.LogError($"CRDataContext-->PostRequestAsync Error23500{ex.ToString()}");
        }

        return retval;
    }

    /// <summary>
    /// This wraps TryGetRequest in a try
    /// </summary>
    /// <param name="requestURI"></param>
    /// <param name="wrappedResponse"></param>
    /// <param name="cancellationToken"></param>
    /// <param name="timeout"></param>
    /// <typeparam name="T"></typeparam>
    /// <returns></returns>
    public GetRequestResult GetRequest<T>(string requestURI, bool wrappedResponse, CancellationToken cancellationToken, int timeout = 0)
    {
        try
        {
            // All exceptions from the request, including non-success status and bad JSON, become
            // an error result with CouldNotConnect set.
            return TryGetRequest<T>(requestURI, wrappedResponse, timeout);
        }
        catch (Exception ex)
        {
            _logger?.LogError(ex.ToString());
            return new GetRequestResult()
            {
                Errors = true,
                ErrorMessage = ex.ToString(),
                CouldNotConnect =  true
            };
        }
    }

    /// <summary>
    /// This is the actual method
    /// </summary>
    /// <param name="requestURI"></param>
    /// <param name="wrappedResponse"></param>
    /// <param name="timeout"></param>
    /// <typeparam name="T"></typeparam>
    /// <returns></returns>
    private GetRequestResult TryGetRequest<T>(string requestURI, bool wrappedResponse, int timeout)
    {
        var result = new GetRequestResult();

        //create the new request object
        var request = (HttpWebRequest) WebRequest.Create(requestURI);

        //setup the default parameters for the request
        request.Method = "GET";
        request.KeepAlive = true;
        request.ContentType = "application/json; charset=utf-8";
        request.Accept = "json";
        // Only a positive timeout is applied; zero or negative keeps the default.
        if (timeout > 0)
        {
            request.Timeout = timeout;
        }

        using (var response = (HttpWebResponse) request.GetResponse())
        {
            var stream = response.GetResponseStream();
            var reader = new StreamReader(stream!);
            var json = reader.ReadToEnd();

            if (wrappedResponse)
            {
                // The wrapped response is decoded to its inner JSON string before being
                // deserialized as T, without NodaTime settings.
                json = JsonConvert.DeserializeObject<string>(json);
                result.Result = JsonConvert.DeserializeObject<T>(json!);
            }
            else
            {
                result.Result = JsonConvert.DeserializeObject<T>(json);
            }

            response.Close();
            return result;
        }
    }

    /// <summary>
    /// This method responsible for uploading the source file to the remote file system using HttpWebRequest
    /// </summary>
    /// <param name="destinationURL">the URL for the file to upload</param>
    /// <param name="sourceFileName">the local file to be uploaded</param>
    /// <param name="fileSize"></param>
    /// <returns></returns>
    public virtual bool UploadFile(string destinationURL, FilePathApp sourceFileName, long fileSize)
    {
        try
        {
            // Any exception, including a non-OK status thrown from TryUploadFile, is logged and
            // reported as false.
            return TryUploadFile(destinationURL, sourceFileName, fileSize);
        }
        catch (Exception ex)
        {
            var errorMessage = "CRDataContext - UploadFile Error: SourceFileName={0}, DestinationURL={1}, fileSize={2}, ErrorMessage={3} ";
            string logMsg = string.Format(errorMessage, sourceFileName,
                destinationURL, fileSize.ToString(), ex.ToString());
            _logger?.LogError(logMsg);
            return false;
        }
    }

    /// <summary>
    /// This method responsible for uploading the source file to the remote file system using HttpWebRequest
    /// </summary>
    /// <param name="destinationURL">the URL for the file to upload</param>
    /// <param name="sourceFileName">the local file to be uploaded</param>
    /// <param name="fileSize">the size of the file to be uploaded</param>
    /// <returns></returns>
    private static bool TryUploadFile(string destinationURL, FilePathApp sourceFileName, long fileSize)
    {
        //The uploaded file should already be locted on the local device

        if (File.Exists(sourceFileName.ToString()) == false)
        {
            return false;
        }

        // A missing local file or empty URL returns false without logging, unlike thrown failures.
        if (destinationURL == "")
        {
            return false;
        }

        // The whole file is read into memory; fileSize only chooses the timeout and the length
        // sent is the actual byte count.
        var fileContent = File.ReadAllBytes(sourceFileName.ToString());

        var request = (HttpWebRequest)WebRequest.Create(destinationURL);

        //Setup the HTTP request to PUT
        request.Method = "PUT";
        // Timeout steps by declared size: 10 minutes by default, 30 minutes above 5,000,000 bytes,
        // 60 minutes above 10,000,000 bytes.
        request.Timeout = 600000;
        if (fileSize > 5000000)
        {
            request.Timeout = 1800000;
        }

        if (fileSize > 10000000)
        {
            request.Timeout = 3600000;
        }

        request.ContentType = "";
        request.ContentLength = fileContent.Length;

        var dataStream = request.GetRequestStream();
        dataStream.Write(fileContent, 0, fileContent.Length);
        dataStream.Close();

        //will throw web exception
        using (var response = (HttpWebResponse)request.GetResponse())
        {
            // Any status other than 200, including other 2xx codes, is treated as a failed write.
            if (response.StatusCode != HttpStatusCode.OK)
            {
                throw new UnauthorizedAccessException("File not written to " + destinationURL + ".  HTTP status: " + response.StatusCode);
            }

            response.Close();
            return true;
        }
    }

    /// <summary>
    /// This method will download the contents of a file from the API server into a byte array
    /// </summary>
    /// <param name="requestUri">the API url to download the file from</param>
    /// <returns></returns>
    public async Task<Byte[]?> DownloadFileAsByteArray(string requestUri)
    {
        try
        {
            using var httpClient = new HttpClient();
            //set the timeout
            httpClient.Timeout = TimeSpan.FromMinutes(5);
            using var result = await httpClient.GetAsync(requestUri);
            result.EnsureSuccessStatusCode();
            return await result.Content.ReadAsByteArrayAsync();
        }
        catch (Exception ex)
        {
            _logger?.LogError(ex.ToString());
            // Returns null on any failure, including non-success status.
            return default;
        }
    }

    /// <summary>
    /// This method will attempt to download the contents of a file from the API server into a file on the local file system
    /// </summary>
    /// <param name="requestURI">the API url to download the file from</param>
    /// <param name="destinationFileName">the local file path to write the file to</param>
    /// <returns></returns>
    public bool DownloadFile(string requestURI, FilePathApp destinationFileName)
    {
        var retval = false;

        try
        {
            
            var request = WebRequest.CreateHttp(requestURI);
            // we need to fetch a big file, we lengthen the timeout for the response
            // (5 minutes)
            request.Timeout = 5 * 60 * 1000;
            using (var response = (HttpWebResponse)request.GetResponse())
            {
                // The target path is mapped to a device path through ICRIO before the file is
                // created, overwriting any existing file.
                using (var outputStream = File.Create(_crio.Path.GetFilePathDevice(destinationFileName).ToString()))
                {
                    using (var inputStream = response.GetResponseStream()!)
                    {
                        inputStream.CopyTo(outputStream);
                        // On failure after File.Create the partly written file is left in place
                        // while false is returned.
                        retval = true;
                    }
                }

                response.Close();
            }
        }
        catch (Exception ex)
        {
            _logger?.LogError(ex.ToString());
            retval = false;
        }

        return retval;
    }

    /// <summary>
    /// This method writes the contents of the source file to the API at whatever location is passed in
    /// </summary>
    /// <param name="requestURI">The API location to write the file to</param>
    /// <param name="method">any extra method information</param>
    /// <param name="sourceFileName">the local file to be read and written</param>
    /// <returns></returns>
    public CRFileUploadStatus UploadFileAsync(string requestURI, string method, FilePathApp sourceFileName)
    {
        var status = new CRHttpFileUpload();
        // This returns the status of a started upload and is not awaitable despite its name.
        return status.StartUpload(requestURI, method, sourceFileName.ToString());
    }
}
