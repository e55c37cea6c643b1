/*
 * Runs the file sync service inside the app process rather than as a Windows service. It does so
 * only if it takes a lock keyed on the client application data folder, which fails when another
 * app already runs it; in that case Start returns null. Otherwise it builds a Web API controller
 * factory from the shared FileSyncGlobal and new login settings, wraps them, starts the wrapper
 * and returns it.
 */
using DalbeZo.Services;
using CropRecordsClientDB;
using CropRecordsClientDB.Sync;
using CropRecordsClientDB_Standard.FileSyncService;
using CropRecordsPCL.Models;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.Services;
using System.Timers;
using System.Windows;

// ReSharper disable once CheckNamespace
namespace DalbeZo.Process.Startup
{
  public class FileSyncServiceNotInWindowsServiceLauncher
  {
    /// <summary>
    /// Start does not assign this property, so callers must store the returned wrapper here
    /// themselves.
    /// </summary>
    public static FileSyncServiceWrapper GlobalFileSyncServiceWrapper { get; set; }

    public static FileSyncServiceWrapper Start(DeviceSettingsDB deviceSettingsDB, FileSyncGlobal fileSyncGlobal)
    {
      // If another app on the device is running then we return with nothing.
      if (FileSyncServerServiceSingulator.LockIfAnotherAppIsntRunning(deviceSettingsDB.CropRecordsClientApplicationDataFolderPath) == false)
        return null;

      IFileSyncController_Factory_WebAPI iFileSyncController_Factory = new IFileSyncController_Factory_WebAPI(fileSyncGlobal);
      IClientDeviceUserLoginSettings LoginSettings             = new ClientDeviceUserLoginSettings();
      FileSyncServiceWrapper         fileSyncServerServiceWrapper = new FileSyncServiceWrapper(false, iFileSyncController_Factory, LoginSettings);
      fileSyncServerServiceWrapper.Start(true);
      return fileSyncServerServiceWrapper;
    }
  }
}
