using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

using DalbeZo.WPF;

using CropRecordsClientDB;

using CropRecordsPCL;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;

using CropRecordsWPF;

namespace DalbeZo.Views.TissueTests.TissueTestsEditorWPF;

/// <summary>
/// ViewModel for the TissueTestsEditorWPF View.
/// </summary>
[SRDITransient]
public class TissueTestsEditor_ViewModel : ViewModelBase
{

    #region Constructor

    /// <summary>
    /// Initializes a new instance of the <see cref="TissueTestsEditor_ViewModel"/> class.
    /// </summary>
    /// <param name="clientDeviceUser">The ClientDevice User</param>
    /// <param name="dbinfo">The ClientDB info</param>
    public TissueTestsEditor_ViewModel(ClientDeviceUser clientDeviceUser, DBInfo dbinfo)
    {
        this._clientDeviceUser = clientDeviceUser;
        this._dbinfo = dbinfo;
        List<ListColumn> columns = ListColumn.LoadListColumns(typeof(TissueTestViewRow).GetProperties());
        columns.Sort();
        this.TissueTestsListColumnConfiguration = new ListColumnConfiguration { ListColumns = columns };

        HeaderText = "Tissue Tests Editor";
        this.TissueTests = [];
    }

    #region Public properties

    /// <summary>
    /// Gets the Source List for the TissueTests List
    /// </summary>
    public BindingList<TissueTestViewRow> TissueTests
    {
        get => this.tissueTests;
        private set
        {
            this.tissueTests = value;
            // The handler is attached to each list assigned here; since the setter runs only in
            // the constructor, there is one subscription.
            this.tissueTests.ListChanged += TissueTestsListChanged;
        }
    }

    /// <summary>
    /// Gets the Source List for the TissueTestsYear List
    /// </summary>
    public BindingList<string> TestYears { get; private set; }

    /// <summary>
    /// Gets or sets the Tissue Tests List ColumnConfiguration
    /// </summary>
    public ListColumnConfiguration TissueTestsListColumnConfiguration { get; set; }

    /// <summary>
    /// Gets or sets the TissueTestSampleNameSource
    /// </summary>
    public BindingList<TestID> TissueTestSampleNameSource { get; set; }


    /// <summary>
    /// Gets a value indicating whether the Delete Button is Enabled
    /// </summary>
    public bool IsDeleteButtonEnabled => itemsSelected > 0;

    /// <summary>
    /// Gets or sets the SelectedTestYear
    /// </summary>
    public string? SelectedTestYear
    {
        get => this.selectedTestYear;
        set
        {
            this.selectedTestYear = value;
            // Setting the last sort to ReportDate ascending before the rebuild makes SortList flip
            // it, so a year change starts in descending report date order.
            this.lastSortColumn = "ReportDate";
            this.lastSortDirection = ListSortDirection.Ascending;
            // The task is discarded; CreateTissueTestsList has no await, so it runs to completion
            // before this returns.
            _ = CreateTissueTestsList("ReportDate");
        }

    }

    #endregion

    #region Commands

    /// <summary>
    /// Gets the DeleteTissueSampleIDsCommand.
    /// </summary>
    public ICommand DeleteTissueSampleIDsCommand
    {
        get
        {
            return new DelegateCommand(() =>
            {
                // itemsSelected gives the count shown in the prompt.
                if (MessageBox.Show("Delete " + this.itemsSelected.ToString() + " Test(s)?", "Confirm Delete", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                {
                    foreach (TissueTestViewRow test in TissueTests)
                    {
                        if (test.DeleteCheckBox)
                        {
                            test.Delete();
                        }
                    }

                    // Reloads everything but keeps the year the user was viewing instead of
                    // jumping to the newest one.
                    Refresh(this.SelectedTestYear!);
                }
            });
        }
    }

    /// <summary>
    /// Gets the ColumnCommand.
    /// </summary>
    public ICommand ColumnCommand
    {
        get
        {
            // Clicking the same column again reverses the order, because SortList compares against
            // the last column sorted.
            return new RelayCommand<string>(CreateTissueTestsList);
        }
    }

    #endregion

    #endregion

    #region Private fields

    /// <summary>
    /// Holds the ClientDevice User
    /// </summary>
    private ClientDeviceUser _clientDeviceUser;

    /// <summary>
    /// Holds the CropRecordsApp
    /// </summary>
    private CropRecordsApp app;

    /// <summary>
    /// Holds the FarmID
    /// </summary>
    private Guid farmID = Guid.Empty;

    /// <summary>
    /// Holds the FieldID
    /// </summary>
    private Guid fieldID = Guid.Empty;

    /// <summary>
    /// Holds the Field
    /// </summary>
    private Field _field;

    /// <summary>
    /// Holds the db info
    /// </summary>
    private DBInfo _dbinfo;

    /// <summary>
    /// Holds the count of DeleteCheckBoxes in the DataGrid that are checked
    /// </summary>
    private int itemsSelected;

    /// <summary>
    /// Holds the last property that was changed
    /// </summary>
    private string lastPropertyChanged;

    /// <summary>
    /// Holds the sort category for the current sort.
    /// </summary>
    private string lastSortColumn;

    /// <summary>
    /// Holds the sort direction for the current sort.
    /// </summary>
    private ListSortDirection lastSortDirection;

    /// <summary>
    /// Holds the Selected Test Year
    /// </summary>
    private string? selectedTestYear;

    /// <summary>
    /// Holds the List of Tissue Tests
    /// </summary>
    private BindingList<TissueTestViewRow> tissueTests;

    /// <summary>
    /// Holds the List of SampleIDs
    /// </summary>
    private List<TissueTestSampleIDInfo> tissueTestSampleIDList;

    #endregion

    #region Private methods

    /// <summary>
    /// Method called when the TissueTestSource Changes.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The Event args.</param>
    private void TissueTestsListChanged(object? sender, ListChangedEventArgs e)
    {
        // OldIndex is negative for resets and some other list changes; only changes to an existing
        // row are handled here.
        if (e.OldIndex >= 0)
        {
            // Relies on the row's PropertyChanged firing before the list's ListChanged, so this
            // holds the name of the property that caused this change.
            if (this.lastPropertyChanged == "DeleteCheckBox")
            {
                if (TissueTests[e.OldIndex].DeleteCheckBox)
                {
                    this.itemsSelected++;
                }
                else
                {
                    // The count assumes every untick follows a tick seen here; rebuilding the list
                    // resets it.
                    this.itemsSelected--;
                }

                RaisePropertyChanged("IsDeleteButtonEnabled");
            }
            else
            {
                // Any edit other than ticking the delete box is saved straight away, one row at a
                // time.
                TissueTests[e.OldIndex].Save();
            }
        }
    }

    /// <summary>
    /// Responsible for TissueTestPropertyChanged event of the TissueTests.
    /// </summary>
    /// <param name="sender">The sender</param>
    /// <param name="e">The event arguments</param>
    private void TissueTestPropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        this.lastPropertyChanged = e.PropertyName;
    }

    /// <summary>
    /// Sets the Farm and fieldID, and refreshes the View
    /// </summary>
    /// <param name="App">The CropRecordsApp</param>
    /// <param name="farmID">The farmID</param>
    /// <param name="fieldID">The fieldID</param>
    public void SetField(CropRecordsApp App, Guid farmID, Guid fieldID)
    {
        this.app = App;
        this.farmID = farmID;
        this.fieldID = fieldID;
        // The field must be set before Refresh, which reads sample names and report dates from it.
        this._field = new Field(_dbinfo, fieldID);

        Refresh();
    }

    /// <summary>
    /// Creates the TissueTestsList.
    /// </summary>
    /// <param name="sortField">The field to sort against</param>
    private async Task CreateTissueTestsList(string sortField)
    {
        List<TissueTestViewRow> tissueTestsList = [];

        // The year string must parse as an integer. For example "2023" gives local 1 Jan 2023
        // converted to UTC, and the range ends one tick before the same instant a year later.
        DateTime reportDateStart = new DateTime(int.Parse(SelectedTestYear!), 1, 1).ToUniversalTime();
        DateTime reportDateEnd = reportDateStart.AddYears(1).AddTicks(-1);

        foreach (var testId in FieldManager.GetTissueTestIdsForDateRange(_field, new DateRange(reportDateStart, reportDateEnd)))
        {
            TissueTestViewRow tissueTest = new TissueTestViewRow(this._dbinfo, testId);
            tissueTest.PropertyChanged += TissueTestPropertyChanged;
            tissueTestsList.Add(tissueTest);
        }

        SortList(tissueTestsList, sortField);

        // List events are off while rebuilding, so clearing and adding rows neither saves rows nor
        // changes the tick count.
        TissueTests.RaiseListChangedEvents = false;
        ViewModelBase_Manager.ClearBindingList(TissueTests);
        foreach (TissueTestViewRow tissueTest in tissueTestsList)
        {
            // Rows whose sample name is not among the field's current sample names are blanked to
            // Guid.Empty so the selection only shows known names.
            int count = tissueTestSampleIDList.Count(test => test.TissueTestSampleNameID == tissueTest.TissueTestSampleNameID);
            if (count == 0)
            {
                tissueTest.TissueTestSampleNameID = Guid.Empty;
            }

            TissueTests.Add(tissueTest);
        }

        TissueTests.RaiseListChangedEvents = true;
        // One reset tells the bound grid to reload all rows after the silent rebuild.
        TissueTests.ResetBindings();
        this.itemsSelected = 0;
        RaisePropertyChanged("IsDeleteButtonEnabled");
    }

    /// <summary>
    /// Refreshes the View with a particular year selected
    /// </summary>
    /// <param name="testYear">The year whose data will be shown</param>
    private void Refresh(string testYear)
    {
        // The base Refresh selects the newest year; the requested year is set afterwards so it
        // takes precedence.
        Refresh();
        SelectedTestYear = testYear;
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Refreshes the View
    /// </summary>
    public override void Refresh()
    {
        // The row caches are static and shared by every row, so they are cleared on each refresh
        // to drop another field's values.
        TissueTestViewRow.FieldAreaCache.Clear();
        TissueTestViewRow.FieldNameCache.Clear();
        // This must be loaded before any year is selected, because selecting a year rebuilds the
        // rows and checks them against this list.
        tissueTestSampleIDList = FieldManager.TissueTestSampleNames(this._field);
        TissueTestViewRow.SampleNameCache.Clear();
        foreach (TissueTestSampleIDInfo sampleID in tissueTestSampleIDList)
        {
            // TryAdd keeps the first name if a sample name ID appears twice.
            TissueTestViewRow.SampleNameCache.TryAdd(sampleID.TissueTestSampleNameID, sampleID.TissueTestSampleName);
        }

        List<DateTime> reportDateList = FieldManager.GetTissueTestReportDates(this._field);

        // Years are ordered newest first and made distinct, so the first entry is the most recent
        // year.
        TestYears = new BindingList<string>(reportDateList.OrderByDescending(reportDate => reportDate.Year)
                                                .GroupBy(reportDate => reportDate.Year)
                                                .Select(group => group.First().Year.ToString()).ToList());
        // Assigning this triggers a rebuild of the rows. With no report dates it becomes null, and
        // the year parse in CreateTissueTestsList would then fail.
        SelectedTestYear = TestYears?.FirstOrDefault();
        TissueTestSampleNameSource = new BindingList<TestID>(tissueTestSampleIDList.OrderByDescending(test => test.TissueTestSampleName)
                                                                .Select(test => new TestID(test.TissueTestSampleNameID, test.TissueTestSampleName)).ToList());
    }

    /// <summary>
    /// Provides the View used by this View Model
    /// </summary>
    /// <returns>The Type of the View</returns>
    public override Type WPFViewType()
    {
        return typeof(TissueTestsEditor_View);
    }

    /// <summary>
    /// Dispose method for the TissueTestsEditorWPF ViewModel
    /// </summary>
    public override void Dispose()
    {
        ViewModelBase_Manager.ClearList(TissueTestsListColumnConfiguration.ListColumns);
        ViewModelBase_Manager.ClearBindingList(TissueTests);
        ViewModelBase_Manager.ClearBindingList(TissueTestSampleNameSource);

        base.Dispose();
    }

    /// <summary>
    /// Sorts a list by a given field.
    /// </summary>
    /// <typeparam name="T">The Type of the list to be sorted.</typeparam>
    /// <param name="list">The list that is to be sorted.</param>
    /// <param name="column">The column to be sorted.</param>
    private void SortList<T>(List<T> list, string column)
    {
        ListSortDirection sortDirection;
        if (this.lastSortColumn == column)
        {
            // The same column sorted twice in a row toggles the direction; a new column always
            // starts ascending.
            sortDirection = this.lastSortDirection == ListSortDirection.Ascending ? ListSortDirection.Descending : ListSortDirection.Ascending;
        }
        else
        {
            sortDirection = ListSortDirection.Ascending;
        }

        // Use properties so accessors are used
        PropertyInfo propertyInfo = typeof(T).GetProperty(column);

        int multiplier = sortDirection == ListSortDirection.Ascending ? 1 : -1;

        // Call generic sort with lambda delegate
        list.Sort((t1, t2) =>
        {
            object obj1 = propertyInfo.GetValue(t1);
            object obj2 = propertyInfo.GetValue(t2);

            // Values are compared through Comparer<object>.Default, so the property type must
            // implement IComparable. Multiplying by -1 reverses the order for descending.
            return multiplier * Comparer<object>.Default.Compare(obj1, obj2);
        });

        this.lastSortColumn = column;
        this.lastSortDirection = sortDirection;
    }

    #endregion

    /// <summary>
    /// A Test RowID and it's paired display value
    /// </summary>
    public class TestID(Guid selectedValue, string displayValue)
    {
        /// <summary>
        /// Holds the SelectedValue
        /// </summary>
        public Guid SelectedValue { get; set; } = selectedValue;

        /// <summary>
        /// Holds the DisplayValue
        /// </summary>
        public string DisplayValue { get; set; } = displayValue;
    }
}
