/*
 * Base class for a client of a file sync service reached through inter-process requests.
 * Subclasses supply the connection and the transport in SimpleIPCRequest. Each public helper
 * builds one request DTO, serializes it to JSON with Newtonsoft, sends it under a fixed request
 * name and deserializes the reply into the matching result DTO. Every helper catches all
 * exceptions and returns a fallback instead: an empty string, false, null, Guid.Empty, or a result
 * marked unsuccessful. Helpers without a result simply return, so callers must check the fallbacks
 * where a result exists.
 */
using CropRecordsClientDB_Standard.FileSyncService;
using CropRecordsClientDB_Standard.FileSyncService.FileSyncServiceMessages;
using CropRecordsPCL.FileSync;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.FileSync;
using Microsoft.AspNetCore.SignalR.Client;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CropRecordsClientDB
{
    public abstract class IFileSyncService_IPCClient
    {
        /// <summary>
        /// Connection handling is left to subclasses. None of the helpers below calls Start,
        /// Connect or KeepConnected; they rely only on SimpleIPCRequest.
        /// </summary>
        public abstract Task Start();
        public abstract Task KeepConnected();
        public abstract Task<bool> Connect();
        public abstract Task CloseConnection();


        public abstract Task TestSignalR();
        /// <summary>
        /// The transport every helper uses: requestType names the operation, request carries JSON
        /// text, and the return value is the JSON reply. Only GetStatuses overrides the default
        /// timeout of 100, passing 10; the unit is decided by the implementation.
        /// </summary>
        public abstract Task<string> SimpleIPCRequest(string requestType, string request, int timeout = 100);


        /// <summary>
        /// Returns "Registered" only when the reply parses and Succeeded is true. An empty string
        /// results from a false flag, a thrown exception, unparseable JSON, or a JSON null reply
        /// (resultDTO becomes null and reading Succeeded throws).
        /// </summary>
        public async Task<string> RegisterIPCClient(Guid clientDeviceID, Guid clientDeviceUserID, string localApplicationDataFolder)
        {
            try
            {
                RegisterIPCClientRequestDTO requestDTO = new RegisterIPCClientRequestDTO()
                {
                    ClientDeviceUserID = clientDeviceUserID,
                    ClientDeviceID = clientDeviceID,
                    LocalApplicationDataFolder = localApplicationDataFolder
                };

                // The reply text goes straight into the deserializer, so a non-JSON reply throws a
                // JsonException inside the try.
                RegisterIPCClientResultDTO resultDTO = Newtonsoft.Json.JsonConvert.DeserializeObject<RegisterIPCClientResultDTO>(await SimpleIPCRequest("RegisterIPCClient", Newtonsoft.Json.JsonConvert.SerializeObject(requestDTO)).ConfigureAwait(false));
                return resultDTO.Succeeded ? "Registered" : "";
            }
            catch (Exception ex)
            {
                return "";
            }
        }

        /// <summary>
        /// Waits for the reply but ignores its content, and swallows any exception. Finishing
        /// without error says nothing about whether the service acted.
        /// </summary>
        public async Task StartSynching(Guid clientDeviceUserID)
        {
            try
            {
                StartSynchingRequestDTO requestDTO = new StartSynchingRequestDTO()
                {
                    ClientDeviceUserID = clientDeviceUserID
                };
                await SimpleIPCRequest("StartSynching", Newtonsoft.Json.JsonConvert.SerializeObject(requestDTO)).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                return;
            }
        }

        /// <summary>
        /// Same pattern as StartSynching; only the request name and DTO type differ. No outcome
        /// reaches the caller.
        /// </summary>
        public async Task EnableAutoFileSync(Guid clientDeviceUserID)
        {
            try
            {
                EnableAutoFileSyncRequestDTO requestDTO = new EnableAutoFileSyncRequestDTO()
                {
                    ClientDeviceUserID = clientDeviceUserID
                };
                await SimpleIPCRequest("EnableAutoFileSync", Newtonsoft.Json.JsonConvert.SerializeObject(requestDTO)).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                return;
            }
        }

        /// <summary>
        /// Same pattern as StartSynching: the reply is ignored and failures are swallowed.
        /// </summary>
        public async Task StopSynching(Guid clientDeviceUserID)
        {
            try
            {
                StopSynchingRequestDTO requestDTO = new StopSynchingRequestDTO()
                {
                    ClientDeviceUserID = clientDeviceUserID
                };
                await SimpleIPCRequest("StopSynching", Newtonsoft.Json.JsonConvert.SerializeObject(requestDTO)).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                return;
            }
        }

        /// <summary>
        /// Same pattern as StartSynching, with its own request name and DTO.
        /// </summary>
        public async Task StopFileSyncAndDisableAutoFileSync(Guid clientDeviceUserID)
        {
            try
            {
                StopFileSyncAndDisableAutoFileSyncRequestDTO requestDTO = new StopFileSyncAndDisableAutoFileSyncRequestDTO()
                {
                    ClientDeviceUserID = clientDeviceUserID
                };
                await SimpleIPCRequest("StopFileSyncAndDisableAutoFileSync", Newtonsoft.Json.JsonConvert.SerializeObject(requestDTO)).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                return;
            }
        }


        /// <summary>
        /// Returns the service's status list. Null covers every failure, including a JSON null
        /// reply, which makes resultDTO null so reading Statuses throws into the catch.
        /// </summary>
        public async Task<List<FileSyncStatusStructIPC>> GetStatuses(Guid clientDeviceUserID)
        {
            try
            {
                GetStatusRequestDTO requestDTO = new GetStatusRequestDTO()
                {
                    ClientDeviceUserID = clientDeviceUserID,
                };

                // The only call that passes its own timeout: 10 instead of the default 100.
                GetStatusResultDTO resultDTO = Newtonsoft.Json.JsonConvert.DeserializeObject<GetStatusResultDTO>(await SimpleIPCRequest("GetStatus", Newtonsoft.Json.JsonConvert.SerializeObject(requestDTO), 10).ConfigureAwait(false));
                return resultDTO.Statuses;
            }
            catch (Exception ex)
            {
                return null;
            }
        }
        /// <summary>
        /// Reports only through the console: the path before sending, then either the raw reply
        /// text or the exception. The caller receives nothing.
        /// </summary>
        public async Task FileSyncDirectoryOrFile(String path)
        {
            try
            {
                System.Console.WriteLine($"FileSyncDirectoryOrFile: {path}");
                FileSyncDirectoryOrFileRequestDTO requestDTO = new FileSyncDirectoryOrFileRequestDTO()
                {
                    Path = path
                };

                // The raw reply is kept so it can be printed after parsing. If parsing throws, the
                // exception is printed instead of the reply.
                string result = await SimpleIPCRequest("FileSyncDirectoryOrFile", Newtonsoft.Json.JsonConvert.SerializeObject(requestDTO)).ConfigureAwait(false);
                FileSyncDirectoryOrFileResultDTO resultDTO = Newtonsoft.Json.JsonConvert.DeserializeObject<FileSyncDirectoryOrFileResultDTO>(result);
                System.Console.WriteLine(result);
            }
            catch (Exception ex)
            {
                System.Console.WriteLine($"Exception: {ex}");
            }
        }

        /// <summary>
        /// Answers with the text "true" or "false" from the reply's Result, or "error" when the
        /// call or parsing fails. A failure therefore never looks like a negative answer.
        /// </summary>
        public async Task<string> CheckIfFileSyncDirectoryUsed(String fileSyncRootDirectory)
        {
            try
            {
                CheckIfFileSyncDirectoryUsedRequestDTO requestDTO = new CheckIfFileSyncDirectoryUsedRequestDTO()
                {
                    FileSyncRootDirectory = fileSyncRootDirectory
                };

                CheckIfFileSyncDirectoryUsedResultDTO resultDTO = Newtonsoft.Json.JsonConvert.DeserializeObject<CheckIfFileSyncDirectoryUsedResultDTO>(await SimpleIPCRequest("CheckIfFileSyncDirectoryUsed", Newtonsoft.Json.JsonConvert.SerializeObject(requestDTO)).ConfigureAwait(false));
                return resultDTO.Result ? "true" : "false";
            }
            catch (Exception ex)
            {
                return "error";
            }
        }

        /// <summary>
        /// Returns the Guid in the reply's Result, which GetRemoveFarmFileSyncFilesStatus accepts
        /// as its requestID. Guid.Empty means the call or parsing failed, but a service that itself
        /// returned Guid.Empty would look the same.
        /// </summary>
        public async Task<Guid> RemoveFarmFileSyncFiles(Guid clientDeviceUserID, Guid farmID)
        {
            try
            {
                RemoveFarmFileSyncFilesRequestDTO requestDTO = new RemoveFarmFileSyncFilesRequestDTO()
                {
                    ClientDeviceUserID = clientDeviceUserID,
                    FarmID = farmID
                };

                RemoveFarmFileSyncFilesResultDTO resultDTO = Newtonsoft.Json.JsonConvert.DeserializeObject<RemoveFarmFileSyncFilesResultDTO>(await SimpleIPCRequest("RemoveFarmFileSyncFiles", Newtonsoft.Json.JsonConvert.SerializeObject(requestDTO)).ConfigureAwait(false));
                return resultDTO.Result;
            }
            catch (Exception ex)
            {
                return Guid.Empty;
            }
        }

        /// <summary>
        /// Takes the Guid from RemoveFarmFileSyncFiles as RequestID. Returns the service's status
        /// struct, or null when the call fails or the reply is JSON null.
        /// </summary>
        public async Task<RemoveFiles_Status_Struct> GetRemoveFarmFileSyncFilesStatus(Guid clientDeviceUserID, Guid requestID)
        {
            try
            {
                GetRemoveFarmFileSyncFilesStatusRequestDTO requestDTO = new GetRemoveFarmFileSyncFilesStatusRequestDTO()
                {
                    ClientDeviceUserID = clientDeviceUserID,
                    RequestID = requestID
                };

                GetRemoveFarmFileSyncFilesStatusResultDTO resultDTO = Newtonsoft.Json.JsonConvert.DeserializeObject<GetRemoveFarmFileSyncFilesStatusResultDTO>(await SimpleIPCRequest("GetRemoveFarmFileSyncFilesStatus", Newtonsoft.Json.JsonConvert.SerializeObject(requestDTO)).ConfigureAwait(false));
                return resultDTO.Result;
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        /// <summary>
        /// Counterpart of RemoveFarmFileSyncFiles: its Result Guid is what
        /// GetReEnableFarmFileSyncFilesStatus takes as requestID, and Guid.Empty marks failure.
        /// </summary>
        public async Task<Guid> ReEnableFarmFileSyncFiles(Guid clientDeviceUserID, Guid farmID)
        {
            try
            {
                ReEnableFarmFileSyncFilesRequestDTO requestDTO = new ReEnableFarmFileSyncFilesRequestDTO()
                {
                    ClientDeviceUserID = clientDeviceUserID,
                    FarmID = farmID
                };

                ReEnableFarmFileSyncFilesResultDTO resultDTO = Newtonsoft.Json.JsonConvert.DeserializeObject<ReEnableFarmFileSyncFilesResultDTO>(await SimpleIPCRequest("ReEnableFarmFileSyncFiles", Newtonsoft.Json.JsonConvert.SerializeObject(requestDTO)).ConfigureAwait(false));
                return resultDTO.Result;
            }
            catch (Exception ex)
            {
                return Guid.Empty;
            }
        }

        /// <summary>
        /// Returns null on any failure, including a JSON null reply.
        /// </summary>
        public async Task<ReEnableFiles_Status_Struct> GetReEnableFarmFileSyncFilesStatus(Guid clientDeviceUserID, Guid requestID)
        {
            try
            {
                GetReEnableFarmFileSyncFilesStatusRequestDTO requestDTO = new GetReEnableFarmFileSyncFilesStatusRequestDTO()
                {
                    ClientDeviceUserID = clientDeviceUserID,
                    RequestID = requestID
                };

                GetReEnableFarmFileSyncFilesStatusResultDTO resultDTO = Newtonsoft.Json.JsonConvert.DeserializeObject<GetReEnableFarmFileSyncFilesStatusResultDTO>(await SimpleIPCRequest("GetReEnableFarmFileSyncFilesStatus", Newtonsoft.Json.JsonConvert.SerializeObject(requestDTO)).ConfigureAwait(false));
                return resultDTO.Result;
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        /// <summary>
        /// Deserializes the reply but returns nothing and swallows every failure, so the caller
        /// cannot learn whether the request succeeded.
        /// </summary>
        public async Task WriteOutGetLocalChangesPipelineDiagnostics(Guid clientDeviceUserID)
        {
            try
            {
                WriteOutGetLocalChangesPipelineDiagnosticsRequestDTO requestDTO = new WriteOutGetLocalChangesPipelineDiagnosticsRequestDTO()
                {
                    ClientDeviceUserID = clientDeviceUserID,
                };

                WriteOutGetLocalChangesPipelineDiagnosticsResultDTO resultDTO = Newtonsoft.Json.JsonConvert.DeserializeObject<WriteOutGetLocalChangesPipelineDiagnosticsResultDTO>(await SimpleIPCRequest("WriteOutGetLocalChangesPipelineDiagnostics", Newtonsoft.Json.JsonConvert.SerializeObject(requestDTO)).ConfigureAwait(false));
            }
            catch (Exception ex)
            {
                return;
            }
        }

        /// <summary>
        /// Returns the reply's Result text. On failure it returns an empty string, which looks the
        /// same as an empty Result from the service.
        /// </summary>
        public async Task<String> SaveFileSyncStatusTracer(Guid clientDeviceUserID, string filePath)
        {
            try
            {
                SaveFileSyncStatusTracerRequestDTO requestDTO = new SaveFileSyncStatusTracerRequestDTO()
                {
                    ClientDeviceUserID = clientDeviceUserID,
                    FilePath = filePath
                };

                SaveFileSyncStatusTracerResultDTO resultDTO = Newtonsoft.Json.JsonConvert.DeserializeObject<SaveFileSyncStatusTracerResultDTO>(await SimpleIPCRequest("SaveFileSyncStatusTracer", Newtonsoft.Json.JsonConvert.SerializeObject(requestDTO)).ConfigureAwait(false));
                return resultDTO.Result;
            }
            catch (Exception ex)
            {
                return "";
            }
        }

        /// <summary>
        /// Returns the reply's Result Guid. Guid.Empty stands both for failure and for an empty
        /// Result.
        /// </summary>
        public async Task<Guid> DeleteFileSyncFoldersForDeletedFields(Guid clientDeviceUserID, Guid farmID)
        {
            try
            {
                DeleteFileSyncFoldersForDeletedFieldsRequestDTO requestDTO = new DeleteFileSyncFoldersForDeletedFieldsRequestDTO()
                {
                    ClientDeviceUserID = clientDeviceUserID,
                    FarmID = farmID
                };

                DeleteFileSyncFoldersForDeletedFieldsResultDTO resultDTO = Newtonsoft.Json.JsonConvert.DeserializeObject<DeleteFileSyncFoldersForDeletedFieldsResultDTO>(await SimpleIPCRequest("DeleteFileSyncFoldersForDeletedFields", Newtonsoft.Json.JsonConvert.SerializeObject(requestDTO)).ConfigureAwait(false));
                return resultDTO.Result;
            }
            catch (Exception ex)
            {
                return Guid.Empty;
            }
        }


        /// <summary>
        /// Sends the folder of the assembly containing this class as ExecutingDirectory. Returns
        /// the reply's Succeeded flag, or false when the path lookup, the call or parsing fails,
        /// since all three run inside the try.
        /// </summary>
        public async Task<bool> RestartService()
        {
            try
            {
                RestartServiceRequestDTO requestDTO = new RestartServiceRequestDTO();
                requestDTO.ExecutingDirectory = GetCurrentAssemblyDirectory();
                RestartServiceResultDTO resultDTO = Newtonsoft.Json.JsonConvert.DeserializeObject<RestartServiceResultDTO>(await SimpleIPCRequest("RestartService", Newtonsoft.Json.JsonConvert.SerializeObject(requestDTO)).ConfigureAwait(false));
                return resultDTO.Succeeded;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// An exception never yields null; it produces a new DTO carrying the requested ID with
        /// Success false. A JSON null reply, however, deserializes to null without throwing and is
        /// returned as null.
        /// </summary>
        public async Task<ClaimJalmeDorLoginRequestResultDTO> ClaimJalmeDorLoginRequest(Guid jalmeDorLoginRequestID)
        {
            try
            {
                ClaimJalmeDorLoginRequestRequestDTO requestDTO = new ClaimJalmeDorLoginRequestRequestDTO()
                {
                    JalmeDorLoginRequestID = jalmeDorLoginRequestID,
                };
                ClaimJalmeDorLoginRequestResultDTO resultDTO = Newtonsoft.Json.JsonConvert.DeserializeObject<ClaimJalmeDorLoginRequestResultDTO>(await SimpleIPCRequest("ClaimJalmeDorLoginRequest", Newtonsoft.Json.JsonConvert.SerializeObject(requestDTO)).ConfigureAwait(false));
                return resultDTO;
            }
            catch (Exception ex)
            {
                ClaimJalmeDorLoginRequestResultDTO resultDTO = new ClaimJalmeDorLoginRequestResultDTO()
                {
                    JalmeDorLoginRequestID = jalmeDorLoginRequestID,
                    Success = false
                };
                return resultDTO;
            }
        }

        /// <summary>
        /// Failure is reported the same way as in ClaimJalmeDorLoginRequest: a non-null result
        /// with the request ID and Success false.
        /// </summary>
        public async Task<CompleteJalmeDorLoginRequestResultDTO> CompleteJalmeDorLoginRequest(Guid jalmeDorLoginRequestID, string token)
        {
            try
            {
                CompleteJalmeDorLoginRequestRequestDTO requestDTO = new CompleteJalmeDorLoginRequestRequestDTO()
                {
                    JalmeDorLoginRequestID = jalmeDorLoginRequestID,
                    Token = token
                };
                // As in ClaimJalmeDorLoginRequest, a JSON null reply comes back as null, because
                // nothing reads the result before returning it.
                CompleteJalmeDorLoginRequestResultDTO resultDTO = Newtonsoft.Json.JsonConvert.DeserializeObject<CompleteJalmeDorLoginRequestResultDTO>(await SimpleIPCRequest("CompleteJalmeDorLoginRequest", Newtonsoft.Json.JsonConvert.SerializeObject(requestDTO)).ConfigureAwait(false));
                return resultDTO;
            }
            catch (Exception ex)
            {
                CompleteJalmeDorLoginRequestResultDTO resultDTO = new CompleteJalmeDorLoginRequestResultDTO()
                {
                    JalmeDorLoginRequestID = jalmeDorLoginRequestID,
                    Success= false
                };
                return resultDTO;
            }
        }

        /// <summary>
        /// CodeBase is a file URI for the assembly containing this class, which is not necessarily
        /// the entry executable. UriBuilder.Path keeps percent escapes, so a folder named My Apps
        /// appears as My%20Apps until UnescapeDataString restores the space. GetDirectoryName then
        /// drops the file name.
        /// </summary>
        string GetCurrentAssemblyDirectory()
        {
            UriBuilder uriBuilder = new UriBuilder(System.Reflection.Assembly.GetExecutingAssembly().CodeBase);
            return System.IO.Path.GetDirectoryName(Uri.UnescapeDataString(uriBuilder.Path));
        }
    }
}
