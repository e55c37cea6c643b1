/*
 * Builds a tree of WPF view models for editing one company's fertilizer limit records. SetApp on
 * the screen view model stores the company, builds a heading row from a fixed list of crop
 * columns, and then builds one row per stored record. Each row holds one cell group per chart
 * table, and each group holds one cell per column. An edit moves up the tree: a cell writes its
 * parsed number into the shared chart table and saves the record when the serialized JSON differs,
 * while the product and base rate setters save directly. Row selection calls back into the parent
 * to refresh the delete button, and Dispose clears the binding lists down the tree.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using CropRecordsPCL;
using CropRecordsWPF;

namespace DalbeZo.Views.UserView.CompanyFertilizerLimits
{
    public partial class CompanyFertilizerLimitView_HeadingRow : UserControl
    {
        public CompanyFertilizerLimitView_HeadingRow()
        {
            InitializeComponent();
        }
    }

    public partial class CompanyFertilizerLimitView_HeadingRow_HeadingGroup : UserControl
    {
        public CompanyFertilizerLimitView_HeadingRow_HeadingGroup()
        {
            InitializeComponent();
        }
    }

    /// <summary>
    /// One heading block per chart table in the heading row; it carries the table name and one
    /// label per column.
    /// </summary>
    public class CompanyFertilizerLimitView_HeadingRow_HeadingGroup_ViewModel : ViewModelBase
    {
        public BindingList<CompanyFertilizerLimitView_HeadingRow_Heading_ViewModel> TableHeadingList { get; set; }

        public string TableName
        {
            get { return tableName; }
            set
            {
                tableName = value;
                OnPropertyChanged("TableName");
            }
        }

        public string MoreButtonText
        {
            get { return moreButtonText; }
            set
            {
                moreButtonText = value;
                OnPropertyChanged("MoreButtonText");
            }
        }

        private string moreButtonText = "More Options";

        public bool MoreButtonVisible
        {
            get { return moreButtonVisible; }
            set
            {
                moreButtonVisible = value;
                OnPropertyChanged("MoreButtonVisible");
            }
        }

        private string tableName;
        private bool moreButtonVisible;

        public CompanyFertilizerLimitView_HeadingRow_HeadingGroup_ViewModel()
        {
            TableHeadingList = new BindingList<CompanyFertilizerLimitView_HeadingRow_Heading_ViewModel>();
        }

        /// <summary>
        /// Takes the table name and adds one heading view model per column, in column order. It
        /// appends without clearing, so a second call adds a second set of labels.
        /// </summary>
        public void LoadTableHeading(CropRecordsPCL.Models.FertilizerLimitChart chart1,
            CropRecordsPCL.Models.FertilizerLimitChartTable t2)
        {
            var columns = t2.Columns;
            TableName = t2.TableName;
            // This is an exact, case-sensitive string comparison, so only a table named exactly
            // "Max Allowed Rate" shows the button.
            MoreButtonVisible = TableName == "Max Allowed Rate";
            foreach (var column in columns)
            {
                var vm2 = new CompanyFertilizerLimitView_HeadingRow_Heading_ViewModel();
                vm2.LoadHeading(column);
                TableHeadingList.Add(vm2);
            }
        }

        /// <summary>
        /// Clears the child heading view models before the base dispose runs.
        /// </summary>
        public override void Dispose()
        {
            ViewModelBase_Manager.ClearBindingList(TableHeadingList);
            base.Dispose();
        }
    }


    /// <summary>
    /// Holds the label for a single column heading.
    /// </summary>
    public class CompanyFertilizerLimitView_HeadingRow_Heading_ViewModel : ViewModelBase
    {
        private string heading;

        public CompanyFertilizerLimitView_HeadingRow_Heading_ViewModel()
        {
        }

        public string Heading
        {
            get { return heading; }
            set
            {
                heading = value;
                OnPropertyChanged("Heading");
            }
        }

        public void LoadHeading(string heading)
        {
            Heading = heading;
        }
    }

    public partial class CompanyFertilizerLimitView_Row : UserControl
    {
        public CompanyFertilizerLimitView_Row()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Blocks a typed chunk if it holds any character other than a digit, '.' or '-'. For
        /// example, "3.5" gets through and "3a" is rejected. Only the characters are checked, not
        /// their order, so text such as "1-." can still be typed.
        /// </summary>
        private void TextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex("[^0-9.-]+");
            if (regex.IsMatch(e.Text))
            {
                e.Handled = true;
            }
        }
    }

    public partial class CompanyFertilizerLimitView_Row_Cell : UserControl
    {
        public CompanyFertilizerLimitView_Row_Cell()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Uses the same character filter as the row's handler, applied to a single cell.
        /// </summary>
        private void TextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex("[^0-9.-]+");
            if (regex.IsMatch(e.Text))
            {
                e.Handled = true;
            }
        }
    }

    public partial class CompanyFertilizerLimitView_Row_CellGroup : UserControl
    {
        public CompanyFertilizerLimitView_Row_CellGroup()
        {
            InitializeComponent();
        }
    }

    /// <summary>
    /// One block of cells for one chart table within a data row.
    /// </summary>
    public class CompanyFertilizerLimitView_Row_CellGroup_ViewModel : ViewModelBase
    {
        public BindingList<CompanyFertilizerLimitView_Row_Cell_ViewModel> CellsList { get; set; }

        private string[] tableColumns;

        public CompanyFertilizerLimitView_Row_CellGroup_ViewModel()
        {
            CellsList = new BindingList<CompanyFertilizerLimitView_Row_Cell_ViewModel>();
        }


        public string[] TableColumns
        {
            get { return tableColumns; }
        }

        /// <summary>
        /// Works in two passes. First it reads each column's value from the table through its
        /// indexer and stores it as text. Then it builds one cell per column, passing that text and
        /// the column name. For example, columns Canola and Barley holding 40 and 35 give the texts
        /// "40" and "35" and two cells. Every cell gets the same chart and table objects, so an
        /// edit in any cell writes into that shared table.
        /// </summary>
        public void LoadTableData(CropRecordsClientDB.CompanyFertilizerLimit companyFertilizerLimit,
            CropRecordsPCL.Models.FertilizerLimitChart fertilizerLimitChart,
            CropRecordsPCL.Models.FertilizerLimitChartTable fertilizerLimitChartTable)
        {
            var columns = fertilizerLimitChartTable.Columns;
            tableColumns = new string[fertilizerLimitChartTable.Columns.Count];
            for (int i = 0; i < columns.Count; i++)
            {
                var column = columns[i];
                tableColumns[i] = fertilizerLimitChartTable[column].ToString();
            }

            // Count() on an array gives its length, so this runs once per column.
            for (int i = 0; i < TableColumns.Count(); i++)
            {
                var vm2 = new CompanyFertilizerLimitView_Row_Cell_ViewModel();
                vm2.LoadDataValue(companyFertilizerLimit, tableColumns[i], columns[i], fertilizerLimitChart,
                    fertilizerLimitChartTable);
                CellsList.Add(vm2);
            }
        }

        public override void Dispose()
        {
            ViewModelBase_Manager.ClearBindingList(CellsList);
            base.Dispose();
        }
    }


    /// <summary>
    /// One editable cell. It keeps the record, chart, table and column name so an edit can be
    /// written back to the record.
    /// </summary>
    public class CompanyFertilizerLimitView_Row_Cell_ViewModel : ViewModelBase
    {
        private CropRecordsClientDB.CompanyFertilizerLimit companyFertilizerLimit;
        private CropRecordsPCL.Models.FertilizerLimitChart fertilizerLimitChart;
        private CropRecordsPCL.Models.FertilizerLimitChartTable flct;
        private string columnName = "";

        public CompanyFertilizerLimitView_Row_Cell_ViewModel()
        {
        }

        private Brush changecolor;

        public Brush ChangeColor
        {
            get { return changecolor; }
            set
            {
                changecolor = value;
                OnPropertyChanged("ChangeColor");
            }
        }

        private string cellText;

        /// <summary>
        /// Every assignment goes through SaveChanges, including the first one made while loading.
        /// </summary>
        public string CellText
        {
            get { return cellText; }
            set
            {
                cellText = value;
                OnPropertyChanged("CellText");
                SaveChanges();
            }
        }

        public void LoadDataValue(CropRecordsClientDB.CompanyFertilizerLimit companyFertilizerLimit, string value,
            string columnName, CropRecordsPCL.Models.FertilizerLimitChart fertilizerLimitChart,
            CropRecordsPCL.Models.FertilizerLimitChartTable flct)
        {
            this.companyFertilizerLimit = companyFertilizerLimit;
            this.fertilizerLimitChart = fertilizerLimitChart;
            this.columnName = columnName;
            this.flct = flct;
            // This assignment runs SaveChanges. When the parsed text equals the value already in
            // the table, the JSON comparison finds no change and nothing is saved.
            CellText = value;
        }

        /// <summary>
        /// Sets only the column and table, not the record or chart. The empty text fails to parse,
        /// so SaveChanges returns before it uses the unset record.
        /// </summary>
        public void LoadEmptyDataValue(string value, string columnName,
            CropRecordsPCL.Models.FertilizerLimitChartTable flct)
        {
            this.columnName = columnName;
            this.flct = flct;
            CellText = "";
        }

        /// <summary>
        /// Returns without doing anything for text that is not a number, such as "", "-" or
        /// "1.2.3". Otherwise it writes the value into the table, serializes the chart through a
        /// temporary record and compares that JSON with the stored record's. It saves only when the
        /// two differ.
        /// </summary>
        private void SaveChanges()
        {
            if (!Double.TryParse(CellText, out double cellValue))
            {
                return;
            }

            // The table came from this chart's Tables, so this write changes the chart that is
            // serialized below.
            flct[columnName] = cellValue;
            // A temporary record built from the same DBInfo, used only to produce JSON for the
            // current chart.
            var cfl = new CropRecordsClientDB.CompanyFertilizerLimit(companyFertilizerLimit.DBInfo)
                { FertilizerLimitChart = fertilizerLimitChart };
            if (cfl.FertilizerLimitTableJson != companyFertilizerLimit.FertilizerLimitTableJson)
            {
                companyFertilizerLimit.FertilizerLimitChart = fertilizerLimitChart;
                companyFertilizerLimit.Save();
            }
        }
    }


    /// <summary>
    /// A view model for one stored limit record. The screen also uses it for the heading row,
    /// loaded through LoadHeading instead of LoadData.
    /// </summary>
    public class CompanyFertilizerLimitView_Row_ViewModel : ViewModelBase
    {
        public BindingList<CompanyFertilizerLimitView_Row_CellGroup_ViewModel> FertilizerLimitChartList { get; set; }

        public BindingList<CompanyFertilizerLimitView_HeadingRow_HeadingGroup_ViewModel>
            FertilizerLimitChartHeadingList { get; set; }

        /// <summary>
        /// This is a public field because the parent's delete routine reads it to delete the
        /// record.
        /// </summary>
        public CropRecordsClientDB.CompanyFertilizerLimit companyFertilizerLimit = null;
        private CropRecordsPCL.Models.FertilizerLimitChart fertilizerLimitChart = null;
        private CompanyFertilizerLimitView_ViewModel parentViewModel;

        public CompanyFertilizerLimitView_Row_ViewModel()
        {
            FertilizerLimitChartList = new BindingList<CompanyFertilizerLimitView_Row_CellGroup_ViewModel>();
            FertilizerLimitChartHeadingList = new BindingList<CompanyFertilizerLimitView_HeadingRow_HeadingGroup_ViewModel>();
        }

        /// <summary>
        /// The setter uses the record, so LoadData must assign it before Product is set. The record
        /// is saved only when the text differs from its stored product.
        /// </summary>
        public string Product
        {
            get { return product; }
            set
            {
                product = value;
                if (product != companyFertilizerLimit.Product)
                {
                    companyFertilizerLimit.Product = product;
                    companyFertilizerLimit.Save();
                }

                OnPropertyChanged("Product");
            }
        }

        /// <summary>
        /// Saves whenever the text parses, even if the value is unchanged, so the assignment in
        /// LoadData also saves the record. Text that is not a number stays in the property but is
        /// not saved.
        /// </summary>
        public string BaseMaxRate
        {
            get { return baseMaxRate; }
            set
            {
                baseMaxRate = value;
                if (Double.TryParse(BaseMaxRate, out double dbl))
                {
                    companyFertilizerLimit.BaseMaxRate = dbl;
                    companyFertilizerLimit.Save();
                }

                OnPropertyChanged("BaseMaxRate");
            }
        }

        private string product;
        private string baseMaxRate;

        /// <summary>
        /// Adds one heading group per chart table. The heading row is built this way and has no
        /// record loaded.
        /// </summary>
        public void LoadHeading(CropRecordsPCL.Models.FertilizerLimitChart companyFertilizerChart)
        {
            var tables = companyFertilizerChart.Tables.ToList();
            foreach (var table_1 in tables)
            {
                var vm = new CompanyFertilizerLimitView_HeadingRow_HeadingGroup_ViewModel();
                vm.LoadTableHeading(companyFertilizerChart, table_1);
                FertilizerLimitChartHeadingList.Add(vm);
            }
        }

        /// <summary>
        /// The record and parent are stored before Product and BaseMaxRate are set, because those
        /// setters use the record. Then one cell group is built per table of the record's chart.
        /// </summary>
        public void LoadData(CropRecordsClientDB.CompanyFertilizerLimit companyFertilizerLimit,
            CompanyFertilizerLimitView_ViewModel parentViewModel)
        {
            FertilizerLimitChartList.Clear();
            this.companyFertilizerLimit = companyFertilizerLimit;
            this.parentViewModel = parentViewModel;
            Product = companyFertilizerLimit.Product;
            BaseMaxRate = companyFertilizerLimit.BaseMaxRate.ToString();
            fertilizerLimitChart = companyFertilizerLimit.FertilizerLimitChart;
            var tables = fertilizerLimitChart.Tables;

            var tables1 = fertilizerLimitChart.Tables.ToList();
            foreach (var table in tables1)
            {
                var vm = new CompanyFertilizerLimitView_Row_CellGroup_ViewModel();
                vm.LoadTableData(companyFertilizerLimit, fertilizerLimitChart, table);
                FertilizerLimitChartList.Add(vm);
            }
        }

        private bool isSelected;

        /// <summary>
        /// Only LoadData sets parentViewModel, so this setter needs LoadData to have run first. The
        /// parent is told before the change notification is raised.
        /// </summary>
        public bool IsSelected
        {
            get { return isSelected; }
            set
            {
                isSelected = value;
                parentViewModel.RefreshDeleteButtonIsEnabled();
                OnPropertyChanged("IsSelected");
            }
        }

        public override void Dispose()
        {
            ViewModelBase_Manager.ClearBindingList(FertilizerLimitChartList);
            ViewModelBase_Manager.ClearBindingList(FertilizerLimitChartHeadingList);
            base.Dispose();
        }
    }

    /// <summary>
    /// The screen-level view model for one company's list of fertilizer limit records.
    /// </summary>
    [SRDITransient]
    public class CompanyFertilizerLimitView_ViewModel : ViewModelBase
    {
        public override Type WPFViewType() => typeof(CompanyFertilizerLimitView);

        private CropRecordsClientDB.Company company;
        private CompanyFertilizerLimitView_Row_ViewModel companyFertilizerLimitViewHeading_Row;

        public BindingList<CompanyFertilizerLimitView_Row_ViewModel> CompanyFertilizerLimitViewList { get; set; } =
            new BindingList<CompanyFertilizerLimitView_Row_ViewModel>();

        public CompanyFertilizerLimitView_Row_ViewModel CompanyFertilizerLimitViewHeading_Row
        {
            get { return companyFertilizerLimitViewHeading_Row; }
            set { companyFertilizerLimitViewHeading_Row = value; }
        }

        public string CompanyName
        {
            get { return companyName; }
        }

        /// <summary>
        /// The company is stored before the loads because LoadData queries records by it. The
        /// delete flag is set on the field, so no change notification is raised. For a company
        /// named X, the header reads "Fertilizer Limits-X".
        /// </summary>
        public void SetApp(CropRecordsApp app, CropRecordsClientDB.Company company)
        {
            App = app;
            this.company = company;
            companyName = company.CompanyName;
            RaisePropertyChanged("CompanyName");
            LoadTableHeadings();
            LoadData();
            deleteButtonIsEnabled = false;
            HeaderText = "Fertilizer Limits-" + company.CompanyName;
        }

        /// <summary>
        /// Builds the heading row from a new, empty limit table and the fixed list of eleven crop
        /// names below.
        /// </summary>
        public void LoadTableHeadings()
        {
            var test = new CropRecordsPCL.Models.FertilizerLimitTable();
            // This order sets the order of the heading labels. The labels line up with the data
            // cells only when each stored chart lists its columns in this same order.
            var columns = new List<string>(new[]
            {
                "Canola", "Barley", "Wheat", "Oats", "Flax", "Peas", "Soybeans", "Canaryseed", "Lentils", "Fall Rye",
                "Mustard"
            });
            var t = new CropRecordsPCL.Models.FertilizerLimitChart(test, columns);
            if (t != null)
            {
                var vm = new CompanyFertilizerLimitView_Row_ViewModel();
                vm.LoadHeading(t);
                companyFertilizerLimitViewHeading_Row = vm;
            }
        }

        private string companyName = "";

        /// <summary>
        /// Rebuilds the list with one row per limit record returned for the current company.
        /// </summary>
        public void LoadData()
        {
            CompanyFertilizerLimitViewList.Clear();
            foreach (var flt in CropRecordsClientDB.Company_Manager.CompanyFertilizerLimits(company))
            {
                var vm = new CompanyFertilizerLimitView_Row_ViewModel();

                vm.LoadData(flt, this);
                CompanyFertilizerLimitViewList.Add(vm);
            }
        }

        private ICommand addButtonCommand;

        public ICommand AddButtonCommand
        {
            get { return addButtonCommand ?? (addButtonCommand = new DelegateCommand(AddButtonAction)); }
        }

        /// <summary>
        /// Saves the new record with the company's ID before loading it into a row, so the row
        /// works with a record that is already stored.
        /// </summary>
        public void AddButtonAction()
        {
            var l = CropRecordsClientDB.Company_Manager.CompanyFertilizerLimits(company);
            var vm = new CompanyFertilizerLimitView_Row_ViewModel();
            var cfl = new CropRecordsClientDB.CompanyFertilizerLimit(company.DBInfo)
                { CompanyID = company.CompanyID };
            cfl.Save();
            vm.LoadData(cfl, this);
            CompanyFertilizerLimitViewList.Add(vm);
        }

        private bool deleteButtonIsEnabled;

        public bool DeleteButtonIsEnabled
        {
            set
            {
                deleteButtonIsEnabled = value;
                OnPropertyChanged("DeleteButtonIsEnabled");
            }
            get { return deleteButtonIsEnabled; }
        }

        public ICommand deleteCommand;

        public ICommand DeleteCommand
        {
            get { return deleteCommand ?? (deleteCommand = new DelegateCommand(DeleteCheckViewModel)); }
        }

        /// <summary>
        /// Asks for confirmation first. Records are deleted in a first loop, and the rows are
        /// removed and disposed in a second loop, because removing items from a BindingList while a
        /// foreach is enumerating it would break that enumeration.
        /// </summary>
        void DeleteCheckViewModel()
        {
            if (System.Windows.MessageBox.Show("Are you sure you want to delete!!!", "Confirmation",
                MessageBoxButton.YesNo) == MessageBoxResult.Yes)
            {
                List<CompanyFertilizerLimitView_Row_ViewModel> deletedList =
                    new List<CompanyFertilizerLimitView_Row_ViewModel>();
                foreach (CompanyFertilizerLimitView_Row_ViewModel p in CompanyFertilizerLimitViewList)
                {
                    if (p.IsSelected)
                    {
                        p.companyFertilizerLimit.Delete();
                        deletedList.Add(p);
                    }
                }

                foreach (CompanyFertilizerLimitView_Row_ViewModel p in deletedList)
                {
                    CompanyFertilizerLimitViewList.Remove(p);
                    p.Dispose();
                }


                // No selected rows remain after the removal, so the delete button is disabled
                // here.
                RefreshDeleteButtonIsEnabled();
            }
        }

        /// <summary>
        /// The delete button is enabled when at least one row is selected.
        /// </summary>
        public void RefreshDeleteButtonIsEnabled()
        {
            DeleteButtonIsEnabled =
                CompanyFertilizerLimitViewList.Any(p => p.IsSelected);
        }

        /// <summary>
        /// The heading row is created in LoadTableHeadings, so this expects SetApp to have run
        /// before Dispose is called.
        /// </summary>
        public override void Dispose()
        {
            ViewModelBase_Manager.ClearBindingList(CompanyFertilizerLimitViewList);
            companyFertilizerLimitViewHeading_Row.Dispose();
            base.Dispose();
        }
    }
}
