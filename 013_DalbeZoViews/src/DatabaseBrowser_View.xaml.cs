/*
 * Diagnostic database browser: the user picks a local SQLite file, types a query that runs against
 * it, and sees the rows in a grid. The user can also upload the user and file-sync databases to
 * the server as one zip. OpenDatabaseCommand fills DatabasePath, which gates the run button
 * through RunButtonEnabled and is the path RunCommand hands to DatabaseDiagnostics.RunQuery. The
 * upload does not use the chosen path. It zips the two files that sit beside the data context's
 * current user database and reports progress through UploadingDatabases and UploadDatabasesStatus.
 */
using DalbeZo.Services;
using DalbeZo.Views.SwatMapObservation;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Services;
using CropRecordsPCL.Sync;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.Windows;
using System.Windows.Controls;
using CommunityToolkit.Mvvm.ComponentModel;
using NLog.Targets;
using System.IO;
using System.Windows.Input;
using Microsoft.Win32;
using NLog.Time;
using static DalbeZo.Views.AdminSyncSettingsView_ViewModel;
using System.IO.Compression;

namespace DalbeZo.Views
{
    public partial class DatabaseBrowser_View : UserControl
    {
        public DatabaseBrowser_View()
        {
            InitializeComponent();
        }
    }

    [SRDITransient]
    public class DatabaseBrowser_ViewModel : ViewModelBase
    {
        public override Type WPFViewType()
        {
            return typeof(DatabaseBrowser_View);
        }

        CRDataContext _dataContext;
        private readonly ClientDeviceUser _clientDeviceUser;
        private readonly CropRecordsServer _cropRecordsServer;
        /// <summary>
        /// Fallback folder for the open dialog; it stays empty until SetApp fills it.
        /// </summary>
        private string cropRecordsPath = "";
        private DataTable resultDataGrid;
        public DatabaseBrowser_ViewModel(CropRecordsApp app,
            CRDataContext dataContext, ClientDeviceUser clientDeviceUser, CropRecordsServer cropRecordsServer)
        {
            App = app;
            _dataContext = dataContext;
            _clientDeviceUser = clientDeviceUser;
            _cropRecordsServer = cropRecordsServer;
            HeaderText = "DB Browser";
        }
        public void SetApp()
        {
            // This builds the folder LocalApplicationData\CropRecords\CropRecordsClient, which the
            // dialog uses only when the data context has no user database.
            var appDataLocationResult = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            cropRecordsPath = System.IO.Path.Combine(appDataLocationResult, "CropRecords", "CropRecordsClient");
        }
        private string _databasePath = "";
        public string DatabasePath
        {
            get => _databasePath;
            set
            {
                _databasePath = value;
                RaisePropertyChanged(nameof(DatabasePath));
                // RunButtonEnabled is computed from the path, so it needs its own notification
                // whenever the path changes.
                RaisePropertyChanged(nameof(RunButtonEnabled));
            }
        }

        public bool RunButtonEnabled
        {
            // Any non-empty path enables the button; within this class only OpenDatabaseCommand
            // assigns the path, and only after its extension and existence checks.
            get => _databasePath != "";
        }

        private string _commandText = "";
        public string CommandText
        {
            get => _commandText;
            set
            {
                _commandText = value;
                RaisePropertyChanged(nameof(CommandText));
            }
        }
        private string _commandResults = "";
        public string CommandResults
        {
            get => _commandResults;
            set
            {
                _commandResults = value;
                RaisePropertyChanged(nameof(CommandResults));
            }
        }
        public DataTable ResultDataGrid
        {
            get => resultDataGrid;
            set
            {
                resultDataGrid = value;
                RaisePropertyChanged(nameof(ResultDataGrid));
            }
        }
        public ICommand OpenDatabaseCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    OpenFileDialog dlg = new OpenFileDialog();
                    dlg.InitialDirectory = cropRecordsPath;

                    // The folder of the currently open user database takes precedence over the
                    // app-data default.
                    if (_dataContext.UserDBInfo != null)
                    {
                        var dbInitialDirectory = System.IO.Path.GetDirectoryName(_dataContext.UserDBInfo.UserDBPath);
                        dlg.InitialDirectory = dbInitialDirectory;
                    }

                    if (dlg.ShowDialog() == true)
                    {
                        var filePath = dlg.FileName;
                        var extension = System.IO.Path.GetExtension(filePath);
                        // The extension comparison is exact, so only lowercase .s3db or .db pass.
                        // A cancelled dialog or a rejected file leaves the previous DatabasePath
                        // in place.
                        if (extension == ".s3db" || extension == ".db")
                        {
                            if (System.IO.File.Exists(filePath))
                            {
                                DatabasePath = filePath;
                            }
                        }
                    }
                });
            }
        }
        public ICommand RunCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    // The query body is passed to RunOnUIThread. Any exception inside it, such as
                    // bad SQL or an unreadable file, is shown in a message box and does not leave
                    // the lambda.
                    RunOnUIThread(() =>
                    {
                        try
                        {
                            // Windows line breaks become spaces, so a query typed over several
                            // lines reaches RunQuery as one line; a lone \n is left as it is.
                            string tmp = _commandText.Replace("\r\n", " ");
                            var executeTask = DatabaseDiagnostics.RunQuery(_databasePath, tmp);
                            // Assigning the returned table through the property raises the change
                            // notification that refreshes the grid.
                            ResultDataGrid = executeTask;
                        }
                        catch (Exception ex)
                        {
                            System.Windows.MessageBox.Show(ex.ToString());
                        }
                    });
                });
            }
        }
        public bool UploadingDatabases
        {
            get => _uploadingDatabases;
            set
            {
                _uploadingDatabases = value;
                RaisePropertyChanged(nameof(UploadingDatabases));
            }
        }
        private bool _uploadingDatabases = false;
        public string UploadDatabasesStatus
        {
            get => _uploadDatabasesStatus;
            set
            {
                _uploadDatabasesStatus = value;
                RaisePropertyChanged(nameof(UploadDatabasesStatus));
            }
        }
        private string _uploadDatabasesStatus = string.Empty;

        public ICommand UploadDBsCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    // Set first so the view can show the busy state. It is cleared on every path:
                    // the early return, success, failure, and the catch.
                    UploadingDatabases = true;
                    try
                    {
                        // Build source paths
                        var dbDir = System.IO.Path.GetDirectoryName(_dataContext.UserDBInfo.UserDBPath)!;
                        var userDbFile = System.IO.Path.Combine(dbDir, "UserDB.s3db");
                        var syncDbFile = System.IO.Path.Combine(dbDir, "FileSyncDB.s3db");

                        var uInfo = new System.IO.FileInfo(userDbFile);
                        var sInfo = new System.IO.FileInfo(syncDbFile);
                        // This is the combined size of the two uncompressed files; for example,
                        // 4,000,000 + 1,000,000 shows "Uploading 5000000 bytes". FileInfo.Length
                        // throws when a file is missing, and that exception lands in the catch as
                        // an Error status.
                        var totalFirst = uInfo.Length + sInfo.Length;
                        UploadDatabasesStatus = $"Uploading {totalFirst} bytes";

                        // Create temp zip
                        var zipPath = CreateTempZipWithFiles(userDbFile, syncDbFile);
                        var zipInfo = new System.IO.FileInfo(zipPath);

                        // The archive is checked on disk before anything is sent.
                        if (!zipInfo.Exists)
                        {
                            UploadDatabasesStatus = "Zip file not found";
                            UploadingDatabases = false;
                            return;
                        }

                        long totalSent = zipInfo.Length;
                        UploadDatabasesStatus = $"Uploading zip {totalSent} bytes";
                        // The zip is sent under the current user's ID, and the returned bool picks
                        // the final status text.
                        var success = await _cropRecordsServer.UploadDiagnosticsFile(_clientDeviceUser.UserID, zipPath);

                        if (success)
                        {
                            UploadDatabasesStatus = $"Upload complete";
                        }
                        else
                        {
                            UploadDatabasesStatus = "Upload failed";
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any failure in building the paths, zipping or uploading ends here, and
                        // only the exception message is shown. A data context with no UserDBInfo
                        // also fails at the first path step.
                        UploadDatabasesStatus = "Error: " + ex.Message;
                    }
                    UploadingDatabases = false;
                });
            }
        }

        /// <summary>
        /// Writes both files into a new zip in the system temp folder and returns its path. The
        /// name is ClientDeviceID, then the device ID, then the local time as yyyyMMdd_HHmmss, then
        /// .zip. FileMode.Create replaces a same-named zip made within the same second. Each entry
        /// uses only the source's file name, so the two databases sit at the archive root. Leaving
        /// the using blocks disposes the archive before the stream, which finishes the zip before
        /// its path is returned.
        /// </summary>
        private string CreateTempZipWithFiles(string filePath1, string filePath2)
        {
            var datetime = DateTime.Now.ToString("yyyyMMdd_HHmmss");
            string filename = $"ClientDeviceID{_clientDeviceUser.ClientDeviceID}" + datetime + ".zip";

            var tmpPath = Path.GetTempPath();
            var zipFilePath = Path.Combine(tmpPath, filename);

            using (var zipStream = new FileStream(zipFilePath, FileMode.Create))
            using (var archive = new ZipArchive(zipStream, ZipArchiveMode.Create))
            {
                archive.CreateEntryFromFile(filePath1, Path.GetFileName(filePath1));
                archive.CreateEntryFromFile(filePath2, Path.GetFileName(filePath2));
            }

            return zipFilePath;
        }
        public override void Dispose()
        {
            base.Dispose();
        }
    }
}
