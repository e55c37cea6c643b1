/*
 * Builds a farm-wide soil test summary grid with one row per field and one column per soil test
 * code. SetApp must be called first, because Refresh and the row click both read the app and the
 * farm it stores. Refresh fetches a single results dictionary and uses it twice: first to choose
 * the columns, from which codes have data, then to pivot its entries into rows whose cells read
 * "year (min-max)". Clicking a row opens or focuses a nutrient history tab for that field.
 */
using System.ComponentModel;
using System.Reflection;
using System.Windows.Input;
using DalbeZo.WPF;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Helper;
using CropRecordsWPF;
using static DalbeZo.WPF.ListColumn;
using static CropRecordsWPF.ViewModelBase_Manager;

namespace DalbeZo.Views.SoilTests.SoilTestsSummary;

[SRDITransient]
public class SoilTestsSummary_ViewModel : ViewModelBase
{
    public ListColumnConfiguration? SoilTestSummariesListColumnConfiguration { get; set; }

    public override Type WPFViewType() => typeof(SoilTestsSummary_View);

    /// <summary>
    /// The same list instance is cleared and refilled on every summary rather than replaced, so
    /// views bound to it stay attached.
    /// </summary>
    public BindingList<SoilTestsSummaryRow> SoilTestSummaries { get; private set; } = new();

    /// <summary>
    /// Stays unset until SetApp runs; SummarizeSoilTests and OpenFieldDetails both read its FarmID.
    /// </summary>
    Farm_Desktop farm;

    public SoilTestsSummary_ViewModel()
    {
        HeaderText = "Soil Tests Summary";
    }

    /// <summary>
    /// App and farm are assigned before Refresh because summarizing reads both.
    /// </summary>
    public void SetApp(CropRecordsApp app, Farm_Desktop farm)
    {
        App = app;
        this.farm = farm;
        Refresh();
    }

    public override void Refresh()
    {
        List<ListColumn> listColumns = LoadListColumns(typeof(SoilTestsSummaryRow).GetProperties());
        // This configuration is overwritten when SummarizeSoilTests builds the data-dependent
        // column list.
        SoilTestSummariesListColumnConfiguration = new ListColumnConfiguration()
        {
            ListColumns = listColumns,
        };
        SummarizeSoilTests();
    }

    private void SummarizeSoilTests()
    {
        // Each key carries a FieldID, FieldName and ColumnName (the test code); each value carries
        // Year, Count, ColumnMinimum and ColumnMaximum.
        Dictionary<SoilTestSummaryKey, SoilTestSummaryValue> results = SoilTest_Manager.GetSoilTestSummary(App.NavigationState.dbinfo, farm.FarmID);
        CreateSoilTestsSummariesListColumnConfiguration(results);
        CreateSoilTestSummaries(results);
    }

    /// <summary>
    /// Create list column configuration. The dictionary provides the ColumnNames to be used, in invariant culture
    /// Not columns may be displayed in variant culture, but the names of the columns "key" come form the SoilTestDeptCode
    /// </summary>
    /// <param name="results"></param>
    private void CreateSoilTestsSummariesListColumnConfiguration(Dictionary<SoilTestSummaryKey, SoilTestSummaryValue> results)
    {
        List<ListColumn> attributeListColumns = [];

        // horizintal columns
        //    FieldName, ColumnName1, ColumnName2, ColumnName3,...

        // assemble the unique column names (soil test dept codes)
        HashSet<string> uniqueColumns = [];
        foreach (var key in results.Keys)
        {
            if (!uniqueColumns.Contains(key.ColumnName))
            {
                uniqueColumns.Add(key.ColumnName);
            }
        }

        // t/f if any ColumnName counts > 0
        bool no3 = results.Where(x => x.Key.ColumnName == "no3" && x.Value.Count > 0).Count() > 0;
        // Each flag is true when at least one entry for that code has Count > 0; a code absent
        // from results gives false.
        bool no3_0_6 = results.Where(x => x.Key.ColumnName == "no3_0_6" && x.Value.Count > 0).Count() > 0;
        bool s = results.Where(x => x.Key.ColumnName == "s" && x.Value.Count > 0).Count() > 0;
        bool S_ppm = results.Where(x => x.Key.ColumnName == "S_ppm" && x.Value.Count > 0).Count() > 0;
        bool cl = results.Where(x => x.Key.ColumnName == "cl" && x.Value.Count > 0).Count() > 0;
        bool Cl_ppm = results.Where(x => x.Key.ColumnName == "Cl_ppm" && x.Value.Count > 0).Count() > 0;

        // show lbs unless only ppm exists; show ppm whenever it exists
        if (no3 || !no3_0_6)
        {
            // Reached when no3 has data or no3_0_6 has none. With no nitrogen data at all, "N lbs"
            // still shows; with only no3_0_6 data, only "N ppm" shows; with both, both columns
            // show.
            attributeListColumns.Add(new ListColumn("no3", "", "N lbs"));
        }

        if (no3_0_6)
        {
            attributeListColumns.Add(new ListColumn("no3_0_6", "", "N ppm"));
        }

        // Sulfur follows the same lbs/ppm rule as nitrogen.
        if (s || !S_ppm)
        {
            attributeListColumns.Add(new ListColumn("s", "", "S lbs"));
        }

        if (S_ppm)
        {
            attributeListColumns.Add(new ListColumn("S_ppm", "", "S ppm"));
        }

        // These columns are added whether or not any field has data for them.
        attributeListColumns.Add(new ListColumn("p_olsen", "", "P Olsen"));
        attributeListColumns.Add(new ListColumn("k", "", "K"));
        attributeListColumns.Add(new ListColumn("ph", "", "pH"));
        attributeListColumns.Add(new ListColumn("ompercent", "", "OM Percent"));

        // Chloride follows the same lbs/ppm rule as nitrogen.
        if (cl || !Cl_ppm)
        {
            attributeListColumns.Add(new ListColumn("cl", "", "Cl lbs"));
        }

        if (Cl_ppm)
        {
            attributeListColumns.Add(new ListColumn("Cl_ppm", "", "Cl ppm"));
        }

        attributeListColumns.Add(new ListColumn("cu", "", "Cu"));
        attributeListColumns.Add(new ListColumn("zn", "", "Zn"));
        attributeListColumns.Add(new ListColumn("b", "", "B"));
        attributeListColumns.Add(new ListColumn("salinity", "", "Salinity"));

        // The row type's attributed properties, FieldName here, are combined with the test-code
        // columns built above.
        List<ListColumn> finalListColumns = LoadListColumns(typeof(SoilTestsSummaryRow).GetProperties(), attributeListColumns);
        SoilTestSummariesListColumnConfiguration = new ListColumnConfiguration()
        {
            ListColumns = finalListColumns,
        };
    }

    private void CreateSoilTestSummaries(Dictionary<SoilTestSummaryKey, SoilTestSummaryValue> results)
    {
        // Maps each FieldID to its row's index, so the second pass can find the row for any key.
        Dictionary<Guid, int> fieldIDRowIndexMap = [];
        List<SoilTestsSummaryRow> observableResults = [];

        // columns (the row index for each results coming is known and stored within a dictionary)
        int rowIndex = 0;
        // Creates one row per distinct FieldID in dictionary enumeration order, named from the
        // first key seen for that field.
        foreach (var key in results.Keys)
        {
            if (!fieldIDRowIndexMap.ContainsKey(key.FieldID))
            {
                fieldIDRowIndexMap.Add(key.FieldID, rowIndex);
                observableResults.Add(new SoilTestsSummaryRow(key.FieldID, key.FieldName));
                rowIndex += 1;
            }
        }

        foreach (var key in results.Keys)
        {
            var value = results[key];
            if(fieldIDRowIndexMap.TryGetValue(key.FieldID, out int rowToAddValueToo))
            {
                // The cell is stored under the key's ColumnName, matching the column keys built
                // above. Bounds are formatted with up to three decimals in the current culture,
                // e.g. Year 2021, min 12.5, max 30.12345 gives "2021 (12.5-30.123)".
                observableResults[rowToAddValueToo].Attributes.Add(key.ColumnName, value.Year.ToString() + " (" + string.Format("{0:0.###}", value.ColumnMinimum) + "-" + string.Format("{0:0.###}", value.ColumnMaximum) + ")");
            }
        }

        // Sorting happens after the pivot because row creation order follows dictionary
        // enumeration, not field name.
        ListHelper.Sort<SoilTestsSummaryRow>(observableResults, "FieldName");
        // Events are suppressed while clearing and adding rows; the single ResetBindings
        // afterwards tells bound views to reload once.
        SoilTestSummaries.RaiseListChangedEvents = false;
        SoilTestSummaries.ClearBindingList();
        foreach (var soilTestsSummaryRow in observableResults)
        {
            SoilTestSummaries.Add(soilTestsSummaryRow);
        }
        SoilTestSummaries.RaiseListChangedEvents = true;
        SoilTestSummaries.ResetBindings();
    }

    #region Commands

    public ICommand ColumnCommand => new RelayCommand<string>(SortColumn);
    async Task SortColumn(string sortField)
    {
    }

    public override void Dispose()
    {
        base.Dispose();
    }

    /// <summary>
    /// Each read of this property returns a new RelayCommand.
    /// </summary>
    public ICommand ItemClicked => new RelayCommand<SoilTestsSummaryRow>(OpenFieldDetails);
    async Task OpenFieldDetails(SoilTestsSummaryRow? soilTestsSummaryRow)
    {
        // A null row, such as a click outside any item, does nothing.
        if (soilTestsSummaryRow != null)
        {
            Field field = new Field(App.NavigationState.dbinfo, soilTestsSummaryRow.FieldID);
            // The tab ID combines the farm and field IDs, so clicking the same field again focuses
            // the existing tab instead of opening a second one.
            var tabID = $"SoilTestsNutrientsHistory {farm.FarmID} {field.FieldID}";
            if (TabbedView.ScreenAlreadyExists(tabID))
            {
                TabbedView.FocusTab(tabID);
            }
            else
            {
                // The new history view model shares this view's TabbedView and app context and is
                // registered under tabID, which is what ScreenAlreadyExists checks on later
                // clicks.
                var soilTestsNutrientHistory = new Views.SoilTests.SoilTestsNutrientHistory.SoilTestsNutrientHistory_ViewModel();
                soilTestsNutrientHistory.TabbedView = TabbedView;
                soilTestsNutrientHistory.SetApp(App, farm, field);
                TabbedView.AddDocument(soilTestsNutrientHistory, tabID);
            }
        }
    }

    #endregion
}
