/*
 * Backs a screen that picks farms and fields and prints a soil test sample ID report as a PDF.
 * SetApp loads one FarmRow per farm with its fields. Changing the field-scope choice rebuilds that
 * tree and restores expansion and ticks by ID. Each farm row change recounts the ticked farms that
 * drive IsPrintButtonEnabled. The print command runs on a background task: it turns the region
 * option into two flags, builds report selections through AddToReport, and hands them to the
 * loader and launcher.
 */
using DalbeZo.Views.Reports;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.SoilTest;
using CropRecordsPCL.Reports;
using CropRecordsWPF;
using JalmeDor.Core.Reports.Reports.SoilTestSampleNameReport;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

namespace DalbeZo.Views.SoilTests.SoilTestSampleIDPrintWPF;

[SRDITransient]
public class SoilTestSampleIDPrint_ViewModel : ViewModelBase
{
    /// <summary>
    /// Number of farms whose box is ticked or indeterminate, recounted by
    /// FieldsSelectedListChanged.
    /// </summary>
    private int itemsSelected;

    /// <summary>
    /// Stays true until SetApp has loaded farms, so the constructor's SelectedFieldsOnReport
    /// assignment returns early from RefreshList.
    /// </summary>
    private bool isLoading = true;

    private Guid LastFarmID = Guid.Empty;

    public BindingList<FarmRow> Farms { get; set; } = [];

    private SoilTestSampleNameReportFarmSelection ReportFarm;

    private List<SoilTestSampleNameReportFarmSelection> ReportFarms;

    private string selectedFieldsOnReport;

    private ClientDeviceUser _clientDeviceUser;

    private readonly SoilTestSampleNameReportXMLLoader _soilTestSampleNameReportXMLLoader;

    private readonly ReportsLauncher _reportsLauncher;

    public SoilTestSampleIDPrint_ViewModel(CropRecordsApp app, ClientDeviceUser clientDeviceUser, SoilTestSampleNameReportXMLLoader soilTestSampleNameReportXMLLoader, ReportsLauncher reportsLauncher)
    {
        App = app;
        _clientDeviceUser = clientDeviceUser;
        _soilTestSampleNameReportXMLLoader = soilTestSampleNameReportXMLLoader;
        _reportsLauncher = reportsLauncher;
        HeaderText = "Soil Test Sample ID Report";

        FieldsOnReport = new BindingList<string>();
        FieldsOnReport.Add("All Fields This Year Only");
        FieldsOnReport.Add("All Fields");

        SelectedFieldsOnReport = FieldsOnReport[0];
    }

    public BindingList<string> FieldsOnReport { get; }

    public string SelectedFieldsOnReport
    {
        get => selectedFieldsOnReport;
        // Once loading is done, any new value rebuilds the farm tree. GetFarms and AddToReport
        // compare this text against the literal of the first entry.
        set
        {
            selectedFieldsOnReport = value;
            RefreshList();
        }
    }

    public SoilTestSampleIDPrint_RegionOptionsEnum RegionOptions { get; set; }

    private bool isPrinting;

    public bool IsPrinting
    {
        get => isPrinting;
        set
        {
            isPrinting = value;
            RaisePropertyChanged(nameof(IsPrinting));
        }
    }

    public ICommand PrintCommand
    {
        get
        {
            // A new command is built on each read of the property. The work runs on a thread-pool
            // task, and the finally block clears IsPrinting even if loading or launching throws.
            return new DelegateCommand(() =>
            {
                Task t = new Task(() =>
                {
                    try
                    {
                        IsPrinting = true;
                        LastFarmID = Guid.Empty;


                        // Both sets both flags. Example: VariableRate gives Print_KDM false and
                        // Print_Zs true.
                        bool Print_KDM = false;
                        bool Print_Zs = false;
                        if (RegionOptions == SoilTestSampleIDPrint_RegionOptionsEnum.KnollMidslopeDepression || RegionOptions == SoilTestSampleIDPrint_RegionOptionsEnum.Both)
                        {
                            Print_KDM = true;
                        }

                        if (RegionOptions == SoilTestSampleIDPrint_RegionOptionsEnum.VariableRate || RegionOptions == SoilTestSampleIDPrint_RegionOptionsEnum.Both)
                        {
                            Print_Zs = true;
                        }

                        ReportFarm = null;
                        ReportFarms = new List<SoilTestSampleNameReportFarmSelection>();
                        //Loop through each farm and field in Farms

                        foreach (FarmRow farm in Farms)
                        {
                            // A fully ticked farm is sent once with Guid.Empty as the field, which
                            // becomes an all-fields selection. An indeterminate (null) farm counts
                            // as false here, so its ticked fields are sent one by one.
                            if (farm.PrintAllFields.GetValueOrDefault())
                            {
                                //Add this farm to the report
                                AddToReport(farm.FarmID, Guid.Empty, Print_KDM, Print_Zs);
                            }
                            else
                            {
                                foreach (FieldRow @field in farm.FieldRows)
                                {
                                    if (@field.Print)
                                    {
                                        //Add this field to the report
                                        AddToReport(farm.FarmID, @field.FieldID, Print_KDM, Print_Zs);
                                    }
                                }
                            }
                        }

                        if (ReportFarms.Count > 0)
                        {
                            SoilTestSampleNameReportXML soilTestSampleNameReport = _soilTestSampleNameReportXMLLoader.LoadSoilTestSampleNameReport(ReportFarms, _clientDeviceUser);
                            _reportsLauncher.PrintAndLaunchPDF(soilTestSampleNameReport);
                        }
                    }
                    finally
                    {
                        IsPrinting = false;
                    }
                });

                t.Start();
            });
        }
    }

    public bool IsPrintButtonEnabled
    {
        get { return itemsSelected > 0; }
    }

    public override Type WPFViewType()
    {
        return typeof(SoilTestSampleIDPrint_View);
    }

    private void RefreshList()
    {
        if (isLoading)
        {
            return;
        }

        // References to the current rows are kept before GetFarms replaces them, so their ticks
        // can be matched by ID afterwards.
        List<FarmRow> savedFarmsSelectionStatus = Farms.ToList();

        // Repopulate the fields on the report based on the new value.

        SetUser();

        RestoreStatus(savedFarmsSelectionStatus);
    }

    /// <summary>
    /// Matches farms and fields by ID, not by position. Only expanded farms and ticked fields are
    /// copied across. Rows with no saved match keep the defaults they were built with.
    /// </summary>
    private void RestoreStatus(List<FarmRow> savedFarmsSelectionStatus)
    {
        foreach (FarmRow farm in Farms)
        {
            FarmRow saveFarm = savedFarmsSelectionStatus.Where(t => t.FarmID == farm.FarmID).FirstOrDefault();

            if (saveFarm != null)
            {
                if (saveFarm.Expanded)
                {
                    farm.Expanded = saveFarm.Expanded;
                }
                foreach (FieldRow field in farm.FieldRows)
                {
                    FieldRow savedField = saveFarm.FieldRows.Where(t => t.FieldID == field.FieldID).FirstOrDefault();

                    if (savedField != null && savedField.Print)
                    {
                        field.Print = savedField.Print;
                    }
                }
            }
        }
    }

    /// <summary>
    /// The farm tree has content only after this is called; clearing isLoading afterwards lets
    /// later scope changes run RefreshList.
    /// </summary>
    public void SetApp()
    {
        this.RefreshData();
        isLoading = false;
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
        // List notifications are suspended while rows are rebuilt, and ResetBindings then sends a
        // single reset so bound views redraw once.
        Farms.RaiseListChangedEvents = false;
        ViewModelBase_Manager.ClearBindingList(Farms);
        List<Guid> farmIDs = [];

        var farms = ClientDeviceUserManager.Farms(_clientDeviceUser, true, false, true);
        DBInfo dbinfo = _clientDeviceUser.UserDB.dbinfo;

        foreach (Farm_Desktop farm in farms)
        {
            //Check For duplicates
            if (!farmIDs.Contains(farm.FarmID))
            {
                farmIDs.Add(farm.FarmID);
                FarmRow farmRow = new(farm.FarmName, farm.FarmID);
                // Each change on the farm's box updates the print button state through this
                // handler.
                farmRow.PropertyChanged += FieldsSelectedListChanged;
                List<Guid> fieldsPlantedIds;
                if (SelectedFieldsOnReport == "All Fields This Year Only")
                {
                    fieldsPlantedIds = GetAllFieldIDsForFarmForThisYear(farm.FarmID);
                }
                else
                {
                    fieldsPlantedIds = GetAllFieldIDsForFarm(farm.FarmID);
                }

                foreach (Guid fieldID in fieldsPlantedIds)
                {
                    Field field = new(dbinfo, fieldID);
                    farmRow.AddField(field.FieldName, fieldID);
                }

                Farms.Add(farmRow);
            }
        }
        Farms.RaiseListChangedEvents = true;
        Farms.ResetBindings();
    }

    private List<Guid> GetAllFieldIDsForFarmForThisYear(Guid FarmID)
    {
        var farm = new Farm_Desktop(_clientDeviceUser.UserDB.dbinfo, FarmID);
        // "This year" means the farm's most recent crop year, looked up per farm.
        int CropYear = Farm_Manager.MostRecentCropYear(farm);
        return Farm_Manager.FieldsPlanted(farm, CropYear, true).Select(t => t.FieldID).Distinct().ToList();
    }

    private List<Guid> GetAllFieldIDsForFarm(Guid FarmID)
    {
        return Farm_Manager.FieldsPlanted(new Farm_Desktop(_clientDeviceUser.UserDB.dbinfo, FarmID), true).Select(t => t.FieldID).Distinct().ToList();
    }


    public override void Dispose()
    {
        ViewModelBase_Manager.ClearBindingList(FieldsOnReport);
        ViewModelBase_Manager.ClearBindingList(Farms);
        ViewModelBase_Manager.ClearList(ReportFarms);
        base.Dispose();
    }

    /// <summary>
    /// Counts farms whose box is not false, so a partly ticked farm counts too. Example: one farm
    /// true, one null and one false give itemsSelected 2 and an enabled print button.
    /// </summary>
    private void FieldsSelectedListChanged(object sender, PropertyChangedEventArgs e)
    {
        itemsSelected = 0;
        foreach (FarmRow farm in Farms)
        {
            if (farm.PrintAllFields != false)
            {
                itemsSelected++;
            }
        }
        RaisePropertyChanged(nameof(IsPrintButtonEnabled));
    }

    private List<string> GetSoilTestFieldAreas_KDM()
    {
        return new List<string> { "Knoll", "Midslope", "Depression" };
    }

    /// <summary>
    /// Each call appends a new selection, so a farm with three ticked fields adds three entries
    /// that each carry one field ID.
    /// </summary>
    private void AddToReport(Guid farmID, Guid fieldID, bool Print_KDM, bool Print_Zs)
    {
        ReportFarm = new SoilTestSampleNameReportFarmSelection();
        ReportFarm.FarmID = farmID;
        LastFarmID = farmID;
        if (fieldID == Guid.Empty)
        {
            ReportFarm.AllFields = true;
        }

        if (SelectedFieldsOnReport == "All Fields This Year Only")
        {
            ReportFarm.AllFieldsThisYearOnly = true;
        }

        // KDM replaces the empty list with the three fixed names, and variable-rate names are
        // appended after them. So Both yields Knoll, Midslope, Depression followed by the
        // variable-rate names.
        ReportFarm.SoilTestFieldAreas = new();
        if (Print_KDM)
        {
            ReportFarm.SoilTestFieldAreas = GetSoilTestFieldAreas_KDM();
        }
        if (Print_Zs)
        {
            foreach (var soilTestFieldAreaName in CropRecordsPCL.Models.SoilTest.SoilTestFieldArea.SoilTestFieldAreaNames.GetVariableRateSoilTestFieldAreaNames())
            {
                ReportFarm.SoilTestFieldAreas.Add(soilTestFieldAreaName);
            }
        }

        ReportFarms.Add(ReportFarm);
        // Guid.Empty is never added as a field ID; such an entry is marked by AllFields instead.
        if (fieldID != Guid.Empty && !ReportFarm.FieldIDs.Contains(fieldID))
        {
            ReportFarm.FieldIDs.Add(fieldID);
        }
    }
}
