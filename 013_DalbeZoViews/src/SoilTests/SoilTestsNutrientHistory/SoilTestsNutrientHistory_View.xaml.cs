/*
 * Shows a field's nutrient history as a grid, with one row per field area and nutrient and one
 * column per year. SetApp stores the app, farm and field, sets the header and calls Refresh.
 * Refresh builds a column set from the row type's properties, then asks SoilTest_Manager for the
 * field's history. When there is history, the column set is rebuilt with year columns and the rows
 * are filled from the results. The export command writes the rows and columns on screen to CSV, so
 * it reflects the last Refresh.
 */
using DalbeZo.WPF;
using CropRecordsClientDB;
using CropRecordsPCL.Nutrients;
using CropRecordsWPF;
using OxyPlot;
using OxyPlot.Annotations;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Data;
using System.Windows.Input;
using System.Linq;
using System;
using System.Threading.Tasks;
using CropRecordsPCL.Helper;

namespace DalbeZo.Views.SoilTests.SoilTestsNutrientHistory
{
    /// <summary>
    /// Interaction logic for SoilTestsNutrientHistory_View.xaml
    /// </summary>
    public partial class SoilTestsNutrientHistory_View : System.Windows.Controls.UserControl
    {
        public SoilTestsNutrientHistory_View()
        {
            InitializeComponent();
        }
    }
    class SoilTestsNutrientHistory_ViewModel : ViewModelBase
    {
        private Farm_Desktop farm;
        private Field _field;
        public ListColumnConfiguration SoilTestNutrientHistoryColumnConfiguration { get; set; }
        public override Type WPFViewType() { return typeof(SoilTestsNutrientHistory_View); }
        public void SetApp(CropRecordsApp app, Farm_Desktop farm, Field field)
        {
            this.App = app;
            this.farm = farm;
            _field = field;
            this.HeaderText = _field.FieldName + " - Nutrient History";
            Refresh();
        }
        public override void Refresh()
        {
            // The base columns come from the public properties of the row type, and the sort puts
            // them in display order.
            List<ListColumn> listColumns = ListColumn.LoadListColumns(typeof(SoilTestsNutrientHistoryRow).GetProperties());

            listColumns.Sort();
            SoilTestNutrientHistoryColumnConfiguration = new ListColumnConfiguration
            {
                ListColumns = listColumns
            };
            SummarizeSoilTests();
        }
        private void SummarizeSoilTests()
        {
            Dictionary<SoilTestNutrientHistoryKey, SoilTestNutrientHistoryValue> results = SoilTest_Manager.GetSoilTestNutrientHistory((App.NavigationState.dbinfo), _field.FieldID);

            // With no results, the column configuration set by Refresh stays in place and the list
            // is cleared.
            if (results.Count > 0)
            {
                CreateSoilTestsSummariesListColumnConfiguration(results);
                CreateSoilTestSummaries(results);
            }
            else
            {
                CropRecordsWPF.ViewModelBase_Manager.ClearBindingList<SoilTestsNutrientHistoryRow>(SoilTestNutrientHistory);
            }
        }
        private void CreateSoilTestsSummariesListColumnConfiguration(Dictionary<SoilTestNutrientHistoryKey, SoilTestNutrientHistoryValue> results)
        {
            List<ListColumn> listColumnsAdd = new List<ListColumn>();

            // Every year from the earliest to the latest in the results gets a column, even a year
            // with no data; results for 2018 and 2021 give four columns, 2018 to 2021.
            long MaxYear = results.Keys.Max(x => x.Year);
            for (long i = results.Keys.Min(x => x.Year); i <= MaxYear; i++)
            {
                // Each year column uses the year text as its name and caption, and row cells are
                // keyed by that same text in CreateSoilTestSummaries.
                listColumnsAdd.Add(new ListColumn(i.ToString(), string.Empty, i.ToString(), false, 0, 40, 12));
            }
            List<ListColumn> listColumns = ListColumn.LoadListColumns(typeof(SoilTestsNutrientHistoryRow).GetProperties(), listColumnsAdd);
            listColumns.Sort();
            SoilTestNutrientHistoryColumnConfiguration = new ListColumnConfiguration
            {
                ListColumns = listColumns
            };
        }
        private void CreateSoilTestSummaries(Dictionary<SoilTestNutrientHistoryKey, SoilTestNutrientHistoryValue> results)
        {
            //db column name, db column unit, row sort order
            Dictionary<String, (string, int)> nutrientColumns = new Dictionary<string, (string, int)>();
            nutrientColumns.Add("no3", ("N lbs", 0));
            nutrientColumns.Add("no3_0_6", ("N ppm", 1));
            nutrientColumns.Add("s", ("S lbs", 2));
            nutrientColumns.Add("S_ppm", ("S ppm", 3));
            nutrientColumns.Add("p_olsen", ("P Olsen", 4));
            nutrientColumns.Add("k", ("K", 5));
            nutrientColumns.Add("ph", ("pH", 6));
            nutrientColumns.Add("ompercent", ("OM Percent", 7));
            nutrientColumns.Add("cl", ("Cl lbs", 8));
            nutrientColumns.Add("Cl_ppm", ("Cl ppm", 9));
            nutrientColumns.Add("cu", ("Cu", 10));
            nutrientColumns.Add("zn", ("Zn", 11));
            nutrientColumns.Add("b", ("B", 12));
            nutrientColumns.Add("salinity", ("Salinity", 13));

            Dictionary<(string fieldarea, string nutrient), int> rowLookup = new Dictionary<(string fieldarea, string nutrient), int>();

            List<SoilTestsNutrientHistoryRow> rows = new List<SoilTestsNutrientHistoryRow>();
            int rowNum = 0;
            foreach (SoilTestNutrientHistoryKey result in results.Keys)
            {
                // Makes one row per pair of field area and nutrient, in the order the pairs first
                // appear in the result keys. rowLookup remembers each row's index, so the second
                // pass can find it.
                if (!rowLookup.ContainsKey((result.FieldArea, result.ColumnName)) && nutrientColumns.ContainsKey(result.ColumnName))
                {
                    if (!rowLookup.ContainsKey((result.FieldArea, result.ColumnName)))
                    {
                        //if we keep track of rownums we can add the years to keep the bindinglist in order
                        rowLookup.Add((result.FieldArea, result.ColumnName), rowNum);
                        if (!nutrientColumns.TryGetValue(result.ColumnName, out var columnData)) { columnData = ("unknown", 0); }
                        rows.Add(new SoilTestsNutrientHistoryRow(result.FieldID, result.FieldName, result.FieldArea, columnData.Item1, columnData.Item2));
                        rowNum++;
                    }
                }
            }

            // The second pass puts each result into its row under the year key. A result with no
            // row in rowLookup, because its nutrient isn't in the map, is skipped.
            foreach (SoilTestNutrientHistoryKey keyResult in results.Keys)
            {
                SoilTestNutrientHistoryValue valueResult = results[keyResult];
                if (rowLookup.TryGetValue((keyResult.FieldArea, keyResult.ColumnName), out var iRow))
                {
                    //if the min and max for the range are the same just show one number
                    if (valueResult.ColumnMinimum == valueResult.ColumnMaximum)
                    {
                        rows[iRow].Attributes.Add(keyResult.Year.ToString(), String.Format("{0:0.###}", (valueResult.ColumnMinimum)));
                    }
                    else
                    {
                        // Each bound is shown with up to three decimals and no trailing zeros, so
                        // a minimum of 12.5 and a maximum of 14 show as "12.5-14". Equal bounds
                        // show as a single number.
                        rows[iRow].Attributes.Add(keyResult.Year.ToString(), String.Format("{0:0.###}", (valueResult.ColumnMinimum)) + "-" + String.Format("{0:0.###}", (valueResult.ColumnMaximum)));
                    }
                }
            }

            // List change events are turned off while the list is cleared and reloaded.
            // ResetBindings at the end then sends the grid one refresh instead of one per row.
            SoilTestNutrientHistory.RaiseListChangedEvents = false;
            CropRecordsWPF.ViewModelBase_Manager.ClearBindingList<SoilTestsNutrientHistoryRow>(SoilTestNutrientHistory);
            // Rows are ordered by the nutrient's sort position, then by field area, so all field
            // areas for one nutrient sit next to each other.
            foreach (SoilTestsNutrientHistoryRow row in rows.OrderBy(x => x.SortOrder).ThenBy(x => x.FieldArea))
            {
                SoilTestNutrientHistory.Add(row);
            }

            //clear the repeating nutrients
            string priorNutrient = null;
            // Because rows for a nutrient are now next to each other, only the first row of each
            // group keeps its nutrient label and the rest are blanked. An export made after this
            // sees the blank labels as well.
            for (int i = 0; i < SoilTestNutrientHistory.Count; i++)
            {
                SoilTestsNutrientHistoryRow row = SoilTestNutrientHistory[i];
                if (row.Nutrient != priorNutrient)
                {
                    priorNutrient = row.Nutrient;
                }
                else
                {
                    row.Nutrient = string.Empty;
                }
            }

            SoilTestNutrientHistory.RaiseListChangedEvents = true;
            SoilTestNutrientHistory.ResetBindings();
        }
        /// <summary>
        /// The grid binds to this list. It is created once and then cleared and refilled, never
        /// replaced, so the binding stays attached.
        /// </summary>
        public BindingList<SoilTestsNutrientHistoryRow> SoilTestNutrientHistory { get; private set; } = new BindingList<SoilTestsNutrientHistoryRow>();
        public ICommand ColumnCommand
        {
            get
            {
                return new RelayCommand<string>(SortColumn);
            }
        }
        private async Task SortColumn(string sortField)
        {
        }

        public override void Dispose()
        {
            base.Dispose();
        }

        public ICommand ExportCSVCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    // Configure save file dialog box
                    var dlg = new Microsoft.Win32.SaveFileDialog();
                    DateTime now = DateTime.Now;
                    // The default file name includes the farm name and the field name, so farm and
                    // _field must have been set by SetApp.
                    dlg.FileName = "SoilTestsNutrientHistoryExport_" + farm.FarmName + "_" + _field.FieldName + "_" + now.ToString("yyyyMMdd_HHmmss") + ".csv"; // Default file name
                    dlg.DefaultExt = "csv"; // Default file extension
                    dlg.Filter = "CSV files (*.csv)|*.csv"; // Filter files by extension

                    // Show save file dialog box
                    bool? result = dlg.ShowDialog();

                    // Process save file dialog box results
                    if (result == true)
                    {
                        // Save document
                        string filePath = dlg.FileName;

                        // Adds the .csv extension when the chosen path lacks it, unless the path
                        // is empty.
                        if (!(filePath.EndsWith(".csv")) && !(filePath == "")) { filePath += ".csv"; }

                        Export(filePath);
                    }
                });
            }
        }
        public void Export(string filePath)
        {
            RenraTec.CSV.CRCSV csvDoc = new RenraTec.CSV.CRCSV();

            //Build headings
            List<string> headings = new List<string>();
            // Headings come from every configured column, in the sorted order set by the last
            // Refresh.
            foreach (ListColumn listColumn in SoilTestNutrientHistoryColumnConfiguration.ListColumns)
            {
                headings.Add(listColumn.Caption);
            }
            csvDoc.AddHeadings(headings);
            

            foreach (SoilTestsNutrientHistoryRow nutrientHistoryRow in SoilTestNutrientHistory)
            {
                List<string> soilTestRow = new List<string>();

                // Each row begins with the nutrient label, which is blank for repeated nutrients,
                // and then the field area.
                soilTestRow.Add(nutrientHistoryRow.Nutrient);
                soilTestRow.Add(nutrientHistoryRow.FieldArea);

                foreach (ListColumn column in SoilTestNutrientHistoryColumnConfiguration.ListColumns)
                {
                    // Only columns whose caption reads as a positive number, meaning the year
                    // columns, add a cell. The value is the row's entry for that year, looked up
                    // with TryGetValue.
                    if (CropRecordsPCL.Helper.ConvertNumbers.IsPositiveDecimal(column.Caption))
                    {
                        nutrientHistoryRow.Attributes.TryGetValue(column.Caption, out string value);
                        soilTestRow.Add(value);
                    }
                    
                }
                csvDoc.AddRow(soilTestRow);
            }
            csvDoc.Save(filePath);
        }

    }
}
