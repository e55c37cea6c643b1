/*
 * Builds, starts and connects the client for the file sync service, choosing an in-app or Web API
 * implementation by provider type. CreateFileSyncServiceIPCClient only returns the client; it does
 * not assign FileSyncService_Client.
 */
using CropRecordsPCL.Models;
using System;
using System.Threading.Tasks;
using CropRecordsClientDB_Standard.FileSyncService;

namespace CropRecordsClientDB.Sync
{
    public static class FileSyncService_IPCClient_Provider
    {
        public static IFileSyncService_IPCClient FileSyncService_Client { get; set; } = null;


        public static async Task<IFileSyncService_IPCClient> CreateFileSyncServiceIPCClient(FileSyncService_IPCClient_ProviderType providerType)
        {
            // A new settings object is made on every call, though only the Web API client receives
            // it.
            var clientLoginSettings = new ClientDeviceUserLoginSettings();

            IFileSyncService_IPCClient retval;
            switch(providerType)
            {
                case FileSyncService_IPCClient_ProviderType.InAppOnly:
                    {
                        retval = new FileSyncService_IPCClient_InAppOnly();
                        break;
                    }
                case FileSyncService_IPCClient_ProviderType.WebAPI:
                    {
                        retval = new FileSyncService_IPCClient_WebAPI(clientLoginSettings);
                        break;
                    }
                // Any provider type not listed above falls back to the in-app client.
                default:
                    {
                        retval = new FileSyncService_IPCClient_InAppOnly();
                        break;
                    }
            }


            // Start completes before Connect begins. An exception from either one propagates, and
            // no client is returned.
            await retval.Start();
            await retval.Connect();
           

            return retval;
        }
    }
}
