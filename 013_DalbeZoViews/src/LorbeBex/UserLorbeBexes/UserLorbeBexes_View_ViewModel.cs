/*
 * Lists the lorbebexes the current user owns and tracks which of them are connected. SetApp calls
 * GetLorbeBexes, which sends the request on a background task and rebuilds Devices on the captured
 * UI context. It builds one device row view model for each owned entry, sorts the list, then calls
 * GetLorbeBexesConnected to set each row's Connected flag. Other commands upload a CSV, show all
 * rows that have a position on a map tab, or recheck connection status.
 */
using DalbeZo.Views.FileDownload;
using DalbeZo.Views.MainWPF.TabbedView;
using DalbeZo.Views.LorbeBex.LorbeBexMap;
using CropRecordsClientDB;
using CropRecordsClientDB.Models.LorbeBex;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.Sync;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using DalbeZo.Views.FileUpload;
using CropRecordsWPF.Helper;

namespace DalbeZo.Views.LorbeBex.UserLorbeBexes
{
    [SRDITransient]
    public class UserLorbeBexes_View_ViewModel : ViewModelBase
    {
        ClientDeviceUser _clientDeviceUser;
        MELLAREXServerConnection _serverConnection;
        private readonly CropRecordsServer _cropRecordsServer;
        LorbeBexesOnMapView_TabNavigator _lorbeBexesOnMapViewTabNavigator;
        private readonly IServiceProvider _serviceProvider;

        public UserLorbeBexes_View_ViewModel(
            ClientDeviceUser clientDeviceUser,
            MELLAREXServerConnection serverConnection,
            CropRecordsServer cropRecordsServer,
            LorbeBexesOnMapView_TabNavigator lorbeBexesOnMapViewTabNavigator,
            IServiceProvider serviceProvider
            )
        {
            this._clientDeviceUser = clientDeviceUser;
            this._serverConnection = serverConnection;
            this._cropRecordsServer = cropRecordsServer;
            this._lorbeBexesOnMapViewTabNavigator = lorbeBexesOnMapViewTabNavigator;
            this._serviceProvider = serviceProvider;

            Devices = new BindingList<UserLorbeBexes_Device_View_ViewModel>();
            FilesUploading = new BindingList<FileUpload_View_ViewModel>();
            // The fallback name for uploads whose file name does not give a lorbebex name.
            _lorbeBexName = "Lorbebex1";
        }
        public override Type WPFViewType()
        {
            return typeof(UserLorbeBexes_View);
        }

        public BindingList<UserLorbeBexes_Device_View_ViewModel> Devices { get; set; }
        public BindingList<FileUpload_View_ViewModel> FilesUploading { get; set; }

        private string _lorbeBexName;
        public string LorbeBexName
        {
            get { return _lorbeBexName; }
            set { _lorbeBexName = value; RaisePropertyChanged("LorbeBexName"); }
        }

        /// <summary>
        /// Must be called on the UI thread, because the continuations capture the current
        /// synchronization context and would fail without one.
        /// </summary>
        public void SetApp(CropRecordsApp app)
        {
            App = app;
            HeaderText = "SWAT BOXES";

            GetLorbeBexes();
        }

        private void AddLorbeBex(ServerSync_GetLorbeBexes_LorbeBex_Result_V1 lorbeBex, List< ServerSync_GetLorbeBexes_Company_Result_V1> companies)
        {
            // A new device view model is resolved from the service provider for each entry, and
            // this list view model is passed to it as the parent.
            UserLorbeBexes_Device_View_ViewModel vm = _serviceProvider.GetRequiredService<UserLorbeBexes_Device_View_ViewModel>();
            vm.SetLorbeBex(App, _clientDeviceUser, lorbeBex, this, companies);
            // Copies the current TabbedView so the row's commands can open tabs;
            // RefreshChildTabbedViews passes it on again if it changes later.
            vm.TabbedView = TabbedView;
            Devices.Add(vm);
        }

        public override void RefreshChildTabbedViews()
        {

            // Passes the list's current TabbedView to every row, so rows added earlier use the new
            // tab host.
            foreach (var vm in Devices)
            {
                vm.TabbedView = TabbedView;
            }

        }

        public void GetLorbeBexes()
        {
            GetLorbeBexesResultDTO result = null;

            // The request runs on a thread-pool task, and its result is read from the captured
            // variable in the continuation.
            Task.Run(async () =>
            {
                result = await GetLorbeBexesRequest.GetLorbeBexes(_serverConnection);
            }).ContinueWith((t) =>
            {
                // The continuation also runs when the request throws; result then stays null, and
                // the existing list is left as it is.
                if (result == null)
                {
                    return;
                }
                if (result.Errors)
                {
                    return;
                }

                {
                    // Clears the list before rebuilding, so calling this again replaces the rows
                    // and does not duplicate them.
                    Devices.Clear();
                    foreach (var lorbeBex in result.LorbeBexes)
                    {
                        // Entries the user can only view are left out of this list.
                        if (lorbeBex.IsViewer == false)
                        {
                            AddLorbeBex(lorbeBex, result.Companies);
                        }
                    }
                    BindingListHelper.Sort(Devices);
                    // Connection flags are fetched only after the rows exist, because they are
                    // matched against the rows' names.
                    GetLorbeBexesConnected();
                }
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        public ICommand UploadCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    try
                    {
                        Microsoft.Win32.OpenFileDialog openFileDialog = new Microsoft.Win32.OpenFileDialog();
                        openFileDialog.Filter = "LORBEBEX data|*.csv;*.gz";
                        if (openFileDialog.ShowDialog() == true)
                        {
                            string strFilePath = openFileDialog.FileName;

                            string lorbeBexName = LorbeBex_Helper.GetLorbeBexNameFromFileName(strFilePath);
                            // Uses the name from the file name when the helper finds one,
                            // otherwise the default "Lorbebex1".
                            string lorbeBexNametoImport = lorbeBexName != "" ? lorbeBexName : _lorbeBexName;

                            CRFileUploadStatus crfu = _cropRecordsServer.UploadLorbeBexCSV(lorbeBexNametoImport, new FilePathApp(strFilePath));

                            FileUpload_View_ViewModel vmFileUpload = new FileUpload_View_ViewModel();

                            vmFileUpload.SetCRFileUploadStatus(App, crfu);
                            FilesUploading.Add(vmFileUpload);
                        }
                    }
                    catch (Exception ex)
                    {
                        var msg = ex.Message;
                        if (msg.Contains("The process cannot access the file") &&
                            msg.Contains("because it is being used by another process"))
                        {
                            MessageBox.Show(
                                "Could not upload file: the file is being used by another process", "Error");
                        }
                        else
                        {
                            MessageBox.Show(
                                "Could not upload file", "Error");
                        }
                    }
                });
            }
        }

        public ICommand ViewAllLorbeBexesOnMapCommand
        {
            get
            {
                return new DelegateCommand(new Action(() =>
                {
                    var lorbeBexes = new List<LorbeBexMap_LorbeBex>();
                    foreach (var sbrow in this.Devices)
                    {
                        // Skips "Swabox0" and any row with a latitude or longitude of 0; if no row
                        // is left, no map tab is opened.
                        if (sbrow.LorbeBexName == "Swabox0" || sbrow.Latitude == 0 || sbrow.Longitude == 0)
                        {
                            continue;
                        }
                        lorbeBexes.Add( new LorbeBexMap_LorbeBex(sbrow.LorbeBexName, sbrow.Latitude, sbrow.Longitude));
                    }
                    if (lorbeBexes.Count > 0)
                    {
                        _lorbeBexesOnMapViewTabNavigator.DisplayLorbeBexesOnMapView(TabbedView, lorbeBexes);
                    }
                }));


            }
        }


        public void GetLorbeBexesConnected()
        {
            GetLorbeBexesConnectedResultDTO result = null;

            Task.Run(async () =>
            {
                // Runs off the UI thread like GetLorbeBexes; the flags are written in the
                // continuation on the UI context.
                result = await GetLorbeBexesConnectedRequest.GetLorbeBexesConnected(_serverConnection);
            }).ContinueWith((t) =>
            {
                if (result == null)
                {
                    return;
                }
                if (result.Errors)
                {
                    return;
                }

                // Errors and an unsuccessful result both leave every Connected flag as it was.
                if (result.Success == false)
                {
                    return;
                }

                foreach (var sbrow in this.Devices)
                {
                    // Uses an exact, case-sensitive name match; rows missing from the server's
                    // list are set to false.
                    sbrow.Connected = result.LorbeBexes.Any(sb2 => sb2 == sbrow.LorbeBexName);
                }

            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        public ICommand RefreshLorbeBexStatusCommand
        {
            get
            {
                return new DelegateCommand(new Action(() =>
                {
                    // Skips the request while the list is empty, for example before GetLorbeBexes
                    // has finished.
                    if (Devices.Count > 0)
                    {
                        GetLorbeBexesConnected();
                    }

                }));
            }
        }

        public override void Dispose()
        {
            // Clears the device rows and upload statuses through ViewModelBase_Manager before the
            // base class disposes.
            ViewModelBase_Manager.ClearBindingList(this.Devices);
            ViewModelBase_Manager.ClearBindingList(this.FilesUploading);
            base.Dispose();
        }
    }
}
