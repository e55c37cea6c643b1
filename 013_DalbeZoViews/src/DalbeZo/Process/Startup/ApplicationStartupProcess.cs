/*
 * Runs application startup in two steps that share one app object and report progress through a
 * status callback. Step 1 loads device settings, copies the login database info into navigation
 * state, deletes any pending user directories and checks for updates, recording its outcome in
 * Step1Completed. Step 2 refuses to run unless step 1 completed, then updates the databases and
 * sets up the file sync client, recording only the database result in Success. Exceptions in step
 * 1 and in file sync setup are logged instead of rethrown, so a caller sees them only as a false
 * return or not at all.
 */
using System;
using System.Security.Cryptography;
using DalbeZo.Views;
using static DalbeZo.App;
using CropRecordsClientDB;
using System.Threading.Tasks;
using CropRecordsClientDB.Sync;
using CropRecordsPCL;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;
using Formatting = Newtonsoft.Json.Formatting;
using CropRecordsClientDB.Database;
using CropRecordsClientDB_Standard.Database;
using Microsoft.Extensions.Logging;
using CropRecordsPCL.Models;
using CropRecordsClientDB.Files;
using NLog;
using Sentry;
using CropRecordsClientDB.Models;

namespace DalbeZo.Process.Startup
{
    public class ApplicationStartupProcess
    {
        private readonly CropRecordsApp app;
        private Logger _logger;

        public ApplicationStartupProcess(CropRecordsApp app)
        {
            this.app = app;
            _logger = LogManager.GetCurrentClassLogger();
        }

        public bool Success { get; set; }

        public bool Step1Completed { get; set; }

        public bool UpdatesAvailable { get; set; }


        public bool StartupProcess_Step1_LoadDeviceSettingsDB_and_CheckForUpdates(StartupProcessStatusDelegate startupProcessStatusCallback)
        {
            // Reset before any work so a failed run never reports an update flag left over from an
            // earlier call.
            UpdatesAvailable = false;

            startupProcessStatusCallback.Invoke("Starting JalmeDor...", 0);

            try
            {
                DeviceSettingsDBLoader.Load(app);

                // The directory deleter on the next line is built from this copied value, so this
                // assignment has to come first.
                app.NavigationState.logindbinfo = app.Data.LoginDB.dbinfo;

                UserDirectoryDeleter userDirectoryDeleter = new UserDirectoryDeleter(app.NavigationState.logindbinfo);
                if (userDirectoryDeleter.CheckIfAnyDirectoriesNeedDeleted())
                {
                    startupProcessStatusCallback.Invoke("Deleting Directories...", 15);
                    userDirectoryDeleter.DeleteAnyDirectoriesThatNeedDeleted();
                }
                
                startupProcessStatusCallback.Invoke("Checking For updates...", 20);
                UpdatesAvailable = UpdateChecker.CheckForUpdates(app);

                Step1Completed = true;
                return true;
            }
            catch (Exception ex)
            {
                // Any exception here becomes a false return and leaves Step1Completed false, which
                // makes StartupProcess_Step2 stop at its guard.
                _logger.Error(ex.ToString());
                Step1Completed = false;
                return false;
            }
        }

        public async Task<bool> StartupProcess_Step2(StartupProcessStatusDelegate startupProcessStatusCallback)
        {
            // Step 2 depends on the settings loaded in step 1; without this guard the database
            // update would run against unloaded data.
            if (this.Step1Completed == false)
            {
                this.Success = false;
                return false;
            }

            bool retval = DatabaseUpdater.UpdateDatabases(app, startupProcessStatusCallback);

            // Awaited after the database update, and its own failures are caught and logged inside
            // it, so they never change retval or Success.
            await SetupFileSyncService();

            this.Success = retval;

            return retval;
        }


        private async Task SetupFileSyncService()
        {
            try
            {
                // The in-app service starts in debug builds, or in any build where the device
                // setting asks for it.
                bool startInAppFileSyncService = GlobalFlags.IsDebug() || app.Data.DeviceSettingsDB.UseInAppFileSync;
                FileSyncServiceWrapper fileSyncServiceNotInWindowsService = null;
                if (startInAppFileSyncService)
                {
                    fileSyncServiceNotInWindowsService = FileSyncServiceNotInWindowsServiceLauncher.Start(app.Data.DeviceSettingsDB, CropRecordsClientDB_Standard.FileSyncGlobalStatic.FileSyncGlobal);
                    FileSyncServiceNotInWindowsServiceLauncher.GlobalFileSyncServiceWrapper = fileSyncServiceNotInWindowsService;
                }
                

                // The client type follows from whether a wrapper was created: InAppOnly when one
                // exists, WebAPI otherwise, including when Start returns null.
                FileSyncService_IPCClient_Provider.FileSyncService_Client = await FileSyncService_IPCClient_Provider.CreateFileSyncServiceIPCClient(fileSyncServiceNotInWindowsService != null ? FileSyncService_IPCClient_ProviderType.InAppOnly : FileSyncService_IPCClient_ProviderType.WebAPI);
            }
            catch (Exception ex)
            {
                // With a debugger attached execution stops here first; without one the error is
                // only logged and startup carries on.
                if (System.Diagnostics.Debugger.IsAttached)
                    System.Diagnostics.Debugger.Break();
                _logger.Error(ex.ToString());
            }
        }
    }
}
