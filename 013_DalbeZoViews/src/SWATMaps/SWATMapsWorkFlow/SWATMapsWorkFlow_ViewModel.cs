/*
 * Drives the SWAT maps workflow screen. SetApp builds a farm and field selector seeded from saved
 * preferences, then loads every child tab on a worker thread, all sharing one State object. After
 * loading, the UI thread opens the 3D field map, subscribes to selection changes, and starts a
 * one-second timer that calls State.ApplyPending. Each selection change pushes the farm and field
 * to the map and layer prep, saves them to preferences, and sets a status message from pending
 * work orders. Switching tabs resets layer prep and decides which selector checkboxes and buttons
 * are enabled. Dispose undoes the timer and subscriptions.
 */
using DalbeZo.Views;
using DalbeZo.Views.FieldFileSelector;
using DalbeZo.Views.FieldMapsBlazor3D;
using DalbeZo.Views.MainWPF.TabbedView;
using DalbeZo.Views.MultiKMZExport;
using DalbeZo.Views.Settings;
using DalbeZo.Views.SWATMaps.SWATMapsWorkFlow.Geoprospectors;
using CropRecordsClientDB;
using CropRecordsCore.FieldWorkOrder.Adapter;
using CropRecordsPCL.TD;
using CropRecordsPCL;
using CropRecordsPCL.Helper;
using CropRecordsSwatMapsVectorized;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.WindowsAPICodePack.Dialogs;
using Newtonsoft.Json;
using NLog;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;

namespace DalbeZo.Views.SWATMaps.SWATMapsWorkFlow
{
    [SRDITransient]
    public class SWATMapsWorkFlow_ViewModel : ViewModelBase
    {
        #region Class Variables

        /// <summary>
        /// Configured and started only at the end of AwaitableInitialize; Dispose stops it,
        /// detaches Tick and sets the field to null.
        /// </summary>
        DispatcherTimer _applyPendingTimer = new();

        /// <summary>
        /// Tab positions that the tab-switch rules test: 0 and 2 enable layer prep buttons, and 4
        /// is the multi-KMZ export tab.
        /// </summary>
        const int _ECMapTabIndex = 0;
        const int _LayerPrepTabIndex = 2;
        const int _MultiKMZExportTabIndex = 4;

        /// <summary>
        /// Copied from FieldSelectorViewModel.FieldTopicIsFolderPathOwner at startup and on every
        /// selection change.
        /// </summary>
        private bool _isFolderPathOwner = false;

        private readonly ClientDeviceUser _clientDeviceUser;
        private readonly FieldMapsBlazor3D_TabNavigator _fieldMapsBlazor3DTabNavigator;
        private readonly IServiceProvider _serviceProvider;
        
        /// <summary>
        /// Stays null unless a farm and field were both selected when loading finished; while null,
        /// selection changes are not forwarded to a map.
        /// </summary>
        private FieldMapsBlazor3D_ViewModel _fieldMaps3D_ViewModel;

        private GeoprospectorsTab_ViewModel _geoprospectorsTab;
        public bool IsFolderPathOwner
        {
            get => _isFolderPathOwner;
            set
            {
                _isFolderPathOwner = value;
                RaisePropertyChanged(nameof(IsFolderPathOwner));
            }
        }

        #endregion

        #region Overriden Methods

        public override Type WPFViewType()
        {
            return typeof(SWATMapsWorkFlow_View);
        }

        /// <summary>
        /// Entry point after construction. IsLoading is cleared at the end of AwaitableInitialize
        /// on success, or in the catch block on failure. The selector is created here, before the
        /// worker thread starts, because State.SetData needs it.
        /// </summary>
        public async void SetApp(CropRecordsApp app)
        {
            IsLoading = true;

            App = app;

            HeaderText = "Swat Maps Workflow";

            List<VirtualField> virtualFieldsToDisplay = GetVirtualFields();

            SwatMapsPreferences swatMapsPreferences = SwatMapsPreferences.Load();
            DBInfo dbInfo = _clientDeviceUser.UserDB.dbinfo;
            // The farm and field IDs saved last time seed the selector's initial selection.
            Farm_Desktop farm = new Farm_Desktop(dbInfo, swatMapsPreferences.FarmID);
            Field field = new Field(dbInfo, swatMapsPreferences.FieldID);

            FieldSelectorViewModel = new(app, _clientDeviceUser, TDExtensionHelper.GetSupportedFileTypes(), true, farm, field, true, true, true, virtualFieldsToDisplay, false);
            // Suppressed so that building and loading raise no selection events before the
            // handlers are attached; the last step of AwaitableInitialize turns them back on.
            FieldSelectorViewModel.RaiseSelectedFieldChangedEvents = false;

            // Child loading runs on a worker thread to keep the screen responsive; UI work inside
            // it goes through RunOnUIThread. A failure is logged here, as this method is async void.
            try
            {
                await Task.Run(() => AwaitableInitialize(app));
            }
            catch (Exception ex)
            {
                LogManager.GetCurrentClassLogger().Error(ex);
                IsLoading = false;
            }
        }

        /// <summary>
        /// Supplies one extra entry named "Farm Map" that the selector lists beside the real
        /// fields.
        /// </summary>
        private static List<VirtualField> GetVirtualFields()
        {
            List<VirtualField> virtualFieldsToDisplay =
                [
                    new VirtualField()
            {
                FieldName = "Farm Map"
            },
                ];
            return virtualFieldsToDisplay;
        }
        /// <summary>
        /// The 3D map is updated only when it exists and both farm and field are set. Layer prep
        /// gets the current State before the new field and folder path. The status check receives
        /// possibly null farm and field; a null field yields false and the "no pending" message.
        /// </summary>
        private void FieldSelection_SelectedFieldChanged(object sender, EventArgs e)
        {
            if (_fieldMaps3D_ViewModel is not null && FieldSelectorViewModel.SelectedFarm is not null && FieldSelectorViewModel.SelectedField is not null)
            {
                _fieldMaps3D_ViewModel.FieldSelectorViewModel.SetFarmFieldIDs(FieldSelectorViewModel.SelectedFarm.FarmID, FieldSelectorViewModel.SelectedField.FieldID);
            }

            LayerPrepViewModel.RefreshState(State);
            LayerPrepViewModel.SetField(FieldSelectorViewModel.SelectedFarm, FieldSelectorViewModel.SelectedField, FieldSelectorViewModel.GKFieldFolderPath);
            IsFolderPathOwner = FieldSelectorViewModel.FieldTopicIsFolderPathOwner;

            if (State.SwatMapsPreferences is not null)
            {
                // With nothing selected, `?? default` stores 0 as the ID.
                State.SwatMapsPreferences.UpdateFarmID(FieldSelectorViewModel.SelectedFarm?.FarmID ?? default);
                State.SwatMapsPreferences.UpdateFieldID(FieldSelectorViewModel.SelectedField?.FieldID ?? default);
            }

            // For example, a field whose previous-season order has BuildSwatMapForThisField true
            // and SWATMapsMade false shows "Proceed!" even if the current season has no pending
            // order.
            SwatMapsStatusMessage = CheckSwatMapsProceedStatus(
                FieldSelectorViewModel.SelectedFarm!,
                FieldSelectorViewModel.SelectedField!)
                ? "Proceed!"
                : "There are no pending work orders for the selected field.";
        }

        /// <summary>
        /// Attached and detached together with SelectedFieldChanged; it takes no action on a
        /// refresh.
        /// </summary>
        private void FieldSelection_HierarchyRefreshed(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Runs once per second on the dispatcher while the timer runs, so State applies queued
        /// changes in batches rather than on each edit.
        /// </summary>
        private void applyPendingTimer_Tick(object sender, EventArgs e)
        {
            State.ApplyPending();
        }

        /// <summary>
        /// Runs on a worker thread. State.SetData must run first because every child loads from
        /// State. LayerPrep loads before SMC and SSM because both take its LayerPrepResults. ECMaps
        /// is the only awaited load. GeoprospectorsTab receives State through
        /// SetSwatMapsWorkFlowState instead of a Load call.
        /// </summary>
        private async Task AwaitableInitialize(CropRecordsApp app)
        {
            App = app;

            State.SetData(FieldSelectorViewModel, Status);
            QuickStart.Load(State);

            LayerPrepViewModel.Load(
                State,
                ParentWindow,
                GlobalState.ProcessorInformation());

            SMC.Load(State, ParentWindow, LayerPrepViewModel.LayerPrepResults);
            KMZ.Load(app, State, ParentWindow);
            SSM.Load(State, ParentWindow, LayerPrepViewModel.LayerPrepResults);
            Misc.Load(State, ParentWindow);
            Lidar.Load(State, ParentWindow);
            await ECMaps.Load(State, ParentWindow);
            GeoprospectorsTab.SetSwatMapsWorkFlowState(State);

            //Now that all the child view model properties have been assigned, and we know that
            //they are up to date...
            RefreshChildTabbedViews();
            IsLoading = false;

            // Subscriptions and the timer start only after every child has loaded, so no event
            // reaches a child that is not yet loaded.
            RunOnUIThread(() =>
            {
                // Without both a farm and a field, the 3D map is not opened here; handlers and the
                // timer are still attached so later selections take effect.
                if (FieldSelectorViewModel.SelectedFarm is not null && FieldSelectorViewModel.SelectedField is not null)
                {
                    _fieldMaps3D_ViewModel = _fieldMapsBlazor3DTabNavigator.DisplayFieldMapsBlazor3D(
                        TabbedView,
                        FieldSelectorViewModel.SelectedFarm,
                        FieldSelectorViewModel.SelectedField,
                        false,
                        true);

                    TabbedView.FocusTab("SWATMapsWorkFlow");
                    IsFolderPathOwner = FieldSelectorViewModel.FieldTopicIsFolderPathOwner;
                }

                // Dispose removes these same two handlers from State.FieldSelectorViewModel.
                State.FieldSelectorViewModel.SelectedFieldChanged += FieldSelection_SelectedFieldChanged;
                State.FieldSelectorViewModel.HierarchyRefreshed += FieldSelection_HierarchyRefreshed;

                _applyPendingTimer.Interval = TimeSpan.FromMilliseconds(1000);
                _applyPendingTimer.Tick += applyPendingTimer_Tick;
                _applyPendingTimer.Start();

                // Turned on last, so the first selection event finds handlers attached and the
                // timer running.
                FieldSelectorViewModel.RaiseSelectedFieldChangedEvents = true;
            });
        }
        public GeoprospectorsTab_ViewModel GeoprospectorsTab
        {
            get => _geoprospectorsTab;
            set
            {
                _geoprospectorsTab = value;
                RaisePropertyChanged(nameof(GeoprospectorsTab));
            }
        }

        private string _swatMapsStatusMessage;

        public string SwatMapsStatusMessage
        {
            get => _swatMapsStatusMessage;
            set => SetProperty(ref _swatMapsStatusMessage, value, nameof(SwatMapsStatusMessage));
        }

        private FieldFileSelector.FieldFileSelector_ViewModel _fieldSelectorViewModel;

        public FieldFileSelector.FieldFileSelector_ViewModel FieldSelectorViewModel
        {
            get => _fieldSelectorViewModel;
            set
            {
                _fieldSelectorViewModel = value;
                RaisePropertyChanged(nameof(FieldSelectorViewModel));
            }
        }

        private SWATMapsWorkFlowQuickStart _quickStart;

        public SWATMapsWorkFlowQuickStart QuickStart
        {
            get => _quickStart;
            set
            {
                _quickStart = value;
                RaisePropertyChanged(nameof(QuickStart));
            }
        }

        private SWATMapsWorkFlowLayerPrep_ViewModel _layerPrepViewModel;

        public SWATMapsWorkFlowLayerPrep_ViewModel LayerPrepViewModel
        {
            get => _layerPrepViewModel;
            set
            {
                _layerPrepViewModel = value;
                RaisePropertyChanged(nameof(LayerPrepViewModel));
            }
        }

        private SWATMapsWorkFlowSMC _sMC;

        public SWATMapsWorkFlowSMC SMC
        {
            get => _sMC;
            set
            {
                _sMC = value;
                RaisePropertyChanged(nameof(SMC));
            }
        }

        private MultiKMZExport_SWATMaps_View_ViewModel _kmz;

        public MultiKMZExport_SWATMaps_View_ViewModel KMZ
        {
            get => _kmz;
            set
            {
                _kmz = value;
                RaisePropertyChanged(nameof(KMZ));
            }
        }

        private SWATMapsWorkFlowSSM _sSM;

        public SWATMapsWorkFlowSSM SSM
        {
            get => _sSM;
            set
            {
                _sSM = value;
                RaisePropertyChanged(nameof(SSM));
            }
        }

        private SWATMapsWorkFlowMisc _misc;

        public SWATMapsWorkFlowMisc Misc
        {
            get => _misc;
            set
            {
                _misc = value;
                RaisePropertyChanged(nameof(Misc));
            }
        }
        private SWATMapsWorkFlowLidar _lidar;

        public SWATMapsWorkFlowLidar Lidar
        {
            get => _lidar;
            set
            {
                _lidar = value;
                RaisePropertyChanged(nameof(Lidar));
            }
        }
        private SWATMapsWorkFlowECMaps _ecMaps;

        public SWATMapsWorkFlowECMaps ECMaps
        {
            get => _ecMaps;
            set
            {
                _ecMaps = value;
                RaisePropertyChanged(nameof(ECMaps));
            }
        }

        private SWATMapsWorkFlowStatus _status;

        public SWATMapsWorkFlowStatus Status
        {
            get => _status;
            set
            {
                _status = value;
                RaisePropertyChanged(nameof(Status));
            }
        }

        private SWATMapsWorkFlowState _state;

        public SWATMapsWorkFlowState State
        {
            get => _state;
            set
            {
                _state = value;
                RaisePropertyChanged(nameof(State));
            }
        }

        private int _selectedTabIndex;

        /// <summary>
        /// Each set runs the full sequence, even when the value is unchanged. It clears the preview
        /// and status, resets layer prep, then applies the checkbox rules, and Debug output shows
        /// the time taken. SetFileFieldSelectorCheckboxesAndButtons runs second and overwrites the
        /// checkability set by SetCheckBoxesIsCheckable. Net effect: tabs 0, 2 and 4 have checkable
        /// files and folders, and the other tabs do not.
        /// </summary>
        public int SelectedTabIndex
        {
            get => _selectedTabIndex;
            set
            {
                Stopwatch stopwatch = Stopwatch.StartNew();

                State.Status.PreviewImage = null;
                State.Status.StatusMessage = "";

                Stopwatch stopwatch1 = Stopwatch.StartNew();
                LayerPrepViewModel.Reset();
                stopwatch1.Stop();
                Debug.WriteLine($"LayerPrepReset: {stopwatch1.ElapsedMilliseconds} ms");

                _selectedTabIndex = value;
                RaisePropertyChanged(nameof(SelectedTabIndex));
                SetCheckBoxesIsCheckable();
                SetFileFieldSelectorCheckboxesAndButtons();
                stopwatch.Stop();
                Debug.WriteLine($"SelectedTabInex: {stopwatch.ElapsedMilliseconds} ms");
            }
        }

        private void SetCheckBoxesIsCheckable()
        {
            // True only on tab 4; this also tells the KMZ child whether its tab is visible.
            bool shouldDisplayCheckBoxes = SelectedTabIndex == _MultiKMZExportTabIndex;
            FieldSelectorViewModel.DirectoriesAreCheckable = shouldDisplayCheckBoxes;
            FieldSelectorViewModel.FilesAreCheckable = shouldDisplayCheckBoxes;

            if (shouldDisplayCheckBoxes)
            {
                KMZ.TabIsShown();
            }
            else
            {
                KMZ.TabIsHidden();
                // On any tab other than 4, an empty collection is passed for per-folder
                // checkability.
                State.FieldSelectorViewModel.SetFolderCheckBoxesIsCheckable([]);
            }
        }

        private void SetFileFieldSelectorCheckboxesAndButtons()
        {
            // Tab 4 allows checking files and folders without the delete, rename and pixelize
            // buttons. Tabs 0 and 2 allow checking and also show those buttons.
            bool allowFileDirectoryManipulation = SelectedTabIndex is _MultiKMZExportTabIndex;
            bool allowLayerPrep = SelectedTabIndex is _ECMapTabIndex or _LayerPrepTabIndex;

            if (allowFileDirectoryManipulation || allowLayerPrep)
            {
                FieldSelectorViewModel.DirectoriesAreCheckable = true;
                FieldSelectorViewModel.FilesAreCheckable = true;

                if (allowLayerPrep)
                {
                    FieldSelectorViewModel.DeleteAndRenamePixelizeVisible = true;
                }
                else
                {
                    FieldSelectorViewModel.DeleteAndRenamePixelizeVisible = false;
                }
            }
            else
            {
                FieldSelectorViewModel.DirectoriesAreCheckable = false;
                FieldSelectorViewModel.FilesAreCheckable = false;

                FieldSelectorViewModel.DeleteAndRenamePixelizeVisible = false;
            }

        }

        /// <summary>
        /// Every child arrives by injection and is assigned through its property, which raises
        /// PropertyChanged, then passed to TrackForDisposal. FieldSelectorViewModel is created
        /// later in SetApp and is disposed directly in Dispose.
        /// </summary>
        public SWATMapsWorkFlow_ViewModel(
            ClientDeviceUser clientDeviceUser,
            SWATMapsWorkFlowQuickStart swatMapsWorkFlowQuickStart,
            SWATMapsWorkFlowStatus swatMapsWorkFlowStatus,
            SWATMapsWorkFlowECMaps swatMapsWorkFlowECMaps,
            SWATMapsWorkFlowLidar swatMapsWorkFlowLidar,
            SWATMapsWorkFlowLayerPrep_ViewModel layerPropViewModel,
            GeoprospectorsTab_ViewModel geoprospectorsTabViewModel,
            SWATMapsWorkFlowState swatMapsWorkFlowState,
            MultiKMZExport_SWATMaps_View_ViewModel multiKMZExportSwatMapsViewViewModel,
            SWATMapsWorkFlowSMC swatMapsWorkFlowSmc,
            SWATMapsWorkFlowSSM swatMapsWorkFlowSsm,
            SWATMapsWorkFlowMisc swatMapsWorkFlowMisc,
            FieldMapsBlazor3D_TabNavigator fieldMapsBlazor3DTabNavigator,
            IServiceProvider serviceProvider)
        {
            _clientDeviceUser = clientDeviceUser;
            _fieldMapsBlazor3DTabNavigator = fieldMapsBlazor3DTabNavigator;
            _serviceProvider = serviceProvider;

            State = swatMapsWorkFlowState;
            TrackForDisposal(State);

            Status = swatMapsWorkFlowStatus;
            TrackForDisposal(Status);

            QuickStart = swatMapsWorkFlowQuickStart;
            TrackForDisposal(QuickStart);

            LayerPrepViewModel = layerPropViewModel;
            TrackForDisposal(LayerPrepViewModel);

            Lidar = swatMapsWorkFlowLidar;
            TrackForDisposal(Lidar);

            ECMaps = swatMapsWorkFlowECMaps;
            TrackForDisposal(ECMaps);

            GeoprospectorsTab = geoprospectorsTabViewModel;
            TrackForDisposal(GeoprospectorsTab);

            SMC = swatMapsWorkFlowSmc;
            TrackForDisposal(SMC);

            KMZ = multiKMZExportSwatMapsViewViewModel;
            TrackForDisposal(KMZ);

            SSM = swatMapsWorkFlowSsm;
            TrackForDisposal(SSM);

            Misc = swatMapsWorkFlowMisc;
            TrackForDisposal(Misc);
        }

        private bool _isLoading;

        public bool IsLoading
        {
            get => _isLoading;
            set
            {
                _isLoading = value;
                RaisePropertyChanged(nameof(IsLoading));
            }
        }

        /// <summary>
        /// Returns false at once when the field or its DBInfo is null. Otherwise it builds one
        /// adapter for the season containing today and one for the season before. Both are
        /// evaluated before the results are combined, so every call makes two adapter lookups.
        /// </summary>
        private bool CheckSwatMapsProceedStatus(Farm_Desktop selectedFarm, Field selectedField)
        {
            if (selectedField?.DBInfo == null)
            {
                return false;
            }

            // Get current and previous season and year
            string currentSeasonAndYear = SeasonHelper.GetSeasonAndYear(DateTime.Today);
            string previousSeasonAndYear = SeasonHelper.GetPreviousSeasonAndYear(DateTime.Today);

            // Check for incomplete work orders in both current and previous season
            bool hasIncompleteSwatMapsCurrentSeason = HasIncompleteSwatMapsForSeason(CreateSwatMapsAdapter(_clientDeviceUser, selectedFarm, selectedField, currentSeasonAndYear));
            bool hasIncompleteSwatMapsPreviousSeason = HasIncompleteSwatMapsForSeason(CreateSwatMapsAdapter(_clientDeviceUser, selectedFarm, selectedField, previousSeasonAndYear));

            // Return true if any incomplete work orders are found in either season
            return hasIncompleteSwatMapsCurrentSeason || hasIncompleteSwatMapsPreviousSeason;
        }

        private static bool HasIncompleteSwatMapsForSeason(FieldWorkOrder_SwatMapsAdapter currentSeasonAdapter)
        {
            //BuildSwatmaps == true && SWATMapsMade == false is 'a pending work order'
            return currentSeasonAdapter.BuildSwatMapForThisField && !currentSeasonAdapter.SWATMapsMade;
        }

        /// <summary>
        /// Each call resolves a new adapter from the service provider; GetRequiredService throws if
        /// none is registered. The adapter is filled with the user's company, the farm's contact
        /// from Farm_Manager, the season string and this screen's SourceScreen.
        /// </summary>
        private FieldWorkOrder_SwatMapsAdapter CreateSwatMapsAdapter(ClientDeviceUser clientDeviceUser, Farm_Desktop farm, Field field, string season)
        {
            FieldWorkOrder_SwatMapsAdapter adapter = _serviceProvider.GetRequiredService<FieldWorkOrder_SwatMapsAdapter>();
            adapter.SetData(
                clientDeviceUser.Contact.Company,
                farm,
                field,
                Farm_Manager.GetFarmContact(farm, clientDeviceUser.Contact),
                season,
                SourceScreen,
                false);
            return adapter;
        }

        /// <summary>
        /// Gives every child this screen's TabbedView. It is called after loading, once all child
        /// properties are assigned.
        /// </summary>
        public override void RefreshChildTabbedViews()
        {
            UpdateTabbedViewIfNotNull(QuickStart, TabbedView);
            UpdateTabbedViewIfNotNull(LayerPrepViewModel, TabbedView);
            UpdateTabbedViewIfNotNull(SMC, TabbedView);
            UpdateTabbedViewIfNotNull(KMZ, TabbedView);
            UpdateTabbedViewIfNotNull(SSM, TabbedView);
            UpdateTabbedViewIfNotNull(Misc, TabbedView);
            UpdateTabbedViewIfNotNull(Lidar, TabbedView);
            UpdateTabbedViewIfNotNull(ECMaps, TabbedView);
            UpdateTabbedViewIfNotNull(GeoprospectorsTab, TabbedView);
        }

        /// <summary>
        /// Skips null children, so a child not yet assigned does not throw.
        /// </summary>
        public void UpdateTabbedViewIfNotNull(ViewModelBase viewModelBase, TabbedView_ViewModel tabbedView)
        {
            if (viewModelBase is null)
            {
                return;
            }
            viewModelBase.TabbedView = tabbedView;
        }

        /// <summary>
        /// Stops the timer first so no ApplyPending tick runs during teardown, then detaches the
        /// selection handlers and disposes the selector built in SetApp.
        /// </summary>
        public override void Dispose()
        {
            _applyPendingTimer?.Stop();
            _applyPendingTimer.Tick -= applyPendingTimer_Tick;
            _applyPendingTimer = null;

            State.FieldSelectorViewModel.SelectedFieldChanged -= FieldSelection_SelectedFieldChanged;
            State.FieldSelectorViewModel.HierarchyRefreshed -= FieldSelection_HierarchyRefreshed;

            FieldSelectorViewModel?.Dispose();
            base.Dispose();
        }

        #endregion
    }
}
