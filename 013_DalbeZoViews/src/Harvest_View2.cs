/*
 * Shows one farm's harvesting work for a chosen crop year, either as a checkbox list of field
 * plantings or as a hosted WPF work-order viewer, both docked to fill the control so that only the
 * visible one shows. SetAPP must run first: it stores the app and calls RefreshData, which
 * rebuilds the farm, fills the crop-year combo and picks the view from
 * NavigationState.WorkOrderViewListType. Toolbar handlers write the crop year, view type and job
 * status back into NavigationState and refresh. Double-clicking a row or selecting a work order
 * saves the navigation state, then opens the crop planting view. Report items build XML exporters
 * through the current user's service provider.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DalbeZo.Views.FarmView;
using DalbeZo.Views.MainWPF.TabbedView;
using DalbeZo.Views.FarmView.WorkOrderViewer2;
using CropRecordsClientDB;
using CropRecordsPCL.Models;
using CropRecordsPCL.Reports;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views
{
    public partial class Harvest_View2 : Farm_UserControl
    {
        private CropRecordsApp _App;
        private Farm_Desktop _Farm = null;

        public override void SetAPP(CropRecordsApp App, CRUserControl Parent)
        {
            _App = App;
            // Both viewers fill the same area; RefreshByFieldsListView and RefreshWorkOrderData
            // switch Visible to choose which one is seen.
            listViewFieldOperationFieldWorkFields.Dock = DockStyle.Fill;
            elementHost1.Dock = DockStyle.Fill;
            RefreshData();
        }

        /// <summary>
        /// Flipped by both filter menu items; passed negated to the planting query, so false lists
        /// only the fields the query treats as unharvested.
        /// </summary>
        private bool ShowAllFields = true;

        /// <summary>
        /// Held true inside RefreshData so that repopulating the crop-year combo does not run its
        /// handler, which would call RefreshData again. The view combo's handler does not check
        /// this flag.
        /// </summary>
        private bool InhibitComboBoxCropYearChanges = false;

        public Harvest_View2()
        {
            InitializeComponent();
        }

        public void PopulateCropYearTextBox(Farm_Desktop farm)
        {
            toolStripComboBoxCropYear.Items.Clear();
            var cropYearsPlanted = Farm_Manager.CropYearsPlanted(farm);
            int toSelect = 0;
            foreach (int cropYear in cropYearsPlanted)
            {
                toolStripComboBoxCropYear.Items.Add(cropYear);
            }
            // The navigation crop year wins if the farm planted in it, otherwise the first listed
            // year. For example, years [2023, 2024] with navigation year 2022 selects 2023; no
            // years leaves toSelect at 0 and the text empty.
            if (cropYearsPlanted.Contains(_App.NavigationState.CropYear))
            {
                toSelect = _App.NavigationState.CropYear;
            }
            else if (cropYearsPlanted.Count > 0)
            {
                toSelect = cropYearsPlanted[0];
            }

            toolStripComboBoxCropYear.Text = toSelect == 0 ? "" : toSelect.ToString();
        }

        public override void RefreshData()
        {
            InhibitComboBoxCropYearChanges = true;
            // The farm is rebuilt on every refresh from the selected user's database info and the
            // navigation farm ID.
            _Farm = new Farm_Desktop(_App.Data.SelectedClientDeviceUser.dbinfo, _App.NavigationState.FarmID);
            PopulateCropYearTextBox(_Farm);
            // A list type outside these three cases leaves the view combo text and both viewers
            // unchanged.
            if (_App.NavigationState.WorkOrderViewListType == WorkOrderViewListType.Fields)
            {
                toolStripComboBoxView.Text = "View All Fields";
                RefreshByFieldsListView();
            }
            else if (_App.NavigationState.WorkOrderViewListType == WorkOrderViewListType.CompletedWorkOrders)
            {
                toolStripComboBoxView.Text = "View Completed Jobs";
                RefreshWorkOrderData();
            }
            else if (_App.NavigationState.WorkOrderViewListType == WorkOrderViewListType.OpenWorkOrders)
            {
                toolStripComboBoxView.Text = "View Open Jobs";
                RefreshWorkOrderData();
            }
            InhibitComboBoxCropYearChanges = false;
        }

        private void RefreshByFieldsListView()
        {
            listViewFieldOperationFieldWorkFields.Visible = true;
            elementHost1.Visible = false;
            listViewFieldOperationFieldWorkFields.Items.Clear();
            int cropYear = DateTime.Now.Year;
            // On a parse failure, such as empty text, TryParse sets cropYear to 0, so the
            // current-year default does not survive.
            _ = int.TryParse(toolStripComboBoxCropYear.Text, out cropYear);
            foreach (CropPlantingHarvestStatusStruct cp in Farm_Manager.GetCropPlantingsForCropYearWithHarvestStatus(_Farm, cropYear, !ShowAllFields))
            {
                // Subitems are added in column order: Year, Field, Crop, Status, WorkOrders.
                ListViewItem listItem = new ListViewItem();
                listItem.Text = cropYear.ToString();
                // The double-click handler reads the planting ID back from this Tag.
                listItem.Tag = cp;
                ListViewItem.ListViewSubItem listViewFieldItem = new ListViewItem.ListViewSubItem();
                listViewFieldItem.Text = cp.FieldName;
                listItem.SubItems.Add(listViewFieldItem);
                ListViewItem.ListViewSubItem listViewCropItem = new ListViewItem.ListViewSubItem();
                listViewCropItem.Text = cp.CropsAndVarietiesPlantedString;
                listItem.SubItems.Add(listViewCropItem);
                ListViewItem.ListViewSubItem listViewStatusItem = new ListViewItem.ListViewSubItem();
                listViewStatusItem.Text = cp.Status;
                listItem.SubItems.Add(listViewStatusItem);
                ListViewItem.ListViewSubItem listViewWOItem = new ListViewItem.ListViewSubItem();
                listViewWOItem.Text = cp.WorkOrderStatus;
                listItem.SubItems.Add(listViewWOItem);

                listViewFieldOperationFieldWorkFields.Items.Add(listItem);
            }
        }

        private void RefreshWorkOrderData()
        {
            // Toggle visibility of the two viewers
            listViewFieldOperationFieldWorkFields.Visible = false;
            elementHost1.Visible = true;
            // A new view model is built and subscribed on every call.
            _Farm = new Farm_Desktop(_App.Data.SelectedClientDeviceUser.dbinfo, _App.NavigationState.FarmID);
            int cropYear = DateTime.Now.Year;
            _ = int.TryParse(toolStripComboBoxCropYear.Text, out cropYear);

            // Only "View Completed Jobs" sets the status to All, so open-job views pass false.
            bool show_all = _App.NavigationState.WorkOrderViewJobStatus == WorkOrderViewJobStatus.All;
            var viewModel = new WorkOrdersListView_ViewModel(WorkOrdersListView_ListType.Harvest, true);
            viewModel.onFieldWorkOrderSelected += workOrdersListView_ViewModel_onFieldWorkOrderSelected;
            viewModel.SetFarm(_App, _Farm, cropYear, show_all);
            workOrderViewer_WPF1.SetViewModel(viewModel);
        }

        /// <summary>
        /// React to user selection of a tile
        /// </summary>
        private void workOrdersListView_ViewModel_onFieldWorkOrderSelected(Guid fieldWorkOrderID)
        {
            // Navigation state is saved before the field, planting and work order IDs below
            // overwrite it.
            _App.SaveNavigationState();
            // The work order is loaded only to find its field and crop planting.
            FieldWorkOrder fwo = new FieldWorkOrder(_App.NavigationState.dbinfo, fieldWorkOrderID);
            _App.NavigationState.FieldID = fwo.FieldID;
            _App.NavigationState.CropPlantingID = fwo.CropPlantingID;
            _App.NavigationState.FieldWorkOrderID = fieldWorkOrderID;
            _App.Display_CropPlanting_View(CropPlanting_View_SubScreenType.EditHarvestWorkOrder.ToString());
        }

        private void toolStripDropDownButtonFilter_Click(object sender, EventArgs e)
        {

        }

        private void allFieldsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToggleAllFieldsState();
        }

        private void ToggleAllFieldsState()
        {
            // Each click flips the state, whichever of the two items was clicked, and both
            // checkmarks are set to match.
            ShowAllFields = !ShowAllFields;
            allFieldsToolStripMenuItem.Checked = ShowAllFields;
            openFieldworkWorkOrdersToolStripMenuItem.Checked = !ShowAllFields;
            RefreshData();
        }

        private void unfieldoperationfieldworkedFieldsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToggleAllFieldsState();
        }

        private void toolStripComboBoxCropYear_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A crop year that does not parse leaves NavigationState.CropYear unchanged, but the
            // data is still refreshed.
            if (!InhibitComboBoxCropYearChanges)
            {
                int crop_year = DateTime.Now.Year;
                if (int.TryParse(toolStripComboBoxCropYear.Text, out crop_year))
                {
                    _App.NavigationState.CropYear = crop_year;
                }
                RefreshData();
            }
        }

        private void listViewFieldOperationFieldWorkFields_DoubleClick(object sender, EventArgs e)
        {
            if (listViewFieldOperationFieldWorkFields.SelectedItems.Count > 0)
            {
                // Only the first selected row is used. Its Tag was set to the planting struct when
                // the list was filled.
                Guid CropPlantingID = ((CropPlantingHarvestStatusStruct)listViewFieldOperationFieldWorkFields.SelectedItems[0].Tag).CropPlantingID;
                _App.SaveNavigationState();
                _App.NavigationState.CropPlantingID = CropPlantingID;
                _App.Display_CropPlanting_View(CropPlanting_View_SubScreenType.Harvesting.ToString());
            }
        }

        private void createHarvestJobsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            int cropYear = DateTime.Now.Year;
            _ = int.TryParse(toolStripComboBoxCropYear.Text, out cropYear);

            var viewModel = new CreateHarvestJobs_ViewModel();
            viewModel.SetApp(_App, _App.NavigationState.ClientDeviceUser, _Farm, cropYear);
            // RefreshData runs once this call returns, reloading the current view so it can show
            // any jobs created.
            _App.DisplayWPFWindow(null, true, "Create Harvest Jobs", System.Windows.ResizeMode.CanResizeWithGrip, new CreateHarvestJobs_View(), viewModel, 600, 400);
            RefreshData();
        }

        private void harvestingReportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowHarvestingReport(false);
        }

        private void harvestingReportWithNotesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowHarvestingReport(true);
        }

        private void ShowHarvestingReport(bool ShowNotes)
        {
            List<IFarm> farms = [_Farm];
            int cropYear = _App.NavigationState.CropYear;
            // The navigation year is only a starting value: a parse failure makes TryParse set
            // cropYear to 0.
            _ = int.TryParse(toolStripComboBoxCropYear.Text, out cropYear);
            var cdu = _App.Data.SelectedClientDeviceUser;
            var currentUser = cdu.CurrentUser;
            // Without a current user there is no service provider, so the report is skipped
            // silently.
            if (currentUser is null)
            {
                return;
            }
            var services = currentUser.ServiceProvider;

            // GetRequiredService throws if the loader is not registered. ShowNotes is passed
            // through unchanged from the chosen menu item.
            FarmHarvestingReportXML exporter = services.GetRequiredService<FarmHarvestingReportXMLLoader>().LoadReport(farms, cropYear, cdu, ShowNotes);

            services.GetRequiredService<ReportsLauncher>().PrintAndLaunchPDF(exporter);
        }

        private void ShowYieldReport()
        {
            // Always false here, and passed as the loader's last argument.
            bool DryPrint = false;
            List<IFarm> farms = [];
            farms.Add(_Farm);
            int cropYear = _App.NavigationState.CropYear;
            _ = int.TryParse(toolStripComboBoxCropYear.Text, out cropYear);
            var cdu = _App.Data.SelectedClientDeviceUser;
            var currentUser = cdu.CurrentUser;
            if (currentUser is null)
            {
                return;
            }
            var services = currentUser.ServiceProvider;
            FarmYieldReportXML exporter = services.GetRequiredService<FarmYieldReportXmlLoader>().LoadReport(farms, cropYear, cdu, DryPrint);
            services.GetRequiredService<ReportsLauncher>().PrintAndLaunchPDF(exporter);
        }

        private void yieldQualityReportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowYieldReport();
        }

        private void toolStripComboBoxView_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The combo can raise this event before SetAPP has stored the app, so the handler does
            // nothing until then.
            if (_App is not null)
            {
                if (toolStripComboBoxView.Text == "View All Fields")
                {
                    _App.NavigationState.WorkOrderViewListType = WorkOrderViewListType.Fields;
                    RefreshByFieldsListView();
                }
                else if (toolStripComboBoxView.Text == "View Open Jobs")
                {
                    _App.NavigationState.WorkOrderViewListType = WorkOrderViewListType.OpenWorkOrders;
                    // Open jobs set the job status to Open, which RefreshWorkOrderData turns into
                    // show_all false.
                    _App.NavigationState.WorkOrderViewJobStatus = WorkOrderViewJobStatus.Open;
                    RefreshWorkOrderData();
                }
                else if (toolStripComboBoxView.Text == "View Completed Jobs")
                {
                    _App.NavigationState.WorkOrderViewListType = WorkOrderViewListType.CompletedWorkOrders;
                    _App.NavigationState.WorkOrderViewJobStatus = WorkOrderViewJobStatus.All;
                    RefreshWorkOrderData();
                }
            }
        }


    }
}
