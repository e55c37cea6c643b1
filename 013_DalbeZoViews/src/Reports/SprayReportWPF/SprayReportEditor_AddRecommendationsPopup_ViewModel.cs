/*
 * Builds the rows of a popup that lists spray work orders not yet on a spray report, and keeps the
 * popup's flags in step with the user's check boxes. RefreshAvailableRecommendations clears the
 * selected report row's ReportDetailsList and refills it. Each work order that has products
 * becomes a parent row, with one child row per product. Every parent row's ItemCheckChanged event
 * runs UpdateIsItemChecked, which sets IsItemChecked when any parent or child box is ticked. The
 * "check all" properties push a value down into the rows. Closing or adding hides the popup, and
 * adding also raises AddButtonClicked.
 */
using CropRecordsClientDB;
using CropRecordsWPF;
using System;
using System.Collections.Generic;
using System.Windows.Input;

namespace DalbeZo.Views.Reports.SprayReportWPF
{
    public class SprayReportEditor_AddRecommendationsPopup_ViewModel : ViewModelBase
    {
        /// <summary>
        /// Backs IsItemChecked and is true while at least one work order row or product row is
        /// ticked.
        /// </summary>
        private bool isItemChecked = false;
        public bool ShowAddRecommendationsPopup
        {
            get
            {
                return showAddRecommendationsPopup;
            }
            set
            {
                showAddRecommendationsPopup = value;
                this.RaisePropertyChanged("ShowAddRecommendationsPopup");
            }
        }
        /// <summary>
        /// Runs whenever a work order row reports a check change, because
        /// RefreshAvailableRecommendations subscribes it on every row it creates.
        /// </summary>
        void ItemCheckChanged(object sender, EventArgs e)
        {
            UpdateIsItemChecked();
        }
        public event EventHandler AddButtonClicked;
        protected void RaiseAddButtonClicked(EventArgs e)
        {
            AddButtonClicked?.Invoke(this, e);
        }
        /// <summary>
        /// Scans parent rows in order and stops at the first hit. A ticked parent counts at once.
        /// Otherwise the parent's product rows count if either their spray job box or their product
        /// box is ticked. An empty list gives false.
        /// </summary>
        private void UpdateIsItemChecked()
        {
            bool someJobChecked = false;

            foreach (SprayWorkOrder_ViewModel row in ReportRowsSelectedItem.ReportDetailsList)
            {
                if (row.IsChecked == true)
                {
                    someJobChecked = true;
                    break;
                }
                else
                {
                    foreach (SprayWorkOrderJob_ViewModel recomRow in row.SprayWorkOrderJobs)
                    {
                        if (recomRow.IsSprayJobChecked == true || recomRow.IsFieldWorkOrderProductChecked == true)
                        {
                            someJobChecked = true;
                            break;
                        }
                    }
                    if (someJobChecked == true)
                    {
                        break;
                    }
                }
            }

            this.IsItemChecked = someJobChecked;
        }
        public bool IsItemChecked
        {
            get
            {
                return isItemChecked;
            }
            set
            {
                isItemChecked = value;
                this.RaisePropertyChanged("IsItemChecked");
            }
        }
        /// <summary>
        /// The farm and the report row are stored before the refresh, because
        /// RefreshAvailableRecommendations reads this.farm and fills
        /// ReportRowsSelectedItem.ReportDetailsList.
        /// </summary>
        public SprayReportEditor_AddRecommendationsPopup_ViewModel(CropRecordsApp app, ClientDeviceUser clientDeviceUser, CropRecordsClientDB.Farm_Desktop farm, PrintReport_ReportRow reportRowsSelectedItem) : base()
        {
            this.App = app;
            this.farm = farm;
            this.dbinfo = farm.DBInfo;

            this.ReportRowsSelectedItem = reportRowsSelectedItem;

            RefreshAvailableRecommendations();
        }

        private PrintReport_ReportRow reportRowSelectedItem;
        private CropRecordsClientDB.Farm_Desktop farm;
        private CropRecordsClientDB.DBInfo dbinfo;
        public PrintReport_ReportRow ReportRowsSelectedItem
        {
            get
            {
                return reportRowSelectedItem;
            }
            set
            {
                reportRowSelectedItem = value;
                this.RaisePropertyChanged("ReportRowsSelectedItem");
            }
        }
        private bool showAddRecommendationsPopup;
        private bool includeRecommendationsOnDeletedReports;
        /// <summary>
        /// Changing this flag rebuilds the list at once, so that work orders from deleted reports
        /// appear or disappear.
        /// </summary>
        public bool IncludeRecommendationsOnDeletedReports
        {
            get
            {
                return includeRecommendationsOnDeletedReports;
            }
            set
            {
                includeRecommendationsOnDeletedReports = value;
                this.RaisePropertyChanged("IncludeRecommendationsOnDeletedReports");

                RefreshAvailableRecommendations();
            }
        }
        /// <summary>
        /// Turning off list-change events stops a notification for every single add. The single
        /// ResetBindings at the end then redraws the bound controls once.
        /// </summary>
        public void RefreshAvailableRecommendations()
        {
            ReportRowsSelectedItem.ReportDetailsList.RaiseListChangedEvents = false;
            CropRecordsWPF.ViewModelBase_Manager.ClearBindingList(ReportRowsSelectedItem.ReportDetailsList);
            // This tracks the crop planting ID of the previous parent row, so that consecutive
            // work orders for one planting form a group.
            Guid currentFieldID = Guid.Empty;
            Guid currentGroupID = Guid.NewGuid();

            List<FieldWorkOrder> fieldWorkOrders;
            fieldWorkOrders = CropRecordsClientDB.Farm_Manager.GetSprayWorkOrdersNotOnSprayReport(this.farm, IncludeRecommendationsOnDeletedReports);

            foreach (FieldWorkOrder fieldWorkOrder in fieldWorkOrders)
            {
                List<FieldWorkOrderProduct> fieldWorkOrderProducts = CropRecordsClientDB.FieldWorkOrder_Manager.FieldWorkOrderProducts(fieldWorkOrder);
                // Work orders with no products get no row and leave the grouping state untouched.
                if (fieldWorkOrderProducts.Count > 0)
                {
                    CropPlanting cropPlanting = fieldWorkOrder.CropPlanting;
                    string fieldName = cropPlanting.Field.FieldName;
                    Guid fieldID = cropPlanting.FieldID;
                    string window = fieldWorkOrder.WindowText;

                    bool firstFieldRow = false; // If row is for the first crop planting in List

                    // A new group starts only when the planting differs from the previous row's.
                    // For example, orders for plantings P1, P1, P2 give groups G1, G1, G2, and
                    // only the first P1 row and the P2 row show a check box. A later order for P1
                    // would start a new group.
                    if (cropPlanting.CropPlantingID != currentFieldID)
                    {
                        currentGroupID = Guid.NewGuid();
                        currentFieldID = cropPlanting.CropPlantingID;
                        firstFieldRow = true;
                    }

                    SprayWorkOrder_ViewModel vm_sprayWorkOrder = new SprayWorkOrder_ViewModel()
                    {
                        CropPlantingSelectedCheckState = HideableCheckBoxStateWPF.UnChecked,
                        FieldName = fieldName,
                        Crop = cropPlanting.CropsAndVarietiesPlantedString(),
                        CropPlantingID = cropPlanting.CropPlantingID,
                        FieldID = cropPlanting.FieldID,
                        CropPlantingGroupID = currentGroupID,
                        CheckVisibility = firstFieldRow ? System.Windows.Visibility.Visible : System.Windows.Visibility.Hidden,
                    };

                    vm_sprayWorkOrder.ItemCheckChanged += ItemCheckChanged;

                    ReportRowsSelectedItem.ReportDetailsList.Add(vm_sprayWorkOrder);

                    // Only the first product row of a work order shows the date, the window and a
                    // ticked spray job box. Later product rows hide the box and blank those texts,
                    // but keep them in the Saved properties.
                    bool firstRecomRow = true;
                    foreach (FieldWorkOrderProduct fieldWorkOrderProduct in fieldWorkOrderProducts)
                    {
                        SprayWorkOrderJob_ViewModel vm_sprayWorkOrderJob = new SprayWorkOrderJob_ViewModel()
                        {
                            FirstOfFieldWorkOrderProduct = firstRecomRow,
                            SprayJobSelectedState = firstRecomRow ? HideableCheckBoxStateWPF.Checked : HideableCheckBoxStateWPF.Hidden,
                            SprayJobDateSaved = fieldWorkOrder.WorkOrderDate.ToLocalTime().ToString("ddd, MMM d, yyyy"),
                            WindowSaved = fieldWorkOrder.WindowText,
                        };
                        vm_sprayWorkOrderJob.SprayJobDate = firstRecomRow ? vm_sprayWorkOrderJob.SprayJobDateSaved : "";
                        vm_sprayWorkOrderJob.Window = firstRecomRow ? vm_sprayWorkOrderJob.WindowSaved : "";
                        vm_sprayWorkOrderJob.FieldWorkOrderProductSelectedState = HideableCheckBoxStateWPF.Hidden;
                        vm_sprayWorkOrderJob.Product = fieldWorkOrderProduct.HerbicideName;
                        vm_sprayWorkOrderJob.Rate = fieldWorkOrderProduct.Rate + " " + fieldWorkOrderProduct.RateType;
                        vm_sprayWorkOrderJob.FieldWorkOrderID = fieldWorkOrder.FieldWorkOrderID;
                        vm_sprayWorkOrderJob.FieldWorkOrderProductID = fieldWorkOrderProduct.FieldWorkOrderProductID;
                        vm_sprayWorkOrderJob.CropPlantingID = cropPlanting.CropPlantingID;

                        vm_sprayWorkOrder.SprayWorkOrderJobs.Add(vm_sprayWorkOrderJob);
                        firstRecomRow = false;
                    }
                }
            }
            // This turns events back on before the reset, so that the bound controls see the
            // rebuilt list.
            ReportRowsSelectedItem.ReportDetailsList.RaiseListChangedEvents = true;
            ReportRowsSelectedItem.ReportDetailsList.ResetBindings();
        }

        private bool isCheckedAll;
        public bool IsCheckedAll
        {
            get
            {
                return isCheckedAll;
            }
            // Copies the value onto every parent row's IsChecked, but not onto the product rows.
            set
            {
                isCheckedAll = value;
                this.RaisePropertyChanged("IsCheckedAll");

                foreach (SprayWorkOrder_ViewModel row in ReportRowsSelectedItem.ReportDetailsList)
                {
                    row.IsChecked = isCheckedAll;
                }
            }
        }
        private bool isCheckedAllSprayJobs;
        public bool IsCheckedAllSprayJobs
        {
            get
            {
                return isCheckedAllSprayJobs;
            }
            // Sets IsSprayJobChecked on every product row of every parent row. Product check boxes
            // are left as they are.
            set
            {
                isCheckedAllSprayJobs = value;
                this.RaisePropertyChanged("IsCheckedAllSprayJobs");

                foreach (SprayWorkOrder_ViewModel row in ReportRowsSelectedItem.ReportDetailsList)
                {
                    foreach (SprayWorkOrderJob_ViewModel recomRow in row.SprayWorkOrderJobs)
                    {
                        recomRow.IsSprayJobChecked = isCheckedAllSprayJobs;
                    }
                }
            }
        }
        /// <summary>
        /// Each read of the property builds a new command. Running it only hides the popup.
        /// </summary>
        public ICommand ClosePopupCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    ShowAddRecommendationsPopup = false;
                });
            }
        }
        public ICommand AddRecommendationsCommand
        {
            get
            {
                // The popup is hidden before AddButtonClicked subscribers are notified.
                return new DelegateCommand(() =>
                {
                    ShowAddRecommendationsPopup = false;
                    RaiseAddButtonClicked(new EventArgs());
                });
            }
        }
    }
}
