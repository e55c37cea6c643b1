/*
 * Coordinates a workflow screen made of several child view models that share one workflow state.
 * It restores the last farm and field from saved preferences, builds a field selector, and loads
 * every child against that shared state. Initialize must run first: it loads the children on a
 * worker thread and opens a 3D field map tab when a farm and field are already selected. Only then
 * does it subscribe to crop planting changes and start a one-second timer. Each crop planting
 * change saves the farm and field IDs to preferences, then a serialized background task loads the
 * field and crop planting hydrology records and passes them to the children through their SetField
 * methods. The cached farm, field, planting and hydrology fields are the state shared between that
 * background task and the child updates.
 */
using DalbeZo.Views.FieldFileSelector;
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.FileSync;
using CropRecordsPCL.TD;
using CropRecordsSwatMapsVectorized;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace DalbeZo.Views.SWATMaps.SWATMapsWorkFlow
{
    /// <summary>
    /// Top-level view model for the workflow screen. It owns the child view models and the field
    /// selector, and implements IQualeVexStatusUpdater so that children given this instance in Load
    /// can post status text through UpdateStatusMessage.
    /// </summary>
    [BRAMETORTransient]
    public class QualeVexWorkFlow_ViewModel : ViewModelBase, IQualeVexStatusUpdater
    {
        private readonly ClientDeviceUser _clientDeviceUser;
        private readonly FieldMapsBlazor3D_TabNavigator _fieldMapsBlazor3DTabNavigator;
        private ILogger<QualeVexWorkFlow_ViewModel> _logger;
        /// <summary>
        /// Cached selection shared by LoadFieldProperties and
        /// UpdateChildControlsWhenCropPlantingChanges. It is written on the background update task
        /// and cleared all at once when no crop planting is selected.
        /// </summary>
        private Farm_Desktop _farm;
        private Field _field;
        /// <summary>
        /// UpdateSelectedField compares this planting's ID against the new selection to skip a
        /// repeated selection of the same planting.
        /// </summary>
        private ICropPlanting _cropPlanting;
        private IFieldHydrology _fieldHydrology;
        private ICropPlantingHydrology _cropPlantingHydrology;
        private IFileSyncTopic _GKFieldTopic;
        private readonly IFieldRepository _fieldRepository;
        /// <summary>
        /// Set in Initialize only when a farm and field are selected at start. While it is null,
        /// the selection handler does not sync IDs to the 3D map.
        /// </summary>
        private DalbeZo.Views.FieldMapsBlazor3D.FieldMapsBlazor3D_ViewModel _fieldMaps3D_ViewModel;
        private string _GKFieldFolderPath = "";
        /// <summary>
        /// After Initialize, ticks once a second to flush pending state. A DispatcherTimer raises
        /// Tick on the dispatcher of the thread that created it, so the flush runs there and not on
        /// a worker.
        /// </summary>
        private readonly System.Windows.Threading.DispatcherTimer _applyPendingTimer = new();
        /// <summary>
        /// Initial and maximum count of 1, so only one UpdateSelectedField run holds it at a time;
        /// later runs wait their turn instead of being dropped.
        /// </summary>
        private readonly System.Threading.SemaphoreSlim _updateSelectedFieldLock = new(1, 1);

        public override Type WPFViewType()
        {
            return typeof(QualeVexWorkFlow_View);
        }

        /// <summary>
        /// Only stores the injected children and repositories; nothing is loaded here. IsLoading
        /// starts true and is set false at the end of AwaitableInitialize, so the view shows its
        /// loading state until Initialize has run.
        /// </summary>
        public QualeVexWorkFlow_ViewModel
            (
                CropRecordsApp app,
                ClientDeviceUser clientDeviceUser,
                ILogger<QualeVexWorkFlow_ViewModel> logger,
                QualeVexWorkFlowWeather_ViewModel qualeVexWorkFlowWeatherViewModel,
                SWATMapsWorkFlowHydrology_ViewModel hydrologyViewModelViewModel,
                SWATMapsWorkFlowZone2Val_ViewModel zone2ValViewModelViewModel,
                QualeVexWorkFlowFieldProperties_ViewModel fieldPropertiesViewModelViewModel,
                QualeVexWorkFlowWaterMapScheduler_ViewModel waterMapSchedulerViewModelViewModel,
                QualeVexWorkFlowWeatherStationProperties_ViewModel weatherStationPropertiesViewModel,
                SWATMapsWorkFlowFieldSoilProperties_ViewModel fieldSoilPropertiesViewModelViewModel,
                SWATMapsWorkFlowTimeSeries_ViewModel swatMapsWorkFlowTimeSeries_ViewModel,
                QualeVexWorkFlowPointPicker_ViewModel qualeVexWorkFlowPointPicker_ViewModel,
                QualeVexWorkFlowMisc_ViewModel miscViewModel,
                IFarmRepository farmRepository,
                IFieldRepository fieldRepository,
                SWATMapsWorkFlowState swatMapsWorkFlowState,
                QualeVexConfiguration_ViewModel qualeVexConfigurationViewModel,
                DalbeZo.Views.MainWPF.TabbedView.FieldMapsBlazor3D_TabNavigator fieldMapsBlazor3DTabNavigator
            )
        {
            _clientDeviceUser = clientDeviceUser;
            _fieldMapsBlazor3DTabNavigator = fieldMapsBlazor3DTabNavigator;
            App = app;
            _logger = logger;

            WeatherViewModel = qualeVexWorkFlowWeatherViewModel;
            HydrologyViewModel = hydrologyViewModelViewModel;
            Zone2ValViewModel = zone2ValViewModelViewModel;
            FieldPropertiesViewModel = fieldPropertiesViewModelViewModel;
            WaterMapSchedulerViewModel = waterMapSchedulerViewModelViewModel;
            WeatherStationPropertiesViewModel = weatherStationPropertiesViewModel;
            this.FieldSoilPropertiesViewModel = fieldSoilPropertiesViewModelViewModel;
            TimeSeriesViewModel = swatMapsWorkFlowTimeSeries_ViewModel;
            this.PointPickerViewModel = qualeVexWorkFlowPointPicker_ViewModel;
            this.MiscViewModel = miscViewModel;

            this._fieldRepository = fieldRepository;
            this.State = swatMapsWorkFlowState;
            QualeVexConfigurationViewModel = qualeVexConfigurationViewModel;
            // Links the hydrology child to changes in the field properties child before either is
            // loaded.
            HydrologyViewModel.RegisterWorkflowFieldPropertiesChanges(FieldPropertiesViewModel);

            HeaderText = "QualeVex Workflow";
            IsLoading = true;
        }

        /// <summary>
        /// Mirrors FieldTopicIsFolderPathOwner from the field selector. It is copied in Initialize
        /// and again on each crop planting change, and nothing else updates it.
        /// </summary>
        private bool _isFolderPathOwner;
        public bool IsFolderPathOwner
        {
            get => _isFolderPathOwner;
            set
            {
                _isFolderPathOwner = value;
                RaisePropertyChanged("IsFolderPathOwner");
            }
        }

        /// <summary>
        /// Must be called once after construction, before the view is used. The order matters: the
        /// selector is built with its events off, the children load off the calling thread, and the
        /// 3D map opens. Only then are the change handler and timer attached, so no selection
        /// reaches UpdateSelectedField while children are still unloaded.
        /// </summary>
        public async Task Initialize()
        {
            var virtualFields = GetVirtualFields();
            // The saved preferences supply the farm and field IDs chosen last time; here they only
            // preselect the farm and field in the new selector.
            var prefs = SwatMapsPreferences.Load();

            var farm = new Farm_Desktop(_clientDeviceUser.dbinfo, prefs.FarmID);
            var field = new Field(_clientDeviceUser.dbinfo, prefs.FieldID);
            FieldSelectorViewModel = new FieldFileSelector_ViewModel(App, _clientDeviceUser, TDExtensionHelper.GetSupportedFileTypes(), true, farm, field, false, false, false, virtualFields, false);
            // Suppressed while the selector is set up and the children load, then turned back on
            // once the handler is attached.
            FieldSelectorViewModel.RaiseSelectedCropPlantingChangedEvents = false;
            FieldSelectorViewModel.ShowCropPlantings = true;

            // AwaitableInitialize is synchronous, so wrapping it in Task.Run keeps the calling
            // thread free while the children load. The await then resumes on the caller's
            // synchronization context, if there is one, for the tab work below.
            await Task.Run(() =>
            {
                AwaitableInitialize(App, _clientDeviceUser);
            });

            // The 3D map tab opens only when the selector already has both a farm and a field.
            // Otherwise _fieldMaps3D_ViewModel stays null, and later selections do not create it.
            if (FieldSelectorViewModel.SelectedFarm != null && FieldSelectorViewModel.SelectedField != null)
            {
                _fieldMaps3D_ViewModel = this._fieldMapsBlazor3DTabNavigator
                        .DisplayFieldMapsBlazor3D(TabbedView,
                                                                                   FieldSelectorViewModel.SelectedFarm,
                                                                                   FieldSelectorViewModel.SelectedField,
                                                                                   false,
                                                                                   true);
                // Returns focus to this workflow's tab after the map tab has been displayed.
                TabbedView.FocusTab("QualeVexWorkFlow");
                this.IsFolderPathOwner = FieldSelectorViewModel.FieldTopicIsFolderPathOwner;
            }

            // Subscribes on State's selector, which AwaitableInitialize hands to State through
            // SetData, so this line must follow the await above. Dispose removes the same handler.
            State.FieldSelectorViewModel.SelectedCropPlantingChanged += CropPlantingSelection_SelectedCropPlantingChanged;
            FieldSelectorViewModel.RaiseSelectedCropPlantingChangedEvents = true;
            // The timer is configured and started last, so the first tick comes about one second
            // after Initialize finishes.
            _applyPendingTimer.Interval = TimeSpan.FromSeconds(1);
            _applyPendingTimer.Tick += applyPendingTimer_Tick;
            _applyPendingTimer.Start();
        }

        /// <summary>
        /// Builds the single extra entry, named Farm Map, that the selector lists beside the real
        /// fields.
        /// </summary>
        private static List<VirtualField> GetVirtualFields()
        {
            VirtualField vf = new VirtualField();
            vf.FieldName = "Farm Map";
            var virtualFields = new List<VirtualField>() { vf };
            return virtualFields;
        }

        /// <summary>
        /// Runs on each crop planting change once Initialize has finished. The quick work stays on
        /// the raising thread: syncing the 3D map's farm and field IDs, copying the folder owner
        /// flag and saving preferences. The slower field update is queued behind the lock.
        /// </summary>
        private void CropPlantingSelection_SelectedCropPlantingChanged(object sender, EventArgs e)
        {
            if (_fieldMaps3D_ViewModel != null &&
                _fieldSelectorViewModel.SelectedFarm != null &&
                _fieldSelectorViewModel.SelectedField != null)
            {
                _fieldMaps3D_ViewModel.FieldSelectorViewModel.SetFarmFieldIDs(_fieldSelectorViewModel.SelectedFarm.FarmID, _fieldSelectorViewModel.SelectedField.FieldID);
            }
            IsFolderPathOwner = FieldSelectorViewModel.FieldTopicIsFolderPathOwner;

            // Update the preferences when the crop planting changes
            if (State.SwatMapsPreferences != null)
            {
                // With no farm or field selected, the saved IDs become Guid.Empty.
                State.SwatMapsPreferences.UpdateFarmID(FieldSelectorViewModel.SelectedFarm?.FarmID ?? Guid.Empty);
                State.SwatMapsPreferences.UpdateFieldID(FieldSelectorViewModel.SelectedField?.FieldID ?? Guid.Empty);
            }

            // The field update, including the hydrology database read and a possible save, runs on
            // a worker thread so the selection event returns at once. Runs are handled one at a
            // time, so two quick selections do not overlap, and an exception there is not seen by this handler.
            Task.Run(async () =>
            {
                // The selector's current selection is read inside the task after the lock is
                // taken, so a queued run sees the selection as it is when the run starts, not when
                // it was queued.
                await _updateSelectedFieldLock.WaitAsync().ConfigureAwait(false);
                try
                {
                    await UpdateSelectedField(_fieldSelectorViewModel).ConfigureAwait(false);
                }
                finally
                {
                    // Released in finally, so a failing update does not leave later selections
                    // waiting forever.
                    _updateSelectedFieldLock.Release();
                }
            });
        }

        /// <summary>
        /// Decides whether a selection needs a reload. If planting A is cached and A is chosen
        /// again, the IDs match and nothing happens; if B is chosen, its ID differs, so the records
        /// reload and the children update. On the first selection _cropPlanting is null, so the
        /// comparison fails and the load runs.
        /// </summary>
        private async Task UpdateSelectedField(FieldFileSelector_ViewModel fieldFileSelectorViewModel)
        {
            if (fieldFileSelectorViewModel == null)
            {
                return;
            }

            // With no planting selected, all cached records are cleared, so the next selection of
            // any planting reloads. The children are not told and keep what they last received.
            if (fieldFileSelectorViewModel.SelectedCropPlanting == null)
            {
                _farm = null;
                _field = null;
                _cropPlanting = null;
                _fieldHydrology = null;
                _cropPlantingHydrology = null;
                return;
            }

            if (fieldFileSelectorViewModel.SelectedCropPlanting?.CropPlantingID == _cropPlanting?.CropPlantingID)
            {
                return;
            }

            // Reads from the database, and may save, on this worker thread, then awaits the
            // children in sequence.
            LoadFieldProperties(fieldFileSelectorViewModel.SelectedFarm,
                fieldFileSelectorViewModel.SelectedField,
                fieldFileSelectorViewModel.SelectedCropPlanting,
                fieldFileSelectorViewModel.GKFieldTopic,
                fieldFileSelectorViewModel.GKFieldFolderPath);
            await UpdateChildControlsWhenCropPlantingChanges().ConfigureAwait(false);
        }

        /// <summary>
        /// Caches the given selection and reads the field's hydrology. It is public, so it can also
        /// be called directly rather than only through UpdateSelectedField. With a null planting,
        /// the field hydrology is still read but the planting hydrology is cleared. A planting
        /// hydrology record not yet in the database is filled with defaults and saved before it is
        /// cached, so children receive a stored record rather than an unsaved one.
        /// </summary>
        public void LoadFieldProperties(Farm_Desktop farm, Field field, CropRecordsClientDB.CropPlanting cropPlanting, IFileSyncTopic gkFieldTopic, string gkFieldFolderPath)
        {
            _farm = farm;
            _field = field;
            _GKFieldTopic = gkFieldTopic;
            _GKFieldFolderPath = gkFieldFolderPath;
            this._cropPlanting = cropPlanting;
            this._fieldHydrology = this._fieldRepository.FieldHydrology(_field);

            if (_cropPlanting == null)
            {
                _cropPlantingHydrology = null;
                return;
            }

            var cph = cropPlanting.CropPlantingHydrology();
            if (!cph.ExistsInDatabase)
            {
                SetCropPlantingHydrologyDefaults(cph, this._cropPlanting.CropYear);
                cph.Save();
            }

            _cropPlantingHydrology = cph;
        }

        /// <summary>
        /// Default values for a new record depend only on the crop year: for crop year 2024 the
        /// seed date becomes 1 January 2024. Text fields start empty, most numeric fields start at
        /// 0, and root zone depth, ET scaling and grid scaling start at 0.3, 0.4 and 1.
        /// </summary>
        private void SetCropPlantingHydrologyDefaults(ICropPlantingHydrology cph, int year)
        {
            cph.CropSeedType = "";
            cph.CropSeedDate = new DateTime(year, 1, 1);
            cph.EtcPM = 0;
            cph.Dei = 0;
            cph.DS = 0;
            cph.VMC = 0;
            cph.CurrentSoilMoistureContent_Guess_fraction = 0;
            cph.ECe_Assumed_EC_of_soil_water_dS_per_m = 0;
            cph.ECe_Threshold_dS_per_m = 0;
            cph.Maximum_theoretical_yield_corresponding_to_Etc_bushels_per_acre = 0;
            cph.RootZoneDepthOnFirstDay_m = 0.3;
            cph.ETScalingFactor__unitless = 0.4;
            cph.GridScalingFactor__unitless = 1;
            cph.MapSupplementaryText = "";
        }

        /// <summary>
        /// Passes the cached selection to the children. The four async SetField calls are awaited
        /// one after another in this order, so each starts only after the previous one finishes.
        /// Because of ConfigureAwait(false), the rest of the method, including the three
        /// synchronous calls at the end, may continue on a thread-pool thread. Each child is
        /// skipped if unset.
        /// </summary>
        private async Task UpdateChildControlsWhenCropPlantingChanges()
        {
            if (HydrologyViewModel != null)
            {
                await HydrologyViewModel.SetField(_farm, _field, _cropPlanting, _cropPlantingHydrology, _fieldHydrology, _GKFieldTopic, _GKFieldFolderPath).ConfigureAwait(false);
            }

            if (FieldSoilPropertiesViewModel != null)
            {
                await FieldSoilPropertiesViewModel.SetField(_farm, _field, _cropPlanting, _cropPlantingHydrology, _fieldHydrology).ConfigureAwait(false);
            }

            if (WeatherViewModel != null)
            {
                await WeatherViewModel.SetField(_farm, _field, _cropPlanting, _cropPlantingHydrology, _fieldHydrology, _GKFieldFolderPath).ConfigureAwait(false);
            }

            if (QualeVexConfigurationViewModel != null)
            {
                await QualeVexConfigurationViewModel.SetField(_farm, _field, _cropPlanting, _cropPlantingHydrology, _fieldHydrology, _GKFieldTopic, _GKFieldFolderPath).ConfigureAwait(false);
            }

            // These three receive the same cached values but return nothing to await, so they run
            // in order without waiting.
            FieldPropertiesViewModel?.SetField(_farm, _field, _cropPlanting, _cropPlantingHydrology, _fieldHydrology, _GKFieldTopic, _GKFieldFolderPath);
            WeatherStationPropertiesViewModel?.SetField(_farm, _field, _cropPlanting, _cropPlantingHydrology, _fieldHydrology, _GKFieldTopic, _GKFieldFolderPath);
            WaterMapSchedulerViewModel?.SetField(_farm, _field, _cropPlanting, _cropPlantingHydrology, _fieldHydrology, _GKFieldTopic, _GKFieldFolderPath);
        }

        /// <summary>
        /// On each tick, flushes pending changes first in the shared state and then in the weather
        /// child. It runs from the first tick after Initialize until Dispose stops the timer.
        /// </summary>
        private void applyPendingTimer_Tick(object sender, EventArgs e)
        {
            State.ApplyPending();
            WeatherViewModel.ApplyPending();
        }

        /// <summary>
        /// Runs on a worker thread from Initialize. Status is created here and passed, together
        /// with the selector, to State.SetData before any child is loaded, so the children get a
        /// State that already holds both. Each child then receives the parent window and tabbed
        /// view and is loaded with State and this instance. Most children are also registered with
        /// TrackForDisposal.
        /// </summary>
        private void AwaitableInitialize(CropRecordsApp app, ClientDeviceUser clientDeviceUser)
        {
            this.App = app;
            this.TrackForDisposal(this.FieldSelectorViewModel);

            Status = new SWATMapsWorkFlowStatus();
            this.TrackForDisposal(this.Status);

            State.SetData(this.FieldSelectorViewModel, this.Status);
            this.TrackForDisposal(State);

            HydrologyViewModel.ParentWindow = ParentWindow;
            HydrologyViewModel.TabbedView = TabbedView;
            HydrologyViewModel.Load(State, this);
            this.TrackForDisposal(HydrologyViewModel);

            WeatherViewModel.ParentWindow = ParentWindow;
            WeatherViewModel.TabbedView = TabbedView;
            WeatherViewModel.Load(State, this);
            this.TrackForDisposal(WeatherViewModel);

            FieldPropertiesViewModel.ParentWindow = ParentWindow;
            FieldPropertiesViewModel.TabbedView = TabbedView;
            FieldPropertiesViewModel.Load(State, this);
            this.TrackForDisposal(FieldPropertiesViewModel);

            WaterMapSchedulerViewModel.ParentWindow = ParentWindow;
            WaterMapSchedulerViewModel.TabbedView = TabbedView;
            WaterMapSchedulerViewModel.Load(State, this);
            this.TrackForDisposal(WaterMapSchedulerViewModel);

            WeatherStationPropertiesViewModel.ParentWindow = ParentWindow;
            WeatherStationPropertiesViewModel.TabbedView = TabbedView;
            WeatherStationPropertiesViewModel.Load(State, this);
            this.TrackForDisposal(WeatherStationPropertiesViewModel);

            FieldSoilPropertiesViewModel.ParentWindow = ParentWindow;
            FieldSoilPropertiesViewModel.TabbedView = TabbedView;
            FieldSoilPropertiesViewModel.Load(State, this);
            this.TrackForDisposal(FieldSoilPropertiesViewModel);

            QualeVexConfigurationViewModel.ParentWindow = ParentWindow;
            QualeVexConfigurationViewModel.TabbedView = TabbedView;
            QualeVexConfigurationViewModel.Load(State, this);

            PointPickerViewModel.ParentWindow = ParentWindow;
            PointPickerViewModel.TabbedView = TabbedView;
            PointPickerViewModel.Load(State, this);
            this.TrackForDisposal(PointPickerViewModel);

            Zone2ValViewModel.ParentWindow = ParentWindow;
            Zone2ValViewModel.TabbedView = TabbedView;
            Zone2ValViewModel.Load(State, this);
            this.TrackForDisposal(Zone2ValViewModel);

            MiscViewModel.ParentWindow = ParentWindow;
            MiscViewModel.TabbedView = TabbedView;
            MiscViewModel.Load(State, this);
            this.TrackForDisposal(MiscViewModel);

            TimeSeriesViewModel.ParentWindow = ParentWindow;
            TimeSeriesViewModel.TabbedView = TabbedView;
            TimeSeriesViewModel.Load(State, this);
            this.TrackForDisposal(TimeSeriesViewModel);

            // Cleared only after every child above has loaded.
            this.IsLoading = false;
        }

        /// <summary>
        /// Created in Initialize. The selection handler and the background update read this backing
        /// field directly rather than through the property.
        /// </summary>
        private FieldFileSelector_ViewModel _fieldSelectorViewModel;
        public FieldFileSelector_ViewModel FieldSelectorViewModel
        {
            get => _fieldSelectorViewModel;
            set
            {
                _fieldSelectorViewModel = value;
                RaisePropertyChanged("FieldSelectorViewModel");
            }
        }

        private QualeVexWorkFlowMisc_ViewModel _miscViewModel;
        public QualeVexWorkFlowMisc_ViewModel MiscViewModel
        {
            get => _miscViewModel;
            set
            {
                _miscViewModel = value;
                RaisePropertyChanged("MiscViewModel");
            }
        }

        private SWATMapsWorkFlowHydrology_ViewModel _hydrologyViewModel;
        public SWATMapsWorkFlowHydrology_ViewModel HydrologyViewModel
        {
            get => _hydrologyViewModel;
            set
            {
                _hydrologyViewModel = value;
                RaisePropertyChanged("HydrologyViewModel");
            }
        }

        private QualeVexWorkFlowWeather_ViewModel _weatherViewModel;
        public QualeVexWorkFlowWeather_ViewModel WeatherViewModel
        {
            get => _weatherViewModel;
            set
            {
                _weatherViewModel = value;
                RaisePropertyChanged("WeatherViewModel");
            }
        }

        private QualeVexWorkFlowFieldProperties_ViewModel _fieldPropertiesViewModel;
        public QualeVexWorkFlowFieldProperties_ViewModel FieldPropertiesViewModel
        {
            get => _fieldPropertiesViewModel;
            set
            {
                _fieldPropertiesViewModel = value;
                RaisePropertyChanged("FieldPropertiesViewModel");
            }
        }

        private QualeVexWorkFlowWaterMapScheduler_ViewModel _waterMapSchedulerViewModel;
        public QualeVexWorkFlowWaterMapScheduler_ViewModel WaterMapSchedulerViewModel
        {
            get => _waterMapSchedulerViewModel;
            set
            {
                _waterMapSchedulerViewModel = value;
                RaisePropertyChanged("WaterMapSchedulerViewModel");
            }
        }

        private QualeVexWorkFlowWeatherStationProperties_ViewModel _weatherStationPropertiesViewModel;
        public QualeVexWorkFlowWeatherStationProperties_ViewModel WeatherStationPropertiesViewModel
        {
            get => _weatherStationPropertiesViewModel;
            set
            {
                _weatherStationPropertiesViewModel = value;
                RaisePropertyChanged("WeatherStationPropertiesViewModel");
            }
        }

        private SWATMapsWorkFlowFieldSoilProperties_ViewModel _fieldSoilPropertiesViewModel;
        public SWATMapsWorkFlowFieldSoilProperties_ViewModel FieldSoilPropertiesViewModel
        {
            get => _fieldSoilPropertiesViewModel;
            set
            {
                _fieldSoilPropertiesViewModel = value;
                RaisePropertyChanged("FieldSoilPropertiesViewModel");
            }
        }

        private QualeVexConfiguration_ViewModel _qualeVexConfigurationViewModel;
        public QualeVexConfiguration_ViewModel QualeVexConfigurationViewModel
        {
            get => _qualeVexConfigurationViewModel;
            set
            {
                _qualeVexConfigurationViewModel = value;
                RaisePropertyChanged("QualeVexConfigurationViewModel");
            }
        }

        private QualeVexWorkFlowPointPicker_ViewModel _pointPickerViewModel;
        public QualeVexWorkFlowPointPicker_ViewModel PointPickerViewModel
        {
            get => _pointPickerViewModel;
            set
            {
                _pointPickerViewModel = value;
                RaisePropertyChanged("PointPickerViewModel");
            }
        }

        private SWATMapsWorkFlowZone2Val_ViewModel _zone2ValViewModel;
        public SWATMapsWorkFlowZone2Val_ViewModel Zone2ValViewModel
        {
            get => _zone2ValViewModel;
            set
            {
                _zone2ValViewModel = value;
                RaisePropertyChanged("Zone2ValViewModel");
            }
        }

        private SWATMapsWorkFlowTimeSeries_ViewModel _timeSeriesViewModel;
        public SWATMapsWorkFlowTimeSeries_ViewModel TimeSeriesViewModel
        {
            get => _timeSeriesViewModel;
            set
            {
                _timeSeriesViewModel = value;
                RaisePropertyChanged("TimeSeriesViewModel");
            }
        }

        private SWATMapsWorkFlowStatus _status;
        public SWATMapsWorkFlowStatus Status
        {
            get => _status;
            set
            {
                _status = value;
                RaisePropertyChanged("Status");
            }
        }

        /// <summary>
        /// Injected in the constructor and shared with every child through Load; SetData gives it
        /// the selector and the status.
        /// </summary>
        private SWATMapsWorkFlowState _state;
        public SWATMapsWorkFlowState State
        {
            get => _state;
            set
            {
                _state = value;
                RaisePropertyChanged("State");
            }
        }

        /// <summary>
        /// Changing tab first clears the preview image and status message on State's status, so
        /// text from one tab does not carry over to the next. State must be set before this setter
        /// runs.
        /// </summary>
        private int _tabIndex;
        public int SelectedTabIndex
        {
            get => _tabIndex;
            set
            {
                State.Status.PreviewImage = null;
                State.Status.StatusMessage = string.Empty;
                _tabIndex = value;
                RaisePropertyChanged("SelectedTabIndex");
            }
        }

        private bool _isLoading;

        public bool IsLoading
        {
            get => _isLoading;
            set
            {
                this._isLoading = value;
                RaisePropertyChanged("IsLoading");
            }
        }

        /// <summary>
        /// Children can call this from worker threads; the status message is assigned through
        /// RunOnUIThread rather than directly on the calling thread.
        /// </summary>
        public void UpdateStatusMessage(string statusMessage)
        {
            RunOnUIThread(() => { _state.Status.StatusMessage = statusMessage; });
        }

        /// <summary>
        /// The timer is stopped and both handlers are detached before base.Dispose, so no tick or
        /// selection event calls into this view model during or after its disposal.
        /// </summary>
        public override void Dispose()
        {
            _applyPendingTimer.Stop();
            _applyPendingTimer.Tick -= this.applyPendingTimer_Tick;
            State.FieldSelectorViewModel.SelectedCropPlantingChanged -= CropPlantingSelection_SelectedCropPlantingChanged;
            base.Dispose();
        }
    }
}
