using System;
using System.Threading;
using System.Threading.Tasks;
using CropRecordsClientDB.Sync;
using CropRecordsClientDB;

namespace CropRecordsClientDB_Standard.FileSyncService
{
    /// <summary>
    /// Client that talks directly to the server object published in the same process, with no
    /// network hop.
    /// </summary>
    public class FileSyncService_IPCClient_InAppOnly : IFileSyncService_IPCClient, IDisposable
    {
        private IFileSyncService_IPCServer2 _server;

        public override async Task Start()
        {
            //keep connection in action as long as possible
            //in case of failure, try to get the server object and setup again
            Task.Run(async () => await KeepConnected());
        }

        /// <summary>
        /// Never returns; each pass reconnects after a failure or after the server stops answering.
        /// </summary>
        public override async Task KeepConnected()
        {
            while (true)
            {
                await RunOnce();
            }
        }

        private async Task RunOnce()
        {
            //need to run once inside a try, else the thread dies and other stuff fails
            try
            {
                await TryRunningOnce();
            }
            catch (Exception)
            {
                CloseConnection();
            }
            // The one-second pause keeps the loop from spinning when no server has been published
            // yet.
            Thread.Sleep(1000);
        }

        private async Task TryRunningOnce()
        {
            var connected = await Connect();
            if (!connected) return;

            //stay connected as long as server answers to IsAlive requests
            try
            {
                // Holds the connection while the server reports alive, checking once per second.
                while (_server.IsAlive())
                {
                    Thread.Sleep(1000);
                }
            }
            catch (Exception)
            {
                CloseConnection();
            }
        }

        public void Dispose()
        {
            CloseConnection();
        }

        /// <summary>
        /// Succeeds only once the controller has published the in-app server; before that it
        /// returns false and the loop retries.
        /// </summary>
        public override async Task<bool> Connect()
        {
            _server = FileSyncGlobal_InApp.FileSyncServiceIpcServer;

            return _server != null;
        }

        public override async Task CloseConnection()
        {
        }

        public override Task TestSignalR()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Any failure, including calling before a server is found, yields an empty string rather
        /// than an exception; timeout is not used.
        /// </summary>
        public override async Task<string> SimpleIPCRequest(string requestType, string request, int timeout = 100)
        {
            try
            {
                return await _server.SimpleIPCRequest(requestType, request).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                return "";
            }
        }
    }
}
