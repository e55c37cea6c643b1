/*
 * Drives the soil-test menu screen: it keeps the current grower, farm and field, fills three
 * combo-box lists from them, and opens other soil-test tabs through the injected navigators.
 * SetField must run first, since it stores the user and database info that the list loaders, the
 * choose commands and several menu commands read. Loading cascades downward: a grower change
 * reloads farms, and a farm change reloads fields, with farm and field each falling back to the
 * first entry in their list when the current choice is absent. Menu commands hand the current
 * farm, field or the user's own company to one navigator's display method together with
 * TabbedView.
 */
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsWPF;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace DalbeZo.Views.SoilTests.SoilTestMenu;

/// <summary>
///     Presents all the menu choices for Soil Tests.
/// </summary>
[SRDITransient]
public class SoilTestMenu_ViewModel : ViewModelBase
{
    #region Local Variables

    /// <summary>
    /// One navigator per tab this menu can open; each one is used by exactly one command below.
    /// </summary>
    private readonly CompanyAandLView_TabNavigator ewf;
    private readonly CompanyEldafenView_TabNavigator ewg;
    private readonly SoilSamplesForAllFarms_TabNavigator ewh;
    private readonly SoilTestImportView_TabNavigator ewi;
    private readonly SoilTestPrintReportView_TabNavigator ewj;
    private readonly SoilTestSampleIDEditorView_TabNavigator ewk;
    private readonly SoilTestSampleIDPrintView_TabNavigator ewl;
    private readonly SoilTestSampleIDSearchScreen_TabNavigator ewm;
    private readonly SoilTestsCustomReportsView_TabNavigator ewn;
    private readonly SoilTestsEditorView_TabNavigator ewo;
    private readonly SoilTestsExportView_TabNavigator ewp;
    private readonly SoilTestsSummaryViewDetail_TabNavigator ewq;
    private readonly SoilTestsSummaryView_TabNavigator ewr;
    /// <summary>
    /// Null until SetField runs, so the commands that read it or dbinfo must not fire before
    /// SetField.
    /// </summary>
    private ClientDeviceUser clientDeviceUser;
    private DBInfo dbinfo;
    /// <summary>
    /// Current field; GetFields may replace it with the first field of the farm when it is null or
    /// not in that farm's list.
    /// </summary>
    private Field _field;
    /// <summary>
    /// Current farm; GetFarms may replace it with the grower's first farm or set it to null when
    /// the grower has no farms.
    /// </summary>
    private Farm_Desktop farm;
    private Company grower;
    /// <summary>
    /// Backing fields for the bound name properties, set to empty strings in the constructor.
    /// </summary>
    private string growerName;
    private string farmName;
    private string fieldName;
    private string usersCompanyName;
    #endregion

    #region Constructors/Destructors

    public SoilTestMenu_ViewModel(CompanyAandLView_TabNavigator companyAandLViewTabNavigator, CompanyEldafenView_TabNavigator companyEldafenViewTabNavigator, SoilSamplesForAllFarms_TabNavigator soilSamplesForAllFarmsTabNavigator, SoilTestImportView_TabNavigator soilTestImportViewTabNavigator, SoilTestPrintReportView_TabNavigator soilTestPrintReportViewTabNavigator, SoilTestSampleIDEditorView_TabNavigator soilTestSampleIDEditorViewTabNavigator, SoilTestSampleIDPrintView_TabNavigator soilTestSampleIDPrintViewTabNavigator, SoilTestSampleIDSearchScreen_TabNavigator soilTestSampleIDSearchScreenTabNavigator, SoilTestsCustomReportsView_TabNavigator soilTestsCustomReportsViewTabNavigator, SoilTestsEditorView_TabNavigator soilTestsEditorViewTabNavigator, SoilTestsExportView_TabNavigator soilTestsExportViewTabNavigator, SoilTestsSummaryViewDetail_TabNavigator soilTestsSummaryViewDetailTabNavigator, SoilTestsSummaryView_TabNavigator soilTestsSummaryViewTabNavigator)
    {
        ewf = companyAandLViewTabNavigator;
        ewg = companyEldafenViewTabNavigator;
        ewh = soilSamplesForAllFarmsTabNavigator;
        ewi = soilTestImportViewTabNavigator;
        ewj = soilTestPrintReportViewTabNavigator;
        ewk = soilTestSampleIDEditorViewTabNavigator;
        ewl = soilTestSampleIDPrintViewTabNavigator;
        ewm = soilTestSampleIDSearchScreenTabNavigator;
        ewn = soilTestsCustomReportsViewTabNavigator;
        ewo = soilTestsEditorViewTabNavigator;
        ewp = soilTestsExportViewTabNavigator;
        ewq = soilTestsSummaryViewDetailTabNavigator;
        ewr = soilTestsSummaryViewTabNavigator;

        // Start empty rather than null so the bound text shows blank before SetField runs.
        growerName = "";
        farmName = "";
        fieldName = "";
        usersCompanyName = "";

        // The lists are created once here and afterwards only cleared and refilled by the loaders,
        // so the view keeps binding to the same instances.
        Growers = new BindingList<UnLinkedComboBoxTextAndIDViewModel>();
        Farms = new BindingList<UnLinkedComboBoxTextAndIDViewModel>();
        Fields = new BindingList<UnLinkedComboBoxTextAndIDViewModel>();
    }

    #endregion

    #region Web Views

    /// <summary>
    /// Returns the WPF view type paired with this view model.
    /// </summary>
    public override Type WPFViewType()
    {
        return typeof(SoilTestMenu_View);
    }

    #endregion

    #region Public Properties

    /// <summary>
    /// Each name setter raises PropertyChanged with its property name as a string literal, so
    /// renaming a property requires updating that literal too.
    /// </summary>
    public string GrowerName
    {
        get => growerName;
        set
        {
            growerName = value;
            RaisePropertyChanged("GrowerName");
        }
    }

    public string FarmName
    {
        get => farmName;
        set
        {
            farmName = value;
            RaisePropertyChanged("FarmName");
        }
    }

    public string FieldName
    {
        get => fieldName;
        set
        {
            fieldName = value;
            RaisePropertyChanged("FieldName");
        }
    }

    public string UsersCompanyName
    {
        get => usersCompanyName;
        set
        {
            usersCompanyName = value;
            RaisePropertyChanged("UsersCompanyName");
        }
    }

    /// <summary>
    /// Computed with no backing field, so code that changes farm must raise "FarmSelected" itself,
    /// as GetFarms and ChooseFarmCommand do.
    /// </summary>
    public bool FarmSelected
    {
        get
        {
            return farm != null && !String.IsNullOrEmpty(farm.FarmName);
        }
    }

    /// <summary>
    /// Uses IsNullOrWhiteSpace where FarmSelected uses IsNullOrEmpty, so a field named only with
    /// spaces counts as not selected while a farm with such a name counts as selected.
    /// </summary>
    public bool FieldSelected
    {
        get
        {
            return _field != null && !String.IsNullOrWhiteSpace(_field.FieldName);
        }
    }

    public BindingList<UnLinkedComboBoxTextAndIDViewModel> Growers { get; set; }

    public BindingList<UnLinkedComboBoxTextAndIDViewModel> Farms { get; set; }

    public BindingList<UnLinkedComboBoxTextAndIDViewModel> Fields { get; set; }

    #endregion

    #region Public Subroutines

    /// <summary>
    /// Entry point that stores the context, sets the header and name texts, then loads growers,
    /// farms and fields in that order. The order matters: GetFarms reads grower and may replace
    /// farm, and GetFields then reads that farm. When GetFarms replaces the farm it already calls
    /// GetFields, so fields load twice in that case. clientDeviceUser must be non-null with a
    /// Contact.Company, which is read at once.
    /// </summary>
    public void SetField(CropRecordsApp app, ClientDeviceUser clientDeviceUser, Company grower, Farm_Desktop farm, Field field)
    {
        App = app;
        this.clientDeviceUser = clientDeviceUser;
        UsersCompanyName = clientDeviceUser.Contact.Company.CompanyName;
        dbinfo = clientDeviceUser.dbinfo;
        this.grower = grower;
        _field = field;
        this.farm = farm;
        // For a field named "North 40" the header becomes "Soil Tests North 40"; with no field it
        // is just "Soil Tests".
        HeaderText = _field != null ? "Soil Tests " + _field.FieldName : "Soil Tests";
        GrowerName = grower != null ? grower.CompanyName : "";
        FarmName = farm != null ? farm.FarmName : "";
        FieldName = _field != null ? _field.FieldName : "";
        GetGrowers();
        GetFarms();
        GetFields();
        // Raised here as well because GetFields only raises FieldSelected when it changes _field.
        RaisePropertyChanged("FieldSelected");
    }

    /// <summary>
    /// Rebuilds the grower list from scratch, one entry per company from
    /// ClientDeviceUserManager.Growers, with the company name as text and CompanyID as the ID.
    /// </summary>
    private void GetGrowers()
    {
        ViewModelBase_Manager.ClearBindingList(Growers);
        foreach (Company company in ClientDeviceUserManager.Growers(clientDeviceUser, true))
        {
            UnLinkedComboBoxTextAndIDViewModel viewModel = new(company.CompanyName, company.CompanyID);
            Growers.Add(viewModel);
        }
    }

    private void GetFarms()
    {
        ViewModelBase_Manager.ClearBindingList(Farms);
        // With no grower the farm list stays empty and the code below handles that.
        if (grower != null)
        {
            foreach (Farm_Desktop farm in Company_Manager.FarmsOwnedByCompany(grower))
            {
                UnLinkedComboBoxTextAndIDViewModel viewModel = new(farm.FarmName, farm.FarmID);
                Farms.Add(viewModel);
            }
        }
        // A current farm that appears in the refreshed list is kept as is, and fields are not
        // reloaded here.
        if (farm != null)
        {
            if (!Farms.Any(t => t.ID == farm.FarmID))
            {
                // For example, with farm IDs 12 and 15 listed and a current farm ID of 3, farm 12
                // is loaded and its fields are refilled.
                if (Farms.Count > 0)
                {
                    farm = new Farm_Desktop(dbinfo, Farms[0].ID); // Choose the first farm code in the list.
                    FarmName = farm.FarmName; // fire event to view
                    RaisePropertyChanged("FarmSelected");
                    GetFields();
                }
                else
                {
                    // No farms for this grower, so the farm, the field list and the field are all
                    // cleared and both selected flags are re-raised.
                    farm = null;
                    FarmName = "";
                    ViewModelBase_Manager.ClearBindingList(Fields);
                    RaisePropertyChanged("FarmSelected");
                    FieldName = "";
                    _field = null;
                    RaisePropertyChanged("FieldSelected");
                }
            }
        }
        else if (Farms.Count > 0)
        {
            // With no farm chosen yet, the first listed farm is taken; if the list is empty, farm
            // stays null and FarmName is left unchanged.
            farm = new Farm_Desktop(dbinfo, Farms[0].ID); // Choose the first farm code in the list.
            FarmName = farm.FarmName; // fire event to view
            RaisePropertyChanged("FarmSelected");
            GetFields();
        }
    }

    /// <summary>
    /// Rebuilds the field list from the current farm's Fields(), then makes sure _field refers to
    /// one of those fields when any exist.
    /// </summary>
    private void GetFields()
    {
        ViewModelBase_Manager.ClearBindingList(Fields);
        if (farm != null)
        {
            foreach (Field field in farm.Fields())
            {
                UnLinkedComboBoxTextAndIDViewModel viewModel = new(field.FieldName, field.FieldID);
                Fields.Add(viewModel);
            }
        }
        if (_field != null)
        {
            // Example: the new farm lists field IDs 7 and 9 while _field has ID 4, so _field
            // becomes field 7.
            if (!Fields.Any(t => t.ID == _field.FieldID))
            {
                if (Fields.Count > 0)
                {
                    _field = new Field(dbinfo, Fields[0].ID); // Choose the first field code in the list.
                    FieldName = _field.FieldName;
                    RaisePropertyChanged("FieldSelected");
                }
                else
                {
                    // No fields for this farm, so the field is cleared; the block below then
                    // leaves it null.
                    FieldName = "";
                    _field = null;
                    RaisePropertyChanged("FieldSelected");
                }
            }
        }
        // Covers both an incoming null field and one cleared above; with an empty list _field
        // stays null and FieldName keeps its current text.
        if (_field == null)
        {
            if (Fields.Count > 0)
            {
                _field = new Field(dbinfo, Fields[0].ID); // Choose the first field code in the list.
                FieldName = _field.FieldName;
                RaisePropertyChanged("FieldSelected");
            }
        }
    }

    #endregion

    #region Commands

    /// <summary>
    /// Each read of a command property builds a new command object. The editor tab only opens when
    /// FieldManager reports at least one soil-test report date for the current field; otherwise a
    /// warning box is shown and nothing else happens.
    /// </summary>
    public ICommand SoilTestsEditorCommand => new DelegateCommand(() =>
                                                                  {
                                                                      if (FieldManager.GetSoilTestReportDates(_field).Count > 0)
                                                                      {
                                                                          ewo.DisplaySoilTestsEditorView(TabbedView, farm, _field);
                                                                      }
                                                                      else
                                                                      {
                                                                          _ = MessageBox.Show("There are no soil tests for this farm and field", "Soil Tests", MessageBoxButton.OK, MessageBoxImage.Warning);
                                                                      }
                                                                  });

    /// <summary>
    /// Opens the nutrient history through the summary-detail navigator, passing the current farm
    /// and field without checking either.
    /// </summary>
    public ICommand SoilTestsNutrientHistoryCommand => new DelegateCommand(() =>
                                                                           {
                                                                               ewq.DisplaySoilTestsNutrientHistory(TabbedView, farm, _field);
                                                                           });

    /// <summary>
    /// Import, sample-ID search and sample-ID print open without reference to the selected grower,
    /// farm or field.
    /// </summary>
    public ICommand SoilTestsImportCommand => new DelegateCommand(() =>
                                                                  {
                                                                      ewi.DisplaySoilTestImportView(TabbedView);
                                                                  });

    public ICommand SampleIDSearchCommand => new DelegateCommand(() =>
                                                                 {
                                                                     ewm.DisplaySoilTestSampleIDSearchScreen(TabbedView);
                                                                 });

    public ICommand SoilTestsReportsCommand => new DelegateCommand(() =>
                                                                   {
                                                                       // Reports receive both the farm and the field, while
                                                                       // export, summary and custom reports below receive
                                                                       // only the farm.
                                                                       ewj.DisplaySoilTestPrintReportView(TabbedView, farm, _field);
                                                                   });

    public ICommand SoilTestsExportCommand => new DelegateCommand(() =>
                                                                  {
                                                                      ewp.DisplaySoilTestsExportView(TabbedView, farm);
                                                                  });

    public ICommand SoilTestsSummaryCommand => new DelegateCommand(() =>
                                                                   {
                                                                       ewr.DisplaySoilTestsSummary(TabbedView, farm);
                                                                   });

    public ICommand SoilTestsCustomReportsCommand => new DelegateCommand(() =>
                                                                         {
                                                                             ewn.DisplaySoilTestsCustomReportsView(TabbedView, farm);
                                                                         });

    public ICommand SampleIDsEditorCommand => new DelegateCommand(() =>
                                                                  {
                                                                      // Passes only the current field, which may be null
                                                                      // if the farm has no fields.
                                                                      ewk.DisplaySoilTestSampleIDEditorView(TabbedView, _field);
                                                                  });

    public ICommand SampleIDPrintCommand => new DelegateCommand(() =>
                                                                 {
                                                                     ewl.DisplaySoilTestSampleIDPrintView(TabbedView);
                                                                 });

    public ICommand ListSampleIDsForAllFarmsCommand => new DelegateCommand(() =>
                                                                            {
                                                                                // Passes the signed-in user's own company, not the
                                                                                // selected grower.
                                                                                ewh.DisplaySoilSamplesForAllFarmsView(TabbedView, clientDeviceUser.Contact.Company);
                                                                            });

    #endregion

    #region Call Backs

    /// <summary>
    /// Both overrides only delegate to the base class and add no subscriptions of their own.
    /// </summary>
    public override void SubscribeEvents()
    {
        base.SubscribeEvents();
    }

    public override void UnsubscribeEvents()
    {
        base.UnsubscribeEvents();
    }

    /// <summary>
    /// Ignores null or any view model other than UnLinkedComboBoxTextAndIDViewModel. Unlike the
    /// farm and field commands, it does not compare IDs, so choosing the same grower again still
    /// reloads the grower from dbinfo and rebuilds the farm list, which may in turn reset the farm
    /// and fields.
    /// </summary>
    public RelayCommand<ViewModelBaseWPF> ChooseGrowerCommand => new RelayCommand<ViewModelBaseWPF>(async (growervm) =>
                                                                                                    {
                                                                                                        if (growervm != null && growervm is UnLinkedComboBoxTextAndIDViewModel)
                                                                                                        {
                                                                                                            var sel = (UnLinkedComboBoxTextAndIDViewModel)growervm;
                                                                                                            var company = new Company(dbinfo, sel.ID);
                                                                                                            grower = company;
                                                                                                            GrowerName = grower.CompanyName;
                                                                                                            RaisePropertyChanged("GrowerSelected");
                                                                                                            GetFarms();
                                                                                                        }
                                                                                                    });

    public RelayCommand<ViewModelBaseWPF> ChooseFarmCommand => new RelayCommand<ViewModelBaseWPF>(async (farmvm) =>
                                                                                                   {
                                                                                                       if (farmvm != null && farmvm is UnLinkedComboBoxTextAndIDViewModel)
                                                                                                       {
                                                                                                           var sel = (UnLinkedComboBoxTextAndIDViewModel)farmvm;
                                                                                                           // Skips the reload when the same farm is chosen
                                                                                                           // again, so the current field is not disturbed.
                                                                                                           if (farm == null || farm.FarmID != sel.ID)
                                                                                                           {
                                                                                                               farm = new Farm_Desktop(dbinfo, sel.ID);
                                                                                                               FarmName = farm.FarmName; // fire event to view
                                                                                                               RaisePropertyChanged("FarmSelected");
                                                                                                               // The current field carries over only if its ID is
                                                                                                               // in the new farm's field list; otherwise GetFields
                                                                                                               // picks that farm's first field.
                                                                                                               GetFields();
                                                                                                           }
                                                                                                       }
                                                                                                   });

    public RelayCommand<ViewModelBaseWPF> ChooseFieldCommand => new RelayCommand<ViewModelBaseWPF>(async (fieldvm) =>
                                                                                                   {
                                                                                                       if (fieldvm != null && fieldvm is UnLinkedComboBoxTextAndIDViewModel)
                                                                                                       {
                                                                                                           var sel = (UnLinkedComboBoxTextAndIDViewModel)fieldvm;
                                                                                                           // Same-ID selections are ignored; a new field is
                                                                                                           // loaded from dbinfo by its ID, and no lists are
                                                                                                           // reloaded.
                                                                                                           if (_field == null || _field.FieldID != sel.ID)
                                                                                                           {
                                                                                                               _field = new Field(dbinfo, sel.ID);
                                                                                                               FieldName = _field.FieldName; // fire event to view
                                                                                                               RaisePropertyChanged("FieldSelected");
                                                                                                           }
                                                                                                       }
                                                                                                   });

    public ICommand EldafenAutomaticImportCommand => new DelegateCommand(() =>
                                                                     {
                                                                         // Both automatic-import commands open a company view
                                                                         // for the user's own company, each through its own
                                                                         // navigator.
                                                                         ewg.DisplayCompanyEldafenView(TabbedView, clientDeviceUser.Contact.Company);
                                                                     });

    public ICommand AandLAutomaticImportCommand => new DelegateCommand(() =>
                                                                     {
                                                                         ewf.DisplayCompanyAandLView(TabbedView, clientDeviceUser.Contact.Company);
                                                                     });

    #endregion

    #region Disposing

    /// <summary>
    /// Empties the three bound lists before the base class disposes.
    /// </summary>
    public override void Dispose()
    {
        ViewModelBase_Manager.ClearBindingList(Growers);
        ViewModelBase_Manager.ClearBindingList(Farms);
        ViewModelBase_Manager.ClearBindingList(Fields);
        base.Dispose();
    }

    #endregion
}
