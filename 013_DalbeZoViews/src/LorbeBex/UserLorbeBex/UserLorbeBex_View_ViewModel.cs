/*
 * Lets a user export one lorbebex's recorded data for a chosen date range and upload a CSV data
 * file to the server. DownloadCommand asks for a target file and maps the LorbeBexColumns choice
 * to a stream type. It then either downloads a gzipped CSV into a per-export temp folder and has a
 * CSV-to-shapefile processor write the chosen file, or, for debug data, fetches points and hands
 * them to a separate exporter. Each finished download or upload is wrapped in a status view model
 * and added to a bound list. SetApp must run before either command, because both use App.
 */
using DalbeZo.Views.FileDownload;
using Microsoft.Win32;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Input;
using CropRecordsClientDB;
using CropRecordsClientDB.Models.LorbeBex;
using CropRecordsPCL.FileDownloads;
using CropRecordsWPF;
using System;
using DalbeZo.Views.SWATMaps.ShapeFileExport;
using CropRecordsPCL;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.Sync;
using System.IO;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync.LorbeBex;
using CropRecordsPCL.Sync.LorbeBex.GetLorbebexPoints;
using Microsoft.Extensions.DependencyInjection;
using DalbeZo.Views.FileUpload;

namespace DalbeZo.Views.LorbeBex.UserLorbeBex
{
    [SRDITransient]
    public class UserLorbeBex_View_ViewModel : ViewModelBase
    {
        /// <summary>
        /// Passed to the static download and debug-point requests; uploads go through
        /// _cropRecordsServer instead.
        /// </summary>
        MELLAREXServerConnection _serverConnection;
        private readonly CropRecordsServer _cropRecordsServer;
        private readonly ECMapsECDebugShapeFileExporter _ecMapsEcDebugShapeFileExporter;
        private readonly IServiceProvider _serviceProvider;
        private string _lorbeBexName = "";
        /// <summary>
        /// Holds the column-set label chosen in the view; DownloadCommand compares it against exact
        /// strings, so any unrecognised text downloads the "Standard" stream.
        /// </summary>
        private string _lorbeBexColumns = "EC - Standard";

        /// <summary>
        /// The DateTime.Now initializers are replaced in the constructor by the bounds of the
        /// current day.
        /// </summary>
        private DateTime _dateFrom = DateTime.Now;
        private DateTime _dateTo = DateTime.Now;
        private Boolean _isAdmin;
        private string _quantityToAdd = "1";
        private ClientDeviceUser _clientDeviceUser;
        /// <summary>
        /// Each completed download adds one entry here; Dispose clears the list through
        /// ViewModelBase_Manager.
        /// </summary>
        public BindingList<FileDownload_View_ViewModel> FilesDownloading { get; set; } = new BindingList<FileDownload_View_ViewModel>();
        public BindingList<FileUpload_View_ViewModel> FilesUploading { get; set; } = new BindingList<FileUpload_View_ViewModel>();

        public UserLorbeBex_View_ViewModel(
            ClientDeviceUser clientDeviceUser,
            MELLAREXServerConnection serverConnection,
            CropRecordsServer cropRecordsServer,
            ECMapsECDebugShapeFileExporter ecMapsECDebugShapeFileExporter,
            IServiceProvider serviceProvider
            )
        {
            this._clientDeviceUser = clientDeviceUser;
            this._serverConnection = serverConnection;
            this._cropRecordsServer = cropRecordsServer;
            this._ecMapsEcDebugShapeFileExporter = ecMapsECDebugShapeFileExporter;
            this._serviceProvider = serviceProvider;
            // Reads Now once so that both bounds fall on the same calendar day even if the call
            // runs across midnight.
            DateTime now = DateTime.Now;
            int year = now.Year, month = now.Month, day = now.Day;
            // The default range covers the whole local day, 00:00:00 to 23:59:59; both bounds are
            // converted to UTC ticks only at download time.
            _dateFrom = new DateTime(year, month, day, 0, 0, 0, DateTimeKind.Local);
            _dateTo = new DateTime(year, month, day, 23, 59, 59, DateTimeKind.Local);
        }
        /// <summary>
        /// Names the WPF view class paired with this view model.
        /// </summary>
        public override Type WPFViewType()
        {
            return typeof(UserLorbeBex_View);
        }

        public string LorbeBexName
        {
            get { return _lorbeBexName; }
            set { _lorbeBexName = value; RaisePropertyChanged("LorbeBexName"); }
        }

        public string LorbeBexColumns
        {
            get { return _lorbeBexColumns; }
            set { _lorbeBexColumns = value; RaisePropertyChanged("LorbeBexColumns"); }
        }

        public DateTime DateFrom
        {
            get { return _dateFrom; }
            set { _dateFrom = value; RaisePropertyChanged("DateFrom"); }
        }

        public DateTime DateTo
        {
            get { return _dateTo; }
            set { _dateTo = value; RaisePropertyChanged("DateTo"); }
        }

        public string QuantityToAdd
        {
            get { return _quantityToAdd; }
            set { _quantityToAdd = value; RaisePropertyChanged("QuantityToAdd"); }
        }

        public bool IsAdmin
        {
            get { return _isAdmin; }
            set { _isAdmin = value; RaisePropertyChanged("IsAdmin"); }
        }

        /// <summary>
        /// Must be called before the commands run, because both the temp directory and the status
        /// view models read App.
        /// </summary>
        public void SetApp(CropRecordsApp app, string lorbeBexName)
        {

            LoadingData = false;

            App = app;

            HeaderText = lorbeBexName;
            LorbeBexName = lorbeBexName;
            // Sets the field directly, so no IsAdmin change notification is raised here.
            _isAdmin = _clientDeviceUser.IsAdministrator;
        }

        /// <summary>
        /// This view model keeps no child view models that need TabbedView, so there is nothing to
        /// pass on.
        /// </summary>
        public override void RefreshChildTabbedViews()
        {
        }

        public ICommand DownloadCommand
        {
            get
            {
                // The async lambda sets LoadingData at the start and clears it on cancel and at
                // the end, so the view can show progress across the awaited server calls.
                return new DelegateCommand(async () =>
               {
                   LoadingData = true;
                   SaveFileDialog saveFileDialog = new SaveFileDialog();
                   saveFileDialog.DefaultExt = ".gz";
                   var now = DateTime.Now;
                   // The default name has the form name_yyyyMMdd.shp.zip, for example
                   // Lorbebex7_20240301.shp.zip, and RTK exports add "_rtk" before the date.
                   string filterName = $"{_lorbeBexName}_{now:yyyyMMdd}.shp.zip";

                   // For RTK the name becomes, for example, Lorbebex7_rtk_20240301.shp.zip.
                   if (LorbeBexColumns == "RTK")
                   {
                       filterName = $"{_lorbeBexName}_rtk_{now:yyyyMMdd}.shp.zip";
                   }

                   saveFileDialog.FileName = filterName;

                   // Present a file save dialog
                   var result = saveFileDialog.ShowDialog();
                   
                   // ShowDialog returns a nullable bool, so both false (cancel) and null count as
                   // no file chosen.
                   if (result != true)
                   {
                       LoadingData = false;
                       return;
                   }


                   // Each export writes into its own GUID-named folder under the daily temp
                   // directory, so two exports with the same file name cannot overwrite each
                   // other's CSV.
                   var dir = App.NavigationState.dbinfo.TempDirectoryDaily;
                   if (Directory.Exists(dir) == false)
                   {
                       Directory.CreateDirectory(dir);
                   }
                   var tempFileName = Path.Combine(dir, Guid.NewGuid().ToString());
                   if (Directory.Exists(tempFileName) == false)
                   {
                       Directory.CreateDirectory(tempFileName);
                   }

                   var outFilePath = saveFileDialog.FileName;
                   // Derives the intermediate CSV name from the chosen file:
                   // Lorbebex7_20240301.shp.zip becomes Lorbebex7_20240301.csv.gz; a chosen name
                   // without ".shp.zip" is kept as it is.
                   string newOutCSVFile = Path.GetFileName(outFilePath).Replace(".shp.zip", ".csv.gz");

                   var newfileName = Path.Combine(tempFileName, newOutCSVFile);
                   // The processor reads the downloaded CSV (SourceFilePath) and writes the file
                   // the user picked (DestinationFilePath).
                   var csvSHPProcessor = _serviceProvider.GetRequiredService<CCropRecordsPCL.CSV.CSV_To_SHP_Processor>(); 
                   csvSHPProcessor.DestinationFilePath = new FilePathApp(outFilePath);
                   csvSHPProcessor.SourceFilePath = new FilePathApp(newfileName);

                   // The server gets the range as UTC ticks, so a local-time range is shifted by
                   // the machine's UTC offset before sending.
                   var dateFrom = _dateFrom.ToUniversalTime().Ticks;
                   var dateTo = _dateTo.ToUniversalTime().Ticks;
                   bool withECData = true;

                   var streamType = "Standard";
                   // Maps labels to stream types: "EC - All TSM" gives AllTSM, "EC - Veris" gives
                   // AllVeris, "RTK" gives RTK without EC data, and anything else keeps Standard.
                   if (LorbeBexColumns == "EC - All TSM")
                   {
                       streamType = "AllTSM";
                   }
                   if (LorbeBexColumns == "EC - Veris")
                   {
                       streamType = "AllVeris";
                   }
                   if (LorbeBexColumns == "RTK")
                   {
                       streamType = "RTK";
                       withECData = false;
                   }

                   // Debug data skips the CSV path entirely; the temp folder and processor set up
                   // above go unused in this branch.
                   if (LorbeBexColumns == "EC - Debug Data")
                   {
                       var ecDebugDataResult = await GetLorbebexPointsCall.GetLorbebexPoints(_serverConnection, _lorbeBexName, dateFrom, dateTo);

                       // A null result or one with Success false shows a message, and no file is
                       // written.
                       if (ecDebugDataResult == null || !ecDebugDataResult.Success)
                       {
                           MessageBox.Show("Failed to export Debug Data. Check date range.");
                       }
                       else
                       {
                           _ecMapsEcDebugShapeFileExporter.ExportDebugData(saveFileDialog.FileName, ecDebugDataResult.LorbebexPoints);
                       }
                   }
                   else
                   {
                       // Tells the processor whether to add the EC columns; this is false only for
                       // RTK.
                       csvSHPProcessor.Add_EC_GKTVAF = withECData;
                       var res = await DownloadLorbeBexCSVRequest.DownloadLorbeBexCSV(_serverConnection, _lorbeBexName, dateFrom, dateTo, newfileName, csvSHPProcessor, streamType);
                       FileDownload_View_ViewModel vmFileDownload = new FileDownload_View_ViewModel();
                       // The download result is wrapped in a status view model, which is added to
                       // FilesDownloading so the view lists it.
                       vmFileDownload.SetCRFileDownloadStatus(App, res);
                       FilesDownloading.Add(vmFileDownload);
                   }

                   LoadingData = false;
               });
            }
        }

        public ICommand UploadCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    try
                    {
                        OpenFileDialog openFileDialog = new OpenFileDialog();
                        // Both plain .csv and gzipped .gz files can be picked.
                        openFileDialog.Filter = "LORBEBEX data|*.csv;*.gz";
                        if (openFileDialog.ShowDialog() == true)
                        {
                            string strFilePath = openFileDialog.FileName;

                            string lorbeBexName = LorbeBex_Helper.GetLorbeBexNameFromFileName(strFilePath);
                            // The lorbebex name comes from the file name when the helper can find
                            // one; an empty result falls back to the name this view was opened
                            // with.
                            string lorbeBexNametoImport = lorbeBexName != "" ? lorbeBexName : _lorbeBexName;

                            // This call returns a status object without awaiting; the status view
                            // model added below reports how it goes.
                            CRFileUploadStatus crfu = _cropRecordsServer.UploadLorbeBexCSV(lorbeBexNametoImport, new FilePathApp(strFilePath));

                            FileUpload_View_ViewModel vmFileUpload = new FileUpload_View_ViewModel();

                            vmFileUpload.SetCRFileUploadStatus(App, crfu);
                            FilesUploading.Add(vmFileUpload);
                        }
                    }
                    catch (Exception ex)
                    {
                        var msg =  ex.Message;
                        // The file-lock case is recognised only by matching the English text of
                        // the exception message; any other failure, including a localized lock
                        // message, gets the generic error.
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


        public override void Dispose()
        {
            // Clears both status lists before the base class disposes the rest.
            ViewModelBase_Manager.ClearBindingList(FilesDownloading);
            ViewModelBase_Manager.ClearBindingList(FilesUploading);

            base.Dispose();
        }
    }
}
