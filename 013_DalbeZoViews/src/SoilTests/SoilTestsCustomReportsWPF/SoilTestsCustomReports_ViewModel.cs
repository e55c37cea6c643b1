/*
 * Backs a WPF editor for custom soil-test report formats. It holds a list of saved formats, a pool
 * of available nutrient columns (SoilTestNutrients), and three report rows that receive nutrients
 * from the pool. Selecting a format rebuilds the pool from SoilTestRow's reportable properties,
 * then moves each saved column from the pool into its row. After loading, any change to a row
 * recomputes its width and preview columns, writes all three rows back into the format's V2 data,
 * saves it, and rebuilds the preview from consolidated soil tests for the farm given to SetApp.
 * The Space and Depth items are kept in the pool through a repair step queued on the UI thread.
 * The flags isLoadingCustomFormat and InhibitCollectionChangedEvents stop these reactions while
 * the code itself is changing the lists in bulk.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.Concurrent;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using MessageBox = System.Windows.MessageBox;
using CropRecordsPCL;
using CropRecordsClientDB;
using CropRecordsPCL.Models.SoilTest;
using CropRecordsPCL.Models.SoilTest.SoilTestsConsolidator;
using CropRecordsPCL.Reports;
using CropRecordsPCL.Models;
using DalbeZo.WPF;
using CropRecordsWPF;
using CropRecordsCore;
using System.Collections;
using System.Threading;
using DalbeZo.Views.SoilTests.SoilTestsEditorWPF;
using System.Reflection;
using DalbeZo.Views.SoilTests.SoilTestCustomReportsWPF;

namespace DalbeZo.Views.SoilTests.SoilTestsCustomReportsWPF;

[SRDITransient]
public class SoilTestsCustomReports_ViewModel : ViewModelBase
{
    /// <summary>
    /// Used only to build one consolidated sample result per field area for the preview rows.
    /// </summary>
    readonly SoilTestsConsolidator _soilTestsConsolidator;
    /// <summary>
    /// Supplies the contact's default top-soil sample depths used when building preview data.
    /// </summary>
    readonly ISoilTest_Manager _soilTestManager;

    const int IndentColumnSize = 14;
    const int FieldAreaColumnSize = 27;
    const int MaximumReportSize = 235;
    /// <summary>
    /// Running total of CustomReportWidth for each row, indexed by the row configuration's Index.
    /// Its length of three sets how many report rows are created.
    /// </summary>
    readonly int[] rowCharacters;

    /// <summary>
    /// Three report rows; the first also carries the field area column, the others are indented.
    /// </summary>
    public SoilTestsCustomReports_ViewModel(SoilTestsConsolidator soilTestsConsolidator, ISoilTest_Manager soilTestManager, ClientDeviceUser clientDeviceUser)
    {
        _soilTestsConsolidator = soilTestsConsolidator;
        _soilTestManager = soilTestManager;
        this.clientDeviceUser = clientDeviceUser;
        HeaderText = "Custom Soil Test Reports";
        rowCharacters = new int[3];
        CustomReportFormats = new BindingList<SoilTestCustomReportsListItem>();
        SoilTestNutrients = new ObservableCollection<SoilTestNutrient>();
        SoilTestNutrients.CollectionChanged += SoilTestNutrients_CollectionChanged;
        SoilTestsReportPreviewRows = new BindingList<SoilTestsReportRow>();
        SoilTestsReportPreviewRowsColumnConfiguration = new List<ListColumnConfiguration>();
        SoilTestsReportConfiguration = new BindingList<SoilTestsReportRowConfiguration>();
        for (int row = 0; row < rowCharacters.Length; row++)
        {
            // Row 0 shares the line with the field-area column, so it gets 235 - 27 = 208
            // characters. Rows 1 and 2 are only indented and get 235 - 14 = 221.
            int maxSize = MaximumReportSize - (row == 0 ? FieldAreaColumnSize : IndentColumnSize);
            SoilTestsReportRowConfiguration rowConfig = new(row, maxSize, FieldAreaColumnSize, IndentColumnSize);
            // A row property change runs RowConfigurationChanged to update width and preview
            // columns. Saving happens only through the list's ListChanged handler.
            rowConfig.PropertyChanged += SoilTestsReportRowConfigurationPropertyChanged;
            SoilTestsReportConfiguration.Add(rowConfig);
            // One placeholder per row, so RowConfigurationChanged can dispose and replace the
            // entry at the row's index.
            SoilTestsReportPreviewRowsColumnConfiguration.Add(new ListColumnConfiguration());
        }
        // Subscribed only after the three rows are added, so building them does not run the
        // save-and-preview handler.
        SoilTestsReportConfiguration.ListChanged += SoilTestsReportConfigurationListChanged;
    }
    public string InfoButtonContent
    {
        get
        {
            return
                @"Build custom soil reports by dragging items from the list on the left to a report row on the right.

If you wish to keep the soil tests on the Variable Rate Rx report limited to one page, use only Report Row 1 with a max row width of 176.";
        }
    }

    int _rowOneTotalWidth;
    public int RowOneTotalWidth
    {
        get
        {
            return _rowOneTotalWidth;
        }
        set
        {
            _rowOneTotalWidth = value;
            RaisePropertyChanged("RowOneTotalWidth");
        }
    }

    int _rowTwoTotalWidth;
    public int RowTwoTotalWidth
    {
        get
        {
            return _rowTwoTotalWidth;
        }
        set
        {
            _rowTwoTotalWidth = value;
            RaisePropertyChanged("RowTwoTotalWidth");
        }
    }

    int _rowThreeTotalWidth;
    public int RowThreeTotalWidth
    {
        get
        {
            return _rowThreeTotalWidth;
        }
        set
        {
            _rowThreeTotalWidth = value;
            RaisePropertyChanged("RowThreeTotalWidth");
        }
    }

    string comment;

    /// <summary>
    /// True while this class rebuilds or repairs the pool itself, so
    /// SoilTestNutrients_CollectionChanged ignores those edits instead of queuing more repairs.
    /// </summary>
    bool InhibitCollectionChangedEvents = false;

    /// <summary>
    /// Static, so every instance's pool holds these same two objects. They are matched by Binding
    /// ("Space", "SampleDepth") and are never moved out of the pool; rows get copies (see
    /// LoadColumn).
    /// </summary>
    static readonly SoilTestNutrient SpaceReportItem = new("Space", "Space");
    static readonly SoilTestNutrient DepthReportItem = new("SampleDepth", "Depth");
    static readonly SoilTestNutrient[] PersistentColumnTypes = {SpaceReportItem, DepthReportItem };

    /// <summary>
    /// Reacts to user edits of the pool. A Remove (for example, dragging Space into a row) may take
    /// a persistent item away. An Add of a Space or Depth item may create a duplicate. Other
    /// actions such as Reset or Move are ignored.
    /// </summary>
    private void SoilTestNutrients_CollectionChanged(object? sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
    {
        if (InhibitCollectionChangedEvents) return;

        if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add)
        {
            if (e.NewItems is IList newItems && newItems.Count > -1)
            {
                foreach (SoilTestNutrient item in newItems)
                {
                    // Runs once per matching added item, so adding both Space and Depth queues two
                    // checks. Each check is harmless because it only inserts missing items and
                    // trims extras.
                    if (PersistentColumnTypes.Select(x => x.Binding).Contains(item.Binding))
                    {
                        CheckPersistentColumns();
                    }
                }
            }
        }
        else if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Remove)
        {
            CheckPersistentColumns();
        }

    }
    /// <summary>
    /// Captures the calling thread's scheduler, which requires a current synchronization context,
    /// so this must be called on the UI thread. The repair is then queued back onto that thread. It
    /// therefore runs after the current CollectionChanged notification has finished rather than
    /// inside it.
    /// </summary>
    private void CheckPersistentColumns()
    {
        TaskScheduler taskScheduler = TaskScheduler.FromCurrentSynchronizationContext();
        Task.Run(async () =>
        {
            // Always clean up, removing extra entries to avoid races, etc.
            // make calls on any needed persistent columns to happen on the main ui thread                
            await Task.Factory.StartNew(() => {
                // Suppresses the handler so the inserts and removes below do not queue further
                // checks.
                InhibitCollectionChangedEvents = true;
                foreach (SoilTestNutrient persistentColumn in PersistentColumnTypes)
                {
                    // For each persistent item: if none is present, the shared instance is
                    // inserted at the top. If several are present, the first is kept and the rest
                    // are removed; e.g. two Space entries give stns.Count 2, so stns[1] is
                    // removed.
                    List<SoilTestNutrient> stns = SoilTestNutrients.Where(stn => stn.Binding == persistentColumn.Binding)?.ToList();
                    if (stns == null || stns.Count == 0)
                    {
                        SoilTestNutrients.Insert(0, persistentColumn);
                    }
                    for (int i = 1; i < stns.Count; i++)
                    {
                        SoilTestNutrients.Remove(stns[i]);
                    }
                }
                InhibitCollectionChangedEvents = false;
            }, CancellationToken.None, TaskCreationOptions.None, taskScheduler);
        });
    }

    public BindingList<SoilTestCustomReportsListItem> CustomReportFormats { get; set; }

    public ObservableCollection<SoilTestNutrient> SoilTestNutrients { get; set; }

    public BindingList<SoilTestsReportRowConfiguration> SoilTestsReportConfiguration { get; set; }

    public BindingList<SoilTestsReportRow> SoilTestsReportPreviewRows { get; set; }

    public List<ListColumnConfiguration> SoilTestsReportPreviewRowsColumnConfiguration { get; set; }

    public ICommand ColumnCommand => new RelayCommand<string>(ColumnClicked);

    /// <summary>
    /// Description - Represents the description for the SoilTestsReport.
    /// </summary>
    string description;

    /// <summary>
    /// Each real change is written to the selected format and saved immediately, so a format must
    /// be selected before this is set. Equal values return early without saving.
    /// </summary>
    public string Description
    {
        get
        {
            return description;
        }
        set
        {
            if (description == value)
            {
                return;
            }

            description = value;
            CustomReportFormatsSelectedItem.SoilTestReportFormat.Description = Description;
            CustomReportFormatsSelectedItem.SoilTestReportFormat.Save();

            RaisePropertyChanged("Description");
        }
    }
    public string Comment { get => comment; set { comment = value; RaisePropertyChanged("Comment"); } }

    public ICommand DeleteCustomFormatCommand
    {
        get
        {
            return new DelegateCommand(() =>
            {

                // Deletes the stored format and removes it from the list. Clearing the selection
                // then disables the delete button and rebuilds the preview with no format loaded.
                if (MessageBox.Show("Delete selected custom report format?", "Confirm Delete",
                    MessageBoxButton.YesNo, MessageBoxImage.Warning) == MessageBoxResult.Yes)
                {
                    CustomReportFormatsSelectedItem.SoilTestReportFormat.Delete();
                    CustomReportFormats.Remove(CustomReportFormatsSelectedItem);
                    CustomReportFormatsSelectedItem = null;
                }
            });
        }
    }

    public ICommand CreateCustomFormatCommand
    {
        get
        {
            return new DelegateCommand(() =>
            {
                // The description includes the current local date and time, so successive new
                // formats show as distinct entries.
                SoilTestReportFormat format = new(clientDeviceUser.UserDB.dbinfo)
                {
                    Description = "New Format - " + DateTime.Now.ToString(),
                    ContactID = clientDeviceUser.Contact.ContactID
                };

                // New formats start with the N, P and K columns so they are not empty. The format
                // is saved before it is added to the list.
                SoilTestReportFormat_Data_V2 data = CreateDefaultNPKTests();
                format.soilTestReportFormat_Data = data;
                format.Save();

               

                SoilTestCustomReportsListItem item = new(format) { IsSelected = true };
                // Clears the previous highlight so only the new item shows as selected. The
                // assignment below then loads it into the rows and the preview.
                CustomReportFormats.Where(x => x.IsSelected).ToList().ForEach(x => x.IsSelected = false);
                CustomReportFormats.Add(item);

                CustomReportFormatsSelectedItem = item;
            });
        }
    }

    /// <summary>
    /// Builds three columns of width 20 each, 60 characters in total. Row is left at its default.
    /// Their ColumnName values match pool bindings ("NO3_Consolidated_lb", "P", "K") when the
    /// format is loaded.
    /// </summary>
    static SoilTestReportFormat_Data_V2 CreateDefaultNPKTests()
    {
        SoilTestReportFormat_Data_V2 data = new();
        SoilTestReportFormat_Column_V1 columnV1 = new()
        {
            ColumnDescription = "N (lbs)",
            ColumnGraphStyle = "Show Graph",
            ColumnName = "NO3_Consolidated_lb",
            ColumnWidth = 20
        };

        data.Columns.Add(columnV1);
        columnV1 = new SoilTestReportFormat_Column_V1()
        {
            ColumnDescription = "P",
            ColumnGraphStyle = "Show Graph",
            ColumnName = "P",
            ColumnWidth = 20
        };

        data.Columns.Add(columnV1);
        columnV1 = new SoilTestReportFormat_Column_V1()
        {
            ColumnDescription = "K",
            ColumnGraphStyle = "Show Graph",
            ColumnName = "K",
            ColumnWidth = 20
        };

        data.Columns.Add(columnV1);

        return data;

    }


    bool isDeleteCustomReportEnabled;
    public bool IsDeleteCustomReportEnabled
    {
        get
        {
            return isDeleteCustomReportEnabled;
        }
        set
        {
            isDeleteCustomReportEnabled = value;
            RaisePropertyChanged("IsDeleteCustomReportEnabled");
        }

    }

    /// <summary>
    /// Loading order matters. The pool is rebuilt first, then the rows are emptied, then each saved
    /// column is moved from the pool into its row by LoadColumn. Assigning the same item, or any
    /// assignment during Dispose, does nothing.
    /// </summary>
    public SoilTestCustomReportsListItem CustomReportFormatsSelectedItem
    {
        get
        {
            return customReportFormatsSelectedItem;
        }
        set
        {
            if (value == customReportFormatsSelectedItem || isDisposing)
            {
                return;
            }

            columnFormats.Clear();
            columnGraphStyleSetting.Clear();

            // Makes SoilTestsReportConfigurationListChanged return early, so row resets during
            // loading do not save a half-loaded format or rebuild the preview.
            isLoadingCustomFormat = true;

            customReportFormatsSelectedItem = value;

            if (customReportFormatsSelectedItem == null)
            {
                IsDeleteCustomReportEnabled = false;
            }
            else
            {
                LoadSoilTestNutrients();

                foreach (SoilTestsReportRowConfiguration rowConfiguration in SoilTestsReportConfiguration)
                {
                    // Clears each row with notifications off, then sends a single reset so bound
                    // controls redraw once.
                    rowConfiguration.SoilTestNutrients.RaiseListChangedEvents = false;
                    ViewModelBase_Manager.ClearBindingList(rowConfiguration.SoilTestNutrients);
                    rowConfiguration.SoilTestNutrients.RaiseListChangedEvents = true;
                    rowConfiguration.SoilTestNutrients.ResetBindings();
                }
                // Sets the backing field directly, because going through the Description setter
                // would save the format again.
                description = CustomReportFormatsSelectedItem.SoilTestReportFormat.Description;
                RaisePropertyChanged("Description");

                Comment = ISoilTestReportFormat_Manager.GetReportComment(CustomReportFormatsSelectedItem.SoilTestReportFormat);

                IsDeleteCustomReportEnabled = true;

                SoilTestReportFormat_Data data = CustomReportFormatsSelectedItem.SoilTestReportFormat.soilTestReportFormat_Data;
                // Only V2 data carries columns. Any other data type loads with all three rows
                // empty.
                if (data is SoilTestReportFormat_Data_V2 data_v2)
                {
                    foreach (SoilTestReportFormat_Column_V1 column in data_v2.Columns)
                    {
                        LoadColumn(column);
                        // Keys use the name after LoadColumn has translated it, lower-cased; e.g.
                        // a stored "Fe" becomes the key "iron_ppm". TryAdd keeps the first entry
                        // when a name appears more than once, such as Space in two rows.
                        columnFormats.TryAdd(column.ColumnName.ToLower(), column.ColumnDisplayFormat);
                        columnGraphStyleSetting.TryAdd(column.ColumnName.ToLower(), column.ColumnGraphStyle);
                    }
                }
            }
            // The flag is cleared before the preview is built, so the preview is built once from
            // the fully loaded formats.
            isLoadingCustomFormat = false;
            RaisePropertyChanged("CustomReportFormatsSelectedItem");
            LoadSampleDataForSelectedFormat();
        }
    }

    string filter;
    public string Filter
    {
        get
        {
            return filter;
        }

        set
        {
            try
            {
                // A null value throws here and is absorbed by the empty catch, leaving the filter
                // unchanged.
                if (value.Equals(filter))
                {
                    return;
                }

                filter = value;
                ICollectionView view = CollectionViewSource.GetDefaultView(SoilTestNutrients);
                // Matching is a case-insensitive substring test on Caption, and an empty filter
                // shows every item. The delegate reads the current filter text each time it runs,
                // not the text from when it was attached.
                view.Filter += delegate (object o)
                {
                    if (filter.Length == 0)
                    {
                        return true;
                    }

                    if (((SoilTestNutrient)o).Caption.ToLower().Contains(Filter.ToLower()))
                    {
                        return true;
                    }

                    return false;
                };
            }
            catch (Exception)
            {
            }
        }
    }

    string reportPreviewLabel;
    public string ReportPreviewLabel
    {
        get
        {
            return reportPreviewLabel;
        }
        set
        {
            reportPreviewLabel = value;
            RaisePropertyChanged("ReportPreviewLabel");
        }
    }

    /// <summary>
    /// Stored column names use the result-property spellings that
    /// TranslateBindingFromSoilTestToSoilTestReportXMLFieldArea produces. This switch maps them
    /// back to SoilTestRow bindings. The pH, Cl and pH_Buffer names have no case here and still
    /// match, because the lookup below ignores case ("PH" and "pH").
    /// </summary>
    private void LoadColumn(SoilTestReportFormat_Column_V1 column)
    {
        switch (column.ColumnName)
        {
            case "Salinity_SubSoil":
                column.ColumnName = "SalinitySubSoil";
                break;
            case "NO3_SubSoil":
                column.ColumnName = "NO3SubSoil";
                break;
            case "Fe":
                column.ColumnName = "Iron_ppm";
                break;
            case "P_Bray":
                column.ColumnName = "BrayP1_ppm";
                break;
            case "P_Bray_2":
                column.ColumnName = "BrayP2_ppm";
                break;
            case "Al":
                column.ColumnName = "Aluminum_ppm";
                break;
            case "Na":
                column.ColumnName = "Na_ppm";
                break;
            case "P_Sat":
                column.ColumnName = "P_SaturationPercent";
                break;
        }

        // column.Row must be 0 to 2, since it indexes the three row configurations directly.
        SoilTestsReportConfiguration[column.Row].SoilTestNutrients.RaiseListChangedEvents = false;
        // A saved column with no matching pool item is dropped without error.
        SoilTestNutrient stn = SoilTestNutrients.FirstOrDefault(c => c.Binding.ToLower() == column.ColumnName.ToLower());
        if (stn != null)
        {
            // Space and Depth may appear in several rows, so each row gets a new copy and the
            // shared pool item stays in place. The copy uses the pool caption, not the saved
            // description.
            if (PersistentColumnTypes.Select(x => x.Binding).Contains(stn.Binding))
            {
                SoilTestsReportConfiguration[column.Row].SoilTestNutrients.Add(
                    new SoilTestNutrient(stn.Binding, stn.Caption, column.ColumnWidth, column.ColumnDisplayFormat, column.ColumnGraphStyle));

            }
            else
            {
                stn.CustomCaption = column.ColumnDescription;
                stn.CustomReportWidth = column.ColumnWidth;
                stn.CustomReportDisplayFormat = column.ColumnDisplayFormat;
                stn.CustomReportGraphStyle = column.ColumnGraphStyle;
                // The nutrient moves from the pool into the row, carrying its saved caption,
                // width, format and graph style. Removing it raises the pool's Remove
                // notification, which queues a persistent-column check.
                SoilTestNutrients.Remove(stn);
                SoilTestsReportConfiguration[column.Row].SoilTestNutrients.Add(stn);
            }
        }
        SoilTestsReportConfiguration[column.Row].SoilTestNutrients.RaiseListChangedEvents = true;
        SoilTestsReportConfiguration[column.Row].SoilTestNutrients.ResetBindings();
    }

    /// <summary>
    /// Display-format and graph-style overrides keyed by lower-cased app binding name. They are
    /// filled when a format loads and updated on every save. The preview reads columnFormats when
    /// formatting values.
    /// </summary>
    readonly ConcurrentDictionary<string, string> columnFormats = new();
    readonly ConcurrentDictionary<string, string> columnGraphStyleSetting = new();

    /// <summary>
    /// Rebuilds the pool in a fixed order: Space, Depth, the three consolidated pound columns, then
    /// each SoilTestRow property with a positive report width that is in neither exclusion list.
    /// Events are inhibited throughout, so no persistent-column repair is queued.
    /// </summary>
    private void LoadSoilTestNutrients()
    {
        InhibitCollectionChangedEvents = true;
        ViewModelBase_Manager.ClearObservableCollection(SoilTestNutrients);
        SoilTestNutrients.Add(SpaceReportItem);
        SoilTestNutrients.Add(DepthReportItem);
        SoilTestNutrients.Add(new SoilTestNutrient("NO3_Consolidated_lb", "N (lbs)"));
        SoilTestNutrients.Add(new SoilTestNutrient("S_Consolidated_lb", "S (lbs)"));
        SoilTestNutrients.Add(new SoilTestNutrient("Cl_Consolidated_lb", "Cl (lbs)"));

        List<ListColumn> lstC = ListColumn.LoadListColumns(typeof(SoilTestRow).GetProperties());

        foreach (ListColumn item in lstC)
        {
            if (item.ReportWidth > 0 && !SoilTestReportXML.SubSoilExclusions.Contains(item.Binding) &&
                !SoilTestReportXML.TopSoilExclusions.Contains(item.Binding))
            {
                // Cuts the caption from its last " (Other)" to the end; e.g. "X (Other)" becomes
                // "X".
                int pos = item.Caption.LastIndexOf(" (Other)");
                if (pos >= 0)
                {
                    item.Caption = item.Caption.Remove(pos);
                }

                SoilTestNutrients.Add(new SoilTestNutrient(item.Binding, item.Caption, item.ReportWidth, item.ReportDisplayFormat, item.CustomReportGraphStyle));
            }
        }

        ViewModelBase_Manager.ClearList(lstC);
        InhibitCollectionChangedEvents = false;
    }

    public override Type WPFViewType()
    {
        return typeof(SoilTestsCustomReports_View);
    }

    /// <summary>
    /// Replaces the format list for the current contact, with notifications off until one final
    /// reset. The current selection is not changed.
    /// </summary>
    public void RefreshData()
    {
        List<SoilTestReportFormat> custSREFormats = Contact_Manager.SoilTestReportFormats(clientDeviceUser.Contact);

        CustomReportFormats.RaiseListChangedEvents = false;
        ViewModelBase_Manager.ClearBindingList(CustomReportFormats);

        foreach (SoilTestReportFormat item in custSREFormats)
        {
            CustomReportFormats.Add(new SoilTestCustomReportsListItem(item));
        }

        CustomReportFormats.RaiseListChangedEvents = true;
        CustomReportFormats.ResetBindings();
    }

    async Task ColumnClicked(string columnClicked)
    {

    }

    /// <summary>
    /// Provides the farm needed for preview data. Until this is called, the preview stays empty.
    /// </summary>
    public void SetApp(CropRecordsApp app, Farm_Desktop farm)
    {
        App = app;
        this.farm = farm;
        RefreshData();
    }

    /// <summary>
    /// Builds one sample row per variable-rate field area. For each field area, the farm's fields
    /// are tried in order, and the first with a non-blank consolidated N value is used. The
    /// top-soil depth runs from 0 to the default start depth, over the current year and the two
    /// before it. Rows are sorted by field area.
    /// </summary>
    void LoadSampleDataForSelectedFormat()
    {
        if (farm == null)
        {
            SoilTestsReportPreviewRows.RaiseListChangedEvents = false;
            ViewModelBase_Manager.ClearBindingList(SoilTestsReportPreviewRows);
            SoilTestsReportPreviewRows.RaiseListChangedEvents = true;
            SoilTestsReportPreviewRows.ResetBindings();
            return;
        }
        //Sample Data for formatting.
        (long topSoilStartInt, long topSoilEndInt, string sampleDepthUnits) = _soilTestManager.GetDefaultSoilTestSampleDepths(clientDeviceUser.Contact.Company, farm.FarmID);
        string sampleDepth = SoilTestHelper.CreateFormattedSampleDepth(0, topSoilStartInt,
            sampleDepthUnits);

            int currentYear = DateTime.Now.Year;
            List<int> yearList = new List<int>();
            yearList.Add(currentYear);
            yearList.Add(currentYear - 1);
            yearList.Add(currentYear - 2);

            //Set up row collection to hold sample data
            List<SoilTestsReportRow> allRows = new List<SoilTestsReportRow>();
        List<ListColumn> listColumns = ListColumn.LoadListColumns(typeof(SoilTestRow).GetProperties());
        // The consolidated pound values are not SoilTestRow properties, so they are added to the
        // column list by hand.
        listColumns.Add(new ListColumn("NO3_Consolidated_lb", null, "N (lbs)", false, 0, 20));
        listColumns.Add(new ListColumn("S_Consolidated_lb", null, "S (lbs)", false, 0, 20));
        listColumns.Add(new ListColumn("Cl_Consolidated_lb", null, "Cl (lbs)", false, 0, 20));
        if (farm != null)
        {
            foreach (string fieldArea in CropRecordsPCL.Models.SoilTest.SoilTestFieldArea.SoilTestFieldAreaNames
                        .GetVariableRateSoilTestFieldAreaNames())
            {
                foreach (Field field in farm.Fields())
                {
                    Dictionary<string, string> empty = new Dictionary<string, string>();
                    ConsolidatedSoilTestResult consolidatedSoilTest = _soilTestsConsolidator.GetConsolidatedSoilTest(fieldArea, field, farm, true,
                        currentYear, yearList, DateTime.Now, topSoilStartInt, topSoilEndInt, sampleDepthUnits, false, sampleDepth, empty);

                    //Some fieldAreas may be too small for any sampling sites.. keep looking
                    if (string.IsNullOrWhiteSpace(consolidatedSoilTest.NO3_Consolidated_lb)) continue;

                    SoilTestsReportRow consolidatedSoilTestsReportRow = new SoilTestsReportRow(fieldArea);

                    // Values are computed for every known column, not only the ones placed in
                    // rows. The per-row column configurations determine which attributes the
                    // preview displays.
                    foreach (ListColumn item in listColumns)
                    {
                        string reportDisplayFormat = item.ReportDisplayFormat;
                        
                        // A format chosen in the editor (cached by lower-cased binding) replaces
                        // the column's default display format.
                        if (columnFormats.TryGetValue(item.Binding.ToLower(), out string? setFormat) && setFormat != null)
                        {
                            reportDisplayFormat = setFormat;
                        }
                        // The consolidated result uses the stored spellings, e.g. "BrayP1_ppm" is
                        // read as "P_Bray". The attribute is still keyed by the app binding, so it
                        // lines up with the nutrient bindings in the rows.
                        string binding = TranslateBindingFromSoilTestToSoilTestReportXMLFieldArea(item.Binding);
                        consolidatedSoilTestsReportRow.Attributes.Add(item.Binding, GetPropertyValue(consolidatedSoilTest, binding, item.Type, reportDisplayFormat));
                    }

                    allRows.Add(consolidatedSoilTestsReportRow);
                    // One sample row per field area is enough for previewing the layout, so the
                    // remaining fields are skipped.
                    break;
                }
            }
        }

        foreach (ListColumn item in listColumns)
        {
            item.Dispose();
        }

        List<SoilTestsReportRow> lr = allRows.OrderBy(o => o.FieldArea).ToList();

        SoilTestsReportPreviewRows.RaiseListChangedEvents = false;
        ViewModelBase_Manager.ClearBindingList(SoilTestsReportPreviewRows);
        foreach (SoilTestsReportRow r in lr)
        {
            SoilTestsReportPreviewRows.Add(r);
        }
        SoilTestsReportPreviewRows.RaiseListChangedEvents = true;
        SoilTestsReportPreviewRows.ResetBindings();
    }

    /// <summary>
    /// Looks up name by reflection on src. If src has no such property, its Result_JSON text is
    /// deserialized into a SoilTestResult (blank or null JSON gives an empty result), and the same
    /// lookup is repeated on that object. If src has neither property, the result is "property
    /// error".
    /// </summary>
    static string GetPropertyValue(object src, string name, Type type, string displayFormat)
    {
        string result = null;
        PropertyInfo pi = src.GetType().GetProperty(name);
        if (pi == null)
        {
            pi = src.GetType().GetProperty("Result_JSON");
            if (pi != null)
            {
                result = pi.GetValue(src, null)?.ToString();
                CropRecordsPCL.SoilTestResult results = string.IsNullOrWhiteSpace(result) ? new CropRecordsPCL.SoilTestResult() : Newtonsoft.Json.JsonConvert.DeserializeObject<CropRecordsPCL.SoilTestResult>(result);
                if (results == null)
                {
                    results = new CropRecordsPCL.SoilTestResult();
                }
                result = GetPropertyValue(results, name, type, displayFormat);
            }
            else
            {
                return "property error";
            }
        }
        else
        {
            // type comes from the column description, not from the property that was found.
            // Strings are formatted with the chosen display format. An Int32 of 3 gives "3" and 0
            // gives an empty string. Any other type, e.g. Double, returns "unknown format:
            // Double".
            switch (type.Name)
            {
                case ("String"):
                    result = SoilTestHelper.FormatNutrientValue(pi.GetValue(src, null) as string,
                        SoilTestHelper.DetermineNutrientDisplayFormat(name, displayFormat));
                    break;
                case ("Int32"):
                    int recordCount = (int)pi.GetValue(src, null);
                    result = recordCount == 0 ? string.Empty : recordCount.ToString();
                    break;
                default:
                    return "unknown format: " + type.Name;
            }
        }
        return result;
    }

    /// <summary>
    /// Runs only after loading has finished. It updates the changed row's width and preview
    /// columns, persists all three rows, and then rebuilds the preview with the new formats.
    /// </summary>
    void SoilTestsReportConfigurationListChanged(object? sender, ListChangedEventArgs e)
    {
        if (isLoadingCustomFormat) return;
        BindingList<SoilTestsReportRowConfiguration> l = sender as
            BindingList<SoilTestsReportRowConfiguration>;
        RowConfigurationChanged(l[e.NewIndex]);
        SaveCustomFormatRows();
        LoadSampleDataForSelectedFormat();
    }

    /// <summary>
    /// Does nothing when no format is selected or its data is not V2. Otherwise the column list is
    /// rebuilt from scratch in row order 0, 1, 2 and the format is saved.
    /// </summary>
    void SaveCustomFormatRows()
    {
        SoilTestReportFormat_Data data = CustomReportFormatsSelectedItem?.SoilTestReportFormat.soilTestReportFormat_Data;
        if (data is SoilTestReportFormat_Data_V2 data_v2)
        {
            data_v2.Columns.Clear();
            for (int row = 0; row < 3; row++)
            {
                SaveColumn(data_v2, row);
            }
            CustomReportFormatsSelectedItem.SoilTestReportFormat.soilTestReportFormat_Data = data_v2;
            CustomReportFormatsSelectedItem.SoilTestReportFormat.Save();
        }
    }

    void SaveColumn(SoilTestReportFormat_Data_V2 datav2, int rowId)
    {
        foreach (SoilTestNutrient nutrient in SoilTestsReportConfiguration[rowId].SoilTestNutrients)
        {

            SoilTestReportFormat_Column_V1 column = new()
            {
                ColumnName = nutrient.Binding,
                ColumnDescription = nutrient.CustomCaption,
                ColumnWidth = nutrient.CustomReportWidth,
                ColumnDisplayFormat = nutrient.CustomReportDisplayFormat,
                ColumnGraphStyle = nutrient.CustomReportGraphStyle,
                Row = rowId
            };
            // The caches are keyed by the app binding before translation, which matches the
            // preview lookup. The stored ColumnName is then translated to the stored spelling,
            // which LoadColumn maps back on the next load; e.g. "BrayP1_ppm" is cached as
            // "brayp1_ppm" and stored as "P_Bray".
            columnFormats.AddOrUpdate(nutrient.Binding.ToLower(), column.ColumnDisplayFormat, (k, v) => column.ColumnDisplayFormat);
            columnGraphStyleSetting.AddOrUpdate(nutrient.Binding.ToLower(), column.ColumnGraphStyle, (k, v) => column.ColumnGraphStyle);
            column.ColumnName = TranslateBindingFromSoilTestToSoilTestReportXMLFieldArea(nutrient.Binding);
            datav2.Columns.Add(column);
        }
    }

    /// <summary>
    /// Maps an app binding to the property name used by stored formats and consolidated results.
    /// Names without a case pass through unchanged.
    /// </summary>
    private static string TranslateBindingFromSoilTestToSoilTestReportXMLFieldArea(string nutrientBinding)
    {
        switch (nutrientBinding)
        {
            case "SalinitySubSoil":
                return "Salinity_SubSoil";
            case "NO3SubSoil":
                return "NO3_SubSoil";
            case "Iron_ppm":
                return "Fe";
            case "BrayP1_ppm":
                return "P_Bray";
            case "BrayP2_ppm":
                return "P_Bray_2";
            case "Aluminum_ppm":
                return "Al";
            case "Na_ppm":
                return "Na";
            case "P_SaturationPercent":
                return "P_Sat";
            case "pH":
                return "PH";
            case "Cl":
                return "CL";
            case "pH_Buffer":
                return "PH_Buffer";
            default:
                return nutrientBinding;
        }
    }
    void SoilTestsReportRowConfigurationPropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        RowConfigurationChanged(sender);
    }
    /// <summary>
    /// sender must be a SoilTestsReportRowConfiguration. The row total is reset, then the
    /// nutrients' custom widths are summed; e.g. the default N/P/K format gives 20 + 20 + 20 = 60.
    /// Row 0's preview columns also include SoilTestsReportRow's own properties, while rows 1 and 2
    /// use only the nutrient columns.
    /// </summary>
    void RowConfigurationChanged(object? sender)
    {
        SoilTestsReportRowConfiguration rowConfig = (SoilTestsReportRowConfiguration)sender;
        rowCharacters[rowConfig.Index] = 0;
        List<ListColumn> columns = new();
        foreach (SoilTestNutrient nutrient in rowConfig.SoilTestNutrients)
        {

            ListColumn lc2 = new(nutrient.Binding, string.Empty, nutrient.CustomCaption, false, 0, 0,
                nutrient.CustomReportWidth, nutrient.CustomReportDisplayFormat, nutrient.CustomReportGraphStyle);

            columns.Add(lc2);

            rowCharacters[rowConfig.Index] += nutrient.CustomReportWidth;
        }

        List<ListColumn> plc;
        if (rowConfig.Index == 0)
        {
            plc = ListColumn.LoadListColumns(typeof(SoilTestsReportRow).GetProperties(), columns);
        }
        else
        {
            plc = ListColumn.LoadListColumns(columns);
        }

        ViewModelBase_Manager.ClearList(columns);

        // The previous configuration is disposed before it is replaced at the same index.
        SoilTestsReportPreviewRowsColumnConfiguration[rowConfig.Index].Dispose();
        SoilTestsReportPreviewRowsColumnConfiguration[rowConfig.Index] = new ListColumnConfiguration { ListColumns = plc };

        RaisePropertyChanged("SoilTestsReportPreviewRowsColumnConfiguration");

        // RowWidth is set last, after the total is complete.
        rowConfig.RowWidth = rowCharacters[rowConfig.Index];
    }

    public RelayCommand<SoilTestCustomReportsListItem> OnSelectCustomFormat => new((SoilTestCustomReportsListItem selectedFormat) =>
    {
        // Clears every other highlight, marks the chosen item, then assigns the selection, which
        // loads the format.
        CustomReportFormats.Where(x => x.IsSelected).ToList().ForEach(x => x.IsSelected = false);

        selectedFormat.IsSelected = true;
        CustomReportFormatsSelectedItem = selectedFormat;
        return null;

    });
    SoilTestCustomReportsListItem customReportFormatsSelectedItem;

    /// <summary>
    /// isDisposing is set first, so any selection change caused by clearing lists is ignored.
    /// Handlers are removed before each list is cleared, so clearing does not save the format,
    /// rebuild the preview, or queue a persistent-column repair.
    /// </summary>
    public override void Dispose()
    {
        isDisposing = true;
        foreach (SoilTestsReportRowConfiguration rowConfig in SoilTestsReportConfiguration)
        {
            rowConfig.PropertyChanged -= SoilTestsReportRowConfigurationPropertyChanged;
        }

        SoilTestsReportConfiguration.ListChanged -= SoilTestsReportConfigurationListChanged;

        ViewModelBase_Manager.ClearList(SoilTestsReportPreviewRowsColumnConfiguration);
        ViewModelBase_Manager.ClearBindingList(CustomReportFormats);
        ViewModelBase_Manager.ClearBindingList(SoilTestsReportConfiguration);
        ViewModelBase_Manager.ClearBindingList(SoilTestsReportPreviewRows);
        SoilTestNutrients.CollectionChanged -= SoilTestNutrients_CollectionChanged;
        ViewModelBase_Manager.ClearObservableCollection(SoilTestNutrients);

        base.Dispose();
    }

    bool isDisposing = false;
    /// <summary>
    /// True only while the selected-item setter is loading a format into the rows.
    /// </summary>
    bool isLoadingCustomFormat;

    /// <summary>
    /// Null until SetApp is called. While it is null, the preview is cleared instead of filled.
    /// </summary>
    Farm_Desktop farm;
    ClientDeviceUser clientDeviceUser;
}
