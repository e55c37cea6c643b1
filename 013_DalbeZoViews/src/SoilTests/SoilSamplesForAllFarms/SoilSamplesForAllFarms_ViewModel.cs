/*
 * Lists every soil-test sample name across all farms of one company, sorts that list by column and
 * exports it to CSV or two PDF reports. SetApp must run first: it stores the company and starts
 * the load. The load fetches from the server on a thread pool task, then fills the bound list on
 * the UI thread. Within each farm only the first row shows the farm name and prefix, and a field
 * name appears only where it changes. Both report commands fetch the data again instead of reusing
 * the loaded list.
 */
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Reports;
using CropRecordsPCL.ServerConnection;
using CropRecordsWPF;
using System.ComponentModel;
using System.Windows.Input;
using CropRecordsPCL.Helper;
using DalbeZo.WPF;
namespace DalbeZo.Views.SoilTests.SoilSamplesForAllFarms;

/// <summary>
/// The commands, the load and Export all read _company or the column configuration, which SetApp
/// fills in.
/// </summary>
[SRDITransient]
public class SoilSamplesForAllFarms_ViewModel : ViewModelBase
{
    private readonly ClientDeviceUser _clientDeviceUser;
    private readonly ITempDirectoryPaths _tempDirectoryPaths;
    private readonly MELLAREXServerConnection _serverConnection;
    private readonly ReportsLauncher _reportsLauncher;
    private readonly ReportsHelper _reportsHelper;
    private Company _company = null!;
    // Cache last sort column and direction:
    private string? _lastSortColumn;
    /// <summary>
    /// Together with _lastSortColumn, this decides whether the next click on the same column
    /// reverses the order.
    /// </summary>
    private ListSortDirection _lastSortDirection;
    private bool _loaded;

    private BindingList<SoilTestsFarmFieldFieldAreaSampleNameRow> _soilTestFarmSampleNames = null!;

    public string CompanyName { get; private set; } = "";

    public SoilSamplesForAllFarms_ViewModel(ClientDeviceUser clientDeviceUser, ITempDirectoryPaths tempDirectoryPaths,
        MELLAREXServerConnection serverConnection, ReportsLauncher reportsLauncher, ReportsHelper reportsHelper)
    {
        _clientDeviceUser = clientDeviceUser;
        _tempDirectoryPaths = tempDirectoryPaths;
        _serverConnection = serverConnection;
        _reportsLauncher = reportsLauncher;
        _reportsHelper = reportsHelper;
    }

    /// <summary>
    /// Built from the row type's properties in GetSoilSamplesNamesForAllFarms. Export reads its
    /// captions for the CSV heading, so it must be set before exporting.
    /// </summary>
    public ListColumnConfiguration SoilTestFarmSampleNamesListColumnConfiguration { get; set; } = null!;

    public BindingList<SoilTestsFarmFieldFieldAreaSampleNameRow> SoilTestFarmSampleNames
    {
        get => _soilTestFarmSampleNames;
        private set
        {
            _soilTestFarmSampleNames = value;
            RaisePropertyChanged(nameof(SoilTestFarmSampleNames));
        }
    }


    #region Bindings

    public bool Loaded
    {
        get => _loaded;
        set
        {
            _loaded = value;
            RaisePropertyChanged(nameof(Loaded));
        }
    }

    /// <summary>
    /// A new command is created on each get. Its parameter must be a property name of the row type,
    /// such as "Field".
    /// </summary>
    public ICommand ColumnCommand => new RelayCommand<string>(ColumnClicked);

    /// <summary>
    /// The suggested file name carries the company name and the local time to the second, and
    /// nothing is written unless the user confirms the dialog.
    /// </summary>
    public ICommand ExportCSVCommand => new DelegateCommand(() =>
    {
        var saveFileDialog = new Microsoft.Win32.SaveFileDialog
        {
            FileName = $"SoilSamplesForAllFarms_{_company.CompanyName}_{DateTime.Now.ToString("yyyyMMdd_HHmmss")}.csv",
        };

        if (saveFileDialog.ShowDialog() == true)
        {
            Export(saveFileDialog.FileName);
        }
    });

    public ICommand PrintFarmPrefixReport => new DelegateCommand(() =>
    {
        GetSoilTestSampleNamesForAllFarmsResultDTO allSampleResults = null;

        // The scheduler is captured here on the UI thread so the continuation builds and launches
        // the report there.
        TaskScheduler scheduler = TaskScheduler.FromCurrentSynchronizationContext();

        Task.Run(async () =>
        {
            allSampleResults = await GetSoilTestSampleNamesForAllFarmsRequest.GetSoilTestSampleNamesForAllFarms(_serverConnection, _company.CompanyID);
        })
        .ContinueWith(t =>
        {
            // The continuation runs even if the fetch threw. In that case allSampleResults stays
            // null and the command ends without a report.
            if (allSampleResults == null)
                return;
            if (allSampleResults.Errors)
                return;

            //Report:
            var report = new CompanySoilSamplingPrefixReportXML("FarmPrefix");
            report.LoadReport(_tempDirectoryPaths,
                _clientDeviceUser.Contact,
                _company,
                allSampleResults.Farms.OrderBy(x => x.FarmName),
                _reportsHelper);

            _reportsLauncher.PrintAndLaunchPDF(report);
        }, scheduler);
    });

    /// <summary>
    /// Same flow as PrintFarmPrefixReport, but the farms are ordered by soil-test prefix and the
    /// report is given "PrefixFarm".
    /// </summary>
    public ICommand PrintPrefixFarmReport => new DelegateCommand(() =>
    {
        GetSoilTestSampleNamesForAllFarmsResultDTO allSampleResults = null;

        TaskScheduler scheduler = TaskScheduler.FromCurrentSynchronizationContext();

        Task.Run(async () =>
        {
            allSampleResults = await GetSoilTestSampleNamesForAllFarmsRequest.GetSoilTestSampleNamesForAllFarms(_serverConnection, _company.CompanyID);
        })
        .ContinueWith(t =>
        {
            if (allSampleResults == null)
                return;
            if (allSampleResults.Errors)
                return;

            //Report:
            var report = new CompanySoilSamplingPrefixReportXML("PrefixFarm");
            report.LoadReport(_tempDirectoryPaths,
                _clientDeviceUser.Contact,
                _company,
                allSampleResults.Farms.OrderBy(x => x.SoilTestPrefix),
                _reportsHelper);

            _reportsLauncher.PrintAndLaunchPDF(report);
        }, scheduler);
    });

    #endregion

    #region Methods

    public override Type WPFViewType()
    {
        return typeof(SoilSamplesForAllFarms_View);
    }

    /// <summary>
    /// Sorts a copy of the rows, then assigns a new BindingList so that the property setter raises
    /// a single change notification for the whole list.
    /// </summary>
    private async Task ColumnClicked(string columnName)
    {
        var oldList = new List<SoilTestsFarmFieldFieldAreaSampleNameRow>();
        foreach (var row in SoilTestFarmSampleNames)
        {
            oldList.Add(row);
        }

        SortList(oldList, columnName);

        var newList = new BindingList<SoilTestsFarmFieldFieldAreaSampleNameRow>();
        foreach (var x in oldList)
        {
            newList.Add(x);
        }
        SoilTestFarmSampleNames = newList;
        return;
    }

    private void SortList<T>(List<T> list, string column)
    {
        // Clicking the same column again flips the direction, and a new column always starts
        // ascending. For example, Field gives ascending, Field again gives descending, and then
        // SampleName gives ascending.
        var dir = (_lastSortColumn == column)
            ? (_lastSortDirection == ListSortDirection.Ascending) ? ListSortDirection.Descending : ListSortDirection.Ascending
            : ListSortDirection.Ascending;

        // column must match a public property name of T, because prop is then used without a null
        // check.
        var prop = typeof(T).GetProperty(column);
        int multiplier = (dir == ListSortDirection.Descending) ? -1 : 1;
        list.Sort((t1, t2) =>
        {
            var val1 = prop.GetValue(t1);
            var val2 = prop.GetValue(t2);
            // Blank cells left by the load's first-row-only display compare as empty strings.
            // Sorting by Farm ascending therefore puts every continuation row before the rows that
            // carry farm names.
            return multiplier * Comparer<object>.Default.Compare(val1, val2);
        });

        _lastSortColumn = column;
        _lastSortDirection = dir;
    }

    /// <summary>
    /// Replaces the list with an empty one before the load starts, so the view has a list to bind
    /// to while the fetch runs.
    /// </summary>
    public void SetApp(CropRecordsApp app, Company company)
    {
        App = app;
        _company = company;
        CompanyName = company.CompanyName;
        RaisePropertyChanged(nameof(CompanyName));

        HeaderText = "Soil Test Prefixes for All Farms - " + company.CompanyName;

        SoilTestFarmSampleNames = new BindingList<SoilTestsFarmFieldFieldAreaSampleNameRow>();

        GetSoilSamplesNamesForAllFarms();
    }

    /// <summary>
    /// The column configuration below is built right after the task is scheduled, before any data
    /// arrives. Loaded becomes true only after a successful fill.
    /// </summary>
    public void GetSoilSamplesNamesForAllFarms()
    {
        GetSoilTestSampleNamesForAllFarmsResultDTO allSampleResults = null;

        TaskScheduler scheduler = TaskScheduler.FromCurrentSynchronizationContext();

        Task.Run(async () =>
        {
            allSampleResults = await GetSoilTestSampleNamesForAllFarmsRequest.GetSoilTestSampleNamesForAllFarms(_serverConnection, _company.CompanyID);
        })
        .ContinueWith(t =>
        {
            if (allSampleResults == null)
                return;
            if (allSampleResults.Errors)
                return;

            // Within each farm, field names are ordered with this comparer and then by field area
            // in default string order.
            var stringComparer = new StringNaturalComparer();

            //Dont update the UI until the database is loaded:
            ViewModelBase_Manager.ClearBindingList(SoilTestFarmSampleNames);
            // Events are suppressed while filling, and ResetBindings afterwards sends one reset
            // instead of one notification per added row.
            SoilTestFarmSampleNames.RaiseListChangedEvents = false;

            //Fill database:
            foreach (var farm in allSampleResults.Farms.OrderBy(x => x.FarmName))
            {
                // Farm name and prefix are blanked after the first row of each farm. For farm A
                // with rows (F1,a1), (F1,a2), (F2,a1), the display is A/prefix/F1,
                // blank/blank/blank, then blank/blank/F2.
                var farmName = farm.FarmName;
                var soilTestPrefix = farm.SoilTestPrefix;
                // Reset for each farm so that the farm's first field name is shown. An empty field
                // name equals this start value and stays blank.
                var currentField = string.Empty;
                foreach (var sampleName in farm.SampleNames.OrderBy(x => x.FieldName, stringComparer).ThenBy(x => x.FieldArea))
                {
                    var currentFieldDisp = (sampleName.FieldName == currentField) ? string.Empty : sampleName.FieldName;
                    SoilTestFarmSampleNames.Add(new SoilTestsFarmFieldFieldAreaSampleNameRow(farmName, soilTestPrefix, currentFieldDisp, sampleName.FieldArea, sampleName.SampleName));

                    farmName = string.Empty;
                    soilTestPrefix = string.Empty;
                    currentField = sampleName.FieldName;
                }
            }

            //Update the UI with the final loaded database:
            SoilTestFarmSampleNames.RaiseListChangedEvents = true;
            SoilTestFarmSampleNames.ResetBindings();
            // The list is recorded as last sorted by "Farm" descending, so the first click on that
            // column sorts it ascending.
            _lastSortColumn = "Farm";
            _lastSortDirection = ListSortDirection.Descending;

            Loaded = true;

        }, scheduler);

        // The columns and their captions come from the ListColumn attributes on the row type's
        // properties.
        var list = DalbeZo.WPF.ListColumn.LoadListColumns(typeof(SoilTestsFarmFieldFieldAreaSampleNameRow).GetProperties());

        SoilTestFarmSampleNamesListColumnConfiguration = new ListColumnConfiguration()
        {
            ListColumns = list
        };
    }

    public override void Dispose()
    {
        ViewModelBase_Manager.ClearBindingList(SoilTestFarmSampleNames);

        base.Dispose();
    }

    /// <summary>
    /// Writes the displayed strings, blanks included, in the list's current sort order.
    /// </summary>
    public void Export(string filePath)
    {
        var csv = new RenraTec.CSV.CRCSV();
        var headers = new List<string>();
        foreach (var config in SoilTestFarmSampleNamesListColumnConfiguration.ListColumns)
        {
            headers.Add(config.Caption);
        }
        csv.AddHeadings(headers);

        //Row Data:
        foreach (var row in SoilTestFarmSampleNames)
        {
            // This fixed value order has to stay aligned with the caption order taken from the
            // column configuration.
            var entries = new List<string>
            {
                row.Farm,
                row.FarmSoilTestPrefix,
                row.Field,
                row.FieldArea,
                row.SampleName
            };
            csv.AddRow(entries);
        }

        csv.Save(filePath);
    }

    #endregion
}

/// <summary>
/// One display row, immutable in practice once loaded. Its ListColumn attributes number the columns
/// 1 to 5 and supply the caption and widths.
/// </summary>
public class SoilTestsFarmFieldFieldAreaSampleNameRow : ViewModelBase
{
    public SoilTestsFarmFieldFieldAreaSampleNameRow(string farm, string farmSoilTestPrefix, string field, string fieldArea, string sampleName)
    {
        Farm = farm;
        FarmSoilTestPrefix = farmSoilTestPrefix;
        Field = field;
        FieldArea = fieldArea;
        SampleName = sampleName;
    }

    [ListColumn(1, IsEditable = false, ReportWidth = -1)]
    public string Farm { get; set; }

    [ListColumn(2, IsEditable = false, Caption = "Soil Test Prefix", Width = 80, ReportWidth = -1)]
    public string FarmSoilTestPrefix { get; set; }

    [ListColumn(3, IsEditable = false, Width = 160, ReportWidth = -1)]
    public string Field { get; set; }

    [ListColumn(4, IsEditable = false, ReportWidth = -1)]
    public string FieldArea { get; set; }

    [ListColumn(5, IsEditable = false, Width = 80, ReportWidth = -1)]
    public string SampleName { get; set; }
}
