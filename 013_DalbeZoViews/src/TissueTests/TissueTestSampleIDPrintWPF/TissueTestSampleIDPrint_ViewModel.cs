using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Models.SoilTest;
using CropRecordsPCL.Models;
using CropRecordsPCL.Reports;
using CropRecordsWPF;

namespace DalbeZo.Views.TissueTests.TissueTestSampleIDPrintWPF;

/// <summary>
/// Builds the sample-ID report from the farms and fields ticked in the cascade, filtered to this
/// year's planted fields or all planted fields.
/// </summary>
[SRDITransient]
public class TissueTestSampleIDPrint_ViewModel : ViewModelBase
{
    #region Methods and Functions used in the Class and ViewModel

    private readonly TissueTestSampleNameReportXMLLoader _tissueTestSampleNameReportXmlLoader;
    private readonly ReportsLauncher _reportsLauncher;

    #endregion


    #region public properties and Fields - Data used in the ViewModel - includes Data Bindings and Datatables

    // Flag for initial Cascade or filter sequence
    private bool isLoading = true;

    // counter for determining if any farms and fields are selected prior to enabling print button
    private int itemsSelected;

    // db info variable used throughout the app to look up and reload data concerning the current DB
    private DBInfo dbinfo;

    // Current user logged into the App with credentials to use the db - also contains the db info
    private ClientDeviceUser clientDeviceUser;

    // keeps track of the lastest farm ID selected - used in to determine if the new farm has been selected or whether to print all prior to exit
    private Guid LastFarmID = Guid.Empty;

    // current farm selection being added to the report and the list of all farm selections for the report
    private TissueTestSampleNameReportFarmSelection ReportFarm;
    private List<TissueTestSampleNameReportFarmSelection> ReportFarms;

    // Farms - holds data for the Cascade Control
    public BindingList<FarmRow> Farms { get; set; } = new();

    // FieldsOnReport - String ploulated to hold the option to print all fields or fields thar have a soll sample and have been obsoleted.
    public BindingList<string> FieldsOnReport { get; }
    private string selectedFieldsOnReport;

    /// <summary>
    /// Changing the choice rebuilds the farm and field lists, then restores which farms were
    /// expanded and which fields were ticked.
    /// </summary>
    public string SelectedFieldsOnReport
    {
        get => selectedFieldsOnReport;
        set
        {
            selectedFieldsOnReport = value;
            RefreshList();
        }
    }

    public TissueTestSampleIDPrint_RegionOptionsEnum RegionOptions { get; set; }
    #endregion


    #region Constructor
    public TissueTestSampleIDPrint_ViewModel(CropRecordsApp app, ClientDeviceUser clientDeviceUser, TissueTestSampleNameReportXMLLoader tissueTestSampleNameReportXMLLoader, ReportsLauncher reportsLauncher)
    {
        App = app;
        dbinfo = clientDeviceUser.UserDB.dbinfo;
        this.clientDeviceUser = clientDeviceUser;
        _tissueTestSampleNameReportXmlLoader = tissueTestSampleNameReportXMLLoader;
        _reportsLauncher = reportsLauncher;
        HeaderText = "Tissue Test Sample ID Print";

        FieldsOnReport = new BindingList<string>();
        FieldsOnReport.Add("All Fields This Year Only");
        FieldsOnReport.Add("All Fields");
        // Runs while isLoading is still true, so RefreshList does nothing here; the first load
        // comes from SetApp.
        SelectedFieldsOnReport = FieldsOnReport[0];
    }
    #endregion


    #region commands for the Buttons and Datagrids etc
    // printing of the report is started here
    public ICommand PrintCommand => new DelegateCommand(() =>
    {
        // Each print starts a fresh selection list, so repeated prints don't pile up earlier
        // farms.
        LastFarmID = Guid.Empty;

        var Print_KDM = false;
        var Print_Zs = false;

        // Both turns on both flags, so that report lists knoll, midslope and depression areas
        // followed by the variable-rate areas.
        if (RegionOptions == TissueTestSampleIDPrint_RegionOptionsEnum.KnollMidslopeDepression || RegionOptions == TissueTestSampleIDPrint_RegionOptionsEnum.Both)
            { Print_KDM = true; }

        if (RegionOptions == TissueTestSampleIDPrint_RegionOptionsEnum.VariableRate || RegionOptions == TissueTestSampleIDPrint_RegionOptionsEnum.Both)
            { Print_Zs = true; }

        ReportFarm = null;
        ReportFarms = new List<TissueTestSampleNameReportFarmSelection>();

        // A farm with PrintAllFields gives one entry with an empty field ID, and its single field
        // ticks are ignored. Otherwise each ticked field gives its own entry.
        foreach (var farm in Farms)
        {
            if (farm.PrintAllFields is true)
            {
                AddToReport(farm.FarmID, Guid.Empty, Print_KDM, Print_Zs );
            }
            else
            {
                foreach (var @field in farm.FieldRows)
                    if (@field.Print)
                    {
                        AddToReport(farm.FarmID, @field.FieldID, Print_KDM, Print_Zs);
                    }
            }
        }

        // With nothing selected, no report is loaded or launched.
        if (ReportFarms.Count > 0)
        {
            var reportFarmSelection = _tissueTestSampleNameReportXmlLoader.LoadTissueTestSampleNameReport(ReportFarms);

            _reportsLauncher.PrintAndLaunchPDF(reportFarmSelection);
        }
    });
    #endregion


    #region Properties for Buttons and UI
    public bool IsPrintButtonEnabled => itemsSelected > 0;
    #endregion


    #region Pertaining to opening the view and initial loading of lists and app variables
    public override Type WPFViewType()
    {
        return typeof(TissueTestSampleIDPrint_View);
    }

    // this method is called upon loading the view - sets the settings for the Parameter Print Report
    public void SetApp()
    {
        // isLoading is cleared only after the first load, so later changes to the field option
        // rebuild the lists.
        RefreshData();
        isLoading = false;
    }
    #endregion


    #region methods - things that refresh or gather data
    private void RefreshList()
    {
        if (!isLoading)
        {
            // The old rows are kept before GetFarms clears Farms, because RestoreStatus reads
            // their Expanded and Print values.
            var saved = Farms.ToList();

            SetUser();

            RestoreStatus(saved);
        }
    }

    /// <summary>
    /// Matches rows by FarmID and FieldID, so a farm or field that is no longer listed is dropped.
    /// Only true values are copied over, and new rows keep their defaults.
    /// </summary>
    private void RestoreStatus(List<FarmRow> savedFarmsSelectionStatus)
    {
        foreach (var farm in Farms)
        {
            var savedFarm = savedFarmsSelectionStatus.Where(t => t.FarmID == farm.FarmID).FirstOrDefault();
            if (savedFarm is not null)
            {
                if (savedFarm.Expanded)
                {
                    farm.Expanded = savedFarm.Expanded;
                }

                foreach (var field in farm.FieldRows)
                {
                    var savedField = savedFarm.FieldRows.Where(t => t.FieldID == field.FieldID).FirstOrDefault();

                    if (savedField is not null)
                    {
                        if (savedField.Print)
                        {
                            field.Print = savedField.Print;
                        }
                    }
                }
            }
        }
    }

    public void RefreshData()
    {
        SetUser();

    }

    private void SetUser()
    {
        GetFarms();
    }

    private void GetFarms()
    {
        // List-changed events are off while the list is rebuilt, so bound controls refresh once at
        // ResetBindings instead of once per row.
        Farms.RaiseListChangedEvents = false;

        Farms.ClearBindingList();

        var FarmIDs = new List<Guid>();

        foreach (var farm in ClientDeviceUserManager.Farms(clientDeviceUser, true, false, true))
        {
            // The same farm can come back more than once, so only the first row for each FarmID is
            // added.
            if (!FarmIDs.Contains(farm.FarmID))
            {
                FarmIDs.Add(farm.FarmID);

                var farmRow = new FarmRow(farm.FarmName, farm.FarmID);
                // Every farm row is subscribed, so ticking any farm recounts the selection and
                // updates the print button.
                farmRow.PropertyChanged += FieldsSelectedListChanged;

                List<Guid> FieldIDs;

                if (SelectedFieldsOnReport == "All Fields This Year Only")
                {
                    FieldIDs = GetAllFieldIDsForFarmForThisYear(farm.FarmID);

                }
                else
                {
                    FieldIDs = GetAllFieldIDsForFarm(farm.FarmID);
                }

                foreach (var FieldID in FieldIDs)
                {

                    var field = new Field(dbinfo, FieldID);
                    farmRow.AddField(field.FieldName, FieldID);
                }

                Farms.Add(farmRow);
            }
        }

        Farms.RaiseListChangedEvents = true;
        Farms.ResetBindings();
    }

    private List<Guid> GetAllFieldIDsForFarmForThisYear(Guid FarmID)
    {
        var fieldIDs = new List<Guid>();

        var f = new Farm_Desktop(dbinfo, FarmID);

        // "This year" is the farm's most recent crop year, which may differ between farms.
        int cropYear = f.MostRecentCropYear();

        foreach (var field in Farm_Manager.FieldsPlanted(f, cropYear, true))
        {
            var FieldID = field.FieldID;
            // A field planted more than once would otherwise be listed twice.
            if (!fieldIDs.Contains(FieldID))
                fieldIDs.Add(FieldID);
        }

        return fieldIDs;
    }

    private List<Guid> GetAllFieldIDsForFarm(Guid FarmID)
    {
        var fieldIDs = new List<Guid>();

        foreach (var field in Farm_Manager.FieldsPlanted(new Farm_Desktop(dbinfo, FarmID), true))
        {
            var FieldID = field.FieldID;
            if (!fieldIDs.Contains(FieldID))
                fieldIDs.Add(FieldID);
        }

        return fieldIDs;
    }

    public override void Dispose()
    {
        FieldsOnReport.ClearBindingList();

        Farms.ClearBindingList();

        // ReportFarms stays null until the first print, so this line meets a null list if the
        // screen closes before printing.
        ReportFarms.ClearList();

        base.Dispose();
    }
    #endregion


    #region Events
    /// <summary>
    /// Only farms whose PrintAllFields is not false are counted, so ticking single fields on their
    /// own does not enable Print.
    /// </summary>
    private void FieldsSelectedListChanged(object sender, PropertyChangedEventArgs e)
    {
        itemsSelected = 0;

        foreach (var farm in Farms)
        {
            if  (farm.PrintAllFields != false)
                { itemsSelected++; }
        }

        RaisePropertyChanged("IsPrintButtonEnabled");
    }
    #endregion


    #region Report Generation
    private List<string> GetTissueTestFieldAreas_KDM()
    {
        return new List<string>() { "Knoll", "Midslope", "Depression" };
    }

    /// <summary>
    /// Each call adds a new selection entry, so a farm with three ticked fields gives three entries
    /// of one field each.
    /// </summary>
    private void AddToReport(Guid farmID, Guid fieldID, bool Print_KDM, bool Print_Zs)
    {
        ReportFarm = new TissueTestSampleNameReportFarmSelection();

        ReportFarm.FarmID = farmID;
        LastFarmID = farmID;

        if (fieldID == Guid.Empty)
        {
            ReportFarm.AllFields = true;        // this indicates that all fields of type this year or all fields for a farm in the report
        }

        if (SelectedFieldsOnReport == "All Fields This Year Only")
        {
            ReportFarm.AllFieldsThisYearOnly = true;        // this indicates all fields obsoleted and all fields of type this year or all fields for a farm in the report
        }

        // When only variable-rate is chosen, areas are added to this empty list. With both, they
        // are appended to the KDM list.
        ReportFarm.TissueTestFieldAreas = new List<string>();
        if (Print_KDM)
            { ReportFarm.TissueTestFieldAreas = GetTissueTestFieldAreas_KDM(); }

        if (Print_Zs)
        {
            var VRateFieldAreaTypes = CropRecordsPCL.Models.SoilTest.SoilTestFieldArea.SoilTestFieldAreaNames.GetVariableRateSoilTestFieldAreaNames();
            foreach (string soilTestFieldArea in VRateFieldAreaTypes)
                ReportFarm.TissueTestFieldAreas.Add(soilTestFieldArea);
        }

        ReportFarms.Add(ReportFarm);

        // An empty fieldID means the whole farm, so no field ID is stored and AllFields stays
        // true.
        if (fieldID != Guid.Empty)
        {
            if (!ReportFarm.FieldIDs.Contains(fieldID))
                ReportFarm.FieldIDs.Add(fieldID);
        }
    }
    #endregion
}
