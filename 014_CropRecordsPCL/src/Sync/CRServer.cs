/*
 * Client for a crop-records web API. It is built from a ServerInfo base URL and derives the API
 * root once in the constructor; each request method then appends its own path and query string to
 * that root. Calls go through the shared CRHttpWrapper, except UploadDiagnosticsFile, which
 * streams the file itself with HttpWebRequest and tries up to three times. Most methods catch
 * exceptions, log them through the optional logger, and return an error-flagged, empty or null
 * result instead of throwing. The rest of the file holds the request and reply shapes for these
 * server calls, plus ServerInfo.
 */
using CropRecordsPCL.Sync;
using CropRecordsPCL.Models;
using Microsoft.Extensions.Logging;
using Microsoft.Identity.Client;
using Newtonsoft.Json;
using NLog.LayoutRenderers.Wrappers;
using OneOf.Types;
using System.Net;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Threading;
using static System.Net.WebRequestMethods;
using static LandMapRLibrary.RestServiceClient.LandMapRRestServiceClient;
using CropRecordsPCL.Sync.ElnoRex.GetAdminElnoRexAreaMapped;


namespace CropRecordsPCL.Sync
{
    public class CropRecordsServer
    {
        /// <summary>
        /// Nullable, and every log call uses ?., so a null logger just drops messages.
        /// </summary>
        private readonly ILogger<CropRecordsServer>? _logger;
        /// <summary>
        /// File-system abstraction used only by UploadLorbeBexCSV, to build paths, create the temp
        /// folder and gzip.
        /// </summary>
        private readonly ICRIO _crIO;
        /// <summary>
        /// Supplies the root folder under which each CSV upload gets its own GUID-named folder.
        /// </summary>
        private readonly ITempDirectoryPaths _tempDirectoryPaths;
        /// <summary>
        /// Shared HTTP helper used by every call except UploadDiagnosticsFile.
        /// </summary>
        private CRHttpWrapper _httpWrapper;

        /// <summary>
        /// Registers a new account. The user name doubles as the primary email, and the version
        /// text is URL-encoded into the query. The wrapper's error flag and message are copied onto
        /// the result, whose Result holds the server's reply.
        /// </summary>
        public CreateUserAccountResult CreateUserAccount(
            string userName,
            string password,
            string clientDeviceVersion,
            string firstName,
            string lastName,
            string timeZone,
            string userType)
        {
            CreateUserAccountResult result = new CreateUserAccountResult();

            string edCD = System.Net.WebUtility.UrlEncode(clientDeviceVersion);

            string uri = ApiURL + string.Format("/User/CreateUserAccount?clientdeviceversion={0}&accesskey=ACCESS_KEY_PLACEHOLDER", edCD);

            try
            {
                ServerSync_CreateUserRequest_V1 request = new ServerSync_CreateUserRequest_V1();

                request.Email1  = userName;
                request.FirstName  = firstName;
                request.LastName = lastName;
                request.Password = password;
                request.UserName = userName;
                request.UserType = userType;
                request.TimeZone = timeZone;

                // The wrapper hands the reply back as object and it is cast to the expected type.
                // A null httpResult, or a reply of another type, throws and lands in the catch
                // below.
                Http.PostRequestResult httpResult = _httpWrapper.PostRequest<ServerSync_CreateUserResult_V1>(uri, request, false, false, false, 0);

                ServerSync_CreateUserResult_V1 serverResult = (ServerSync_CreateUserResult_V1)httpResult.Result;

                // Errors and ErrorMessage come from the wrapper, not from the server reply object,
                // which has its own Success and ErrorMessage.
                result.Errors = httpResult.Errors;
                result.ErrorMessage = httpResult.ErrorMessage;

                result.Result = serverResult;
            }
            catch (Exception ex)
            {
                // On any exception Result stays null, so callers should check Errors before
                // reading it.
                result.Errors = true;
                result.ErrorMessage = ex.ToString();
                _logger?.LogError($"CropRecordsServer-CreateUserAccount Error:{ex}");
            }

            return result;
        }


    

        /// <summary>
        /// Fixed at construction from BaseURL; see GetAPIURLFromBaseURL.
        /// </summary>
        public string ApiURL { get; }

        public string BaseURL { get; } = "";

        /// <summary>
        /// BaseURL must be assigned before ApiURL, because the API root is derived from it.
        /// </summary>
        public CropRecordsServer(ILogger<CropRecordsServer> logger, CRHttpWrapper httpWrapper, ServerInfo serverInfo, ICRIO crIO, ITempDirectoryPaths tempDirectoryPaths)
        {
            _logger                 = logger;
            _crIO                   = crIO;
            _tempDirectoryPaths     = tempDirectoryPaths;
            _httpWrapper            = httpWrapper;
            BaseURL                 = serverInfo.BaseURL;
            ApiURL                  = GetAPIURLFromBaseURL(this.BaseURL);
        }

        /// <summary>
        /// Appends "/api" when the base URL contains localhost in any letter case, and "/api1"
        /// otherwise. For example, an empty base (the ServerInfo default) gives "/api1", while a
        /// base containing "LocalHost" gives base + "/api".
        /// </summary>
        public static string GetAPIURLFromBaseURL(string baseURL)
        {
            return baseURL + "/" + (baseURL.ToLower().Contains("localhost") ? "api" : "api1");
        }

        /// <summary>
        /// Posts the user and device ID lists, asks the wrapper for the raw reply text, and
        /// deserializes it here. On an error flag or an exception it returns a new DTO with Success
        /// false and empty lists, so Success is the caller's only failure signal.
        /// </summary>
        public async System.Threading.Tasks.Task<ServerSync_GetUserDeletionStatusFoUsers_Result_DTO> GetUserDeletionStatusForUsers(List<Guid> userIDs, List<Guid> clientDeviceIDs, int timeout = 0)
        {
            string url = $"{ApiURL}/Login/UsersDeletionStatus";
            ServerSync_GetUserDeletionStatusFoUsers_Request_DTO request = new ServerSync_GetUserDeletionStatusFoUsers_Request_DTO() { UserIDs = userIDs, ClientDeviceIDs = clientDeviceIDs };

            try
            {
                CropRecordsPCL.Http.PostRequestResult result = await _httpWrapper.PostRequestAsync<String>(url, request, false, false, true, CancellationToken.None).ConfigureAwait(false);

                // String was requested as the reply type, so Result holds the JSON text rather
                // than a typed object.
                if (!result.Errors)
                {
                    return JsonConvert.DeserializeObject<ServerSync_GetUserDeletionStatusFoUsers_Result_DTO>((String)result.Result);
                }
            }
            catch (Exception ex)
            {
                _logger?.LogError($"CropRecordsServer-UploadLogFile Error:{ex}");
            }
            return new ServerSync_GetUserDeletionStatusFoUsers_Result_DTO();
        }

        /// <summary>
        /// Sends a file to the server for the named target. Returns the wrapper's upload status, or
        /// null if the upload call throws.
        /// </summary>
        public CropRecordsPCL.Models.CRFileUploadStatus UploadLorbeBexCSV(string lorbeBexName, FilePathApp sourceFilePath)
        {
            CropRecordsPCL.Models.CRFileUploadStatus result = null;

            // If the file isn't already gzipped, then create a temporary gzipped copy 
            FilePathApp fileSendPath = sourceFilePath;
            
            // The extension match ignores case, so .CSV is also compressed. Any other extension,
            // including .gz, is sent unchanged.
            if (System.IO.Path.GetExtension(fileSendPath.ToString()).ToLower() == ".csv")
            {
                // A fresh GUID folder per call keeps uploads of files with the same name from
                // overwriting each other's compressed copy.
                FilePathApp uploadTempDir   = _crIO.Path.Combine(_tempDirectoryPaths.TempDirectory, new FilePathApp(Guid.NewGuid().ToString()));
                
                _crIO.Directory.CreateDirectory(uploadTempDir);

                // For example, data.csv becomes data.csv.gz inside that folder.
                FilePathApp gzipedPath      = _crIO.Path.Combine(uploadTempDir, new FilePathApp(System.IO.Path.GetFileName(sourceFilePath.ToString()) + ".gz"));

                _crIO.File.GZip(sourceFilePath, gzipedPath);

                fileSendPath = gzipedPath;
            }

            //***************************
            // Make the uri used to put the file
            //***************************
            string srv      = System.Net.WebUtility.UrlEncode(lorbeBexName);
            // The name is taken from the file actually sent, so a compressed upload reports
            // data.csv.gz.
            string dfn      = System.Net.WebUtility.UrlEncode(_crIO.Path.GetFileName(fileSendPath));

            string uri = ApiURL + string.Format("/LorbeBexIOT/uploadcsv2?accesscode=ACCESS_CODE_PLACEHOLDER&sb={0}&dfn={1}", srv, dfn);

            //***************************
            // Upload the file
            //***************************
            try
            {
                // Only the upload sits inside the try. Failures while building paths, creating the
                // folder or gzipping propagate to the caller.
                result = _httpWrapper.UploadFileAsync(uri, "PUT", fileSendPath);
            }
            catch (Exception ex)
            {
                result = null;
                _logger?.LogError($"CropRecordsServer-UploadLorbeBexCSV Error:{ex}");
            }

            return result;
        }

        /// <summary>
        /// Asks the server whether a newer client exists. On success the server's reply object
        /// replaces the local result outright, so its own Errors and messages are what the caller
        /// sees.
        /// </summary>
        public CheckForUpdatesResult CheckForUpdates(string userNameOrID, string password, string clientDeviceID, string platform, string currentVersion)
        {
            CheckForUpdatesResult result = new CheckForUpdatesResult();

            //***************************
            // Make the uri used to check for updates
            //***************************
            string username =       userNameOrID == "" | userNameOrID == null ? "Unknown" : System.Net.WebUtility.UrlEncode(userNameOrID);
            // A null or empty user name, platform or version becomes "Unknown"; otherwise the
            // value is URL-encoded. The | operator evaluates both comparisons, and == on strings
            // accepts null.
            string edPlatform =     platform == "" | platform == null ? "Unknown" : System.Net.WebUtility.UrlEncode(platform);
            string edCurrentVersion = currentVersion == "" | currentVersion == null ? "Unknown" : System.Net.WebUtility.UrlEncode(currentVersion);
            string passwordHash =   "Unknown";
            // Only the empty string maps to Guid.Empty. Any other value goes into the query
            // unencoded, and null becomes empty text in the interpolated string.
            string deviceID =       clientDeviceID == "" ? Guid.Empty.ToString()  : clientDeviceID;

            string uri=             $"{ApiURL}/Updates/CheckForUpdates?username={username}&passwordhash={passwordHash}&clientdeviceid={deviceID}&platform={edPlatform}&currentversion={edCurrentVersion}";

            //***************************
            // Check for updates
            //***************************
            try
            {
                // There is no request body; all parameters travel in the query string.
                Http.PostRequestResult httpResult = _httpWrapper.PostRequest<CheckForUpdatesResult>(uri, null, false, false, false, 0);

                // A null wrapper result, a failed connection or a null reply each set Errors and
                // leave ErrorMessage empty.
                if (httpResult == null)
                {
                    result.Errors = true;
                }
                else
                {
                    if (httpResult.CouldNotConnect)
                    {
                        result.Errors = true;
                    }
                    else
                    {
                        CheckForUpdatesResult? checkForUpdatesResult = (CheckForUpdatesResult?)httpResult.Result;
                        if (checkForUpdatesResult != null)
                        {
                            result = checkForUpdatesResult;
                        }
                        else
                        {
                            result.Errors = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception, including an invalid cast of the reply, keeps the default result
                // with Errors set and the exception text as the message.
                result.Errors = true;
                result.ErrorMessage = ex.ToString();
                _logger?.LogError($"CropRecordsServer-CheckForUpdates Error:{ex}");
            }

            return result;
        }

        /// <summary>
        /// Built on BaseURL, not ApiURL, and the name is appended without encoding: "Setup.exe"
        /// gives BaseURL + "/Updates/Windows/Setup.exe".
        /// </summary>
        public string GenerateSetupFileDownloadPath(string setupFileName)
        {
            return BaseURL + "/Updates/Windows/" + setupFileName;
        }

        /// <summary>
        /// Streams a local file to the diagnostics endpoint with a PUT, trying at most three times.
        /// Returns true only on a 200 OK reply.
        /// </summary>
        public async Task<bool> UploadDiagnosticsFile(Guid userID, string sourceFilePath)
        {
            string dfn = System.Net.WebUtility.UrlEncode(System.IO.Path.GetFileName(sourceFilePath));
                    
            string requestURI = ApiURL + "/diagnostics/uploadfiles?accesscode=ACCESS_CODE_PLACEHOLDER&fn=" + dfn;

            const int maxRetries = 3;
            
            for (int attempt = 1; attempt <= maxRetries; attempt++)
            {
                try
                {
                    // The length is re-read on every attempt, so the header matches the file as it
                    // stands at that moment.
                    var fileInfo = new FileInfo(sourceFilePath);
                    long contentLength = fileInfo.Length;
                    
                    // The overall timeout below is the larger of 600000 ms and one ms per KB. A
                    // 100 MB file (102400 KB) keeps 600000 ms, while a 1 GB file (1048576 KB) gets
                    // 1048576 ms, about 17.5 minutes.
                    HttpWebRequest request = (HttpWebRequest)HttpWebRequest.Create(requestURI);
                    request.Method = "PUT";
                    
                    // Use larger synchronous timeout instead of async operations
                    request.Timeout = Math.Max(600000, (int)(contentLength / 1024)); // 10 min or ~1ms per KB
                    
                    // This limit applies to each read or write on the streams, separately from the
                    // overall Timeout.
                    request.ReadWriteTimeout = 300000; // 5 minutes for read/write operations
                    request.ContentType = "";
                    request.ContentLength = contentLength;
                    // With buffering off and SendChunked false, the body goes straight out and
                    // must be exactly ContentLength bytes.
                    request.AllowWriteStreamBuffering = false;
                    
                    request.SendChunked = false;
                    
                    using (var fileStream = new FileStream(sourceFilePath, FileMode.Open, FileAccess.Read))
                    using (var requestStream = request.GetRequestStream())
                    {
                        // Copies in 8 KB blocks, so memory use stays flat whatever the file size.
                        byte[] buffer = new byte[8192];
                        int bytesRead;
                        
                        while ((bytesRead = fileStream.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            requestStream.Write(buffer, 0, bytesRead);
                        }
                    }
                    
                    // GetResponse throws WebException for error status codes, so the else branch
                    // sees only other non-error codes. On attempts 1 and 2 those loop again at
                    // once, without the retry delay.
                    using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                    {
                        if (response.StatusCode == HttpStatusCode.OK)
                        {
                            return true;
                        }
                        else
                        {
                            _logger?.LogError($"CropRecordsServer-UploadLogFile Attempt {attempt} failed with status: {response.StatusCode}");
                            if (attempt == maxRetries) return false;
                        }
                    }
                }
                catch (Exception ex) when (attempt < maxRetries && IsRetriableException(ex))
                {
                    // The filter lets only retriable failures on attempts 1 and 2 reach here,
                    // waiting 1 s and then 2 s. Any other failure, or any failure on attempt 3,
                    // falls to the next catch and returns false.
                    _logger?.LogError($"CropRecordsServer-UploadLogFile Attempt {attempt} failed, retrying: {ex}");
                    await Task.Delay(1000 * attempt);
                }
                catch (Exception ex)
                {
                    _logger?.LogError($"CropRecordsServer-UploadLogFile Error on attempt {attempt}: {ex}");
                    return false;
                }
            }
            
            return false;
        }

        /// <summary>
        /// Treats closed, timed-out or refused WebException connections, HttpRequestException,
        /// TaskCanceledException, and exceptions wrapping a socket connection reset as transient. A
        /// WebException with any other status, such as ProtocolError, returns false before the
        /// inner-exception check runs.
        /// </summary>
        private bool IsRetriableException(Exception ex)
        {
            // Check for connection closed/timeout errors that might be retriable
            if (ex is WebException webEx)
            {
                return webEx.Status == WebExceptionStatus.ConnectionClosed ||
                       webEx.Status == WebExceptionStatus.Timeout ||
                       webEx.Status == WebExceptionStatus.ConnectFailure;
            }
            
            return ex is HttpRequestException ||
                   ex is TaskCanceledException ||
                   (ex.InnerException as System.Net.Sockets.SocketException)?.SocketErrorCode == System.Net.Sockets.SocketError.ConnectionReset;
        }
    }

    /// <summary>
    /// Result stays null when the call throws, and Errors and ErrorMessage mirror the HTTP
    /// wrapper's.
    /// </summary>
    public class CreateUserAccountResult
    {
        public bool Errors;
        public string ErrorMessage = "";
        public ServerSync_CreateUserResult_V1 Result;
    }

    /// <summary>
    /// OptIn serialization sends only [JsonProperty] members. Fields the caller leaves unset go out
    /// as empty strings, and ShowInDirectory as false.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_CreateUserRequest_V1
    {
        [JsonProperty] public string UserName { get; set; } = "";
        [JsonProperty] public string Password { get; set; } = "";
        [JsonProperty] public string UserType { get; set; } = "";
        [JsonProperty] public string FirstName { get; set; } = "";
        [JsonProperty] public string LastName { get; set; } = "";
        [JsonProperty] public string AddressLine1 { get; set; } = "";
        [JsonProperty] public string AddressLine2 { get; set; } = "";
        [JsonProperty] public string City { get; set; } = "";
        [JsonProperty] public string Province { get; set; } = "";
        [JsonProperty] public string PostalCode { get; set; } = "";
        [JsonProperty] public string Email1 { get; set; } = "";
        [JsonProperty] public string Email2 { get; set; } = "";
        [JsonProperty] public string HomePhone { get; set; } = "";
        [JsonProperty] public string BusinessPhone { get; set; } = "";
        [JsonProperty] public string Cellular { get; set; } = "";
        [JsonProperty] public string Fax { get; set; } = "";
        [JsonProperty] public string TimeZone { get; set; } = "";
        [JsonProperty] public bool ShowInDirectory { get; set; } = false;
    }

    /// <summary>
    /// UserID stays Guid.Empty and the strings stay empty unless the server sends values.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_CreateUserResult_V1
    {
        [JsonProperty] public bool Success { get; set; }
        [JsonProperty] public bool UserAlreadyExists { get; set; }
        [JsonProperty] public bool InvalidUserName { get; set; }
        [JsonProperty] public string UserName { get; set; } = "";
        [JsonProperty] public Guid UserID { get; set; } = Guid.Empty;
        [JsonProperty] public string ErrorMessage { get; set; } = "";
    }


    public class JsonDataTemplate
    {
        public string jsondata = "";
    }

/// <summary>
/// There is no JsonObject attribute, so Newtonsoft's default rules include every public property.
/// Both lists start empty.
/// </summary>
public class ServerSync_GetUserDeletionStatusFoUsers_Request_DTO
{
    public ServerSync_GetUserDeletionStatusFoUsers_Request_DTO()
    {
    }

    public List<Guid> UserIDs { get; set; } = new List<Guid>();
    public List<Guid> ClientDeviceIDs { get; set; } = new List<Guid>();
}

/// <summary>
/// This default instance is also what GetUserDeletionStatusForUsers returns on failure: Success
/// false, empty status text and empty lists.
/// </summary>
public class ServerSync_GetUserDeletionStatusFoUsers_Result_DTO
{
    public ServerSync_GetUserDeletionStatusFoUsers_Result_DTO()
    {
    }

    public bool Success { get; set; }
    public string AccountDeletionStatus { get; set; } = "";
    public List<ServerSync_GetUserDeletionStatusFoUsers_User_Result_DTO> UserStatus { get; set; } = new List<ServerSync_GetUserDeletionStatusFoUsers_User_Result_DTO>();
    public List<ServerSync_GetClientDeviceDeletionStatusForUsers_ClientDevice_Result_DTO> ClientDeviceStatus { get; set; } = new List<ServerSync_GetClientDeviceDeletionStatusForUsers_ClientDevice_Result_DTO>();
}

public class ServerSync_GetUserDeletionStatusFoUsers_User_Result_DTO
{
    public ServerSync_GetUserDeletionStatusFoUsers_User_Result_DTO()
    {
    }

    public Guid UserID { get; set; } = Guid.Empty;
    public string AccountDeletionStatus { get; set; } = "";
}


public class ServerSync_GetClientDeviceDeletionStatusForUsers_ClientDevice_Result_DTO
{
    public ServerSync_GetClientDeviceDeletionStatusForUsers_ClientDevice_Result_DTO()
    {
    }

    public Guid ClientDeviceID { get; set; } = Guid.Empty;
    public bool Decommissioned { get; set; }
}


/// <summary>
/// Carries no data; the request body is just an empty object.
/// </summary>
public class ServerSync_GetAccountDeletionStatus_Request_DTO
{
    public ServerSync_GetAccountDeletionStatus_Request_DTO()
    {
    }
}

public class ServerSync_GetAccountDeletionStatus_Result_DTO
{
    public ServerSync_GetAccountDeletionStatus_Result_DTO()
    {
    }

    public bool Success { get; set; }
    public string AccountDeletionStatus { get; set; } = "";
}


public class ServerSync_RequestAccountDeletion_Request_DTO
{
    public ServerSync_RequestAccountDeletion_Request_DTO()
    {
    }

    
}

/// <summary>
/// The reply holds only a success flag, false unless the server sets it.
/// </summary>
public class ServerSync_RequestAccountDeletion_Result_DTO
{
    public ServerSync_RequestAccountDeletion_Result_DTO()
    {
    }

    public bool Success { get; set; }
}



/// <summary>
/// BaseURL defaults to empty text, which makes the API root "/api1".
/// </summary>
public class ServerInfo
{
    public string BaseURL = "";

    public ServerInfo()
    {
    }

    public ServerInfo(string baseURL)
    {
        BaseURL = baseURL;
    }
}

}
