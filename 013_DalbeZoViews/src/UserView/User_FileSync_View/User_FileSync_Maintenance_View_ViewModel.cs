/*
 * Drives a maintenance screen where the user picks one of their farms and asks the file sync
 * service, through its IPC client, to remove that farm's synced files from this machine, re-enable
 * them, or delete files for deleted fields; it also lets ModData folders be excluded from or
 * included in syncing. SetApp must run before any command, because it stores the company database
 * info and the service client that every action uses, and it fills the farm list.
 * ChooseFarmCommand records the picked farm in farmID, and ApplyCommand dispatches on the
 * MaintenanceAction text. Removal and re-enable send a request and then poll its status once a
 * second on a worker thread, pushing each stage to bound properties through RunOnUIThread until
 * the stage is no longer Starting or Processing. Apply is disabled while a request runs and is
 * re-enabled by a continuation on the UI context.
 */
using System;
using System.Threading.Tasks;
using System.Linq;
using Microsoft.Extensions.Logging;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Threading;
using System.IO;
using System.Windows.Input;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.FileSync;
using CropRecordsWPF;
using DalbeZo;

namespace DalbeZo.Views.UserView.User_FileSync_View
{
    [SRDITransient]
    public class User_FileSync_Maintenance_View_ViewModel : ViewModelBase
    {
        /// <summary>
        /// These four are null until SetApp sets them, and every apply action reads them.
        /// </summary>
        private DBInfo? dbinfo;
        private ClientDeviceUser _clientDeviceUser;
        private Company? company;
        private IFileSyncService_IPCClient fileSyncService_Client;

        /// <summary>
        /// These back the visibility of the two status panels and the enabled state of their Hide
        /// buttons; change them only through the matching properties so bindings are notified.
        /// </summary>
        bool deleteFilesStatusVisible = false;
        bool hideButtonEnabled = false;
        bool reEnableFilesStatusVisible = false;
        bool hideReEnableButtonEnabled = false;
        /// <summary>
        /// This caches the repository's answer on ModData exclusion; both ModData text properties
        /// are derived from it.
        /// </summary>
        bool modDataExcluded = false;

        private readonly IFileSyncFileFilterRepository _fileSyncFileFilterRepository;

        /// <summary>
        /// Bound to the farm picker; SetApp empties and refills it.
        /// </summary>
        public BindingList<UnLinkedComboBoxTextAndIDViewModel> FarmsList { get; set; } = new BindingList<UnLinkedComboBoxTextAndIDViewModel>();

        private RelayCommand<ViewModelBaseWPF> chooseFarmCommand;
        /// <summary>
        /// There is one source per request kind, and it is replaced each time a request starts;
        /// Dispose cancels whichever ones exist.
        /// </summary>
        private CancellationTokenSource removeFilesCancellationTokenSource;
        private CancellationTokenSource reEnableFarmFilesCancellationTokenSource;
        private ICommand hideButtonCommand;
        private ICommand hideReEnableButtonCommand;
        private ICommand toggleModDataFiltersCommand;

        public override Type WPFViewType() => typeof(User_FileSync_Maintenance_View);

        /// <summary>
        /// There is no setter, so SetApp raises this property's change notice itself after writing
        /// the field.
        /// </summary>
        public string CompanyName { get { return companyName; } }

        string companyName = "";

        public string FarmName
        {
            get => farmName;
            set
            {
                farmName = value;
                RaisePropertyChanged("FarmName");
            }
        }

        string farmName = "";

        /// <summary>
        /// Only stores the dependencies; the view can't act until SetApp supplies the company and
        /// the service client.
        /// </summary>
        public User_FileSync_Maintenance_View_ViewModel(CropRecordsApp app, ClientDeviceUser clientDeviceUser, IFileSyncFileFilterRepository fileSyncFileFilterRepository)
        {
            _fileSyncFileFilterRepository = fileSyncFileFilterRepository;
            App = app;
            _clientDeviceUser = clientDeviceUser;
        }

        public void SetApp(Company company, IFileSyncService_IPCClient fileSyncService_Client)
        {
            dbinfo = company.DBInfo;
            this.company = company;
            companyName = company.CompanyName;
            RaisePropertyChanged("CompanyName");
            this.fileSyncService_Client = fileSyncService_Client;
            HeaderText = $"File Sync Maintenance";
            // The list is cleared first so that calling SetApp again does not add the farms twice.
            ViewModelBase_Manager.ClearBindingList(FarmsList);
            foreach (Farm_Desktop farm in ClientDeviceUserManager.Farms(_clientDeviceUser, true, true, true))
            {
                UnLinkedComboBoxTextAndIDViewModel farmvm = new UnLinkedComboBoxTextAndIDViewModel(farm.FarmName, farm.FarmID);
                FarmsList.Add(farmvm);
            }
            // Reads the ModData state now so the toggle label and status line are correct when the
            // view first shows.
            GetModDataFiltersStatus();
        }

        /// <summary>
        /// The command is created on first access and reused after that.
        /// </summary>
        public RelayCommand<ViewModelBaseWPF> ChooseFarmCommand => chooseFarmCommand ?? (chooseFarmCommand = new RelayCommand<ViewModelBaseWPF>(ChooseFarmAction));

        /// <summary>
        /// A null argument or any other view model type is ignored, and the previous choice stays.
        /// The method has no await, so it completes synchronously.
        /// </summary>
        private async Task ChooseFarmAction(ViewModelBaseWPF farmvm)
        {
            if (farmvm != null && farmvm is UnLinkedComboBoxTextAndIDViewModel)
            {
                UnLinkedComboBoxTextAndIDViewModel farm = (UnLinkedComboBoxTextAndIDViewModel)farmvm;
                farmID = farmvm.ID;
                FarmName = farm.Text;
            }
        }

        /// <summary>
        /// Bound to the action picker. ApplyCommand compares it with exact strings, so a value that
        /// matches none of its cases makes Apply do nothing.
        /// </summary>
        string maintenanceAction = "Remove From File Sync Files This Machine";
        public string MaintenanceAction
        {
            get { return maintenanceAction; }
            set
            {
                maintenanceAction = value;
                RaisePropertyChanged("MaintenanceAction");
            }
        }

        bool applyButtonEnabled = true;
        public bool ApplyButtonEnabled
        {
            get { return applyButtonEnabled; }
            set
            {
                applyButtonEnabled = value;
                RaisePropertyChanged("ApplyButtonEnabled");
            }
        }

        public ICommand ApplyCommand
        {
            get
            {
                // A new command object is built each time this property is read. The removal and
                // re-enable methods return before their background polling ends, so awaiting them
                // here does not wait for the request to finish.
                return new DelegateCommand(async () =>
                {
                    switch (maintenanceAction)
                    {
                        case "Remove file sync files for farm from this machine":
                            await RemoveFarmFilesCommand();
                            break;
                        case "Re-enable file sync files for farm on this machine":
                            await ReEnableFarmFilesCommand();
                            break;
                        case "Delete FileSync Files for Deleted Fields":
                            await DeleteFileSyncFilesForDeletedFields();
                            break;
                    }
                });
            }
        }

        /// <summary>
        /// Resets the removal panel, shows it in place of the re-enable panel and disables Apply.
        /// It then sends the request for the chosen farm on a worker thread and polls it; the
        /// worker task is not awaited.
        /// </summary>
        private async Task RemoveFarmFilesCommand()
        {
            removeFilesCancellationTokenSource = new CancellationTokenSource();
            ApplyButtonEnabled = false;
            ClearDeleteFileStatus();
            DeleteFilesStatusVisible = true;
            ReEnableFilesStatusVisible = false;
            // With no farm chosen the panel shows "Starting" and nothing is sent; Apply is
            // re-enabled on this path.
            if (farmID != Guid.Empty)
            {
                // The farm is loaded only to show its name in the panel.
                Farm_Desktop farm = new Farm_Desktop(dbinfo, farmID);
                DeleteFilesFarm = farm.FarmName;

                var task = Task.Run(async () =>
                {
                    try
                    {
                        // The returned ID identifies this removal when its status is requested.
                        Guid requestID = await fileSyncService_Client.RemoveFarmFileSyncFiles(_clientDeviceUser.ClientDeviceUserID, farmID);
                        // An empty request ID means the service did not accept the request, so
                        // polling is skipped and an error is shown.
                        if (requestID != Guid.Empty)
                        {
                            // The code waits one second before the first poll and after every
                            // poll, and a null status is skipped while polling continues. For
                            // example, if the stages come back as Starting, then Processing, then
                            // any other value, the loop ends after the third poll, about four
                            // seconds after the request.
                            await Task.Delay(1000).ConfigureAwait(false);
                            bool done = false;
                            while (!done)
                            {
                                var status = await fileSyncService_Client.GetRemoveFarmFileSyncFilesStatus(_clientDeviceUser.ClientDeviceUserID, requestID);

                                if (status != null)
                                {
                                    UpdateDeleteFilesStatus(status);
                                    // Any stage outside these two ends the loop, whatever the
                                    // service reports.
                                    done = status.Stage != "Starting" && status.Stage != "Processing";
                                }
                                await Task.Delay(1000).ConfigureAwait(false);
                            }
                            HideButtonEnabled = true;
                        }
                        else
                        {
                            RunOnUIThread(() =>
                            {
                                DeleteFilesStatus = "Error: the file sync service did not accept the request";
                                HideButtonEnabled = true;
                            });
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any exception from the IPC calls becomes the panel's status text, and
                        // the Hide button is enabled.
                        RunOnUIThread(() =>
                        {
                            DeleteFilesStatus = "Error: " + ex.Message;
                            HideButtonEnabled = true;
                        });
                    }
                }, removeFilesCancellationTokenSource.Token).ContinueWith((t) =>
                {
                    // This continuation runs on the UI synchronization context captured when the
                    // method started. It runs after the worker task ends by success, exception or
                    // cancellation, so Apply is enabled again in every case.
                    ApplyButtonEnabled = true;
                }, TaskScheduler.FromCurrentSynchronizationContext());
            }
            else
            {
                ApplyButtonEnabled = true;
            }
        }

        /// <summary>
        /// Follows the same steps as the removal path, but for the re-enable panel, and it reports
        /// only the stage with no file or byte counts.
        /// </summary>
        private async Task ReEnableFarmFilesCommand()
        {
            ApplyButtonEnabled = false;
            reEnableFarmFilesCancellationTokenSource = new CancellationTokenSource();
            ClearReEnableFileStatus();
            DeleteFilesStatusVisible = false;
            ReEnableFilesStatusVisible = true;
            // With no farm chosen the status panel stays on "Starting" and Apply is enabled again.
            if (farmID == Guid.Empty)
            {
                ApplyButtonEnabled = true;
                return;
            }
            // The farm is loaded only for the name shown in the re-enable panel.
            Farm_Desktop farm = new Farm_Desktop(dbinfo, farmID);
            ReEnableFilesFarm = farm.FarmName;

            var task = Task.Run(async () =>
            {
                try
                {
                    Guid requestID = await fileSyncService_Client.ReEnableFarmFileSyncFiles(_clientDeviceUser.ClientDeviceUserID, farmID);
                    if (requestID != Guid.Empty)
                    {
                        await Task.Delay(1000).ConfigureAwait(false);
                        bool done = false;
                        while (!done)
                        {
                            var status = await fileSyncService_Client.GetReEnableFarmFileSyncFilesStatus(_clientDeviceUser.ClientDeviceUserID, requestID);
                            if (status != null)
                            {
                                // Called from the worker thread; the property update is marshalled
                                // to the UI thread inside it.
                                UpdateReEnableFilesStatus(status);
                                done = status.Stage != "Starting" && status.Stage != "Processing";
                            }
                            await Task.Delay(1000).ConfigureAwait(false);
                        }
                        HideReEnableButtonEnabled = true;
                    }
                    else
                    {
                        RunOnUIThread(() =>
                        {
                            ReEnableFilesStatus = "Error: the file sync service did not accept the request";
                            HideReEnableButtonEnabled = true;
                        });
                    }
                }
                catch (Exception ex)
                {
                    RunOnUIThread(() =>
                    {
                        ReEnableFilesStatus = "Error: " + ex.Message;
                        HideReEnableButtonEnabled = true;
                    });
                }
            }, reEnableFarmFilesCancellationTokenSource.Token).ContinueWith((t) =>
            {
                // Runs on the captured UI context once the worker task ends in any way.
                ApplyButtonEnabled = true;
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        /// <summary>
        /// Sends a single request, with no polling and no status panel. With no farm chosen, it
        /// returns at once.
        /// </summary>
        private async Task DeleteFileSyncFilesForDeletedFields()
        {
            if (farmID == Guid.Empty)
            {
                return;
            }
            // Exceptions from the call are swallowed, and the continuation enables Apply when the
            // call ends.
            var task = Task.Run(async () =>
            {
                try
                {
                    await fileSyncService_Client.DeleteFileSyncFoldersForDeletedFields(_clientDeviceUser.ClientDeviceUserID, farmID);
                }
                catch (Exception)
                {

                }
            }).ContinueWith((t) =>
            {
                ApplyButtonEnabled = true;
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        /// <summary>
        /// Called from the worker thread, so the writes are wrapped in RunOnUIThread. The byte
        /// count is turned into a size string by BytesToFileSizeString.
        /// </summary>
        private void UpdateDeleteFilesStatus(RemoveFiles_Status_Struct status)
        {
            RunOnUIThread(() =>
            {
                if (status != null)
                {
                    DeleteFilesStatus = status.Stage;
                    DeleteFilesStatusNumFiles = status.FilesDeleted.ToString();
                    DeleteFilesStatusTotalBytes = CropRecordsPCL.Helper.BytesHelper.BytesToFileSizeString(status.BytesDeleted);
                }
            });
        }

        /// <summary>
        /// Puts the panel back to its starting figures before each request, so numbers from an
        /// earlier run don't remain on screen.
        /// </summary>
        private void ClearDeleteFileStatus()
        {
            DeleteFilesStatus = "Starting";
            DeleteFilesStatusNumFiles = "0";
            DeleteFilesStatusTotalBytes = "0";
        }

        /// <summary>
        /// Only the stage is copied, because the re-enable panel shows no counts.
        /// </summary>
        private void UpdateReEnableFilesStatus(ReEnableFiles_Status_Struct status)
        {
            RunOnUIThread(() =>
            {
                if (status != null)
                {
                    ReEnableFilesStatus = status.Stage;
                }
            });
        }

        private void ClearReEnableFileStatus()
        {
            ReEnableFilesStatus = "Starting";
        }

        public bool DeleteFilesStatusVisible
        {
            get => deleteFilesStatusVisible;
            set
            {
                deleteFilesStatusVisible = value;
                RaisePropertyChanged("DeleteFilesStatusVisible");
            }
        }

        public string DeleteFilesFarm
        {
            get => deleteFilesFarm;
            set
            {
                deleteFilesFarm = value;
                RaisePropertyChanged("DeleteFilesFarm");
            }
        }

        public string DeleteFilesStatus
        {
            get => deleteFilesStatus;
            set
            {
                deleteFilesStatus = value;
                RaisePropertyChanged("DeleteFilesStatus");
            }
        }

        public string DeleteFilesStatusNumFiles
        {
            get => deleteFilesStatusNumFiles;
            set
            {
                deleteFilesStatusNumFiles = value;
                RaisePropertyChanged("DeleteFilesStatusNumFiles");
            }
        }

        public string DeleteFilesStatusTotalBytes
        {
            get => deleteFilesStatusTotalBytes;
            set
            {
                deleteFilesStatusTotalBytes = value;
                RaisePropertyChanged("DeleteFilesStatusTotalBytes");
            }
        }

        /// <summary>
        /// Turned on once a removal request has ended or failed, which lets the user close the
        /// panel.
        /// </summary>
        public bool HideButtonEnabled
        {
            get => hideButtonEnabled;
            set
            {
                hideButtonEnabled = value;
                RaisePropertyChanged("HideButtonEnabled");
            }
        }

        public bool ReEnableFilesStatusVisible
        {
            get => reEnableFilesStatusVisible;
            set
            {
                reEnableFilesStatusVisible = value;
                RaisePropertyChanged("ReEnableFilesStatusVisible");
            }
        }
        public string ReEnableFilesFarm
        {
            get => reEnableFilesFarm;
            set
            {
                reEnableFilesFarm = value;
                RaisePropertyChanged("ReEnableFilesFarm");
            }
        }

        public string ReEnableFilesStatus
        {
            get => reEnableFilesStatus;
            set
            {
                reEnableFilesStatus = value;
                RaisePropertyChanged("ReEnableFilesStatus");
            }
        }

        /// <summary>
        /// Turned on once a re-enable request has ended or failed.
        /// </summary>
        public bool HideReEnableButtonEnabled
        {
            get => hideReEnableButtonEnabled;
            set
            {
                hideReEnableButtonEnabled = value;
                RaisePropertyChanged("HideReEnableButtonEnabled");
            }
        }

        string deleteFilesFarm = "";
        string deleteFilesStatus = "";
        string deleteFilesStatusNumFiles = "";
        string deleteFilesStatusTotalBytes = "";
        string reEnableFilesFarm = "";
        string reEnableFilesStatus = "";

        /// <summary>
        /// Set by ChooseFarmAction. Guid.Empty means no farm is chosen, and each apply action then
        /// skips its request.
        /// </summary>
        Guid farmID = Guid.Empty;

        public ICommand HideButtonCommand => hideButtonCommand ?? (hideButtonCommand = new DelegateCommand(HideButtonAction));

        /// <summary>
        /// Only hides the panel; its values stay until the next removal clears them.
        /// </summary>
        public void HideButtonAction()
        {
            DeleteFilesStatusVisible = false;
        }

        public ICommand HideReEnableButtonCommand => hideReEnableButtonCommand ?? (hideReEnableButtonCommand = new DelegateCommand(HideReEnableButtonAction));

        public void HideReEnableButtonAction()
        {
            ReEnableFilesStatusVisible = false;
        }

        public ICommand ToggleModDataFiltersCommand => toggleModDataFiltersCommand ?? (toggleModDataFiltersCommand = new DelegateCommand(ToggleModDataFiltersAction));

        /// <summary>
        /// Asks the repository for the current state instead of relying on the cached flag, then
        /// flips it by removing or creating the exclusion filters. Each repository call is waited
        /// on synchronously on the calling thread. Both text properties are raised again so the
        /// button label and status line follow the new state.
        /// </summary>
        public void ToggleModDataFiltersAction()
        {
            if (_fileSyncFileFilterRepository.ModDataExcluded().GetAwaiter().GetResult())
            {
                _fileSyncFileFilterRepository.RemoveExcludeModDataFilters().GetAwaiter().GetResult();
                modDataExcluded = false;
                RaisePropertyChanged("ModDataFilterText");
                RaisePropertyChanged("ModDataStatusText");
            }
            else
            {
                _fileSyncFileFilterRepository.CreateExcludeModDataFilters().GetAwaiter().GetResult();
                modDataExcluded = true;
                RaisePropertyChanged("ModDataFilterText");
                RaisePropertyChanged("ModDataStatusText");
            }
        }

        /// <summary>
        /// Waits synchronously for the repository's answer and refreshes both texts that depend on
        /// it.
        /// </summary>
        private void GetModDataFiltersStatus()
        {
            modDataExcluded = _fileSyncFileFilterRepository.ModDataExcluded().GetAwaiter().GetResult();
            RaisePropertyChanged("ModDataFilterText");
            RaisePropertyChanged("ModDataStatusText");
        }

        /// <summary>
        /// Label for the toggle button: it names the opposite of the current state, which is the
        /// action a click will take.
        /// </summary>
        public string ModDataFilterText
        {
            get
            {
                if (modDataExcluded)
                {
                    return "Include ModData Folders";
                }
                else
                {
                    return "Exclude ModData Folders";    
                }
            }
        }

        public string ModDataStatusText
        {
            get
            {
                if (modDataExcluded)
                {
                    return "ModData folders are currently excluded from synching";
                }
                else
                {
                    return "ModData folders are currently included in synching";    
                }
            }
        }

        /// <summary>
        /// Signals cancellation to any removal or re-enable request started from this view, then
        /// runs the base disposal.
        /// </summary>
        public override void Dispose()
        {
            removeFilesCancellationTokenSource?.Cancel();
            reEnableFarmFilesCancellationTokenSource?.Cancel();

            base.Dispose();
        }
    }
}
