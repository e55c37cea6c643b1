/*
 * Implements the file sync broadcaster for use inside the app. Both messages only break into an
 * attached debugger and otherwise do nothing with the ID passed.
 */
using CropRecordsClientDB_Standard.FileSync;
using CropRecordsClientDB_Standard.FileSyncService;
using System;
using System.Diagnostics;
using System.Windows.Controls;

// ReSharper disable once CheckNamespace
namespace DalbeZo.Process.Startup
{
  public class FileSyncServiceBroadCasterInApp : IFileSyncServiceBroadcaster
  {
    public void BroadcastEntraRequiredMessage(Guid entraRequiredID)
    {
      if (Debugger.IsAttached)
        Debugger.Break();
    }

    public void BroadcastJalmeDorLoginRequiredMessage(Guid jalmeDorLoginRequiredID)
    {
      if (Debugger.IsAttached)
        Debugger.Break();
    }
  }
}
