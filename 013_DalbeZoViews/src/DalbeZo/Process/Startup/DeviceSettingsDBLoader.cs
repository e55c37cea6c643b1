/*
 * Loads the device settings database at launch. On first run, when the database does not exist
 * yet, it asks the user for a storage folder, creates that folder if needed and records it as
 * SolutionFolder. On later runs it just loads. The token cache helper is then initialised from
 * SolutionFolder, so anything relying on that cache needs Load to have run first.
 */
using DalbeZo.Helper;
using DalbeZo.Services;
using DalbeZo.Views;
using DalbeZo.Views.Settings;
using CropRecordsClientDB;
using CropRecordsClientDB_Standard;
using CropRecordsPCL.Services;
using System;
using System.IO;
using System.Timers;
using System.Windows;
using System.Windows.Media.Media3D;

namespace DalbeZo.Process.Startup
{
  /// <summary>
  /// For loading the user device settings file on launch up of the app, and for setting up the token cache manager.
  /// </summary>
  public class DeviceSettingsDBLoader
  {
    public static void Load(CropRecordsApp app)
    {
      if (app.Data.DeviceSettingsDB.Exists == false)
      {
        string folderForStoragePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "CropRecords", "CropRecordsClient", "Data");

        SelectStoragePath_View view = new SelectStoragePath_View();
        view.Setup(app, folderForStoragePath);
        // If the dialog is cancelled or closed, the default folder under local application data is
        // kept.
        if (view.ShowDialog() == true)
          folderForStoragePath = view.FileStoragePath;

        if (Directory.Exists(folderForStoragePath) == false)
        {
          Directory.CreateDirectory(folderForStoragePath);
          // The second check turns a creation that silently failed into an exception, before the
          // path is stored.
          if (Directory.Exists(folderForStoragePath) == false)
          {
            throw new Exception("Could Not Create Directory");
          }
        }
        app.Data.DeviceSettingsDB.Load();
        app.Data.DeviceSettingsDB.SolutionFolder = folderForStoragePath;
      }
      else
      {
        app.Data.DeviceSettingsDB.Load();
      }

      // On the first-run path, SolutionFolder is the folder just chosen, so the token cache lives
      // alongside the new data.
      SetupTokenCacheHelper(app.Data.DeviceSettingsDB);

      ClientFunctions.ProgramVersion();
    }

    private static void SetupTokenCacheHelper(DeviceSettingsDB deviceSettingsDb)
    {
      SingletonSRTokenCacheHelper.Init(deviceSettingsDb.SolutionFolder);
    }
  }
}
