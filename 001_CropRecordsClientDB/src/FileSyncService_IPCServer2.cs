/*
 * Declares the IPC server contract: a liveness check, plus string requests and replies keyed by
 * request type. It also holds a static slot for the server used in in-app sync and the choice
 * between web API and in-app client providers.
 */
using CropRecordsPCL;
using CropRecordsPCL.FileSync;
using CropRecordsPCL.Models;
using Microsoft.Extensions.Logging.Abstractions;
using Microsoft.AspNetCore.SignalR.Client;
using Newtonsoft.Json;
using NLog;
using System.Collections.Concurrent;
using System.IO.Pipes;
using System.Security.Cryptography;
using System.Threading.Tasks;


namespace CropRecordsClientDB
{
    public interface IFileSyncService_IPCServer2
    {
        bool IsAlive();
        Task<string> SimpleIPCRequest(string requestType, string request);
    }

    namespace Sync
    {
        public static class FileSyncGlobal_InApp
        {
            public static IFileSyncService_IPCServer2 FileSyncServiceIpcServer;
        }

        public enum FileSyncService_IPCClient_ProviderType
        {
            WebAPI = 0,
            InAppOnly = 1
        }
    }
}
