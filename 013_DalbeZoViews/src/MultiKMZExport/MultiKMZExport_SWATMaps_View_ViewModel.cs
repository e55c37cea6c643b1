/*
 * Lists SWAT map grid files for KMZ export, taking them from the workflow's field selector rather
 * than from manual picks. Load stores the workflow state and then, on the UI thread, sets UTM
 * defaults from the selected farm, hooks the selector's two events and runs setup. While the tab
 * is visible, each selection change rebuilds Folders from the selected .grd files, keeping each
 * folder's destination and each file's EC checkbox state. A change of field resets the UTM zone
 * and empties the list. ConvertNow converts in the background, then marks the field's work order
 * for converted SWAT or zone map grids.
 */
using DalbeZo.Views.SWATMaps.SWATMapsWorkFlow;
using DalbeZo.Views.FieldFileSelector;
using CropRecordsClientDB;
using CropRecordsClientDB.Models.MultipleKMZExport;
using CropRecordsCore.FieldWorkOrder.Adapter;
using CropRecordsPCL;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using CropRecordsWPF;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Xceed.Wpf.Toolkit;

namespace DalbeZo.Views.MultiKMZExport
{
    [SRDITransient]
    public class MultiKMZExport_SWATMaps_View_ViewModel : MultiKMZExport_View_ViewModel
    {
        /// <summary>
        /// Null until Load runs; ClearFilesAction and Dispose check for null before using it.
        /// </summary>
        private SWATMapsWorkFlowState _state;
        public SWATMapsWorkFlowState State => _state;
        private ClientDeviceUser _clientDeviceUser;
        private readonly CRDataContext _dataContext;
        private readonly IServiceProvider _serviceProvider;

        /// <remarks>
        /// This tab only handles selection changes while visible.
        /// </remarks>
        bool ThisTabIsVisible = false;

        /// <summary>
        /// The settings repository is built over the same injected data context kept for later use.
        /// </summary>
        public MultiKMZExport_SWATMaps_View_ViewModel(ILogger<MultiKMZExport_View_ViewModel> logger, ClientDeviceUser clientDeviceUser, CRDataContext dataContext, IServiceProvider serviceProvider) : base(logger)
        {
            _clientDeviceUser = clientDeviceUser;
            _dataContext = dataContext;
            _serviceProvider = serviceProvider;
            _multipleKMZExportSettingsRepository = new MultipleKMZExportSettingsRepository(_dataContext);
        }


        /// <summary>
        /// Files come only from the field selector's selection, so manual adding is turned off.
        /// </summary>
        public override bool AllowManualSelection
        {
            get { return false; }
        }

        /// <summary>
        /// _state is assigned before anything else because the UI-thread block and both event
        /// handlers read _state.FieldSelectorViewModel.
        /// </summary>
        public void Load(CropRecordsApp app, SWATMapsWorkFlowState state, System.Windows.Window parentWindow)
        {
            _state = state;          // first
            ParentWindow = parentWindow;

            RunOnUIThread(() =>
            {
                // Defaults must be set AFTER selection is available
                UTM = CropRecordsClientDB.Farm_Manager.GetUTMZoneNumber(_state.FieldSelectorViewModel.SelectedFarm);
                UTMNS = CropRecordsClientDB.Farm_Manager.GetUTMZoneNS(_state.FieldSelectorViewModel.SelectedFarm);

                SetApp(app);
                _state.FieldSelectorViewModel.SelectedFieldChanged += FieldSelection_SelectedFieldChanged;
                _state.FieldSelectorViewModel.SelectionChanged += FieldSelection_SelectionChanged;
                setup();
            });

        }

        /// <summary>
        /// A different field may belong to another farm, so the UTM zone and hemisphere are read
        /// again from the selected farm. ClearFilesAction then empties the list and refreshes the
        /// selector hierarchy.
        /// </summary>
        private void FieldSelection_SelectedFieldChanged(object sender, EventArgs e)
        {
            UTM = CropRecordsClientDB.Farm_Manager.GetUTMZoneNumber(_state.FieldSelectorViewModel.SelectedFarm);
            UTMNS = CropRecordsClientDB.Farm_Manager.GetUTMZoneNS(_state.FieldSelectorViewModel.SelectedFarm);
            ClearFilesAction();
        }

        private void FieldSelection_SelectionChanged(object sender, EventArgs e)
        {
            if (!ThisTabIsVisible) return;


            // The cast assumes the selector raises SelectionChanged with FileSelectionEventArgs;
            // any other args type throws InvalidCastException here.
            var selected = (FileSelectionEventArgs)e;
            // Destinations and checkbox states are read from the current rows before Folders is
            // cleared. Clearing first would lose both, and every folder would need a new
            // destination.
            var translations = GetDirectoryTranslations(selected, Folders);
            var eChecked = GetFilesECCheckedStates();
            CropRecordsWPF.ViewModelBase_Manager.ClearBindingList<MultiKMZExport_Folder_View_ViewModel>(Folders);
            ProcessAllSelectedFiles(selected, translations);
            SetFilesECCheckedStates(eChecked);
        }


        private void ProcessAllSelectedFiles(FileSelectionEventArgs fileSelectionEventArgs, Dictionary<string, string> directoryTranslations)
        {
            foreach (var selectedFile in fileSelectionEventArgs.SelectedFiles)
            {
                ProcessOneSelectedFile(selectedFile, directoryTranslations);
            }
        }

        /// <summary>
        /// Item1 is the file path; Item2 is not used here. The extension check ignores case, so
        /// "Map.GRD" is kept and "Map.tif" is skipped.
        /// </summary>
        private void ProcessOneSelectedFile((string, uint) selectedFile, Dictionary<string, string> directoryTranslations)
        {
            var ext = System.IO.Path.GetExtension(selectedFile.Item1).ToLower();
            if (ext != ".grd")
            {
                return;
            }

            var currentSourceFolder = System.IO.Path.GetDirectoryName(selectedFile.Item1);
            // For a folder not seen before, a new destination is chosen only when
            // AutoUpdateDestination is "Always" or "Prompt"; otherwise the current one is used.
            if (!directoryTranslations.ContainsKey(currentSourceFolder))
            {
                //new folder: get a folder translation
                if (AutoUpdateDestination == "Always" || AutoUpdateDestination == "Prompt")
                {
                    DestinationFolder = GetDestinationFolder(selectedFile.Item1, AutoUpdateDestination, DestinationFolder);
                }
                // The translation is stored even when DestinationFolder was left unchanged. Later
                // files from the same source folder therefore reuse it without asking again.
                directoryTranslations.Add(currentSourceFolder, DestinationFolder);
            }
            // Folders and their rows are re-sorted after each insert, so the list stays ordered as
            // files arrive.
            var parentFolder = Folders.FirstOrDefault(t => t.FolderPath == currentSourceFolder);
            if (parentFolder == null)
            {
                //new folder: create "folder" view model
                parentFolder = new MultiKMZExport_Folder_View_ViewModel();
                parentFolder.FolderPath = currentSourceFolder;
                Folders.Add(parentFolder);
                CropRecordsWPF.Helper.BindingListHelper.Sort(Folders);
            }
            // A path already listed under the folder is not added a second time.
            var existingRow = parentFolder.Rows.Any(t => t.FilePath == selectedFile.Item1);
            if (!existingRow)
            {
                //new file: create "rows" view model
                var newRow = new MultiKMZExport_Row_View_ViewModel(this);
                newRow.SetFile(selectedFile.Item1, directoryTranslations[currentSourceFolder]);
                parentFolder.Rows.Add(newRow);
                CropRecordsWPF.Helper.BindingListHelper.Sort(parentFolder.Rows);
            }
        }

        /// <summary>
        /// Rows whose path is not in the saved states keep whatever ECChecked value the new row
        /// started with.
        /// </summary>
        private void SetFilesECCheckedStates(Dictionary<string, bool> filesECCheckedStates)
        {
            foreach (var f in Folders)
            {
                foreach (var g in f.Rows)
                {
                    bool value;
                    if (filesECCheckedStates.TryGetValue(g.FilePath, out value))
                    {
                        g.ECChecked = value;
                    }
                }
            }
        }

        /// <summary>
        /// Each existing folder that also holds a selected file keeps its destination, taken from
        /// its first row. Example: Folders has A (rows going to X) and B, and the selection only
        /// touches A; the result is {A: X}, and B is dropped. Folders with no rows add nothing.
        /// </summary>
        static Dictionary<string, string> GetDirectoryTranslations(FileSelectionEventArgs fileSelectionEventArgs, BindingList<MultiKMZExport_Folder_View_ViewModel> folders)
        {
            //get the list of selected files' parent folders
            var sourceFolders = new HashSet<string>();
            foreach (var selectedFilesTup in fileSelectionEventArgs.SelectedFiles)
            {
                sourceFolders.Add(System.IO.Path.GetDirectoryName(selectedFilesTup.Item1));
            }

            //Read the existing Folder/Rows to get folder translations for previously selected files
            var directoryTranslations = new Dictionary<string, string>();
            foreach (var folder in folders)
            {
                foreach (var row in folder.Rows)
                {
                    if (!directoryTranslations.ContainsKey(folder.FolderPath) && sourceFolders.Contains(folder.FolderPath))
                    {
                        directoryTranslations.Add(folder.FolderPath, row.DestinationFolder);
                    }
                }
            }

            return directoryTranslations;
        }

        /// <summary>
        /// Before Load runs, State is null, so only the list is cleared and there is no hierarchy
        /// to refresh.
        /// </summary>
        protected override void ClearFilesAction()
        {
            CropRecordsWPF.ViewModelBase_Manager.ClearBindingList<MultiKMZExport_Folder_View_ViewModel>(Folders);
            if (State == null)
            {
                return;
            }
            State.FieldSelectorViewModel.RefreshHierarchy();
        }

        /// <summary>
        /// The converting flag drops repeat requests while a batch is still running. The rows are
        /// captured here, on the calling thread, before the work moves to the background.
        /// </summary>
        protected override void ConvertNow(string conversionOptions)
        {
            if (converting)
            {
                return;
            }
            converting = true;
            //store these for use in the OnCompleted on whatever thread converter uses
            var affectedRows = PrepareForGridToKMZConversion(conversionOptions);
            ConvertGridsToKmzBatchResult batchConversionResult = new ConvertGridsToKmzBatchResult();

            // The continuation runs on the synchronization context that called ConvertNow. It
            // resets converting in both branches and shows the warning if the task faulted or any
            // file failed.
            Task.Run(async () =>
            {
                batchConversionResult = await ConvertGridsToKMZs(conversionOptions, affectedRows);
                UpdateSwatMapsWorkOrdersForConvertedGrids(affectedRows, batchConversionResult);
            }).ContinueWith(t =>
            {
                if (t.Exception != null || batchConversionResult.FailedCount > 0)
                {
                    converting = false;
                    System.Windows.MessageBox.Show("One or more Errors Converting to KMZ.", "Warning - Convert to KMZ", System.Windows.MessageBoxButton.OK);
                }
                else
                {
                    converting = false;
                }
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        /// <summary>
        /// Runs on the background task after conversion. A row counts only if its status is
        /// "Converted", the batch converted at least one file and its file name is a SWAT or zone
        /// map name. Each such row fills a new work-order adapter with the current company, farm,
        /// field, farm contact, season and source screen, then sets GroundTruthKMZsMade.
        /// </summary>
        private void UpdateSwatMapsWorkOrdersForConvertedGrids(List<MultiKMZExport_Row_View_ViewModel> affectedRows, ConvertGridsToKmzBatchResult batchConversionResult)
        {
            foreach (var affectedRow in affectedRows)
            {
                if (affectedRow.Status != "Converted") continue;
                if (batchConversionResult.ConvertedCount <= 0) continue;
                if (CropRecordsPCL.Helper.SWAT.IsSwatMapOrZoneMapName(affectedRow.FileName))
                {
                    {
                        TimeStamped.WriteLine($"{MethodBase.GetCurrentMethod().DeclaringType.FullName}.{MethodBase.GetCurrentMethod().Name}: Swat Map KMZ made for company in {_clientDeviceUser.Contact.Company.City} called {_clientDeviceUser.Contact.Company.CompanyName} owning this field.");

                        // A new adapter is resolved for each matching row; GetRequiredService
                        // throws if the adapter type is not registered.
                        var fieldWorkResource = _serviceProvider.GetRequiredService<CropRecordsCore.FieldWorkOrder.Adapter.FieldWorkOrder_SwatMapsAdapter>();
                        fieldWorkResource.SetData(
                            _clientDeviceUser.Contact.Company,
                            _state.FieldSelectorViewModel.SelectedFarm,
                            _state.FieldSelectorViewModel.SelectedField,
                            Farm_Manager.GetFarmContact(_state.FieldSelectorViewModel.SelectedFarm, _clientDeviceUser.Contact),
                            ViewModelHelpers.GetCurrentSeason(),
                            SourceScreen,
                            false);
                        fieldWorkResource.GroundTruthKMZsMade = true;
                    }
                }
            }
        }

        /// <summary>
        /// TabIsShown and TabIsHidden switch the flag that FieldSelection_SelectionChanged checks
        /// before rebuilding the list.
        /// </summary>
        public void TabIsShown()
        {
            ThisTabIsVisible = true;
        }
        public void TabIsHidden()
        {
            ThisTabIsVisible = false;
        }
        /// <summary>
        /// Removing the handlers stops the selector's events from holding a reference to this view
        /// model and calling it after disposal.
        /// </summary>
        public override void Dispose()
        {
            // Both selector event handlers are removed here.
            if (State != null)
            {
                State.FieldSelectorViewModel.SelectionChanged -= FieldSelection_SelectionChanged;
                State.FieldSelectorViewModel.SelectedFieldChanged -= FieldSelection_SelectedFieldChanged;
            }
            base.Dispose();
        }
    }
}
