/*
 * Backs one row of a mapping logistics grid for a single field and season, exposing mapping,
 * ground truthing, soil sampling and reporting status for two-way binding. SetField is the entry
 * point: it stores the company, grower, farm, field and user, and derives the crop year from the
 * season. It then gets one work-order adapter per activity from the service provider and loads
 * eleven reporting-status adapters. Most bound properties read and write straight through to those
 * adapters, while the reporting flags are cached in fields and pushed to their adapter on every
 * set. Refresh reloads the stored entities and reruns SetField.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using DalbeZo.Views.MainWPF;
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;
using CropRecordsCore;
using CropRecordsCore.FieldWorkOrder;
using CropRecordsCore.FieldWorkOrder.Adapter;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.Mapping;

[SRDITransient]
public class MappingLogistics_View_Row_ViewModel : ViewModelBase
{
    private readonly IFieldRepository _fieldRepository;
    /// <summary>
    /// Used as a factory: every adapter in this class, including each of the eleven reporting
    /// adapters, is obtained through GetRequiredService, which throws if the type is not
    /// registered.
    /// </summary>
    private readonly IServiceProvider _serviceProvider;
    /// <summary>
    /// Opens the soil test sample ID editor for the stored field in EditSoilTestSampleIDsAction.
    /// </summary>
    private readonly SoilTestSampleIDEditorView_TabNavigator _soilTestSampleIDEditorViewTabNavigator;

    /// <summary>
    /// Context captured by SetField. Refresh reloads these same objects and passes them back into
    /// SetField, and GetReportingStatuses reads them when configuring each reporting adapter.
    /// </summary>
    private Company company;
    private Company grower;
    private Farm_Desktop farm;
    private Field field;
    private ClientDeviceUser clientDeviceUser;
    private string season;
    /// <summary>
    /// Crop year parsed from the second space-separated token of the season, so "Spring 2024" gives
    /// 2024; it is used only to look up CropName.
    /// </summary>
    private int cropyear;
    /// <summary>
    /// Farm contact for the logged-in user on this farm. It is resolved in SetField before any
    /// work-order adapter is created, because all four of those adapters receive it.
    /// </summary>
    private FarmContact farmContact;
    /// <summary>
    /// Backs ID; the constructor sets it to Guid.Empty and no other member of this class assigns
    /// it.
    /// </summary>
    private Guid cropID;
    private string _cropName;
    private string _lastMapped;
    /// <summary>
    /// One adapter per work-order activity, replaced each time SetField runs with a non-null
    /// season; the bound properties below delegate to these.
    /// </summary>
    private FieldWorkOrder_SwatMapsAdapter _swatMapsAdapter;
    private FieldWorkOrder_GroundTruthingAdapter _groundTruthingAdapter;
    private FieldWorkOrder_MappingAdapter _mappingAdapter;
    private FieldWorkOrder_SoilSamplingAdapter _soilSamplingAdapter;
    private string fieldName;
    /// <summary>
    /// Copied from the field in SetField before the season check, so it is set even when the season
    /// is null.
    /// </summary>
    public Guid FieldID;
    private bool isSelected;

    /// <summary>
    /// Created on the first read of ChoosePackageCommand and reused afterwards.
    /// </summary>
    private RelayCommand<ViewModelBaseWPF> choosePackageCommand;
    #region Popup and Actions for Notes

    // Popup for Notes
    private bool showNotesPopup;
    /// <summary>
    /// Changed only through the ProbablyNeedsSampled setter; nothing else in this class assigns it.
    /// </summary>
    private bool probablyNeedsSampled;
    #endregion

    private ICommand setToNotSampledCommand;

    private ICommand setToNotMappedCommand;

    /// <summary>
    /// Each reporting status below uses the same group of four fields: an adapter, a cached Done
    /// flag, a cached CompletedBy text and a reset command created on first use.
    /// GetReportingStatuses fills the cached values, and the property setters keep them in step
    /// with the adapter.
    /// </summary>
    private FieldWorkOrder_SimpleReportingAdapter cropReportsFirstDraftAdapter;
    private bool cropReportsSentFirstDraft;
    private string cropReportsSentFirstDraftBy;
    private ICommand setCropReportsFirstDraftToNotSentCommand;

    private FieldWorkOrder_SimpleReportingAdapter cropsConfirmedVRReportsSentAdapter;
    private bool cropsConfirmedVRReportsSent;
    private string cropsConfirmedVRReportsSentBy;
    private ICommand setCropsConfirmedVRReportsSentCommand;

    private FieldWorkOrder_SimpleReportingAdapter fertilityPlanSentAdapter;
    private bool fertilityPlanSent;
    private string fertilityPlanSentBy;
    private ICommand setFertilityPlanSentCommand;

    private FieldWorkOrder_SimpleReportingAdapter nh3ReportCreatedAdapter;
    private bool nh3ReportCreated;
    private string nh3ReportCreatedBy;
    private ICommand setNH3ReportCreatedCommand;

    private FieldWorkOrder_SimpleReportingAdapter nh3ReportSentAdapter;
    private bool nh3ReportSent;
    private string nh3ReportSentBy;
    private ICommand setNH3ReportSentCommand;

    private FieldWorkOrder_SimpleReportingAdapter nh3FileCreatedAdapter;
    private bool nh3FileCreated;
    private string nh3FileCreatedBy;
    private ICommand setNH3FileCreatedCommand;

    private FieldWorkOrder_SimpleReportingAdapter nh3FileSentAdapter;
    private bool nh3FileSent;
    private string nh3FileSentBy;
    private ICommand setNH3FileSentCommand;

    private FieldWorkOrder_SimpleReportingAdapter sulphurReportCreatedAdapter;
    private bool sulphurReportCreated;
    private string sulphurReportCreatedBy;
    private ICommand setSulphurReportCreatedCommand;

    private FieldWorkOrder_SimpleReportingAdapter sulphurReportSentAdapter;
    private bool sulphurReportSent;
    private string sulphurReportSentBy;
    private ICommand setSulphurReportSentCommand;

    private FieldWorkOrder_SimpleReportingAdapter sulphurFileCreatedAdapter;
    private bool sulphurFileCreated;
    private string sulphurFileCreatedBy;
    private ICommand setSulphurFileCreatedCommand;

    private FieldWorkOrder_SimpleReportingAdapter sulphurFileSentAdapter;
    private bool sulphurFileSent;
    private string sulphurFileSentBy;
    private ICommand setSulphurFileSentCommand;

    private ICommand editSoilTestSampleIDsCommand;

    /// <summary>
    /// Only stores the injected dependencies and sets defaults; no adapter exists until SetField
    /// runs.
    /// </summary>
    public MappingLogistics_View_Row_ViewModel(IFieldRepository fieldRepository, IServiceProvider serviceProvider,
        SoilTestSampleIDEditorView_TabNavigator soilTestSampleIDEditorViewTabNavigator)
    {
        _fieldRepository = fieldRepository;
        _serviceProvider = serviceProvider;
        _soilTestSampleIDEditorViewTabNavigator = soilTestSampleIDEditorViewTabNavigator;
        
        season = "";
        cropID = Guid.Empty;
        _cropName = "";
        FieldID = Guid.Empty;
        // Created here so it is never null for bindings or for the ClearBindingList calls in
        // SetField and Dispose.
        MappedByList = new BindingList<MappingLogistics_View_Row_MappedBy_ViewModel>();

        // The By texts start empty so their bound labels show nothing until GetReportingStatuses
        // reads the real values.
        cropReportsSentFirstDraftBy = "";
        cropsConfirmedVRReportsSentBy = "";
        fertilityPlanSentBy = "";
        nh3ReportCreatedBy = "";
        nh3ReportSentBy = "";
        nh3FileCreatedBy = "";
        nh3FileSentBy = "";
        sulphurReportCreatedBy = "";
        sulphurReportSentBy = "";
        sulphurFileCreatedBy = "";
        sulphurFileSentBy = "";
    }

    /// <summary>
    /// The row's identity comes from cropID rather than from FieldID.
    /// </summary>
    public override Guid ID => cropID;

    /// <summary>
    /// Set by SetField from FieldManager.CropDescriptionForYear for the parsed crop year.
    /// </summary>
    public string CropName
    {
        get => _cropName;
        set
        {
            _cropName = value;
            RaisePropertyChanged(nameof(CropName));
        }
    }

    /// <summary>
    /// End time of the latest operation in the most recent complete swat maps job, formatted as the
    /// full month name, an unpadded day and a four-digit year. When no such job exists, the value
    /// is left as it was, which is null before the first successful lookup.
    /// </summary>
    public string LastMapped
    {
        get => _lastMapped;
        set
        {
            _lastMapped = value;
            RaisePropertyChanged(nameof(LastMapped));
        }
    }

    /// <summary>
    /// Entry point for the row, also rerun by Refresh. The order matters: the farm contact must be
    /// resolved before the adapters that receive it, and the mapping adapter must exist before
    /// MappedByList is rebuilt from its groups. With a null season it stores the context, field
    /// name and ID, then returns before any adapter is created or any notification is raised.
    /// </summary>
    public void SetField(CropRecordsApp app, ClientDeviceUser clientDeviceUser, Company company, Company grower,
        Farm_Desktop farm, Field field, string season)
    {
        App = app;
        this.company = company;
        this.grower = grower;
        this.farm = farm;
        this.field = field;
        this.clientDeviceUser = clientDeviceUser;
        // Reads clientDeviceUser.Contact, so a null user fails here, before the season is checked.
        farmContact = Farm_Manager.GetFarmContact(farm, clientDeviceUser.Contact);
        this.season = season;

        fieldName = field.FieldName;
        FieldID = field.FieldID;

        if (season == null) return;

        // The season must hold the year as its second space-separated word, so "Fall 2023" gives
        // 2023. Fewer than two words throws IndexOutOfRangeException, and a non-numeric second
        // word throws FormatException.
        var tokens = season.Split(' ');
        cropyear = int.Parse(tokens[1]);
        CropName = FieldManager.CropDescriptionForYear(field, cropyear);
        // fieldName was assigned directly above, bypassing the FieldName setter, so the change is
        // announced here.
        OnPropertyChanged("FieldName");

        CreateGroundTruthingAdapter(clientDeviceUser, company, farm, field, season);
        CreateMappingAdapter(company, farm, field, season);
        // Emptied before refilling so a rerun through Refresh does not duplicate rows; each
        // MappedByGroups entry becomes one child view model.
        ViewModelBase_Manager.ClearBindingList(MappedByList);
        foreach (var mappedBy in _mappingAdapter.MappedByGroups)
        {
            var mappedByVM = new MappingLogistics_View_Row_MappedBy_ViewModel();
            mappedByVM.SetFieldOperation(App, mappedBy);
            MappedByList.Add(mappedByVM);
        }
        // The Mapped setter writes to the swat maps adapter, so that adapter has to be in place
        // before the user can toggle Mapped.
        CreateSoilSamplingAdapter(company, farm, field, season);
        CreateSwatMapsAdapter(company, farm, field, season);
        // Runs after the stored context is set, because each reporting adapter is configured from
        // those fields.
        GetReportingStatuses();

        var mostRecentMapsJob =
            _fieldRepository.MostRecentCompleteSwatMapsJob(field, this.company);

        if (mostRecentMapsJob != null)
        {
            // MaxBy picks the operation with the latest EndTimeStamp, and that operation's own
            // EndTimeStamp is what gets formatted.
            var endTime = mostRecentMapsJob.IFieldOperations().MaxBy(x => x.EndTimeStamp);

            LastMapped = endTime.EndTimeStamp.ToString("MMMM d, yyyy");
        }

        // These two mapping properties are not announced by
        // RaiseMappingAdapterPropertyChangedEvents, so they are announced here once every adapter
        // is in place.
        RaisePropertyChanged(nameof(MapThisField));
        RaisePropertyChanged(nameof(ReadyToMap));
    }

    /// <summary>
    /// Gets the swat maps adapter from the service provider and loads it for this field and season,
    /// passing the farmContact field and SourceScreen.
    /// </summary>
    private void CreateSwatMapsAdapter(Company company, Farm_Desktop farm, Field field, string season)
    {
        _swatMapsAdapter = _serviceProvider.GetRequiredService<FieldWorkOrder_SwatMapsAdapter>();
        _swatMapsAdapter.SetData(company, farm, field, farmContact, season, SourceScreen, false);
        RaiseSwatMapsAdapterPropertyChangedEvents();
    }

    private void RaiseSwatMapsAdapterPropertyChangedEvents()
    {

    }

    /// <summary>
    /// Sets up the adapter behind SampleThisField, ReadyToSample, Sampled, SampledBy and Package,
    /// then announces all five so bindings re-read from the new adapter.
    /// </summary>
    private void CreateSoilSamplingAdapter(Company company, Farm_Desktop farm, Field field, string season)
    {
        _soilSamplingAdapter = _serviceProvider.GetRequiredService<FieldWorkOrder_SoilSamplingAdapter>();
        _soilSamplingAdapter.SetField(company, farm, field, farmContact, season, SourceScreen, false );
        RaiseSoilSamplingAdapterPropertyChangedEvents();
    }



    private void RaiseSoilSamplingAdapterPropertyChangedEvents()
    {
        RaisePropertyChanged(nameof(SampleThisField));
        RaisePropertyChanged(nameof(ReadyToSample));
        RaisePropertyChanged(nameof(Sampled));
        RaisePropertyChanged(nameof(SampledBy));
        RaisePropertyChanged(nameof(Package));
    }

    /// <summary>
    /// Sets up the adapter behind Mapped, MappedBy, Notes and the groups that SetField turns into
    /// MappedByList.
    /// </summary>
    private void CreateMappingAdapter(Company company, Farm_Desktop farm, Field field, string season)
    {
        _mappingAdapter = _serviceProvider.GetRequiredService<FieldWorkOrder_MappingAdapter>();
        // Unlike the other adapters, this one takes no trailing flag. The notifications afterwards
        // cover every mapping-backed property, including LorbeBexName and ElevationSource, which
        // read from this adapter as well.
        _mappingAdapter.SetData(company, farm, field, farmContact, season, SourceScreen);
        RaiseMappingAdapterPropertyChangedEvents();
    }



    private void RaiseMappingAdapterPropertyChangedEvents()
    {
        RaisePropertyChanged(nameof(Mapped));
        RaisePropertyChanged(nameof(MappedBy));
        RaisePropertyChanged(nameof(LorbeBexName));
        RaisePropertyChanged(nameof(ElevationSource));
        RaisePropertyChanged(nameof(Notes));
    }

    /// <summary>
    /// Sets up the adapter behind the ground truth properties, configured from the stored farm
    /// contact and SourceScreen.
    /// </summary>
    private void CreateGroundTruthingAdapter(ClientDeviceUser clientDeviceUser, Company company, Farm_Desktop farm, Field field,
                                             string season)
    {
        _groundTruthingAdapter = _serviceProvider.GetRequiredService<FieldWorkOrder_GroundTruthingAdapter>();
        _groundTruthingAdapter.SetField(company, farm, field, farmContact, season, SourceScreen);
        RaiseGroundTruthingAdapterPropertyChangedEvents();
    }

    /// <summary>
    /// Announces every ground truth property, including the read-only GroundTruthedBy, so bindings
    /// switch to the newly created adapter.
    /// </summary>
    private void RaiseGroundTruthingAdapterPropertyChangedEvents()
    {
        RaisePropertyChanged(nameof(ReadyToGroundTruth));
        RaisePropertyChanged(nameof(PercentCorrect));
        RaisePropertyChanged(nameof(SelectedMap));
        RaisePropertyChanged(nameof(GroundTruthedBy));
        RaisePropertyChanged(nameof(GroundTruthed));
    }

    /// <summary>
    /// Reloads the stored entities and rebuilds the row. Company is reloaded without a null check,
    /// so it must have been set by an earlier SetField; grower, farm and field are skipped when
    /// null. SetField then recreates every adapter and re-reads the reporting statuses.
    /// </summary>
    public override void Refresh()
    {
        company.Reload();
        grower?.Reload();
        farm?.Reload();
        field?.Reload();

        SetField(App, clientDeviceUser, company, grower, farm, field, season);
    }

    /// <summary>
    /// Builds the eleven reporting adapters, each keyed by the name of the property it backs
    /// through nameof, so renaming one of those properties changes the key passed to its adapter.
    /// It copies Done and CompletedBy into the backing fields instead of going through the setters,
    /// because the setters would write Done back to the adapter. It then raises change
    /// notifications for both values.
    /// </summary>
    private void GetReportingStatuses()
    {
        var loggedinContract = clientDeviceUser.Contact;
        // This local comes from Farm_Manager.FarmContactsForContact and shadows the farmContact
        // field, so the reporting adapters receive this result rather than the one the work-order
        // adapters were given.
        var farmContact = Farm_Manager.FarmContactsForContact(farm, loggedinContract);

        #region CropReportsSentFirstDraft

        // Each block keeps the same order: configure the adapter first, then read Done and
        // CompletedBy from it, then notify.
        cropReportsFirstDraftAdapter = _serviceProvider.GetRequiredService<FieldWorkOrder_SimpleReportingAdapter>();
        cropReportsFirstDraftAdapter.SetField(company, farm, field, farmContact, season, nameof(CropReportsSentFirstDraft), SourceScreen);
        cropReportsSentFirstDraft = cropReportsFirstDraftAdapter.Done;
        cropReportsSentFirstDraftBy = cropReportsFirstDraftAdapter.CompletedBy;
        OnPropertyChanged(nameof(CropReportsSentFirstDraft));
        OnPropertyChanged(nameof(CropReportsSentFirstDraftBy));

        #endregion
        
        #region CropsConfirmedVRReportsSent

        cropsConfirmedVRReportsSentAdapter = _serviceProvider.GetRequiredService<FieldWorkOrder_SimpleReportingAdapter>();
        cropsConfirmedVRReportsSentAdapter.SetField(company, farm, field, farmContact, season, nameof(CropsConfirmedVRReportsSent), SourceScreen);
        cropsConfirmedVRReportsSent = cropsConfirmedVRReportsSentAdapter.Done;
        cropsConfirmedVRReportsSentBy = cropsConfirmedVRReportsSentAdapter.CompletedBy;
        OnPropertyChanged(nameof(CropsConfirmedVRReportsSent));
        OnPropertyChanged(nameof(CropsConfirmedVRReportsSentBy));

        #endregion
        
        #region FertilityPlanSent

        fertilityPlanSentAdapter = _serviceProvider.GetRequiredService<FieldWorkOrder_SimpleReportingAdapter>();
        fertilityPlanSentAdapter.SetField(company, farm, field, farmContact, season, nameof(FertilityPlanSent), SourceScreen);
        fertilityPlanSent = fertilityPlanSentAdapter.Done;
        fertilityPlanSentBy = fertilityPlanSentAdapter.CompletedBy;
        OnPropertyChanged(nameof(FertilityPlanSent));
        OnPropertyChanged(nameof(FertilityPlanSentBy));

        #endregion
        
        #region NH3ReportCreated

        nh3ReportCreatedAdapter = _serviceProvider.GetRequiredService<FieldWorkOrder_SimpleReportingAdapter>();
        nh3ReportCreatedAdapter.SetField(company, farm, field, farmContact, season, nameof(NH3ReportCreated), SourceScreen);
        nh3ReportCreated = nh3ReportCreatedAdapter.Done;
        nh3ReportCreatedBy = nh3ReportCreatedAdapter.CompletedBy;
        OnPropertyChanged(nameof(NH3ReportCreated));
        OnPropertyChanged(nameof(NH3ReportCreatedBy));

        #endregion
        
        #region NH3ReportSent

        nh3ReportSentAdapter = _serviceProvider.GetRequiredService<FieldWorkOrder_SimpleReportingAdapter>();
        nh3ReportSentAdapter.SetField(company, farm, field, farmContact, season, nameof(NH3ReportSent), SourceScreen);
        nh3ReportSent = nh3ReportSentAdapter.Done;
        nh3ReportSentBy = nh3ReportSentAdapter.CompletedBy;
        OnPropertyChanged(nameof(NH3ReportSent));
        OnPropertyChanged(nameof(NH3ReportSentBy));

        #endregion
        
        #region NH3FileCreated

        nh3FileCreatedAdapter = _serviceProvider.GetRequiredService<FieldWorkOrder_SimpleReportingAdapter>();
        nh3FileCreatedAdapter.SetField(company, farm, field, farmContact, season, nameof(NH3FileCreated), SourceScreen);
        nh3FileCreated = nh3FileCreatedAdapter.Done;
        nh3FileCreatedBy = nh3FileCreatedAdapter.CompletedBy;
        OnPropertyChanged(nameof(NH3FileCreated));
        OnPropertyChanged(nameof(NH3FileCreatedBy));

        #endregion
        
        #region NH3FileSent

        nh3FileSentAdapter = _serviceProvider.GetRequiredService<FieldWorkOrder_SimpleReportingAdapter>();
        nh3FileSentAdapter.SetField(company, farm, field, farmContact, season, nameof(NH3FileSent), SourceScreen);
        nh3FileSent = nh3FileSentAdapter.Done;
        nh3FileSentBy = nh3FileSentAdapter.CompletedBy;
        OnPropertyChanged(nameof(NH3FileSent));
        OnPropertyChanged(nameof(NH3FileSentBy));

        #endregion
        
        #region SulphurReportCreated

        sulphurReportCreatedAdapter = _serviceProvider.GetRequiredService<FieldWorkOrder_SimpleReportingAdapter>();
        sulphurReportCreatedAdapter.SetField(company, farm, field, farmContact, season, nameof(SulphurReportCreated), SourceScreen);
        sulphurReportCreated = sulphurReportCreatedAdapter.Done;
        sulphurReportCreatedBy = sulphurReportCreatedAdapter.CompletedBy;
        OnPropertyChanged(nameof(SulphurReportCreated));
        OnPropertyChanged(nameof(SulphurReportCreatedBy));

        #endregion
        
        #region SulphurReportSent

        sulphurReportSentAdapter = _serviceProvider.GetRequiredService<FieldWorkOrder_SimpleReportingAdapter>();
        sulphurReportSentAdapter.SetField(company, farm, field, farmContact, season, nameof(SulphurReportSent), SourceScreen);
        sulphurReportSent = sulphurReportSentAdapter.Done;
        sulphurReportSentBy = sulphurReportSentAdapter.CompletedBy;
        OnPropertyChanged(nameof(SulphurReportSent));
        OnPropertyChanged(nameof(SulphurReportSentBy));

        #endregion
        
        #region SulphurFileCreated

        sulphurFileCreatedAdapter = _serviceProvider.GetRequiredService<FieldWorkOrder_SimpleReportingAdapter>();
        sulphurFileCreatedAdapter.SetField(company, farm, field, farmContact, season, nameof(SulphurFileCreated), SourceScreen);
        sulphurFileCreated = sulphurFileCreatedAdapter.Done;
        sulphurFileCreatedBy = sulphurFileCreatedAdapter.CompletedBy;
        OnPropertyChanged(nameof(SulphurFileCreated));
        OnPropertyChanged(nameof(SulphurFileCreatedBy));

        #endregion
        
        #region SulphurFileSent

        sulphurFileSentAdapter = _serviceProvider.GetRequiredService<FieldWorkOrder_SimpleReportingAdapter>();
        sulphurFileSentAdapter.SetField(company, farm, field, farmContact, season, nameof(SulphurFileSent), SourceScreen);
        sulphurFileSent = sulphurFileSentAdapter.Done;
        sulphurFileSentBy = sulphurFileSentAdapter.CompletedBy;
        OnPropertyChanged(nameof(SulphurFileSent));
        OnPropertyChanged(nameof(SulphurFileSentBy));

        #endregion
    }

    // Pseudo-function for getting a season to compare using the prior year.
    private string PreviousSeason(string season)
    {
        // Any season not starting with "Spring" is treated as Fall, and the year is taken from the
        // last four characters, so "Spring 2024" gives "Spring 2023". A string shorter than four
        // characters throws on Substring, and non-digits throw on int.Parse.
        var rlSeasonString = season.StartsWith("Spring") ? "Spring " : "Fall ";
        var rlSeasonInt = int.Parse(season.Substring(season.Length - 4, 4));
        var priorYear = rlSeasonInt - 1;
        var result = rlSeasonString + priorYear;
        return result;
    }

    //Date range for a season
    private Tuple<DateTime, DateTime> SeasonDateRange(string season)
    {
        // The year comes from the last four characters, as in PreviousSeason. Spring spans 1
        // January 00:00:00 to 30 June 23:59:59 UTC, and any other season spans 31 July 00:00:00 to
        // 31 December 23:59:59 UTC of that year.
        var year = int.Parse(season.Substring(season.Length - 4, 4));
        if (season.StartsWith("Spring"))
            return new Tuple<DateTime, DateTime>(new DateTime(year, 1, 1, 0, 0, 0, DateTimeKind.Utc),
                new DateTime(year, 6, 30, 23, 59, 59, DateTimeKind.Utc));
        
        return new Tuple<DateTime, DateTime>(new DateTime(year, 7, 31, 0, 0, 0, DateTimeKind.Utc),
            new DateTime(year, 12, 31, 23, 59, 59, DateTimeKind.Utc));
    }

    /// <summary>
    /// SetField assigns the backing field directly. This setter raises FieldName on every
    /// assignment, even when the value is unchanged.
    /// </summary>
    public string FieldName
    {
        get => fieldName;
        set
        {
            fieldName = value;
            OnPropertyChanged("FieldName");
        }
    }

    /// <summary>
    /// Raises IsSelected on every set, even when the value is unchanged.
    /// </summary>
    public bool IsSelected
    {
        get => isSelected;
        set
        {
            isSelected = value;
            OnPropertyChanged("IsSelected");
        }
    }

    #region Values and Binding for the Maps Component of Mapping Details

    /// <summary>
    /// The mapping setters read and write the mapping adapter directly. Each returns early when the
    /// adapter already holds the value, so a no-op set neither writes nor notifies.
    /// </summary>
    public bool MapThisField
    {
        get => _mappingAdapter.MapThisField;
        set
        {
            if (_mappingAdapter.MapThisField == value) return;

            _mappingAdapter.MapThisField = value;
            RaisePropertyChanged(nameof(MapThisField));
        }
    }

    public bool ReadyToMap
    {
        get => _mappingAdapter.ReadyToMap;
        set
        {
            if (_mappingAdapter.ReadyToMap == value) return;
            _mappingAdapter.ReadyToMap = value;
            RaisePropertyChanged(nameof(ReadyToMap));
        }
    }

    /// <summary>
    /// Besides updating the mapping adapter, this setter copies the new value into the swat maps
    /// adapter's BuildSwatMapForThisField, so clearing Mapped also clears that flag. MappedBy is
    /// announced as well because it is read from the same adapter.
    /// </summary>
    public bool Mapped
    {
        get => _mappingAdapter.Mapped;
        set
        {
            if (_mappingAdapter.Mapped == value) return;
            _mappingAdapter.Mapped = value;
            RaisePropertyChanged(nameof(Mapped));
            RaisePropertyChanged(nameof(MappedBy));
            _swatMapsAdapter.BuildSwatMapForThisField = _mappingAdapter.Mapped;
        }
    }

    /// <summary>
    /// Read-only; bindings refresh it through the notifications raised by the Mapped setter and by
    /// RaiseMappingAdapterPropertyChangedEvents.
    /// </summary>
    public string MappedBy => _mappingAdapter.MappedBy;

    /// <summary>
    /// The text lives only in the mapping adapter; this view model keeps no copy of it.
    /// </summary>
    public string Notes
    {
        get => _mappingAdapter.Notes;
        set
        {
            if (_mappingAdapter.Notes == value) return;
            _mappingAdapter.Notes = value;
            RaisePropertyChanged(nameof(Notes));
        }
    }

    // Created to display mapped by groups made of contact, tool, and elevation source.
    public BindingList<MappingLogistics_View_Row_MappedBy_ViewModel> MappedByList { get; set; }

    #endregion

    #region Values and Binding for the Swat Maps Component of Mapping Details

    /// <summary>
    /// Reads and writes the soil sampling adapter; ChoosePackageAction sets it from the chosen
    /// combo box item.
    /// </summary>
    public string Package
    {
        get => _soilSamplingAdapter.Package;
        set
        {
            if (_soilSamplingAdapter.Package == value) return;
            _soilSamplingAdapter.Package = value;
            RaisePropertyChanged(nameof(Package));
        }
    }

    #endregion

    #region Values and Binding for the Ground Truth Component of Mapping Logistics

    /// <summary>
    /// The ground truth setters follow the same early-return pattern against the ground truthing
    /// adapter.
    /// </summary>
    public bool ReadyToGroundTruth
    {
        get => _groundTruthingAdapter.ReadyToGroundTruth;
        set
        {
            if (_groundTruthingAdapter.ReadyToGroundTruth == value) return;
            _groundTruthingAdapter.ReadyToGroundTruth = value;
            RaisePropertyChanged(nameof(ReadyToGroundTruth));
        }
    }

    public string PercentCorrect
    {
        get => _groundTruthingAdapter.PercentCorrect;
        set
        {
            if (_groundTruthingAdapter.PercentCorrect == value) return;
            _groundTruthingAdapter.PercentCorrect = value;
            RaisePropertyChanged(nameof(PercentCorrect));
        }
    }

    public string SelectedMap
    {
        get => _groundTruthingAdapter.SelectedMap;
        set
        {
            if (_groundTruthingAdapter.SelectedMap == value) return;
            _groundTruthingAdapter.SelectedMap = value;
            RaisePropertyChanged(nameof(SelectedMap));
        }
    }

    /// <summary>
    /// Also announces GroundTruthedBy, because that value comes from the same adapter and is
    /// refreshed only through these notifications.
    /// </summary>
    public bool GroundTruthed
    {
        get => _groundTruthingAdapter.GroundTruthed;
        set
        {
            if (_groundTruthingAdapter.GroundTruthed == value) return;
            _groundTruthingAdapter.GroundTruthed = value;
            RaisePropertyChanged(nameof(GroundTruthed));
            RaisePropertyChanged(nameof(GroundTruthedBy));
        }
    }
    public string GroundTruthedBy => _groundTruthingAdapter.GroundTruthedBy;

    #endregion

    #region Values and Binding for the Field Sampling Component of Mapping Logistics

    /// <summary>
    /// Bound under this name but backed by the adapter's SamplingRequired.
    /// </summary>
    public bool SampleThisField
    {
        get => _soilSamplingAdapter.SamplingRequired;
        set
        {
            if (_soilSamplingAdapter.SamplingRequired == value) return;
            _soilSamplingAdapter.SamplingRequired = value;
            RaisePropertyChanged(nameof(SampleThisField));
        }
    }

    public bool ReadyToSample
    {
        get => _soilSamplingAdapter.ReadyToSample;
        set
        {
            if (_soilSamplingAdapter.ReadyToSample == value) return;
            _soilSamplingAdapter.ReadyToSample = value;
            RaisePropertyChanged(nameof(ReadyToSample));
        }
    }

    public string SampledBy => _soilSamplingAdapter.SampledBy;

    /// <summary>
    /// Also announces SampledBy, which is read from the same adapter.
    /// </summary>
    public bool Sampled
    {
        get => _soilSamplingAdapter.Sampled;
        set
        {
            if (_soilSamplingAdapter.Sampled == value) return;
            _soilSamplingAdapter.Sampled = value;
            RaisePropertyChanged(nameof(Sampled));
            RaisePropertyChanged(nameof(SampledBy));
        }
    }

    #endregion

    #region Permission Flipping Commands for Package Selector

    /// <summary>
    /// Created once and reused; the command parameter is passed straight to ChoosePackageAction.
    /// </summary>
    public RelayCommand<ViewModelBaseWPF> ChoosePackageCommand =>
        choosePackageCommand ??= new RelayCommand<ViewModelBaseWPF>(vm => ChoosePackageAction(vm));

    /// <summary>
    /// Accepts any ViewModelBaseWPF but acts only on an UnLinkedComboBoxTextAndIDViewModel, copying
    /// its Text into Package; null or any other type does nothing. It contains no await, so it
    /// completes synchronously.
    /// </summary>
    private async Task ChoosePackageAction(ViewModelBaseWPF vm)
    {
        if (vm != null && vm is UnLinkedComboBoxTextAndIDViewModel)
        {
            var x = (UnLinkedComboBoxTextAndIDViewModel)vm;
            Package = x.Text;
        }
    }

    #endregion

    #region Popup and Associated Commands for Notes

    /// <summary>
    /// Built anew on each read of the property rather than cached like the other commands; this one
    /// and CloseNotesPopupCommand only set ShowNotesPopup.
    /// </summary>
    public ICommand ShowNotesPopupCommand => new DelegateCommand(() =>
    {
        ShowNotesPopup = true;
    });

    public ICommand CloseNotesPopupCommand => new DelegateCommand(() =>
    {
        ShowNotesPopup = false;
    });

    /// <summary>
    /// Raises ShowNotesPopup on every set, with no equality check.
    /// </summary>
    public bool ShowNotesPopup
    {
        get => showNotesPopup;
        set
        {
            showNotesPopup = value;
            RaisePropertyChanged(nameof(ShowNotesPopup));
        }
    }

    public bool ProbablyNeedsSampled
    {
        get => probablyNeedsSampled;
        set
        {
            probablyNeedsSampled = value;
            OnPropertyChanged(nameof(ProbablyNeedsSampled));
        }
    }
    #endregion

    /// <summary>
    /// Created on first read and reused.
    /// </summary>
    public ICommand SetToNotSampledCommand =>
        setToNotSampledCommand ??= new DelegateCommand(SetToNotSampledAction);

    /// <summary>
    /// Goes through the GroundTruthed setter, so it does nothing when the value is already false,
    /// and otherwise also announces GroundTruthedBy. Like the popup commands, it is recreated on
    /// every read.
    /// </summary>
    public ICommand SetToNotGroundTruthedCommand => new DelegateCommand(() =>
    {
        GroundTruthed = false;
    });

    /// <summary>
    /// Does nothing when Sampled is already false. It clears the state through the adapter's
    /// SetToNotSampled rather than through the Sampled setter, then announces Sampled so bindings
    /// re-read it from the adapter.
    /// </summary>
    private void SetToNotSampledAction()
    {
        if (Sampled)
        {
           _soilSamplingAdapter.SetToNotSampled();
            RaisePropertyChanged(nameof(Sampled));
        }
    }

    public ICommand SetToNotMappedCommand =>
        setToNotMappedCommand ??= new DelegateCommand(SetToNotMappedAction);

    /// <summary>
    /// Uses the Mapped setter, so the swat maps flag is cleared along with the mapping state.
    /// </summary>
    private void SetToNotMappedAction()
    {
        if (Mapped)
        {
            Mapped = false;
        }
    }

    #region đź§Ş Section G: CropReportsSentFirstDraft

    /// <summary>
    /// Each reporting flag uses this shape. There is no equality check, so every set writes Done to
    /// the adapter. Done is assigned before CompletedBy is read, so the By text reflects the new
    /// state, and that text goes through the By setter so its label updates. The adapter exists
    /// only after SetField has run with a non-null season.
    /// </summary>
    public bool CropReportsSentFirstDraft
    {
        get => cropReportsSentFirstDraft;
        set
        {
            cropReportsSentFirstDraft = value;
            OnPropertyChanged(nameof(CropReportsSentFirstDraft));
            cropReportsFirstDraftAdapter.Done = cropReportsSentFirstDraft;
            CropReportsSentFirstDraftBy = cropReportsFirstDraftAdapter.CompletedBy;
        }
    }

    /// <summary>
    /// Normally assigned from the adapter's CompletedBy by the flag setter or by
    /// GetReportingStatuses.
    /// </summary>
    public string CropReportsSentFirstDraftBy
    {
        get => cropReportsSentFirstDraftBy;
        set
        {
            cropReportsSentFirstDraftBy = value;
            RaisePropertyChanged(nameof(CropReportsSentFirstDraftBy));
        }
    }

    /// <summary>
    /// Created on first read; its action sets the flag to false through the setter, which writes
    /// Done as false to the adapter and refreshes the By text.
    /// </summary>
    public ICommand SetCropReportsFirstDraftToNotSentCommand =>
        setCropReportsFirstDraftToNotSentCommand ??= new DelegateCommand(SetCropReportsFirstDraftToNotSentAction);

    private void SetCropReportsFirstDraftToNotSentAction()
    {
        CropReportsSentFirstDraft = false;
    }

    #endregion
    
    #region đź§Ş Section G: CropsConfirmedVRReportsSent

    /// <summary>
    /// Same shape as CropReportsSentFirstDraft, backed by the adapter configured with the key
    /// "CropsConfirmedVRReportsSent".
    /// </summary>
    public bool CropsConfirmedVRReportsSent
    {
        get => cropsConfirmedVRReportsSent;
        set
        {
            cropsConfirmedVRReportsSent = value;
            OnPropertyChanged(nameof(CropsConfirmedVRReportsSent));
            cropsConfirmedVRReportsSentAdapter.Done = cropsConfirmedVRReportsSent;
            CropsConfirmedVRReportsSentBy = cropsConfirmedVRReportsSentAdapter.CompletedBy;
        }
    }

    public string CropsConfirmedVRReportsSentBy
    {
        get => cropsConfirmedVRReportsSentBy;
        set
        {
            cropsConfirmedVRReportsSentBy = value;
            RaisePropertyChanged(nameof(CropsConfirmedVRReportsSentBy));
        }
    }

    /// <summary>
    /// Its action sets CropsConfirmedVRReportsSent to false.
    /// </summary>
    public ICommand SetCropsConfirmedVRReportsSentCommand =>
        setCropsConfirmedVRReportsSentCommand ??= new DelegateCommand(SetCropsConfirmedVRReportsSentAction);

    private void SetCropsConfirmedVRReportsSentAction()
    {
        CropsConfirmedVRReportsSent = false;
    }

    #endregion
    
    #region đź§Ş Section G: FertilityPlanSent

    /// <summary>
    /// Same shape, backed by the adapter configured with the key "FertilityPlanSent".
    /// </summary>
    public bool FertilityPlanSent
    {
        get => fertilityPlanSent;
        set
        {
            fertilityPlanSent = value;
            OnPropertyChanged(nameof(FertilityPlanSent));
            fertilityPlanSentAdapter.Done = fertilityPlanSent;
            FertilityPlanSentBy = fertilityPlanSentAdapter.CompletedBy;
        }
    }

    public string FertilityPlanSentBy
    {
        get => fertilityPlanSentBy;
        set
        {
            fertilityPlanSentBy = value;
            RaisePropertyChanged(nameof(FertilityPlanSentBy));
        }
    }

    /// <summary>
    /// Its action sets FertilityPlanSent to false.
    /// </summary>
    public ICommand SetFertilityPlanSentCommand =>
        setFertilityPlanSentCommand ??= new DelegateCommand(SetFertilityPlanSentAction);

    private void SetFertilityPlanSentAction()
    {
        FertilityPlanSent = false;
    }

    #endregion
    
    #region đź§Ş Section G: NH3ReportCreated

    /// <summary>
    /// Same shape, backed by the adapter configured with the key "NH3ReportCreated".
    /// </summary>
    public bool NH3ReportCreated
    {
        get => nh3ReportCreated;
        set
        {
            nh3ReportCreated = value;
            OnPropertyChanged(nameof(NH3ReportCreated));
            nh3ReportCreatedAdapter.Done = nh3ReportCreated;
            NH3ReportCreatedBy = nh3ReportCreatedAdapter.CompletedBy;
        }
    }

    public string NH3ReportCreatedBy
    {
        get => nh3ReportCreatedBy;
        set
        {
            nh3ReportCreatedBy = value;
            RaisePropertyChanged(nameof(NH3ReportCreatedBy));
        }
    }

    /// <summary>
    /// Its action sets NH3ReportCreated to false.
    /// </summary>
    public ICommand SetNH3ReportCreatedCommand =>
        setNH3ReportCreatedCommand ??= new DelegateCommand(SetNH3ReportCreatedAction);

    private void SetNH3ReportCreatedAction()
    {
        NH3ReportCreated = false;
    }

    #endregion
    
    #region đź§Ş Section G: NH3ReportSent

    /// <summary>
    /// Same shape, backed by the adapter configured with the key "NH3ReportSent".
    /// </summary>
    public bool NH3ReportSent
    {
        get => nh3ReportSent;
        set
        {
            nh3ReportSent = value;
            OnPropertyChanged(nameof(NH3ReportSent));
            nh3ReportSentAdapter.Done = nh3ReportSent;
            NH3ReportSentBy = nh3ReportSentAdapter.CompletedBy;
        }
    }

    public string NH3ReportSentBy
    {
        get => nh3ReportSentBy;
        set
        {
            nh3ReportSentBy = value;
            RaisePropertyChanged(nameof(NH3ReportSentBy));
        }
    }

    /// <summary>
    /// Its action sets NH3ReportSent to false.
    /// </summary>
    public ICommand SetNH3ReportSentCommand =>
        setNH3ReportSentCommand ??= new DelegateCommand(SetNH3ReportSentAction);

    private void SetNH3ReportSentAction()
    {
        NH3ReportSent = false;
    }

    #endregion
    
    #region đź§Ş Section G: NH3FileCreated

    /// <summary>
    /// Same shape, backed by the adapter configured with the key "NH3FileCreated".
    /// </summary>
    public bool NH3FileCreated
    {
        get => nh3FileCreated;
        set
        {
            nh3FileCreated = value;
            OnPropertyChanged(nameof(NH3FileCreated));
            nh3FileCreatedAdapter.Done = nh3FileCreated;
            NH3FileCreatedBy = nh3FileCreatedAdapter.CompletedBy;
        }
    }

    public string NH3FileCreatedBy
    {
        get => nh3FileCreatedBy;
        set
        {
            nh3FileCreatedBy = value;
            RaisePropertyChanged(nameof(NH3FileCreatedBy));
        }
    }

    /// <summary>
    /// Its action sets NH3FileCreated to false.
    /// </summary>
    public ICommand SetNH3FileCreatedCommand =>
        setNH3FileCreatedCommand ??= new DelegateCommand(SetNH3FileCreatedAction);

    private void SetNH3FileCreatedAction()
    {
        NH3FileCreated = false;
    }

    #endregion
    
    #region đź§Ş Section G: NH3FileSent

    /// <summary>
    /// Same shape, backed by the adapter configured with the key "NH3FileSent".
    /// </summary>
    public bool NH3FileSent
    {
        get => nh3FileSent;
        set
        {
            nh3FileSent = value;
            OnPropertyChanged(nameof(NH3FileSent));
            nh3FileSentAdapter.Done = nh3FileSent;
            NH3FileSentBy = nh3FileSentAdapter.CompletedBy;
        }
    }

    public string NH3FileSentBy
    {
        get => nh3FileSentBy;
        set
        {
            nh3FileSentBy = value;
            RaisePropertyChanged(nameof(NH3FileSentBy));
        }
    }

    /// <summary>
    /// Its action sets NH3FileSent to false.
    /// </summary>
    public ICommand SetNH3FileSentCommand =>
        setNH3FileSentCommand ??= new DelegateCommand(SetNH3FileSentAction);

    private void SetNH3FileSentAction()
    {
        NH3FileSent = false;
    }

    #endregion
    
    #region đź§Ş Section G: SulphurReportCreated

    /// <summary>
    /// Same shape, backed by the adapter configured with the key "SulphurReportCreated".
    /// </summary>
    public bool SulphurReportCreated
    {
        get => sulphurReportCreated;
        set
        {
            sulphurReportCreated = value;
            OnPropertyChanged(nameof(SulphurReportCreated));
            sulphurReportCreatedAdapter.Done = sulphurReportCreated;
            SulphurReportCreatedBy = sulphurReportCreatedAdapter.CompletedBy;
        }
    }

    public string SulphurReportCreatedBy
    {
        get => sulphurReportCreatedBy;
        set
        {
            sulphurReportCreatedBy = value;
            RaisePropertyChanged(nameof(SulphurReportCreatedBy));
        }
    }

    /// <summary>
    /// Its action sets SulphurReportCreated to false.
    /// </summary>
    public ICommand SetSulphurReportCreatedCommand =>
        setSulphurReportCreatedCommand ??= new DelegateCommand(SetSulphurReportCreatedAction);

    private void SetSulphurReportCreatedAction()
    {
        SulphurReportCreated = false;
    }

    #endregion
    
    #region đź§Ş Section G: SulphurReportSent

    /// <summary>
    /// Same shape, backed by the adapter configured with the key "SulphurReportSent".
    /// </summary>
    public bool SulphurReportSent
    {
        get => sulphurReportSent;
        set
        {
            sulphurReportSent = value;
            OnPropertyChanged(nameof(SulphurReportSent));
            sulphurReportSentAdapter.Done = sulphurReportSent;
            SulphurReportSentBy = sulphurReportSentAdapter.CompletedBy;
        }
    }

    public string SulphurReportSentBy
    {
        get => sulphurReportSentBy;
        set
        {
            sulphurReportSentBy = value;
            RaisePropertyChanged(nameof(SulphurReportSentBy));
        }
    }

    /// <summary>
    /// Its action sets SulphurReportSent to false.
    /// </summary>
    public ICommand SetSulphurReportSentCommand =>
        setSulphurReportSentCommand ??= new DelegateCommand(SetSulphurReportSentAction);

    private void SetSulphurReportSentAction()
    {
        SulphurReportSent = false;
    }

    #endregion
    
    #region đź§Ş Section G: SulphurFileCreated

    /// <summary>
    /// Same shape, backed by the adapter configured with the key "SulphurFileCreated".
    /// </summary>
    public bool SulphurFileCreated
    {
        get => sulphurFileCreated;
        set
        {
            sulphurFileCreated = value;
            OnPropertyChanged(nameof(SulphurFileCreated));
            sulphurFileCreatedAdapter.Done = sulphurFileCreated;
            SulphurFileCreatedBy = sulphurFileCreatedAdapter.CompletedBy;
        }
    }

    public string SulphurFileCreatedBy
    {
        get => sulphurFileCreatedBy;
        set
        {
            sulphurFileCreatedBy = value;
            RaisePropertyChanged(nameof(SulphurFileCreatedBy));
        }
    }

    /// <summary>
    /// Its action sets SulphurFileCreated to false.
    /// </summary>
    public ICommand SetSulphurFileCreatedCommand =>
        setSulphurFileCreatedCommand ??= new DelegateCommand(SetSulphurFileCreatedAction);

    private void SetSulphurFileCreatedAction()
    {
        SulphurFileCreated = false;
    }

    #endregion
    
    #region đź§Ş Section G: SulphurFileSent

    /// <summary>
    /// Same shape, backed by the adapter configured with the key "SulphurFileSent".
    /// </summary>
    public bool SulphurFileSent
    {
        get => sulphurFileSent;
        set
        {
            sulphurFileSent = value;
            OnPropertyChanged(nameof(SulphurFileSent));
            sulphurFileSentAdapter.Done = sulphurFileSent;
            SulphurFileSentBy = sulphurFileSentAdapter.CompletedBy;
        }
    }

    public string SulphurFileSentBy
    {
        get => sulphurFileSentBy;
        set
        {
            sulphurFileSentBy = value;
            RaisePropertyChanged(nameof(SulphurFileSentBy));
        }
    }

    /// <summary>
    /// Its action sets SulphurFileSent to false.
    /// </summary>
    public ICommand SetSulphurFileSentCommand =>
        setSulphurFileSentCommand ??= new DelegateCommand(SetSulphurFileSentAction);

    private void SetSulphurFileSentAction()
    {
        SulphurFileSent = false;
    }

    #endregion

    #region Popup for TextBox_SoilTestSampleIDs

    /// <summary>
    /// Created on first read and reused.
    /// </summary>
    public ICommand EditSoilTestSampleIDsCommand =>
        editSoilTestSampleIDsCommand ??= new DelegateCommand(EditSoilTestSampleIDsAction);

    private void EditSoilTestSampleIDsAction()
    {
        // Passes the inherited TabbedView and the field stored by SetField, so this command needs
        // SetField to have run first.
        _soilTestSampleIDEditorViewTabNavigator.DisplaySoilTestSampleIDEditorView( TabbedView, field);
    }
    #endregion
    
    #region Specified Calls to Map Adapter

    /// <summary>
    /// Returns the same adapter value as MappedBy.
    /// </summary>
    public string LorbeBexName => _mappingAdapter.MappedBy;

    /// <summary>
    /// Shows the mapping adapter's Elevations text.
    /// </summary>
    public string ElevationSource => _mappingAdapter.Elevations;

    #endregion
    
    /// <summary>
    /// Empties MappedByList through the same helper SetField uses, then runs the base disposal.
    /// </summary>
    public override void Dispose()
    {
        ViewModelBase_Manager.ClearBindingList(MappedByList);
        base.Dispose();
    }
}
