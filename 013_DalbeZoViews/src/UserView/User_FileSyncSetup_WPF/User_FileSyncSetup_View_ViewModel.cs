/*
 * Backs the file sync setup screen, where the user chooses what to sync, which farms, an internet
 * speed, a folder and a caching option. The Next command turns those choices into a file sync
 * configuration. SetApp must run before Next, because it supplies the company name, the service
 * client and a default folder on the fixed drive with the most free space. SetupNow maps the
 * chosen strings to parallel transfer counts, topic types and a topic selection, and asks the
 * service whether the folder is already in use. It then sets up sync, creates download filters and
 * starts synching on a background task, and afterwards closes the tab.
 */
using CropRecordsWPF;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Input;
using System.Windows.Forms;
using CropRecordsClientDB;
using CropRecordsPCL.FileSync;
using System.Threading.Tasks;
using CropRecordsPCL.Models.FileSync;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;

namespace DalbeZo.Views.UserView.User_FileSyncSetup_WPF
{
    [CropRecordsPCL.SRDITransient]
    public class User_FileSyncSetup_View_ViewModel : ViewModelBase
    {
        public override Type WPFViewType()
        {
            return typeof(User_FileSyncSetup_View);
        }

        string _companyName = "";
        /// <summary>
        /// There is no setter; only SetApp changes the backing field, and it raises the change
        /// notification itself.
        /// </summary>
        public string CompanyName
        {
            get { return _companyName; }
        }

        /// <summary>
        /// SetupNow compares these option strings literally, so the values the view offers must
        /// match them exactly; an unmatched value gets no download filter step.
        /// </summary>
        string _whatToSync = "Everything";
        public string WhatToSync
        {
            get { return _whatToSync; }
            set { _whatToSync = value; RaisePropertyChanged("WhatToSync"); }
        }

        string _fileSyncTopicSelection = "Only Farms Synched To This Machine";
        public string FileSyncTopicSelection
        {
            get { return _fileSyncTopicSelection; }
            set { _fileSyncTopicSelection = value; RaisePropertyChanged("FileSyncTopicSelection"); }
        }

        /// <summary>
        /// An unmatched speed keeps the defaults of 5 uploads and 10 downloads.
        /// </summary>
        string _internetSpeed = "Medium (DSL)";
        public string InternetSpeed
        {
            get { return _internetSpeed; }
            set { _internetSpeed = value; RaisePropertyChanged("InternetSpeed"); }
        }


        /// <summary>
        /// GetDefaultPath replaces this when SetApp runs, and the folder picker can change it again
        /// afterwards.
        /// </summary>
        string _cropRecordsFolder = "CropRecords.com";
        public string CropRecordsFolder
        {
            get { return _cropRecordsFolder; }
            set { _cropRecordsFolder = value; RaisePropertyChanged("CropRecordsFolder"); }
        }

        bool _minimizeCaching = false;
        public bool MinimizeCaching 
        {
            get { return _minimizeCaching; }
            set { _minimizeCaching = value; RaisePropertyChanged("MinimizeCaching"); }
        }

        /// <summary>
        /// The background setup task sets this after the filters are created, just before synching
        /// starts.
        /// </summary>
        bool _fileSyncSetupComplete = false;
        public bool FileSyncSetupComplete
        {
            get { return _fileSyncSetupComplete; }
            set { _fileSyncSetupComplete = value; RaisePropertyChanged("FileSyncSetupComplete"); }
        }
        private ClientDeviceUser _clientDeviceUser;
        private readonly CRFileSyncClient _fileSyncClient;
        private readonly IFileSyncFileFilterRepository _fileSyncFileFilterRepository;
        /// <summary>
        /// This comes from SetApp rather than the constructor, and SetupNow depends on it being
        /// set.
        /// </summary>
        private IFileSyncService_IPCClient fileSyncService_Client;

        bool _showFileSyncDirectoryInUseError = false;
        public bool ShowFileSyncDirectoryInUseError
        {
            get { return _showFileSyncDirectoryInUseError; }
            set { _showFileSyncDirectoryInUseError = value; RaisePropertyChanged("ShowFileSyncDirectoryInUseError"); }
        }
        
        bool _showMultipleDrivesWarning = false;
        public bool ShowMultipleDrivesWarning
        {
            get { return _showMultipleDrivesWarning; }
            set { _showMultipleDrivesWarning = value; RaisePropertyChanged("ShowMultipleDrivesWarning"); }
        }

        public User_FileSyncSetup_View_ViewModel(
            CropRecordsApp app,
            ClientDeviceUser clientDeviceUser, 
            CRFileSyncClient fileSyncClient, 
            IFileSyncFileFilterRepository fileSyncFileFilterRepository) : base()
        {
            App = app;
            _clientDeviceUser = clientDeviceUser;
            _fileSyncClient = fileSyncClient;
            _fileSyncFileFilterRepository = fileSyncFileFilterRepository;
        }
        

        /// <summary>
        /// Calling this again recomputes CropRecordsFolder and overwrites any folder chosen
        /// earlier.
        /// </summary>
        public void SetApp(Company company, IFileSyncService_IPCClient fileSyncService_Client)
        {
            this._companyName = company.CompanyName;
            RaisePropertyChanged("CompanyName");
            this.fileSyncService_Client = fileSyncService_Client;

            this.HeaderText = "Setup File Sync";

            GetDefaultPath();

        }

        /// <summary>
        /// Proposes a CropRecords.com folder at the root of the fixed, ready drive with the most
        /// available free space.
        /// </summary>
        private void GetDefaultPath()
        {
            List<DriveTemp> drives = new List<DriveTemp>();
            foreach (DriveInfo drive in DriveInfo.GetDrives())
            {
                if ((drive.DriveType == DriveType.Fixed) && (drive.IsReady == true))
                {
                    // A drive whose sizes cannot be read is skipped, and the scan continues with
                    // the other drives.
                    try
                    {
                        DriveTemp d = new DriveTemp();
                        d.AvailableFreeSpace = drive.AvailableFreeSpace;
                        d.TotalSize = drive.TotalSize;
                        d.DriveName = drive.Name;

                        drives.Add(d);
                    }
                    catch
                    {

                    }
                }
            }

            // Sorting ascending and then reversing puts the most free space first; C: with 50 GB
            // free and D: with 200 GB give D:\CropRecords.com.
            drives = drives.OrderBy(o => o.AvailableFreeSpace).ToList();
            drives.Reverse();

            // When no drive is found the name stays empty, and Path.Combine yields the relative
            // path "CropRecords.com".
            string driveName = "";
            if (drives.Count > 0)
            {
                driveName = drives[0].DriveName;
            }

            // This is true whenever at least one fixed, ready drive was found.
            ShowMultipleDrivesWarning = drives.Count > 0;

            this.CropRecordsFolder = System.IO.Path.Combine(driveName, @"CropRecords.com");
        }

        class DriveTemp
        {
            public long AvailableFreeSpace;
            public long TotalSize;
            public string DriveName = "";

            public string DescriptionString()
            {
                return DriveName + " (" + BytesHelper.BytesToFileSizeStringNoDecimalPlaces(AvailableFreeSpace) + " of " + BytesHelper.BytesToFileSizeStringNoDecimalPlaces(TotalSize) + " Available)";
            }
        }

        ICommand? pickFolderCommand;
        public ICommand PickFolderCommand
        {
            // The command is created on first read and cached in pickFolderCommand.
            get { return pickFolderCommand ?? (pickFolderCommand = new DelegateCommand(PickFolderAction)); }
        }
        public void PickFolderAction()
        {
            FolderBrowserDialog fbd = new FolderBrowserDialog();
            // The dialog opens at the current folder, and cancelling leaves CropRecordsFolder
            // unchanged.
            fbd.SelectedPath = _cropRecordsFolder;
            if (fbd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                string path = fbd.SelectedPath;
                CropRecordsFolder = path;
            }
        }

        public ICommand NextCommand
        {
            // Each read builds a new command that wraps SetupNow.
            get { return new DelegateCommand(async () => { await SetupNow(); }); }
        }

        private async Task SetupNow()
        {
            this.ShowFileSyncDirectoryInUseError = false;

            // This blocks until the sync client's Setup finishes, before any option mapping or
            // service call.
            _fileSyncClient.Setup(null).Wait();

            // These defaults apply when the speed string matches none of the branches below.
            int NumberOfParallelUploads = 5;
            int NumberOfParallelDownloads = 10;
            if (_internetSpeed == "Realy Slow")
            {
                NumberOfParallelUploads = 2;
                NumberOfParallelDownloads = 5;
            }
            else if (_internetSpeed == "Medium (DSL)")
            {
                NumberOfParallelUploads = 2;
                NumberOfParallelDownloads = 10;
            }
            else if (_internetSpeed == "Medium (Cable)")
            {
                NumberOfParallelUploads = 6;
                NumberOfParallelDownloads = 15;
            }
            else if (_internetSpeed == "Fast (Fiber)")
            {
                NumberOfParallelUploads = 20;
                NumberOfParallelDownloads = 50;
            }

            // Only the soil testing truck choice restricts topic types; every other choice passes
            // an empty list.
            List<string> topicTypes = new List<string>();
            if (_whatToSync == "Soil Testing Truck Data Only")
            {
                topicTypes.Add("HGIS-01Roads");
                topicTypes.Add("HGIS-02FarmMaps");
                topicTypes.Add("FarmHGIS");
            }

            // Any selection other than the synched-farms option maps to "All".
            string topicSelection = "All";
            if (_fileSyncTopicSelection == "Only Farms Synched To This Machine")
            {
                topicSelection = "OnlySynched";
            }

            // The cache is kept in a FileSyncCache subfolder inside the sync folder itself.
            string CacheDirectoryPath = System.IO.Path.Combine(_cropRecordsFolder, "FileSyncCache");
            string FileSyncDirectoryPath = _cropRecordsFolder;

            // The service answers with a string: "error" shows a not-running message, "true" shows
            // the in-use error, and any other value lets setup proceed.
            var existingFileSyncOnDirectory = await fileSyncService_Client.CheckIfFileSyncDirectoryUsed(FileSyncDirectoryPath);
            if (existingFileSyncOnDirectory == "error")
            {
                System.Windows.MessageBox.Show("File Sync Service Not Running");
            }
            else if (existingFileSyncOnDirectory == "true")
            {
                // The flag was cleared at the start of SetupNow, so it reflects only this attempt.
                this.ShowFileSyncDirectoryInUseError = true;
            }
            else
            {
                // This runs off the UI thread. Each step is awaited in order, so filters are
                // created only after SetupFileSync completes, and synching starts only after every
                // filter exists.
                Task t = Task.Run(async () =>
                {
                    await _fileSyncClient.SetupFileSync(
                    CacheDirectoryPath,
                    new FilePathApp(""),
                    new FilePathApp(FileSyncDirectoryPath),
                    _minimizeCaching,
                    60,
                    NumberOfParallelUploads,
                    NumberOfParallelDownloads,
                    topicTypes,
                    topicSelection
                    ).ConfigureAwait(false);

                    if (_whatToSync == "Everything")
                    {
                        await _fileSyncFileFilterRepository.CreateDownloadEverythingFilters().ConfigureAwait(false);
                    }
                    else if (_whatToSync == "Everything Except Prescriptions")
                    {
                        // The download-everything filters are finished before the prescription
                        // exclusion is added on top of them.
                        _fileSyncFileFilterRepository.CreateDownloadEverythingFilters().Wait();
                        await _fileSyncFileFilterRepository.CreateExcludeObvaTraRxFilesDirectory().ConfigureAwait(false);
                    }
                    else if (_whatToSync == "Soil Testing Truck Data Only")
                    {
                        // These are the same filters as for Everything; this choice is narrowed by
                        // the topicTypes passed to SetupFileSync.
                        await _fileSyncFileFilterRepository.CreateDownloadEverythingFilters().ConfigureAwait(false);
                    }
                    else if (_whatToSync == "Nothing (Custom)")
                    {
                        await _fileSyncFileFilterRepository.CreateDownloadNothingFilters().ConfigureAwait(false);
                    }

                    // This runs for every choice, including unmatched ones that created no
                    // download filters.
                    await _fileSyncFileFilterRepository.CreateExcludeModDataFilters().ConfigureAwait(false);

                    this.FileSyncSetupComplete = true;

                    // Synching starts for the current device user as the last step, so a failure
                    // in any earlier step skips it.
                    this.fileSyncService_Client.StartSynching(_clientDeviceUser.ClientDeviceUserID);
                });

                // FromCurrentSynchronizationContext runs this on the UI thread. A faulted setup
                // shows its error and leaves the tab open; otherwise the tab closes.
                t.ContinueWith(t =>
                {
                    if (t.IsFaulted)
                    {
                        System.Windows.MessageBox.Show("File Sync Setup Failed: " + t.Exception?.GetBaseException().Message);
                        return;
                    }
                    this.CloseTab();
                }, TaskScheduler.FromCurrentSynchronizationContext());

            }
        }

    }
}
