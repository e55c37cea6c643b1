/*
 * Console entry point that starts a Web API-backed file sync client, pauses half a second, then
 * asks it to sync the path given as the first argument. Any exception is printed, and a completion
 * line follows either way.
 */
using System;
using System.Threading.Tasks;
using CropRecordsClientDB;
using CropRecordsClientDB_Standard.FileSyncService;
using CropRecordsPCL.Models;

class Program
{
    static async Task Main(string[] args)
    {
        // Declared outside the try so the final message can show it; it stays empty when no
        // argument is given.
        string filePath = "";
        try
        {
            IClientDeviceUserLoginSettings clientDeviceUserLoginSettings = new ClientDeviceUserLoginSettings();

            IFileSyncService_IPCClient client = new FileSyncService_IPCClient_WebAPI(clientDeviceUserLoginSettings);

            //the client will attempt to connect to the files sync service
            await client.Start();

            await Task.Delay(500);

            // Without an argument the client is started but no sync is requested.
            if (args != null && args.Length > 0)
            {

                filePath = args[0];

                Console.WriteLine("before client.FileSyncDirectoryOrFile(filePath)");

                //initiate the sync operation
                await client.FileSyncDirectoryOrFile(filePath);
            }
        }
        catch (Exception ex)
        {
            Console.WriteLine($"client.Test1 Error {ex}");
        }

        // Runs after success and after a caught exception alike.
        Console.WriteLine("client.Test1 Completed " + filePath);
    }
}
