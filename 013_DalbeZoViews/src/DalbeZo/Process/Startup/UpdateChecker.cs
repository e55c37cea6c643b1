/*
 * Reports whether updates are available for the selected client device user. It returns false when
 * there is no internet, when the check was aborted or when it reported errors.
 */
using DalbeZo.Helper;
using DalbeZo.Services;
using DalbeZo.Updates;
using DalbeZo.Views;
using System.IO.Compression;
using System.Windows;
using Xceed.Wpf.Toolkit;

// ReSharper disable once CheckNamespace
namespace DalbeZo.Process.Startup
{
  public static class UpdateChecker
  {
    public static bool CheckForUpdates(CropRecordsApp app)
    {
      // No Internet
      if (!Network.InternetAvailable())
        return false;

      // See if there are updates.
      UpdateController updateController = new UpdateController();
      // GetUpdates returns true when the check was aborted, so its result is checked before Errors
      // and UpdatesAvailable.
      bool             aborted         = updateController.GetUpdates(app, app.Data.SelectedClientDeviceUser);
      if (aborted)
        return false;
      if (updateController.Errors)
        return false;
      return updateController.UpdatesAvailable;
    }
  }
}
