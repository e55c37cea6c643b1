/*
 * Backs one field's row in a season work-order list. It shows the field's name, UTM zone, land
 * location and area, and exposes mapping, SWAT map, ground-truthing and soil-sampling status by
 * delegating to four adapters resolved from the service provider. The constructor only stores
 * dependencies, so SetField must run before any adapter-backed property is read: it loads the
 * field details, creates the adapters in a fixed order and raises change notifications so the row
 * repaints. Checkbox setters write through to an adapter and re-announce the flag with its "By"
 * text. Toggling any of the three SWAT map flags resolves and loads a fresh ground-truthing
 * adapter. The samples-created flag lives outside the adapters, in a soil sample points history
 * record for the field, and Refresh reloads the entities and re-runs SetField.
 */
using CropRecordsClientDB;
using CropRecordsCore;
using Microsoft.Extensions.DependencyInjection;
using NLog;
using System;
using System.Windows;
using System.Windows.Input;
using CropRecordsPCL.Helper;
using CropRecordsPCL;
using CropRecordsCore.FieldWorkOrder.Adapter;
using CropRecordsWPF;

namespace DalbeZo.Views.SwatMapsLogistics
{
    /// <summary>
    /// Constructed with only the app, the current device user, the service provider and the history
    /// manager; every field-specific value arrives later through SetField.
    /// </summary>
    [CropRecordsPCL.SRDITransient]
    public class SwatMapsLogisticsView_Row_ViewModel : ViewModelBase
    {
        #region Company and Farm Properties
        #region Private Properties
        /// <summary>
        /// Refresh reloads this company without a null check, so a row must have had SetField
        /// called with a company before it is refreshed.
        /// </summary>
        CropRecordsClientDB.Company _company;
        /// <summary>
        /// Only stored and reloaded; none of the properties here read the grower.
        /// </summary>
        CropRecordsClientDB.Company _grower;

        CropRecordsClientDB.Farm_Desktop _farm;
        private CropRecordsClientDB.Field _field;
        private ClientDeviceUser _clientDeviceUser;
        private readonly IServiceProvider _serviceProvider;
        private readonly FieldSoilSamplePointsHistory_Manager _fieldSoilSamplePointsHistoryManager;
        /// <summary>
        /// Kept so UpdateReadyToGroundTruth and Refresh can rebuild adapters with the same season
        /// that SetField received.
        /// </summary>
        string _season = "";
        readonly System.Guid _cropId = System.Guid.Empty;
        #endregion

        #region Public Properties

        /// <summary>
        /// _cropId is readonly and assigned only at its declaration, so this always returns
        /// Guid.Empty; the field's own key is held in FieldID.
        /// </summary>
        public override System.Guid ID
        {
            get
            {
                return _cropId;
            }
        }
        #endregion
        #endregion
        #region Field Properties
        #region Private Properties        
        /// <summary>
        /// Set in SetField from the second space-separated word of the season; a one-word season
        /// throws IndexOutOfRangeException and a non-numeric second word throws FormatException.
        /// </summary>
        int cropyear = 0;
        FarmContact _farmContact;
        #region Sub-view adapters
        /// <summary>
        /// All four are null until SetField runs with a non-null season, and each SetField call
        /// replaces them with newly resolved instances.
        /// </summary>
        FieldWorkOrder_MappingAdapter mappingAdapter;
        FieldWorkOrder_SwatMapsAdapter swatMapsAdapter;
        FieldWorkOrder_GroundTruthingAdapter groundTruthingAdapter;
        FieldWorkOrder_SoilSamplingAdapter soilSamplingAdapter;
        #endregion
        string _fieldName;
        string _utmZone;
        string _landLocation;
        string _totalArea;
        string _totalAreaUnits;
        double _previousArea;
        double _newArea;
        double _billableArea;
        double _demoArea;
        bool _isSelected;
        bool _showMappingNotesPopup;
        bool _soilTestIDsMade;
        #endregion
        #region Public Properties        
        /// <summary>
        /// Public field reset to an empty string on every SetField call with a season.
        /// </summary>
        public string sampleIDFilter = "";
        public string FieldName
        {
            get { return _fieldName; }
            set { _fieldName = value; OnPropertyChanged("FieldName"); }
        }
        public string UTMZone
        {
            get { return _utmZone; }
            set { _utmZone = value; OnPropertyChanged("UTMZone"); }
        }
        public string AreaUnits
        {
            // Reads the unit straight from the field, giving an empty string before SetField; the
            // setter discards its value and no notification is raised for this name.
            get { return CropRecordsPCL.Helper.Text.CapitalizeWord(_field?.AcresUnit ?? ""); }
            set { }
        }
        public string LandLocation
        {
            get { return _landLocation; }
            set { _landLocation = value; OnPropertyChanged("LandLocation"); }
        }
        public string TotalArea
        {
            get { return Math.Round(Convert.ToDouble(_totalArea), 1).ToString(); }
            set { _totalArea = value; OnPropertyChanged("TotalArea"); }
        }
        public string TotalAreaUnits
        {
            get { return _totalAreaUnits; }
            set { _totalAreaUnits = value; OnPropertyChanged("TotalAreaUnits"); }
        }
        /// <summary>
        /// Public field copied from the field in SetField and used as the key for every soil sample
        /// points history lookup.
        /// </summary>
        public System.Guid FieldID = System.Guid.Empty;
        #endregion
        #endregion
        #region Mapping Properties
        /// <summary>
        /// These four are copied from the SWAT maps adapter's data in CreateSwatMapsAdapter and
        /// otherwise only change when set directly.
        /// </summary>
        public double PreviousArea
        {
            get { return _previousArea; }
            set { _previousArea = value; RaisePropertyChanged("PreviousArea"); }
        }
        public double NewArea
        {
            get { return _newArea; }
            set { _newArea = value; RaisePropertyChanged("NewArea"); }
        }
        public double BillableArea
        {
            get { return _billableArea; }
            set { _billableArea = value; RaisePropertyChanged("BillableArea"); }
        }

        public double DemoArea
        {
            get { return _demoArea; }
            set { _demoArea = value; RaisePropertyChanged("DemoArea"); }
        }

        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }

            set
            {
                _isSelected = value;
                RaisePropertyChanged("IsSelected");
            }
        }
        /// <summary>
        /// Read-only pass-throughs to the mapping adapter; they throw before SetField has created
        /// it, and they are announced together by mappingAdapter_PropertyChangedEvents.
        /// </summary>
        public string DateMapped
        {
            get { return mappingAdapter.DateMapped; }
        }
        public string Notes
        {
            get { return mappingAdapter.Notes; }
        }
        /// <summary>
        /// Each read of a command property builds a new DelegateCommand; the popup is shown or
        /// hidden purely through the bound ShowMappingNotesPopup flag.
        /// </summary>
        public ICommand ShowMappingNotesPopupCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    ShowMappingNotesPopup = true;
                });
            }
        }
        public ICommand CloseMappingNotesPopupCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    ShowMappingNotesPopup = false;
                });
            }
        }
        public bool ShowMappingNotesPopup
        {
            get { return _showMappingNotesPopup; }
            set { _showMappingNotesPopup = value; RaisePropertyChanged("ShowMappingNotesPopup"); }
        }
        public string MappedBy
        {
            get { return mappingAdapter.MappedBy; }
        }
        public string LorbeBexes
        {
            get { return mappingAdapter.LorbeBexes; }
        }
        public string Elevations
        {
            get { return mappingAdapter.Elevations; }

        }
        #endregion
        #region SWAT Maps Properties
        /// <summary>
        /// Writes to the adapter and notifies only when the value actually differs, so a binding
        /// echoing the current value causes no adapter write.
        /// </summary>
        public bool SwatMapsRequired
        {
            get { return swatMapsAdapter.BuildSwatMapForThisField; }
            set
            {
                if (swatMapsAdapter.BuildSwatMapForThisField != value)
                {
                    swatMapsAdapter.BuildSwatMapForThisField = value;
                    RaisePropertyChanged("SwatMapsRequired");
                }
            }
        }
        /// <summary>
        /// The "By" text is read from the adapter, so it is re-announced along with the flag. The
        /// ground-truthing adapter is then rebuilt so ReadyToGroundTruth is read again from a
        /// freshly loaded adapter.
        /// </summary>
        public bool BordersAndLayersMade
        {
            get { return swatMapsAdapter.BordersAndLayersMade; }
            set
            {
                if (swatMapsAdapter.BordersAndLayersMade != value)
                {
                    swatMapsAdapter.BordersAndLayersMade = value;
                    RaisePropertyChanged("BordersAndLayersMade");
                    RaisePropertyChanged("BordersAndLayersMadeBy");
                    UpdateReadyToGroundTruth();
                }
            }
        }
        /// <summary>
        /// Updates the groundTruthingAdapter with latest swatMapsAdapter information
        /// </summary>
        private void UpdateReadyToGroundTruth()
        {
            // Uses the stored company, farm, field and season, so it depends on SetField having
            // run; the old ground-truthing adapter reference is replaced, not updated.
            CreateGroundTruthingAdapter(_clientDeviceUser, _company, _farm, _field, _season);
            RaisePropertyChanged("ReadyToGroundTruth");
        }

        public string BordersAndLayersMadeBy
        {
            get
            {
                return swatMapsAdapter.BordersAndLayersMadeBy;
            }
        }
        /// <summary>
        /// Same write-through pattern as BordersAndLayersMade, written as an early return: no
        /// change means no adapter write, no notifications and no ground-truthing rebuild.
        /// </summary>
        public bool GroundTruthKMZsMade
        {
            get { return swatMapsAdapter.GroundTruthKMZsMade; }
            set
            {
                if (swatMapsAdapter.GroundTruthKMZsMade == value)
                {
                    return;
                }
                swatMapsAdapter.GroundTruthKMZsMade = value;
                RaisePropertyChanged("GroundTruthKMZsMade");
                RaisePropertyChanged("GroundTruthKMZsMadeBy");
                UpdateReadyToGroundTruth();
            }
        }
        public string GroundTruthKMZsMadeBy
        {
            get
            {
                return swatMapsAdapter.GroundTruthKMZsMadeBy;
            }
        }
        /// <summary>
        /// Also read by CanCheckSwatMapsRequired; changing it rebuilds the ground-truthing adapter
        /// like the other two SWAT map flags.
        /// </summary>
        public bool SWATMapsMade
        {
            get
            {
                return swatMapsAdapter.SWATMapsMade;
            }
            set
            {
                if (swatMapsAdapter.SWATMapsMade == value)
                {
                    return;
                }
                swatMapsAdapter.SWATMapsMade = value;
                RaisePropertyChanged("SWATMapsMade");
                RaisePropertyChanged("SWATMapsMadeBy");
                UpdateReadyToGroundTruth();
            }
        }
        public string SWATMapsMadeBy
        {
            get
            {
                return swatMapsAdapter.SWATMapsMadeBy;
            }
        }
        /// <summary>
        /// Reads and writes whichever ground-truthing adapter is current, which is swapped out each
        /// time one of the three SWAT map flags changes.
        /// </summary>
        public bool ReadyToGroundTruth
        {
            get
            {
                return groundTruthingAdapter.ReadyToGroundTruth;
            }
            set
            {
                if (groundTruthingAdapter.ReadyToGroundTruth != value)
                {
                    groundTruthingAdapter.ReadyToGroundTruth = value;
                    RaisePropertyChanged("ReadyToGroundTruth");
                }
            }
        }
        #endregion
        #region Ground Truthing Properties
        /// <summary>
        /// String comparison, so a change in formatting alone (for example "90" versus "90.0")
        /// counts as a new value.
        /// </summary>
        public string PercentCorrect
        {
            get
            {
                return groundTruthingAdapter.PercentCorrect;
            }
            set
            {
                if (groundTruthingAdapter.PercentCorrect != value)
                {
                    groundTruthingAdapter.PercentCorrect = value;
                    RaisePropertyChanged("PercentCorrect");
                }
            }
        }
        public string SelectedMap
        {
            get
            {
                return groundTruthingAdapter.SelectedMap;
            }
            set
            {
                if (groundTruthingAdapter.SelectedMap != value)
                {
                    groundTruthingAdapter.SelectedMap = value;
                    RaisePropertyChanged("SelectedMap");
                }
            }
        }
        /// <summary>
        /// Clearing or setting the flag re-announces GroundTruthedBy because that text is read from
        /// the adapter.
        /// </summary>
        public bool GroundTruthed
        {
            get
            {
                return groundTruthingAdapter.GroundTruthed;
            }
            set
            {
                if (groundTruthingAdapter.GroundTruthed == value)
                {
                    return;
                }
                groundTruthingAdapter.GroundTruthed = value;
                RaisePropertyChanged("GroundTruthed");
                RaisePropertyChanged("GroundTruthedBy");
            }
        }
        public string GroundTruthedBy
        {
            get
            {
                return groundTruthingAdapter.GroundTruthedBy;
            }
        }
        #endregion
        #region Soil Sampling Properties
        /// <summary>
        /// Soil sampling flags follow the same compare-then-write pattern against the soil sampling
        /// adapter.
        /// </summary>
        public bool SamplingRequired
        {
            get
            {
                return soilSamplingAdapter.SamplingRequired;
            }
            set
            {
                if (soilSamplingAdapter.SamplingRequired == value)
                {
                    return;
                }
                soilSamplingAdapter.SamplingRequired = value;
                RaisePropertyChanged("SamplingRequired");
            }
        }
        public bool ReadyToSample
        {
            get
            {
                return soilSamplingAdapter.ReadyToSample;
            }
            set
            {
                if (soilSamplingAdapter.ReadyToSample == value)
                {
                    return;
                }
                soilSamplingAdapter.ReadyToSample = value;
                RaisePropertyChanged("ReadyToSample");
            }
        }
        /// <summary>
        /// Sampled also re-announces SampledBy, whose text comes from the adapter.
        /// </summary>
        public bool Sampled
        {
            get
            {
                return soilSamplingAdapter.Sampled;
            }
            set
            {
                if (soilSamplingAdapter.Sampled == value)
                {
                    return;
                }
                soilSamplingAdapter.Sampled = value;
                RaisePropertyChanged("Sampled");
                RaisePropertyChanged("SampledBy");
            }
        }
        public string SampledBy
        {
            get
            {
                return soilSamplingAdapter.SampledBy;
            }
        }
        /// <summary>
        /// Unlike the other status flags, these two are held on the row itself, filled from the
        /// history record by SetSamplesCreated and written back by the SamplesCreated setter.
        /// </summary>
        bool samplesCreated = false;
        string samplesCreatedBy = "";
        /// <summary>
        /// Set once per SetField from whether any soil test sample names exist for the field; the
        /// setter notifies even when the value is unchanged.
        /// </summary>
        public bool SoilTestIDsMade
        {
            get
            {
                return _soilTestIDsMade;
            }
            set
            {
                _soilTestIDsMade = value;
                RaisePropertyChanged("SoilTestIDsMade");
            }
        }
        /// <summary>
        /// When the flag changes, the field's history record is loaded or created and saved with
        /// the field ID, the current UTC ticks and an empty operation. Setting the flag stores the
        /// current user's contact ID and name; clearing it stores Guid.Empty and an empty name. On
        /// the next SetField, SetSamplesCreated derives the flag from whether this stored ContactID
        /// names a contact that exists in the database.
        /// </summary>
        public bool SamplesCreated
        {
            get
            {
                return samplesCreated;
            }
            set
            {
                if (value == samplesCreated)
                {
                    return;
                }
                samplesCreated = value;
                RaisePropertyChanged("SamplesCreated");
                // Called only after the value check, so re-setting the same value saves nothing.
                var fieldSoilSamplePointHistory = GetFieldSoilSamplePointsHistoryObject();
                if (samplesCreated)
                {
                    fieldSoilSamplePointHistory.FieldID = _field.FieldID;
                    fieldSoilSamplePointHistory.ContactID = _clientDeviceUser.ContactID;
                    fieldSoilSamplePointHistory.TimeStampTicks = DateTime.UtcNow.Ticks;
                    fieldSoilSamplePointHistory.Operation = string.Empty;
                    fieldSoilSamplePointHistory.Save();
                    SamplesCreatedBy = _clientDeviceUser.Contact.FullName;
                } else
                {
                    fieldSoilSamplePointHistory.FieldID = _field.FieldID;
                    fieldSoilSamplePointHistory.ContactID = System.Guid.Empty;
                    fieldSoilSamplePointHistory.TimeStampTicks = DateTime.UtcNow.Ticks;
                    fieldSoilSamplePointHistory.Operation = string.Empty;
                    fieldSoilSamplePointHistory.Save();
                    SamplesCreatedBy = string.Empty;
                }
            }
        }
        #endregion
        /// <summary>
        /// Pass-through to the device user's setting; no change notification is raised for it.
        /// </summary>
        public bool IsSwatMapBuilderEnabled
        {
            get
            {
                return _clientDeviceUser.SwatMapBuilderEnabled;
            }
        }

        /// <summary>
        /// Takes the first history returned for FieldID, so one record per field is updated in
        /// place. If the lookup fails or returns nothing, a new unsaved record bound to the user's
        /// database is returned, and the setter's Save persists it.
        /// </summary>
        private FieldSoilSamplePointsHistory GetFieldSoilSamplePointsHistoryObject()
        {
            FieldSoilSamplePointsHistory fieldSoilSamplePointsHistory = null;
            if (_fieldSoilSamplePointsHistoryManager.TryGetFieldSoilSamplePointHistories(_clientDeviceUser.dbinfo, FieldID, out var histories))
            {
                foreach (var history in histories)
                {
                    fieldSoilSamplePointsHistory = history;
                    break;
                }
            }
            if (fieldSoilSamplePointsHistory == null)
            {
                fieldSoilSamplePointsHistory = new FieldSoilSamplePointsHistory(_clientDeviceUser.dbinfo);
            }
            return fieldSoilSamplePointsHistory;
        }
        /// <summary>
        /// Sets the backing field directly rather than the SamplesCreated setter, which would save
        /// a history record; the notification is therefore raised by hand. When no history record
        /// exists, samplesCreated and samplesCreatedBy keep their previous values, which matters on
        /// Refresh.
        /// </summary>
        void SetSamplesCreated()
        {
            FieldSoilSamplePointsHistory fieldSoilSamplePointsHistory = null;
            if (_fieldSoilSamplePointsHistoryManager.TryGetFieldSoilSamplePointHistories(_clientDeviceUser.dbinfo, FieldID, out var histories))
            {
                foreach (var history in histories)
                {
                    fieldSoilSamplePointsHistory = history;
                    break;
                }
            }
            if (fieldSoilSamplePointsHistory != null)
            {
                var contact = new Contact(_clientDeviceUser.dbinfo, fieldSoilSamplePointsHistory.ContactID);
                samplesCreated = contact.ExistsInDatabase;
                RaisePropertyChanged("SamplesCreated");
                // The name is shown only when the stored contact still exists; otherwise the "By"
                // text is cleared.
                SamplesCreatedBy = contact.ExistsInDatabase ? contact.FullName: string.Empty;
                return;
            }
        }

        public string SamplesCreatedBy
        {
            get
            {
                return samplesCreatedBy;
            }
            set
            {
                samplesCreatedBy = value;
                RaisePropertyChanged("SamplesCreatedBy");
            }
        }

        /// <summary>
        /// True whenever SWAT map generation is enabled for the user; otherwise true only while
        /// SWATMapsMade is false. For example, with generation disabled and maps already made, this
        /// returns false.
        /// </summary>
        public bool CanCheckSwatMapsRequired
        {
            get
            {
                if (_clientDeviceUser.SwatMapGenerationEnabled)
                {
                    return true;
                }
                return !SWATMapsMade;
            }
        }

        /// <summary>
        /// Stores dependencies only; no adapter exists yet, so bindings must not read
        /// adapter-backed properties until SetField has run.
        /// </summary>
        public SwatMapsLogisticsView_Row_ViewModel(CropRecordsApp app, ClientDeviceUser clientDeviceUser, 
            IServiceProvider serviceProvider, FieldSoilSamplePointsHistory_Manager fieldSoilSamplePointsHistoryManager)
        {
            App = app;
            _clientDeviceUser = clientDeviceUser;
            _serviceProvider = serviceProvider;
            _fieldSoilSamplePointsHistoryManager = fieldSoilSamplePointsHistoryManager;
        }
        /// <summary>
        /// Field name, zone and land location are written to their backing fields without
        /// notifications; FieldName is raised later, and only when a season is given.
        /// </summary>
        public void SetField(CropRecordsClientDB.Company company, CropRecordsClientDB.Company grower, CropRecordsClientDB.Farm_Desktop farm, CropRecordsClientDB.Field field, string season)
        {
            _company = company;
            _grower = grower;
            _farm = farm;
            _field = field;
            // Must be computed before the adapters are created, since each Create method passes
            // _farmContact to its adapter.
            _farmContact = Farm_Manager.GetFarmContact(farm, _clientDeviceUser.Contact);
            _season = season;
            _fieldName = field.FieldName;
            FieldID = field.FieldID;
            // Strips "utm" and "zone" in any case and trims, so "UTM Zone 14" becomes "14".
            _utmZone = farm.UTMZone.Replace("utm", "", StringComparison.OrdinalIgnoreCase).Replace("zone", "", StringComparison.OrdinalIgnoreCase).Trim();
            _landLocation = field.LandLocation;
            // Stored with at most two decimals; the TotalArea getter rounds further to one.
            TotalArea = field.AcresGPS.ToString("0.##");
            TotalAreaUnits = CropRecordsPCL.Helper.Text.CapitalizeWord(field.AcresUnit);
            SoilTestIDsMade = CropRecordsClientDB.FieldManager.SoilTestSampleNamesAndFieldAreas(field, false).Count > 0;
            // With a null season no adapter is created or replaced, while the field details above
            // are still updated.
            if (season != null)
            {
                var seasonArr = season.Split(' ');
                cropyear = int.Parse(seasonArr[1]);
                sampleIDFilter = "";
                OnPropertyChanged("FieldName"); //Needed to refresh row so that progress bar values update
                // Adapters are built in this order, with ground truthing after SWAT maps as in
                // UpdateReadyToGroundTruth. SetSamplesCreated runs last, after FieldID was set
                // above, because its history lookup is keyed on it.
                CreateMappingAdapter(company, farm, field, season);
                CreateSwatMapsAdapter(_clientDeviceUser, company, farm, field, season);
                CreateGroundTruthingAdapter(_clientDeviceUser, company, farm, field, season);
                CreateSoilSamplingAdapter(_clientDeviceUser, company, farm, field, season);
                SetSamplesCreated();
            }
        }
        private void CreateSoilSamplingAdapter(ClientDeviceUser clientDeviceUser, 
            CropRecordsClientDB.Company company, CropRecordsClientDB.Farm_Desktop farm, CropRecordsClientDB.Field field, string season)
        {
            // GetRequiredService throws InvalidOperationException if the adapter type is not
            // registered; after loading, the soil sampling properties are re-announced so bindings
            // read the new adapter.
            soilSamplingAdapter = _serviceProvider.GetRequiredService<FieldWorkOrder_SoilSamplingAdapter>();
            soilSamplingAdapter.SetField(company, farm, field, _farmContact, season, SourceScreen, false);
            soilSamplingAdapter_RaisePropertyChangedEvents();
        }

        private void soilSamplingAdapter_RaisePropertyChangedEvents()
        {
            RaisePropertyChanged("SamplingRequired");
            RaisePropertyChanged("ReadyToSample");
            RaisePropertyChanged("Sampled");
            RaisePropertyChanged("SampledBy");
        }

        private void CreateGroundTruthingAdapter(ClientDeviceUser clientDeviceUser, CropRecordsClientDB.Company company, CropRecordsClientDB.Farm_Desktop farm, CropRecordsClientDB.Field field, string season)
        {
            // Called both from SetField and from UpdateReadyToGroundTruth; each call resolves and
            // loads an adapter and re-announces every ground-truthing property, including
            // ReadyToGroundTruth.
            groundTruthingAdapter = _serviceProvider.GetRequiredService<FieldWorkOrder_GroundTruthingAdapter>();
            groundTruthingAdapter.SetField(company, farm, field, _farmContact, season, SourceScreen);
            groundTruthingAdapter_RaisePropertyChangedEvents();
        }

        private void groundTruthingAdapter_RaisePropertyChangedEvents()
        {
            RaisePropertyChanged("ReadyToGroundTruth");
            RaisePropertyChanged("PercentCorrect");
            RaisePropertyChanged("SelectedMap");
            RaisePropertyChanged("GroundTruthedBy");
            RaisePropertyChanged("GroundTruthed");
        }

        private void CreateSwatMapsAdapter(ClientDeviceUser clientDeviceUser, CropRecordsClientDB.Company company, CropRecordsClientDB.Farm_Desktop farm, CropRecordsClientDB.Field field, string season)
        {
            swatMapsAdapter = _serviceProvider.GetRequiredService<FieldWorkOrder_SwatMapsAdapter>();
            swatMapsAdapter.SetData(company, farm, field, _farmContact, season, SourceScreen, false);
            // When the adapter has no SWAT maps data, the four area properties keep their previous
            // values, which are zero on a first load.
            if (swatMapsAdapter.SwatMapsData != null)
            {
                PreviousArea = swatMapsAdapter.SwatMapsData.PreviousAcres;
                NewArea = swatMapsAdapter.SwatMapsData.NewAcres;
                BillableArea = swatMapsAdapter.SwatMapsData.BillableAcres;
                DemoArea = swatMapsAdapter.SwatMapsData.DemoAcres;
            }
            swatMapsAdapter_RaisePropertyChanged();
        }

        /// <summary>
        /// Announces every SWAT map flag and its "By" text so the row reads them from the newly
        /// created adapter.
        /// </summary>
        private void swatMapsAdapter_RaisePropertyChanged()
        {
            RaisePropertyChanged("SwatMapsRequired");
            RaisePropertyChanged("BordersAndLayersMade");
            RaisePropertyChanged("BordersAndLayersMadeBy");
            RaisePropertyChanged("GroundTruthKMZsMade");
            RaisePropertyChanged("GroundTruthKMZsMadeBy");
            RaisePropertyChanged("SWATMapsMade");
            RaisePropertyChanged("SWATMapsMadeBy");
        }

        private void CreateMappingAdapter(CropRecordsClientDB.Company company, CropRecordsClientDB.Farm_Desktop farm, CropRecordsClientDB.Field field, string season)
        {
            // The mapping properties have no setters, so this notification batch is the only way
            // their bindings learn of new values.
            mappingAdapter = _serviceProvider.GetRequiredService<FieldWorkOrder_MappingAdapter>();
            mappingAdapter.SetData(company, farm, field, _farmContact, season, SourceScreen);
            mappingAdapter_PropertyChangedEvents();
        }

        private void mappingAdapter_PropertyChangedEvents()
        {
            RaisePropertyChanged("MappedBy");
            RaisePropertyChanged("LorbeBexes");
            RaisePropertyChanged("Elevations");
            RaisePropertyChanged("DateMapped");
            RaisePropertyChanged("Notes");
        }

        /// <summary>
        /// Reloads the entities from storage and re-runs SetField, which replaces all four adapters
        /// and re-reads the samples-created state.
        /// </summary>
        public override void Refresh()
        {
            _company.Reload();
            _grower?.Reload();
            _farm?.Reload();
            _field?.Reload();
            SetField(_company, _grower, _farm, _field, _season);
        }

        #region Commands
        /// <summary>
        /// Each of these commands clears a flag through its property setter, so the usual
        /// notifications and any ground-truthing rebuild still happen.
        /// </summary>
        public ICommand SetToBordersAndLayersNotMadeCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    BordersAndLayersMade = false;
                });
            }
        }
        public ICommand SetToGroundTruthKMZsNotMadeCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    GroundTruthKMZsMade = false;
                });
            }
        }
        public ICommand SetToSWATMapsNotMadeCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    SWATMapsMade = false;
                });
            }
        }
        public ICommand SetToNotGroundTruthedCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    GroundTruthed = false;
                });
            }
        }
        /// <summary>
        /// Clears sampling through an adapter method rather than the Sampled setter, then announces
        /// only "Sampled"; SampledBy is not re-announced here.
        /// </summary>
        public ICommand SetToNotSampledCommand
        {
            get
            {                
                return new DelegateCommand(() =>
                {
                    soilSamplingAdapter.SetToNotSampled();
                    RaisePropertyChanged("Sampled");
                });
            }
        }
        /// <summary>
        /// Goes through the SamplesCreated setter, so clearing also saves the history record with
        /// an empty contact and clears the "By" text.
        /// </summary>
        public ICommand SetSamplesNotCreatedCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    SamplesCreated = false;
                });
            }
        }
        
        #endregion

        /// <summary>
        /// Holds nothing of its own to release beyond what the base class disposes.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            
        }
    }
}
