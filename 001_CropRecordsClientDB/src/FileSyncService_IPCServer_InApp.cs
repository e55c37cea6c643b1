/*
 * In-process IPC server that hands each request to a FileSyncServiceMessageProcessor. IsAlive
 * always returns true, so the in-app client's watch loop stays connected until a call throws.
 */
using System;
using System.Threading.Tasks;
using CropRecordsClientDB.Sync;
using CropRecordsClientDB_Standard.FileSyncService;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    public class FileSyncService_IPCServer_InApp : IFileSyncService_IPCServer2
    {
        private readonly FileSyncServiceMessageProcessor _fileSyncServiceMessageProcessor;

        public bool IsAlive()
        {
            return true;
        }

        public FileSyncService_IPCServer_InApp(bool inAppOnly, bool startedFromWindowsService, FileSyncGlobal fileSyncGlobal)
        {
            // Builds its own login settings instead of receiving them from the controller.
            var clientDeviceUserLoginSettings = new ClientDeviceUserLoginSettings();
            var fileSyncServiceMessageProcessorArgs = new FileSyncServiceMessageProcessorArgs
            {
                FileSyncGlobal = fileSyncGlobal,
                InAppOnly = inAppOnly,
                StartedFromWindowsService = startedFromWindowsService
            };

            // The third argument is passed as null.
            _fileSyncServiceMessageProcessor = new FileSyncServiceMessageProcessor(fileSyncServiceMessageProcessorArgs, clientDeviceUserLoginSettings, null);
        }

        public async Task<string> SimpleIPCRequest(string requestType, string request)
        {
            return await _fileSyncServiceMessageProcessor.processMessage(requestType, request).ConfigureAwait(false);
        }
    }
}
