/*
 * Soil tests editor for one field. SetField stores the farm and field and calls Refresh, which
 * reloads the static name caches and sample names, lists the years that have report dates, and
 * selects a year. Selecting a year builds one SoilTestRow per test in that year, sorts the rows
 * and fills the SoilTests binding list. Row edits come back through the list's ListChanged event,
 * which either saves the row or counts delete checkboxes, depending on which property the row
 * reported last. The export and most-recent-nutrients commands open other tabs for the current
 * farm and field.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel.Design;
using System.Windows.Input;
using CropRecordsPCL;
using System.Threading.Tasks;
using CropRecordsClientDB;
using DalbeZo.Views.MainWPF.TabbedView;
using DalbeZo.WPF;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;
using HorizontalAlignment = System.Windows.HorizontalAlignment;
using SelectionMode = System.Windows.Controls.SelectionMode;

namespace DalbeZo.Views.SoilTests.SoilTestsEditorWPF;

public partial class SoilTestsEditor_View : UserControl
{
    public SoilTestsEditor_View()
    {
        InitializeComponent();
    }
}

[BRAMETORTransient]
public class SoilTestsEditor_ViewModel : ViewModelBase
{
    /// <summary>
    /// Value/display pair used as an item of SoilTestSampleNameSource: a sample name ID and its
    /// name.
    /// </summary>
    public class TestID
    {
        public TestID(Guid selectedValue, string displayValue)
        {
            SelectedValue = selectedValue;
            DisplayValue = displayValue;
        }
        public Guid SelectedValue { get; set; }
        public string DisplayValue { get; set; }
    }

    private readonly MainWPF.TabbedView.SoilTestsExportView_TabNavigator _soilTestsExportViewTabNavigator;
    private readonly SoilTestsMostRecent_TabNavigator _soilTestsMostRecentTabNavigator;
    private ClientDeviceUser _clientDeviceUser;
    private readonly IServiceProvider _serviceProvider;

    /// <summary>
    /// The service provider is kept so that a fresh SoilTestRow can be created for each test
    /// whenever a year's list is built.
    /// </summary>
    public SoilTestsEditor_ViewModel(
        CropRecordsApp app,
        ClientDeviceUser clientDeviceUser,
        IServiceProvider serviceProvider,
        MainWPF.TabbedView.SoilTestsExportView_TabNavigator soilTestsExportViewTabNavigator,
        SoilTestsMostRecent_TabNavigator soilTestsMostRecentTabNavigator
    )
    {
        _soilTestsExportViewTabNavigator = soilTestsExportViewTabNavigator;
        _soilTestsMostRecentTabNavigator = soilTestsMostRecentTabNavigator;
        this.App = app;
        _clientDeviceUser = clientDeviceUser;
        _serviceProvider = serviceProvider;

        // Create SoilTestsListColumnConfiguration
        var soilTestsListColumns = ListColumn.LoadListColumns(typeof(SoilTestRow).GetProperties());
        soilTestsListColumns.Sort();
        foreach (var column in soilTestsListColumns)
        {
            // Columns whose caption contains "sub-soil", in any letter case, start hidden.
            if (column.Caption.ToLowerInvariant().Contains("sub-soil"))
                column.IsVisible = false;
        }
        SoilTestsListColumnConfiguration = new ListColumnConfiguration
        {
            ListColumns = soilTestsListColumns
        };

        HeaderText = "Soil Tests Editor";

        // Assigning through the private setter subscribes SoilTestsListChanged to the new list.
        SoilTests = new System.ComponentModel.BindingList<SoilTestRow>();
    }

    private Guid farmID = Guid.Empty;
    private Guid fieldID = Guid.Empty;
    private Farm_Desktop farm;
    private Field _field;
    public String FarmName
    {
        get { return farmName; }
        set
        {
            farmName = value;
            RaisePropertyChanged(nameof(FarmName));
        }
    }
    private string farmName = "";
    public String FieldName
    {
        get { return fieldName; }
        set
        {
            fieldName = value;
            RaisePropertyChanged(nameof(FieldName));
        }
    }
    private string fieldName = "";

    public System.ComponentModel.BindingList<SoilTestRow> SoilTests
    {
        get
        {
            return soilTests;
        }
        private set
        {
            soilTests = value;
            soilTests.ListChanged += SoilTestsListChanged;
        }
    }
    /// <summary>
    /// Moves every row of the given field area whose report date falls on the calendar day of
    /// currentFarmDate to newFarmDate, converted from farm local time to UTC using the farm from
    /// SetField, then reloads the selected year. For example, three depth rows of one area on the
    /// same day all move together.
    /// </summary>
    public void UpdateSoilTestDateForMultiDepthTest(string fieldArea, DateTime currentFarmDate, DateTime newFarmDate)
    {
        var soilTestsToUpdate = SoilTests.Where(x =>
            x.ReportDate.Date == currentFarmDate.Date && x.FieldArea == fieldArea).ToList();

        for(int i = 0; i < soilTestsToUpdate.Count; i++)
        {
            soilTestsToUpdate[i].SetSoilTestDate(
                IFarm_Manager.FarmLocalTimeToUtc(newFarmDate, farm));
        }

        Refresh(SelectedTestYear);
    }

    private int itemsSelected;
    private string lastPropertyChanged;
    public System.ComponentModel.BindingList<string> TestYears { get; private set; }

    private string lastSortColumn;
    private System.ComponentModel.ListSortDirection lastSortDirection;

    private string selectedTestYear;

    private bool showVRMR;

    private List<SoilTestSampleIDInfo> soilTestSampleIDList;

    private System.ComponentModel.BindingList<SoilTestRow> soilTests;

    public ListColumnConfiguration SoilTestsListColumnConfiguration { get; set; }

    public System.ComponentModel.BindingList<TestID> SoilTestSampleNameSource { get; set; }

    public bool IsDeleteButtonEnabled => itemsSelected > 0;

    /// <summary>
    /// Setting a year rebuilds the list synchronously. The sort state is preset to ReportDate
    /// ascending, so SortList sees the same column and flips it, and each year selection therefore
    /// shows rows by report date descending.
    /// </summary>
    public string SelectedTestYear
    {
        get { return selectedTestYear; }
        set
        {
            selectedTestYear = value;
            lastSortColumn = nameof(SoilTestRow.ReportDate);
            lastSortDirection = System.ComponentModel.ListSortDirection.Ascending;
            CreateSoilTestsList(nameof(SoilTestRow.ReportDate)).GetAwaiter().GetResult();
        }
    }

    public bool ShowVRMR
    {
        get => showVRMR;
        set
        {
            showVRMR = value;
            RaisePropertyChanged(nameof(ShowVRMR));
            Refresh(SelectedTestYear);
        }
    }

    public bool ViewMostRecentNutrientsButton { get => viewMostRecentNutrientsButton;
        set
        {
            viewMostRecentNutrientsButton = value;
            RaisePropertyChanged(nameof(ViewMostRecentNutrientsButton));
        }
    }

    private bool viewMostRecentNutrientsButton = GlobalFlags.IsDebug();

    public ICommand DeleteSoilSampleIDsCommand
    {
        get
        {
            // A new command is built on each get. After OK, every row with DeleteCheckBox set is
            // deleted, the counter is reset and the year is reloaded.
            return new DelegateCommand(() =>
            {
                var result = MessageBox.Show("Delete " + this.itemsSelected.ToString() + " Test(s)?", "Confirm Delete",
                    MessageBoxButton.OKCancel);

                if (result == MessageBoxResult.OK)
                {
                    foreach (var soilTest in SoilTests)
                    {
                        if (soilTest.DeleteCheckBox)
                        {
                            soilTest.Delete();
                        }
                    }

                    itemsSelected = 0;

                    Refresh(SelectedTestYear);
                }
            });
        }
    }

    /// <summary>
    /// Each column click rebuilds the list sorted by that column; clicking the same column again
    /// reverses the direction through SortList.
    /// </summary>
    public ICommand ColumnCommand => new RelayCommand<string>(CreateSoilTestsList);

    private void SoilTestsListChanged(object sender, ListChangedEventArgs e)
    {
        // Only events that carry a row position are handled; all other events are ignored.
        if (e.OldIndex < 0)
            return;

        // lastPropertyChanged tells a checkbox toggle apart from a data edit. A checked box adds 1
        // to the count and an unchecked one subtracts 1; any other change saves that row.
        if (lastPropertyChanged == nameof(SoilTestRow.DeleteCheckBox))
        {
            if (SoilTests[e.OldIndex].DeleteCheckBox)
            {
                this.itemsSelected += 1;
            }
            else
            {
                this.itemsSelected -= 1;
            }

            RaisePropertyChanged("IsDeleteButtonEnabled");
        }
        else
        {
            SoilTests[e.OldIndex].Save();
        }
    }

    private void SoilTestPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        lastPropertyChanged = e.PropertyName;
    }

    /// <summary>
    /// Must be called before the years, the list or the commands are used, because all of them read
    /// farm and _field.
    /// </summary>
    public void SetField(Farm_Desktop farm, Field field)
    {
        this.farm = farm;
        this.farmID = farm.FarmID;
        this.FarmName = farm.FarmName;
        this._field = field;
        this.fieldID = this._field.FieldID;
        this.FieldName = this._field.FieldName;
        this.Refresh();
    }

    private async Task CreateSoilTestsList(string sortField)
    {
        var soilTestsList = new List<SoilTestRow>();

        // Get the date range in UTC
        var minDateUtc = new DateTime(int.Parse(SelectedTestYear), 1, 1).ToUniversalTime();
        var maxDateUtc = minDateUtc.AddYears(1).AddTicks(-1); // add one year minus one tick (0.1 microseconds) to include all dates in the selected year

        var soilTestIDs = FieldManager.GetSoilTestIdsForDateRange(_field, new DateRange(minDateUtc, maxDateUtc));

        foreach (var soilTestId in soilTestIDs)
        {
            // Each test gets its own row instance from the provider, linked to this editor for
            // property tracking and refresh requests.
            var soilTest = _serviceProvider.GetRequiredService<SoilTestRow>();
            soilTest.SetData(App.NavigationState.dbinfo, soilTestId, _clientDeviceUser.Contact.Company, farm, this);
            // Subscribed before the row joins SoilTests, so lastPropertyChanged is recorded before
            // the list reports the same change.
            soilTest.PropertyChanged += SoilTestPropertyChanged;
            soilTest.RefreshRequired += SoilTestRow_RefreshRequired;
            soilTestsList.Add(soilTest);
        }

        SortList(soilTestsList, sortField);

        // List events are muted while the list is cleared and refilled, so SoilTestsListChanged
        // neither saves nor counts during the rebuild. The finally block turns them back on and
        // sends one reset even if filling throws.
        SoilTests.RaiseListChangedEvents = false;
        try
        {
        ViewModelBase_Manager.ClearBindingList(SoilTests);
        foreach (var soilTest in soilTestsList)
        {
            // A row whose sample name ID is not among the field's sample names is shown with
            // Guid.Empty; this depends on Refresh having loaded soilTestSampleIDList.
            if (soilTestSampleIDList.Where(test => test.SoilTestSampleNameID == soilTest.SoilTestSampleNameID).Count() == 0)
                soilTest.SoilTestSampleNameID = Guid.Empty;

            // VRMR imports, compared case-insensitively, are left out unless ShowVRMR is on.
            if (this.ShowVRMR || soilTest.ImportType.ToLowerInvariant() != "vrmr")
                SoilTests.Add(soilTest);
        }
        }
        finally
        {
        SoilTests.RaiseListChangedEvents = true;
        SoilTests.ResetBindings();
        // All rows are new objects, so the selection count starts again at zero.
        itemsSelected = 0;
        RaisePropertyChanged(nameof(IsDeleteButtonEnabled));
        }
    }

    private void SoilTestRow_RefreshRequired(object sender, EventArgs e)
    {
        Refresh(SelectedTestYear);
    }

    /// <summary>
    /// Refresh() already selects the newest year and builds its list; the requested year is then
    /// selected again, which builds the list a second time for that year.
    /// </summary>
    private void Refresh(string testYear)
    {
        Refresh();
        SelectedTestYear = testYear;
    }

    public override void Refresh()
    {
        // These caches are static on SoilTestRow and shared by all rows, so they are emptied
        // before this field's data is loaded. TryAdd keeps the first name when an ID repeats.
        SoilTestRow.FieldAreaCache.Clear();
        SoilTestRow.FieldNameCache.Clear();
        soilTestSampleIDList = FieldManager.SoilTestSampleNames(_field);
        SoilTestRow.SampleNameCache.Clear();
        foreach (var t in soilTestSampleIDList)
        {
            SoilTestRow.SampleNameCache.TryAdd(t.SoilTestSampleNameID, t.SoilTestSampleName);
        }

        var years = FieldManager.GetSoilTestReportDates(_field);

        // Distinct report years as strings, newest first; three reports spread over two years give
        // two entries, with the later year first.
        TestYears = new System.ComponentModel.BindingList<string>(
            years.OrderByDescending(
                    reportDate => reportDate.Year
                ).GroupBy(
                    reportDate => reportDate.Year
                ).Select(
                    group => group.First().Year.ToString()
                ).ToList()
        );

        // Assigning SelectedTestYear builds the rows; with no report dates the current year is
        // chosen, which gives an empty list.
        if (TestYears.Count > 0)
            SelectedTestYear = TestYears.First();
        else
            SelectedTestYear = DateTime.Now.Year.ToString();

        // Built after the year is selected, ordered by sample name descending.
        SoilTestSampleNameSource = new System.ComponentModel.BindingList<TestID>(soilTestSampleIDList.OrderByDescending(test => test.SoilTestSampleName).Select(test => new TestID(test.SoilTestSampleNameID, test.SoilTestSampleName)).ToList());
    }

    public override Type WPFViewType()
    {
        return typeof(SoilTestsEditor_View);
    }

    public override void Dispose()
    {
        // Empties the column, row and sample-name lists before the base cleanup runs.
        ViewModelBase_Manager.ClearList(SoilTestsListColumnConfiguration.ListColumns);
        ViewModelBase_Manager.ClearBindingList(SoilTests);
        ViewModelBase_Manager.ClearBindingList(SoilTestSampleNameSource);
        base.Dispose();
    }

    /// <summary>
    /// Sorts in place by the named property through reflection. Repeating the last column flips its
    /// direction, and any other column starts ascending. Values are compared with
    /// Comparer&lt;object&gt;.Default and the result is negated for descending. For example, if the
    /// last sort was ReportDate ascending, requesting ReportDate gives descending, while requesting
    /// FieldArea gives ascending.
    /// </summary>
    private void SortList<T>(List<T> list, string column)
    {
        System.ComponentModel.ListSortDirection direction;
        if (lastSortColumn == column)
        {
            direction = (lastSortDirection == System.ComponentModel.ListSortDirection.Ascending)
                ? System.ComponentModel.ListSortDirection.Descending
                : System.ComponentModel.ListSortDirection.Ascending;
        }
        else
        {
            direction = System.ComponentModel.ListSortDirection.Ascending;
        }

        // Get the property information
        var prop = typeof(T).GetProperty(column);
        var multiplier = (direction == System.ComponentModel.ListSortDirection.Descending) ? -1 : 1;

        // Perform the sort
        list.Sort((t1, t2) =>
        {
            // Retrieve the property values
            var v1 = prop.GetValue(t1);
            var v2 = prop.GetValue(t2);

            // Perform the comparison using the multiplier for direction
            return multiplier * Comparer<object>.Default.Compare(v1, v2);
        });

        // Stored so that the next request for the same column reverses the direction.
        lastSortColumn = column;
        lastSortDirection = direction;
    }

    public ICommand ExportCSVCommand => new DelegateCommand(() =>
    {
        // Opens the export tab for the current farm in TabbedView.
        _soilTestsExportViewTabNavigator.DisplaySoilTestsExportView(TabbedView, farm);
    });

    public ICommand MostRecentNutrientsCommand => new DelegateCommand(() =>
    {
        // Opens the most-recent-nutrients tab for the current farm and field.
        _soilTestsMostRecentTabNavigator.DisplaySoilTestsMostRecent(TabbedView, farm, _field);
    });
}
