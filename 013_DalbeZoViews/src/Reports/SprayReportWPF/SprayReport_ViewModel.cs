/*
 * Drives the spray report screen: it lists the farm's spray reports and, for the selected report,
 * builds detail rows of field work orders grouped by crop planting, each with one nested job row
 * per herbicide product. Checkboxes on these rows feed the add, delete and priority-move commands.
 * Each of those commands writes through the spray report or field work order managers and then
 * rebuilds the detail list from the database. All of this state hangs off the base class's
 * ReportRowsSelectedItem and its ReportDetailsList, so every command expects a report to be
 * selected. The three print commands reload the selected report and generate a PDF on a background
 * task while IsPrinting is raised.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using DalbeZo.WPF;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Reports;
using CropRecordsWPF;
using DelegateCommand = CropRecordsWPF.DelegateCommand;

namespace DalbeZo.Views.Reports.SprayReportWPF
{
    /// <summary>
    /// The base class supplies the report list, ReportRowsSelectedItem, the SelectedReportChanged
    /// event and the farm and database context used below. Every entry in ReportDetailsList is cast
    /// to SprayWorkOrder_ViewModel, so only rows built by LoadReportDetailsOnReportRow may go into
    /// that list.
    /// </summary>
    [SRDITransient]
    public class SprayReport_ViewModel : PrintReport_ViewModelBase
    {
        #region CTor and setup.

        /// <summary>
        /// Turns each generated report object into a PDF and opens it. All three print commands use
        /// it.
        /// </summary>
        private readonly ReportsLauncher _reportsLauncher;
        /// <summary>
        /// Each loader builds the data for one printable report from a SprayReport. The herbicide
        /// summary loader takes a collection of reports.
        /// </summary>
        private readonly SprayReportLoader _sprayReportLoader;
        private readonly HerbicideSummaryReportXMLLoader _herbicideSummaryReportXmlLoader;
        private readonly HerbicideUsedReportXMLLoader _herbicideUsedReportXmlLoader;
        /// <summary>
        /// Reads the report's field list, adds work orders to a report and moves a report's work
        /// orders up or down in order.
        /// </summary>
        private readonly SprayReport_Manager _sprayReportManager;

        public SprayReport_ViewModel(CropRecordsApp app, ClientDeviceUser clientDeviceUser, ReportsLauncher reportsLauncher, 
            SprayReportLoader sprayReportLoader, HerbicideSummaryReportXMLLoader herbicideSummaryReportXMLLoader,
            HerbicideUsedReportXMLLoader herbicideUsedReportXMLLoader, SprayReport_Manager sprayReport_Manager)
            : base(app, clientDeviceUser)
        {
            _reportsLauncher = reportsLauncher;
            _sprayReportLoader = sprayReportLoader;
            _herbicideSummaryReportXmlLoader = herbicideSummaryReportXMLLoader;
            _herbicideUsedReportXmlLoader = herbicideUsedReportXMLLoader;
            _sprayReportManager = sprayReport_Manager;
            
            HeaderText = "Spray Report";

            // is this a field specific report.
            IsReportFieldSpecific = false;

            // hide the fields column.
            ShowFieldsColumn = false;

            // Hooks base selection changes so the detail rows are rebuilt for each newly selected
            // report. Dispose removes this hook.
            SelectedReportChanged += SprayReport_ViewModel_SelectedReportChanged;
        }

        /// <summary>
        /// A null selection leaves the previously built detail rows in place and does not clear
        /// them.
        /// </summary>
        private void SprayReport_ViewModel_SelectedReportChanged(object sender, EventArgs e)
        {
            // the report has changed.
            if (ReportRowsSelectedItem != null)
            {
                LoadReportDetailsOnReportRow(ReportRowsSelectedItem);
            }
        }

        /// <summary>
        /// Tells the base class which WPF view renders this view model.
        /// </summary>
        public override Type WPFViewType()
        {
            return typeof (SprayReport_View);
        }

        public override void Dispose()
        {
            // The handler is detached before base disposal so a selection change can no longer
            // trigger a reload on this object.
            SelectedReportChanged -= SprayReport_ViewModel_SelectedReportChanged;
            base.Dispose();
        }

        #endregion

        /// <summary>
        /// Builds one row per spray report of the current farm, with an empty column list. The
        /// creator name is an empty string when the creating farm contact does not exist in the
        /// database.
        /// </summary>
        protected override List<PrintReport_ReportRow> GetReports()
        {
            List<PrintReport_ReportRow> returnVal = new List<PrintReport_ReportRow>();

            List<SprayReport> sprayReports = Farm_Manager.SprayReports(farm);

            foreach (SprayReport sprayReport in sprayReports)
            {
                string createContactName = string.Empty;

                // may be null
                FarmContact createdFarmContact =
                    new FarmContact(dbinfo, sprayReport.CreatedByFarmContactID);
                if (createdFarmContact.ExistsInDatabase)
                {
                    createContactName = createdFarmContact.Contact.FullName;
                }

                // Copies the spray-specific date into the shared ReportDate on the in-memory
                // object. Nothing is saved here.
                sprayReport.ReportDate = sprayReport.SprayReportDate;

                PrintReport_ReportRow printReport_ReportRow = new PrintReport_ReportRow(sprayReport, new List<ListColumn>(),
                    createContactName);
                returnVal.Add(printReport_ReportRow);
            }

            return returnVal;
        }

        /// <summary>
        /// The print commands set this from background task threads, so the change notification is
        /// raised from those threads too.
        /// </summary>
        private bool isPrinting;
        public override bool IsPrinting
        {
            get { return isPrinting; }
            set
            {
                isPrinting = value;
                RaisePropertyChanged(nameof(IsPrinting));
            }
        }

        private bool isCheckedAll;
        /// <summary>
        /// The setter pushes the value onto every detail row's IsChecked. It needs a selected
        /// report, because it reads ReportRowsSelectedItem without a null check.
        /// </summary>
        public bool IsCheckedAll
        {
            get { return isCheckedAll; }
            set
            {
                isCheckedAll = value;
                RaisePropertyChanged(nameof(IsCheckedAll));

                foreach (object o in ReportRowsSelectedItem.ReportDetailsList)
                {
                    ((SprayWorkOrder_ViewModel)o).IsChecked = isCheckedAll;
                }
            }
        }

        private bool isCheckedAllSprayJobs;
        /// <summary>
        /// Sets IsSprayJobChecked on every job row of every detail row, including product rows
        /// after the first one of a work order.
        /// </summary>
        public bool IsCheckedAllSprayJobs
        {
            get { return isCheckedAllSprayJobs; }
            set
            {
                isCheckedAllSprayJobs = value;
                RaisePropertyChanged(nameof(IsCheckedAllSprayJobs));

                foreach (object o in ReportRowsSelectedItem.ReportDetailsList)
                {
                    foreach (SprayWorkOrderJob_ViewModel sprayWorkOrderJob in ((SprayWorkOrder_ViewModel)o).SprayWorkOrderJobs)
                    {
                        sprayWorkOrderJob.IsSprayJobChecked = isCheckedAllSprayJobs;
                    }
                }
            }
        }

        private SprayReportEditor_AddRecommendationsPopup_ViewModel addRecommendationsPopupViewModel;
        public SprayReportEditor_AddRecommendationsPopup_ViewModel AddRecommendationsPopupViewModel
        {
            get { return addRecommendationsPopupViewModel; }
            set
            {
                addRecommendationsPopupViewModel = value;
                RaisePropertyChanged(nameof(AddRecommendationsPopupViewModel));
            }
        }

        /// <summary>
        /// Each read returns a new command. Running it builds a fresh popup view model for the
        /// selected report, wrapped in a new row with no columns and no creator name.
        /// </summary>
        public ICommand AddRecommendationsCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    // report add new from fields on report 
                    // display the popup, ie use the ShowAddRecommendationsPopup
                    PrintReport_ReportRow printReport = new PrintReport_ReportRow(ReportRowsSelectedItem.Report, new List<ListColumn>(), string.Empty);

                    // Replaces any earlier popup view model, and the AddButtonClicked handler is
                    // attached to each new instance.
                    AddRecommendationsPopupViewModel = new SprayReportEditor_AddRecommendationsPopup_ViewModel(App, _clientDeviceUser,
                        farm, printReport);
                    AddRecommendationsPopupViewModel.AddButtonClicked += AddRecommendationsPopupViewModel_AddButtonClicked;

                    AddRecommendationsPopupViewModel.ShowAddRecommendationsPopup = true;
                });
            }
        }

        /// <summary>
        /// Reads the checks the user made in the popup's own selected row, not this view model's.
        /// It gathers the distinct FieldWorkOrderIDs those checks stand for, adds the matching work
        /// orders to this view model's selected report, and rebuilds the detail rows.
        /// </summary>
        private void AddRecommendationsPopupViewModel_AddButtonClicked(object sender, EventArgs e)
        {
            BindingList<object> fieldsOnReport = AddRecommendationsPopupViewModel.ReportRowsSelectedItem.ReportDetailsList;

            // add the work orders to the report.
            List<Guid> recommendationFieldWorkOrderIDsToStay = new List<Guid>();

            // handle crop plantings here.
            foreach (SprayWorkOrder_ViewModel checkedCropPlantingRow in FieldsOnReport_GetSelectedCropPlantings(AddRecommendationsPopupViewModel.ReportRowsSelectedItem))
            {
                // A checked crop-planting row stands for its whole group, meaning every row
                // sharing its CropPlantingGroupID. LoadReportDetailsOnReportRow gives the same
                // group ID to consecutive rows of the same planting.
                foreach (SprayWorkOrder_ViewModel fieldRow in fieldsOnReport.Where(row => ((SprayWorkOrder_ViewModel)row).CropPlantingGroupID == checkedCropPlantingRow.CropPlantingGroupID).ToList())//make a copy
                {
                    // Every job row of a grouped row is taken, whether or not that job row was
                    // checked itself.
                    foreach (SprayWorkOrderJob_ViewModel sprayWorkOrderJob in fieldRow.SprayWorkOrderJobs)
                    {
                        // save for later.
                        if (recommendationFieldWorkOrderIDsToStay.Contains(sprayWorkOrderJob.FieldWorkOrderID) == false)
                        {
                            recommendationFieldWorkOrderIDsToStay.Add(sprayWorkOrderJob.FieldWorkOrderID);
                        }
                    }
                }
            }

            // handle fields here.
            foreach (SprayWorkOrderJob_ViewModel checkedFieldRow in FieldsOnReport_GetSelectedFieldWorkOrders(AddRecommendationsPopupViewModel.ReportRowsSelectedItem))
            {
                // save for later.
                if (recommendationFieldWorkOrderIDsToStay.Contains(checkedFieldRow.FieldWorkOrderID) == false)
                {
                    recommendationFieldWorkOrderIDsToStay.Add(checkedFieldRow.FieldWorkOrderID);
                }
            }

            // add it to the view.
            List<FieldWorkOrder> fieldWorkOrders = new List<FieldWorkOrder>();
            // Each kept ID is loaded as a FieldWorkOrder from the current database context.
            foreach (Guid recommendationFieldWorkOrderIDToStay in recommendationFieldWorkOrderIDsToStay)
            {
                fieldWorkOrders.Add(new FieldWorkOrder(dbinfo, recommendationFieldWorkOrderIDToStay));
            }

            // When nothing is checked, no manager call and no reload happen.
            if (fieldWorkOrders.Count > 0)
            {
                _sprayReportManager.AddFieldWorkOrders((SprayReport) ReportRowsSelectedItem.Report, fieldWorkOrders);
                RefreshFieldsOnReportRow(ReportRowsSelectedItem);
            }
        }

        /// <summary>
        /// True while any crop-planting, job or product checkbox in the detail rows is checked.
        /// UpdateIsItemChecked recomputes it on every ItemCheckChanged.
        /// </summary>
        private bool isItemChecked;
        public bool IsItemChecked
        {
            get { return isItemChecked; }
            set
            {
                isItemChecked = value;
                RaisePropertyChanged(nameof(IsItemChecked));
            }
        }

        /// <summary>
        /// Saves a new, empty spray report for the current farm, marked as created by the current
        /// farm contact. No work orders are attached.
        /// </summary>
        protected override void CreateReport()
        {
            SprayReport newReport = new SprayReport(dbinfo);

            newReport.FarmID = farm.FarmID;
            newReport.CreatedByFarmContactID = farmContact.FarmContactID;

            newReport.Save();
        }

        /// <summary>
        /// Reports of this kind are reported as not copyable, and DuplicateReport below does
        /// nothing.
        /// </summary>
        public override bool IsCopyable
        {
            get { return false; }
        }

        protected override void DuplicateReport(ReportBaseRow report)
        {
            // We cannot copy the fields on the report.
            // force the user to log the report, then pick the fields later.
        }

        /// <summary>
        /// A refresh rebuilds only the detail rows through LoadReportDetailsOnReportRow. The
        /// ReportFields list is not rebuilt by this override.
        /// </summary>
        protected override void RefreshFieldsOnReportRow(PrintReport_ReportRow row)
        {
            LoadReportDetailsOnReportRow(row);
        }

        /// <summary>
        /// Rebuilds row.ReportFields from the manager's field list. It keeps the first name seen
        /// for each FieldID and orders the names with StringNaturalComparer. With no report, the
        /// list ends up empty.
        /// </summary>
        protected void LoadFieldsOnReportRow(PrintReport_ReportRow row)
        {
            Dictionary<Guid, string> fieldsByID = new Dictionary<Guid, string>();

            // Change events are switched off while the list is cleared and refilled, and
            // ResetBindings at the end sends one reset, so bound controls refresh once instead of
            // once per item.
            row.ReportFields.RaiseListChangedEvents = false;
            ViewModelBase_Manager.ClearBindingList(row.ReportFields);

            if (row.Report != null)
            {
                // update all the fields on the report.
                List<(Guid FieldID, string FieldName)> report2Fields =
                    _sprayReportManager.GetFieldList((SprayReport) row.Report);
                
                // Duplicates are removed by FieldID only, so two different fields that share a
                // name both appear.
                foreach ((Guid FieldID, string FieldName) in report2Fields)
                {
                    if (!fieldsByID.ContainsKey(FieldID))
                    {
                        fieldsByID.Add(FieldID, FieldName);
                    }
                }
            }

            // sort no matter what.
            StringNaturalComparer sortOrder = new StringNaturalComparer();
            foreach (string fieldName in fieldsByID.Values.OrderBy(x => x, sortOrder))
            {
                row.ReportFields.Add(fieldName);
            }
            
            row.ReportFields.RaiseListChangedEvents = true;
            row.ReportFields.ResetBindings();
        }

        /// <summary>
        /// Rebuilds ReportDetailsList in the order the manager returns the report's work orders.
        /// Each work order becomes one SprayWorkOrder_ViewModel holding one
        /// SprayWorkOrderJob_ViewModel per product. Consecutive work orders on the same crop
        /// planting share a group ID, and only the first row of each run shows its checkbox.
        /// </summary>
        protected void LoadReportDetailsOnReportRow(PrintReport_ReportRow row)
        {
            row.ReportDetailsList.RaiseListChangedEvents = false;
            ViewModelBase_Manager.ClearBindingList(row.ReportDetailsList);

            if (row.Report != null)
            {
                // The tracking ID starts empty so the first work order opens a new group, unless
                // its planting ID is itself Guid.Empty. The work order tracker starts with a
                // random ID so it cannot match the first work order.
                Guid currentCropPlantingID = Guid.Empty;
                Guid currentCropPlantingGroupID = Guid.NewGuid();
                Guid currentFieldWorkOrderID = Guid.NewGuid();

                List<SprayReportWorkOrder> sprayReportWorkOrders = SprayReport_Manager.SprayReportWorkOrders((SprayReport)row.Report);
                foreach (SprayReportWorkOrder sprayReportWorkOrder in sprayReportWorkOrders)
                {
                    FieldWorkOrder fieldWorkOrder = sprayReportWorkOrder.FieldWorkOrder;
                    CropPlanting cropPlanting = fieldWorkOrder.CropPlanting;

                    bool showCrop = false;

                    // Grouping follows consecutive runs only. Work orders on plantings A, A, B, A
                    // give groups g1, g1, g2, g3, with visible checkboxes on rows 1, 3 and 4, so
                    // planting A ends up in two groups.
                    if (cropPlanting.CropPlantingID != currentCropPlantingID)
                    {
                        currentCropPlantingGroupID = Guid.NewGuid();
                        currentCropPlantingID = cropPlanting.CropPlantingID;
                        showCrop = true;
                    }

                    SprayWorkOrder_ViewModel sprayWorkOrder = new SprayWorkOrder_ViewModel();
                    sprayWorkOrder.CropPlantingSelectedCheckState = HideableCheckBoxStateWPF.UnChecked;
                    sprayWorkOrder.FieldName = cropPlanting.Field.FieldName;
                    sprayWorkOrder.Crop = cropPlanting.CropsAndVarietiesPlantedString();
                    sprayWorkOrder.CropPlantingID = cropPlanting.CropPlantingID;
                    sprayWorkOrder.FieldID = cropPlanting.FieldID;
                    sprayWorkOrder.CropPlantingGroupID = currentCropPlantingGroupID;
                    // Hidden rather than Collapsed keeps the checkbox's layout space, so the rows
                    // stay aligned.
                    sprayWorkOrder.CheckVisibility = showCrop ? Visibility.Visible : Visibility.Hidden;
                    // details on the spray job.
                    sprayWorkOrder.SprayReportWorkOrderID = sprayReportWorkOrder.SprayReportWorkOrderID;
                    // Every crop row and job row reports checkbox changes here, so IsItemChecked
                    // stays current.
                    sprayWorkOrder.ItemCheckChanged += ItemCheckChanged;

                    // store the combined data for this field work order
                    row.ReportDetailsList.Add(sprayWorkOrder);

                    // store herbicide information here.
                    List<FieldWorkOrderProduct> fieldWorkOrderProducts = FieldWorkOrder_Manager.FieldWorkOrderProducts(fieldWorkOrder);

                    // A work order with no products gets a crop row but no job rows.
                    foreach (FieldWorkOrderProduct product in fieldWorkOrderProducts)
                    {
                        bool showJob = false;
                        // Only the first product row of each work order shows the job checkbox,
                        // date and window. For a work order with three products, rows two and
                        // three get a Hidden checkbox and empty date and window text. The Saved
                        // properties still hold the real values.
                        if (currentFieldWorkOrderID != sprayReportWorkOrder.FieldWorkOrderID)
                        {
                            currentFieldWorkOrderID = sprayReportWorkOrder.FieldWorkOrderID;
                            showJob = true;
                        }

                        SprayWorkOrderJob_ViewModel sprayWorkOrderJob = new SprayWorkOrderJob_ViewModel()
                        {
                            FirstOfFieldWorkOrderProduct = showJob,
                            SprayJobSelectedState = showJob ? HideableCheckBoxStateWPF.UnChecked : HideableCheckBoxStateWPF.Hidden,
                            SprayJobDateSaved = fieldWorkOrder.WorkOrderDate.ToLocalTime().ToString("ddd, MMM d, yyyy"),
                            WindowSaved = fieldWorkOrder.WindowText
                        };
                        sprayWorkOrderJob.SprayJobDate = showJob ? sprayWorkOrderJob.SprayJobDateSaved : string.Empty;
                        sprayWorkOrderJob.Window = showJob ? sprayWorkOrderJob.WindowSaved : string.Empty;
                        // The product-level checkbox appears only when the work order has more
                        // than one product. With one product it stays hidden.
                        sprayWorkOrderJob.FieldWorkOrderProductSelectedState = fieldWorkOrderProducts.Count > 1 ? HideableCheckBoxStateWPF.UnChecked : HideableCheckBoxStateWPF.Hidden;
                        sprayWorkOrderJob.Product = product.HerbicideName; //herbicide name 
                        // A rate of 1.5 with RateType "L/ac" displays as "1.5 L/ac".
                        sprayWorkOrderJob.Rate = product.Rate + " " + product.RateType;
                        sprayWorkOrderJob.SprayReportWorkOrderID = sprayReportWorkOrder.SprayReportWorkOrderID;
                        sprayWorkOrderJob.FieldWorkOrderID = sprayReportWorkOrder.FieldWorkOrderID;
                        sprayWorkOrderJob.FieldWorkOrderProductID = product.FieldWorkOrderProductID;
                        sprayWorkOrderJob.CropPlantingID = cropPlanting.CropPlantingID;

                        sprayWorkOrderJob.ItemCheckChanged += ItemCheckChanged;

                        sprayWorkOrder.SprayWorkOrderJobs.Add(sprayWorkOrderJob);
                    }
                }
            }

            row.ReportDetailsList.RaiseListChangedEvents = true;
            row.ReportDetailsList.ResetBindings();
        }

        /// <summary>
        /// Every checkbox change on any row recomputes IsItemChecked.
        /// </summary>
        private void ItemCheckChanged(object sender, EventArgs e)
        {
            UpdateIsItemChecked();
        }

        /// <summary>
        /// Returns the detail rows whose crop-planting checkbox is checked, in list order.
        /// </summary>
        private List<SprayWorkOrder_ViewModel> FieldsOnReport_GetSelectedCropPlantings(
            PrintReport_ReportRow reportRowsSelectedItem)
        {
            return reportRowsSelectedItem.ReportDetailsList
                .Where(row => ((SprayWorkOrder_ViewModel)row).IsChecked).Cast<SprayWorkOrder_ViewModel>().ToList();
        }

        /// <summary>
        /// Returns, in list order, every job row marked IsSprayJobChecked. Several of them may
        /// belong to the same work order.
        /// </summary>
        private List<SprayWorkOrderJob_ViewModel> FieldsOnReport_GetSelectedFieldWorkOrders(PrintReport_ReportRow reportRowsSelectedItem)
        {
            List<SprayWorkOrderJob_ViewModel> returnVal = new List<SprayWorkOrderJob_ViewModel>();

            foreach (object row in reportRowsSelectedItem.ReportDetailsList)
            {
                IEnumerable<SprayWorkOrderJob_ViewModel> spwos = ((SprayWorkOrder_ViewModel) row).SprayWorkOrderJobs.Where(row => row.IsSprayJobChecked);
                returnVal.AddRange(spwos);
            }

            return returnVal;
        }

        /// <summary>
        /// Same as above, but for product-level checks, and always reads the current
        /// ReportRowsSelectedItem.
        /// </summary>
        private List<SprayWorkOrderJob_ViewModel> FieldsOnReport_GetSelectedFieldWorkOrderProducts()
        {
            List<SprayWorkOrderJob_ViewModel> returnVal = new List<SprayWorkOrderJob_ViewModel>();

            foreach (object row in ReportRowsSelectedItem.ReportDetailsList)
            {
                IEnumerable<SprayWorkOrderJob_ViewModel> spwos = ((SprayWorkOrder_ViewModel)row).SprayWorkOrderJobs.Where(row => row.IsFieldWorkOrderProductChecked);
                returnVal.AddRange(spwos);
            }

            return returnVal;
        }

        /// <summary>
        /// Each read returns a new command. Running it starts a thread-pool task so the UI thread
        /// is not blocked while the PDF is produced. The finally block clears IsPrinting even when
        /// loading or printing throws.
        /// </summary>
        public ICommand PrintHerbicideUsedReportCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    System.Threading.Tasks.Task task = new System.Threading.Tasks.Task(() =>
                    {
                        try
                        {
                            // get a fresh copy of the report.
                            IsPrinting = true;
                            SprayReport sprayReport = (SprayReport)ReportRowsSelectedItem.Report;
                            // Reload pulls the report's current state from the database before the
                            // printable data is built.
                            sprayReport.Reload();

                            HerbicideUsedReportXML newReport = _herbicideUsedReportXmlLoader.LoadReport(sprayReport);
                            _reportsLauncher.PrintAndLaunchPDF(newReport);
                        }
                        finally
                        {
                            // set the flag to false when done.
                            IsPrinting = false;
                        }
                    });
                    task.Start();
                });
            }
        }

        public ICommand PrintHerbicideSummaryReportCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    System.Threading.Tasks.Task task = new System.Threading.Tasks.Task(() =>
                    {
                        try
                        {
                            // get a fresh copy of the report.
                            IsPrinting = true;
                            SprayReport sprayReport = (SprayReport)ReportRowsSelectedItem.Report;
                            sprayReport.Reload();

                            // The summary loader takes a collection, so the single report is
                            // passed as a one-element collection.
                            HerbicideSummaryReportXML herbicideSummaryReport = _herbicideSummaryReportXmlLoader.LoadReport([sprayReport]);
                            _reportsLauncher.PrintAndLaunchPDF(herbicideSummaryReport);
                        }
                        finally
                        {
                            // set the flag to false when done.
                            IsPrinting = false;
                        }
                    });
                    task.Start();
                });
            }
        }

        public ICommand PrintSprayReportCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    System.Threading.Tasks.Task task = new System.Threading.Tasks.Task(() =>
                    {
                        try
                        {
                            // get a fresh copy of the report.
                            IsPrinting = true;
                            SprayReport sprayReport = (SprayReport)ReportRowsSelectedItem.Report;
                            sprayReport.Reload();

                            SprayReportXML sprayReportXML = _sprayReportLoader.LoadReport(sprayReport);
                            _reportsLauncher.PrintAndLaunchPDF(sprayReportXML);
                        }
                        finally
                        {
                            // set the flag to false when done.
                            IsPrinting = false;
                        }
                    });
                    task.Start();
                });
            }
        }

        /// <summary>
        /// Deletion runs only after the user answers Yes in the confirmation box. Any other answer
        /// leaves the report unchanged.
        /// </summary>
        public ICommand DeleteItemsCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    if (MessageBox.Show("Are you sure you want to remove these items from the report?",
                        "Confirm delete.", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                    {
                        DeleteField();
                    }
                });
            }
        }

        /// <summary>
        /// Deletes the SprayReportWorkOrder record behind each checked job row, and behind every
        /// job row of each checked crop-planting group. It then rebuilds the detail rows.
        /// Product-level checks play no part here, and nothing happens when no report is selected.
        /// </summary>
        private void DeleteField()
        {
            BindingList<object> fieldsOnReport = ReportRowsSelectedItem.ReportDetailsList;
            SprayReport report = (SprayReport)ReportRowsSelectedItem.Report;

            if (report != null)
            {
                bool somethingChanged = false;

                // handle individual fields here.
                foreach (SprayWorkOrderJob_ViewModel checkedFieldRow in FieldsOnReport_GetSelectedFieldWorkOrders(ReportRowsSelectedItem)) //make a copy
                {
                    // remove it.
                    SprayReportWorkOrder sprayReportWorkOrder =
                       new SprayReportWorkOrder(report.DBInfo, checkedFieldRow.SprayReportWorkOrderID);
                    sprayReportWorkOrder.Delete();

                    somethingChanged = true;
                }

                // handle crop plantings here.
                foreach (SprayWorkOrder_ViewModel checkedCropPlantingRow in FieldsOnReport_GetSelectedCropPlantings(ReportRowsSelectedItem))
                {
                    // ToList takes a snapshot of the group's rows before any records are deleted.
                    foreach (SprayWorkOrder_ViewModel fieldRow in fieldsOnReport.Where(row => ((SprayWorkOrder_ViewModel)row).CropPlantingGroupID == checkedCropPlantingRow.CropPlantingGroupID).ToList())//make a copy
                    {
                        // delete all the sprayrecordworkorders.
                        foreach (SprayWorkOrderJob_ViewModel sprayWorkOrderJob in fieldRow.SprayWorkOrderJobs)
                        {
                            // remove it.
                            SprayReportWorkOrder sprayReportWorkOrder =
                                new SprayReportWorkOrder(report.DBInfo, sprayWorkOrderJob.SprayReportWorkOrderID);
                            sprayReportWorkOrder.Delete();

                            somethingChanged = true;
                        }
                    }
                }

                // The rebuild is skipped when no record was deleted.
                if (somethingChanged)
                {
                    RefreshFieldsOnReportRow(ReportRowsSelectedItem);
                }
            }
        }

        /// <summary>
        /// Each read returns a new command bound to the move method.
        /// </summary>
        public ICommand MoveUpInPriorityCommand
        {
            get { return new DelegateCommand(MoveUpInPriority); }
        }

        public ICommand MoveDownInPriorityCommand
        {
            get { return new DelegateCommand(MoveDownInPriority); }

        }

        /// <summary>
        /// The rebuild creates new row view models with every box unchecked, so this re-checks the
        /// job rows of the moved work orders by FieldWorkOrderID. Only job rows whose checkbox is
        /// visible are checked, which means the first product row of each work order.
        /// </summary>
        private void RefreshSelection(List<Guid> selectedFieldWorkOrderIDs)
        {
            foreach (object row in ReportRowsSelectedItem.ReportDetailsList)
            {
                foreach (SprayWorkOrderJob_ViewModel sprayWorkOrderJob in ((SprayWorkOrder_ViewModel)row).SprayWorkOrderJobs)
                {
                    // we're selecting on the spray job level.
                    if (selectedFieldWorkOrderIDs.Any(x => x == sprayWorkOrderJob.FieldWorkOrderID)
                        && sprayWorkOrderJob.SprayJobSelectedState != HideableCheckBoxStateWPF.Hidden)
                    {
                        sprayWorkOrderJob.SprayJobSelectedState = HideableCheckBoxStateWPF.Checked;
                    }
                }
            }
        }

        /// <summary>
        /// Scans the rows and stops at the first checked crop-planting row, job checkbox or product
        /// checkbox. The inner break exits only the job loop, which is why the flag is tested again
        /// to leave the outer loop.
        /// </summary>
        private void UpdateIsItemChecked()
        {
            bool isItemChecked = false;

            foreach (object row in ReportRowsSelectedItem.ReportDetailsList)
            {
                if (((SprayWorkOrder_ViewModel)row).IsChecked)
                {
                    isItemChecked = true;
                    break;
                }

                foreach (SprayWorkOrderJob_ViewModel sprayWorkOrderJob in ((SprayWorkOrder_ViewModel)row).SprayWorkOrderJobs)
                {
                    if (sprayWorkOrderJob.IsSprayJobChecked || sprayWorkOrderJob.IsFieldWorkOrderProductChecked)
                    {
                        isItemChecked = true;
                        break;
                    }
                }

                if (isItemChecked)
                {
                    break;
                }
            }

            IsItemChecked = isItemChecked;
        }

        #region Top Priority

        /// <summary>
        /// First, each checked crop-planting group is expanded by marking every job row in that
        /// group as checked, so the job-level pass picks them up. Each distinct checked work order
        /// is then moved up once, working from the top of the list down. Next, each checked product
        /// is moved up within its own work order. Finally the rows are rebuilt and the moved work
        /// orders are re-selected.
        /// </summary>
        private void MoveUpInPriority()
        {
            BindingList<object> fieldsOnReport = ReportRowsSelectedItem.ReportDetailsList;
            SprayReport report = (SprayReport)ReportRowsSelectedItem.Report;

            // handle crop plantings here.
            foreach (SprayWorkOrder_ViewModel checkedCropPlantingRow in FieldsOnReport_GetSelectedCropPlantings(ReportRowsSelectedItem))
            {
                foreach (SprayWorkOrderJob_ViewModel sprayWorkOrderJob in fieldsOnReport
                    .Where(row => ((SprayWorkOrder_ViewModel)row).CropPlantingGroupID == checkedCropPlantingRow.CropPlantingGroupID)
                    .SelectMany(row => ((SprayWorkOrder_ViewModel)row).SprayWorkOrderJobs).ToList())
                {
                    sprayWorkOrderJob.IsSprayJobChecked = true;
                }
            }

            List<Guid> selectedFieldWorkOrderIDs = new List<Guid>();

            // handle individual fields here.
            foreach (SprayWorkOrderJob_ViewModel checkedFieldRow in FieldsOnReport_GetSelectedFieldWorkOrders(ReportRowsSelectedItem)) //make a copy
            {
                // If a work order has three products, the group expansion marks all three job
                // rows. This check makes sure only one MoveUp call is made for that work order.
                if (selectedFieldWorkOrderIDs.Contains(checkedFieldRow.FieldWorkOrderID))
                {
                    continue;
                }
                selectedFieldWorkOrderIDs.Add(checkedFieldRow.FieldWorkOrderID);
                
                SprayReportWorkOrder sprayReportWorkOrder =
                    new SprayReportWorkOrder(report.DBInfo, checkedFieldRow.SprayReportWorkOrderID);
                _sprayReportManager.MoveUp(report, sprayReportWorkOrder);
            }

            // but all products are moved.
            foreach (SprayWorkOrderJob_ViewModel sprayWorkOrderFieldProduct in FieldsOnReport_GetSelectedFieldWorkOrderProducts())
            {
                // move up all the rows here.
                FieldWorkOrderProduct product =
                    new FieldWorkOrderProduct(report.DBInfo, sprayWorkOrderFieldProduct.FieldWorkOrderProductID);
                // A product moves only within the product order of its own work order, not across
                // work orders.
                FieldWorkOrder_Manager.MoveProductUp(new FieldWorkOrder(report.DBInfo, sprayWorkOrderFieldProduct.FieldWorkOrderID), product);
            }

            // The rebuild must come before RefreshSelection, because the rebuild replaces the row
            // view models and drops every check.
            RefreshFieldsOnReportRow(ReportRowsSelectedItem);

            RefreshSelection(selectedFieldWorkOrderIDs);
        }

        /// <summary>
        /// Mirrors MoveUpInPriority, except that the selected work orders and products are
        /// processed from the bottom of the list up.
        /// </summary>
        private void MoveDownInPriority()
        {
            BindingList<object> fieldsOnReport = ReportRowsSelectedItem.ReportDetailsList;
            SprayReport report = (SprayReport)ReportRowsSelectedItem.Report;

            // handle crop plantings here.
            foreach (SprayWorkOrder_ViewModel checkedCropPlantingRow in FieldsOnReport_GetSelectedCropPlantings(ReportRowsSelectedItem))
            {
                foreach (SprayWorkOrderJob_ViewModel sprayWorkOrderJob in fieldsOnReport.Where(row => ((SprayWorkOrder_ViewModel)row).CropPlantingGroupID == checkedCropPlantingRow.CropPlantingGroupID)
                    .SelectMany(row => ((SprayWorkOrder_ViewModel)row).SprayWorkOrderJobs).ToList())
                {
                    sprayWorkOrderJob.IsSprayJobChecked = true;
                }
            }

            List<Guid> selectedFieldWorkOrderIDs = new List<Guid>();

            // handle individual fields here.
            foreach (SprayWorkOrderJob_ViewModel checkedFieldRow in FieldsOnReport_GetSelectedFieldWorkOrders(ReportRowsSelectedItem).ToArray().Reverse()) //make a copy
            {
                if (selectedFieldWorkOrderIDs.Contains(checkedFieldRow.FieldWorkOrderID))
                {
                    continue;
                }
                selectedFieldWorkOrderIDs.Add(checkedFieldRow.FieldWorkOrderID);
                
                SprayReportWorkOrder sprayReportWorkOrder =
                    new SprayReportWorkOrder(report.DBInfo, checkedFieldRow.SprayReportWorkOrderID);
                _sprayReportManager.MoveDown(report, sprayReportWorkOrder);
            }

            // but all products are moved.
            foreach (SprayWorkOrderJob_ViewModel sprayWorkOrderFieldProduct in FieldsOnReport_GetSelectedFieldWorkOrderProducts().ToArray().Reverse())
            {
                // move down all the rows here.
                FieldWorkOrderProduct product =
                    new FieldWorkOrderProduct(report.DBInfo, sprayWorkOrderFieldProduct.FieldWorkOrderProductID);
                // Checked products are likewise handled last first, each moving down within its
                // own work order.
                FieldWorkOrder_Manager.MoveProductDown(new FieldWorkOrder(report.DBInfo, sprayWorkOrderFieldProduct.FieldWorkOrderID), product);
            }

            RefreshFieldsOnReportRow(ReportRowsSelectedItem);

            // The same re-selection as in MoveUpInPriority is applied after the rebuild, so the
            // moved work orders stay checked.
            RefreshSelection(selectedFieldWorkOrderIDs);
        }

        #endregion
    }
}
