/*
 * Shows a farm's scouting work in one of two ways, chosen by the app's navigation state: a
 * checkbox list of crop plantings for one crop year with their scouting status, or a hosted WPF
 * list of scouting work orders. SetAPP stores the app and calls RefreshData, which rebuilds the
 * farm, refills the crop-year combo, sets the view combo and runs one of the two refresh paths.
 * Each path reads the crop year back from the combo text. Picking a planting or a work order saves
 * navigation state, writes the chosen ids into it and asks the app to open the crop planting
 * screen.
 */
using DalbeZo.Views.FarmView.WorkOrderViewer2;
using CropRecordsClientDB;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace DalbeZo.Views
{
    /// <summary>
    /// Pairs an optional crop planting with a flag for whether it already has jobs.
    /// </summary>
    internal class BatchJobListItem
    {
        internal CropPlanting? cropPlanting { get; set; } = null;
        internal bool HasJobs { get; set; } = false;
    }

    public partial class ScoutFields_View2 : Farm_UserControl
    {
        Farm_Desktop _Farm;
        CropRecordsApp _App;
        bool ShowAllFields = false;
        /// <summary>
        /// Held true while RefreshData repopulates the crop-year combo, so a SelectedIndexChanged
        /// raised by that refill neither overwrites NavigationState.CropYear nor re-enters
        /// RefreshData.
        /// </summary>
        bool InhibitComboBoxCropYearChanges = false;

        public ScoutFields_View2()
        {
            InitializeComponent();
        }

        /// <summary>
        /// _App must be assigned before RefreshData, which dereferences it. Both the list and the
        /// WPF host fill the same area; the refresh paths keep only one of them visible.
        /// </summary>
        public override void SetAPP(CropRecordsApp App, CRUserControl Parent)
        {
            _App = App;
            RefreshData();
            listViewFieldWorkOrders.Dock = DockStyle.Fill;
            elementHost1.Dock = DockStyle.Fill;
        }

        /// <summary>
        /// Chooses the shown year in order: the navigation year if it was planted, else the first
        /// year returned, else blank. E.g. years [2023, 2022] with navigation year 2021 shows 2023.
        /// </summary>
        public void PopulateCropYearTextBox(Farm_Desktop farm)
        {
            this.toolStripComboBoxCropYear.Items.Clear();

            List<int> years = Farm_Manager.CropYearsPlanted(farm);

            int CurrentYear = 0;
            foreach (int year in years)
            {
                this.toolStripComboBoxCropYear.Items.Add(year);
            }

            if (years.Contains(_App.NavigationState.CropYear))
            {
                CurrentYear = _App.NavigationState.CropYear;
            }
            else if (years.Count > 0)
            {
                CurrentYear = years[0];
            }
  
            // Zero marks "no years planted"; the blank text then fails to parse later, so callers
            // fall back to the current calendar year.
            this.toolStripComboBoxCropYear.Text = (CurrentYear == 0) ? "" : CurrentYear.ToString();
        }

        public override void RefreshData()
        {
            this.InhibitComboBoxCropYearChanges = true;

            _Farm = new Farm_Desktop(_App.Data.SelectedClientDeviceUser.dbinfo, _App.NavigationState.FarmID);
            PopulateCropYearTextBox(_Farm);

            // Only these three list types are handled; any other value leaves the view combo and
            // the displayed content as they were.
            if (this._App.NavigationState.WorkOrderViewListType == WorkOrderViewListType.Fields)
            {
                this.toolStripComboBoxView.Text = "View All Fields";
                RefreshByFieldsListView();
            }
            else if (this._App.NavigationState.WorkOrderViewListType == WorkOrderViewListType.CompletedWorkOrders)
            {
                this.toolStripComboBoxView.Text = "View Completed Jobs";
                RefreshWorkOrderData();
            }

            else if (this._App.NavigationState.WorkOrderViewListType == WorkOrderViewListType.OpenWorkOrders)
            {
                this.toolStripComboBoxView.Text = "View Open Jobs";
                RefreshWorkOrderData();
            }
            this.InhibitComboBoxCropYearChanges = false;
        }
        private void RefreshByFieldsListView()
        {
            this.listViewFieldWorkOrders.Visible = true;
            this.elementHost1.Visible = false;

            this.listViewFieldWorkOrders.Items.Clear();

            // TryParse sets cropYear to 0 on failure, so the fallback has to assign the current
            // year again after the call.
            int cropYear = System.DateTime.Now.Year;
            if (!int.TryParse(this.toolStripComboBoxCropYear.Text.ToString(), out cropYear))
                cropYear = System.DateTime.Now.Year;

            // Item text fills the Year column and the three subitems follow in the Field, Crop and
            // Status column order set up by the designer.
            List<CropPlantingScoutingStatusStruct> fieldStatuses = Farm_Manager.GetCropPlantingsForCropYearWithScoutingStatus(_Farm, cropYear);

            foreach (CropPlantingScoutingStatusStruct fieldStatus in fieldStatuses)
                {
                    ListViewItem item = new ListViewItem();
                    item.Text = cropYear.ToString();
                    // The status struct is kept in Tag so the double-click handler can recover its
                    // CropPlantingID.
                    item.Tag = fieldStatus;

                    ListViewItem.ListViewSubItem name = new ListViewItem.ListViewSubItem();
                    name.Text = fieldStatus.FieldName;
                    item.SubItems.Add(name);

                    ListViewItem.ListViewSubItem cropNames = new ListViewItem.ListViewSubItem();
                    cropNames.Text = fieldStatus.CropsAndVarietiesPlantedString;
                    item.SubItems.Add(cropNames);

                    ListViewItem.ListViewSubItem status = new ListViewItem.ListViewSubItem();
                    status.Text = fieldStatus.Status;
                    item.SubItems.Add(status);

                    this.listViewFieldWorkOrders.Items.Add(item);
                }
           
        }
        private void RefreshWorkOrderData()
        {
            this.listViewFieldWorkOrders.Visible = false;
            this.elementHost1.Visible = true;

            // A fresh view model is built on every call, and its selection event is wired back to
            // this control before the farm is loaded into it.
            _Farm = new Farm_Desktop(_App.Data.SelectedClientDeviceUser.dbinfo, _App.NavigationState.FarmID);

            int cropYear = System.DateTime.Now.Year;
            if (!int.TryParse(this.toolStripComboBoxCropYear.Text.ToString(), out cropYear))
                cropYear = System.DateTime.Now.Year;

            // True only for status All, which the view handler sets for "View Completed Jobs";
            // "View Open Jobs" sets Open and so passes false.
            bool bShowAllJobs = (_App.NavigationState.WorkOrderViewJobStatus == WorkOrderViewJobStatus.All);
            WorkOrdersListView_ViewModel workorderListViewModel = new WorkOrdersListView_ViewModel(WorkOrdersListView_ListType.Scouting, true);
            workorderListViewModel.onFieldWorkOrderSelected += workOrdersListView_ViewModel_onFieldWorkOrderSelected;
            workorderListViewModel.SetFarm(_App, _Farm, cropYear, bShowAllJobs);

            this.workOrderViewer_WPF1.SetViewModel(workorderListViewModel);
        }

        /// <summary>
        /// Saves the current navigation state before overwriting it, loads the work order to get
        /// its field and planting ids, then opens the planting screen on the scouting work order
        /// edit subscreen.
        /// </summary>
        private void workOrdersListView_ViewModel_onFieldWorkOrderSelected(Guid fieldWorkOrderID)
        {
            _App.SaveNavigationState();
            FieldWorkOrder fwo = new FieldWorkOrder(_App.NavigationState.dbinfo, fieldWorkOrderID);
            _App.NavigationState.FieldID = fwo.FieldID;
            _App.NavigationState.CropPlantingID = fwo.CropPlantingID;
            _App.NavigationState.FieldWorkOrderID = fieldWorkOrderID;
            _App.Display_CropPlanting_View(CropPlanting_View_SubScreenType.EditScoutingWorkOrder.ToString());
        }

        private void toolStripDropDownButtonFilter_Click(object sender, EventArgs e)
        {
        }

        private void allFieldsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToggleAllFieldsState();
        }
        /// <summary>
        /// Both "all fields" menu handlers share this flip followed by a full refresh.
        /// </summary>
        private void ToggleAllFieldsState()
        {
            ShowAllFields = !ShowAllFields;
            RefreshData();
        }

        private void unfieldoperationfieldworkedFieldsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToggleAllFieldsState();
        }

        /// <summary>
        /// When the text does not parse, the navigation year is left unchanged but the view still
        /// refreshes.
        /// </summary>
        private void toolStripComboBoxCropYear_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!this.InhibitComboBoxCropYearChanges)
            {
                int cropYear = System.DateTime.Now.Year;
                if (int.TryParse(this.toolStripComboBoxCropYear.Text.ToString(), out cropYear))
                {
                    _App.NavigationState.CropYear = cropYear;
                }
                RefreshData();
            }
        }

        private void listViewFieldWorkOrders_DoubleClick(object sender, EventArgs e)
        {
            if (this.listViewFieldWorkOrders.SelectedItems.Count > 0)
            {
                // Only the first selected row is used; the cast holds because
                // RefreshByFieldsListView stores a CropPlantingScoutingStatusStruct in every
                // item's Tag.
                Guid cropPlantingID = ((CropPlantingScoutingStatusStruct) this.listViewFieldWorkOrders.SelectedItems[0].Tag).CropPlantingID;
                _App.SaveNavigationState();
                _App.NavigationState.CropPlantingID = cropPlantingID;
                _App.Display_CropPlanting_View(CropPlanting_View_SubScreenType.Scouting.ToString());

            }
        }

        private void toolStripComboBoxView_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Selection changes are ignored until SetAPP has supplied the app. The compared
            // strings must match the combo items set in the designer and the texts RefreshData
            // assigns.
            if (_App != null)
            {
                if (this.toolStripComboBoxView.Text == "View All Fields")
                {
                    _App.NavigationState.WorkOrderViewListType = WorkOrderViewListType.Fields;
                    RefreshByFieldsListView();
                }
                else if (this.toolStripComboBoxView.Text == "View Open Jobs")
                {
                    _App.NavigationState.WorkOrderViewListType = WorkOrderViewListType.OpenWorkOrders;
                    _App.NavigationState.WorkOrderViewJobStatus = WorkOrderViewJobStatus.Open;
                    RefreshWorkOrderData();
                }
                else if (this.toolStripComboBoxView.Text == "View Completed Jobs")
                {
                    _App.NavigationState.WorkOrderViewListType = WorkOrderViewListType.CompletedWorkOrders;
                    _App.NavigationState.WorkOrderViewJobStatus = WorkOrderViewJobStatus.All;
                    RefreshWorkOrderData();
                }
            }
        }

        private void createBatchOfJobsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Uses the year shown in the combo, or the current year when it doesn't parse, and
            // reloads the whole view only when the dialog returns OK.
            int cropYear = System.DateTime.Now.Year;
            if (!int.TryParse(this.toolStripComboBoxCropYear.Text.ToString(), out cropYear))
                cropYear = System.DateTime.Now.Year;

            CreateBatchScoutingJobs_Dialog createJobsDialog = new CreateBatchScoutingJobs_Dialog();
            createJobsDialog.SetFarm(_App, _Farm, cropYear);
            if (createJobsDialog.ShowDialog(_App.MainForm) == DialogResult.OK)
            {
                RefreshData();
            }
        }
    }
}
