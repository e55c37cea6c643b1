/*
 * Shows a farm's seeding work for one crop year in one of two ways: a checkbox list of crop
 * plantings with their seeding status, or a hosted WPF work-order viewer. SetAPP stores the app
 * and calls RefreshData, which rebuilds the farm, refills the crop-year combo and then picks a
 * view from the navigation state's list type. Each refresh path reads the crop year back from the
 * combo text. Opening a row or a work order saves the navigation state, writes the selected IDs
 * into it and then switches to the crop planting view. Every refresh dereferences _App, so SetAPP
 * must run first.
 */
using DalbeZo.Views.FarmView.WorkOrderViewer2;
using CropRecordsClientDB;
using CropRecordsPCL.Models;
using CropRecordsPCL.Reports;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace DalbeZo.Views
{
    public partial class SeedFields_View2 : Farm_UserControl
    {
        /// <summary>
        /// Rebuilt by RefreshData and RefreshWorkOrderData; ShowSeedingReport passes the latest
        /// instance to the report loader.
        /// </summary>
        private CropRecordsClientDB.Farm_Desktop? _Farm;

        private CropRecordsApp? _App;

        /// <summary>
        /// SetAPP writes this into the view combo, but "Fields" matches none of the three strings
        /// that toolStripComboBoxView_SelectedIndexChanged compares against.
        /// </summary>
        private string _SelectionMode = "Fields";

        /// <summary>
        /// Mirrors the All Fields menu check; the list filter itself reads
        /// allFieldsToolStripMenuItem.Checked, not this field.
        /// </summary>
        private bool ShowAllFields = true;
        /// <summary>
        /// True while RefreshData refills the crop-year combo, so the combo's change handler, which
        /// itself calls RefreshData, does not run again mid-refresh.
        /// </summary>
        private bool InhibitComboBoxCropYearChanges = false;

        public SeedFields_View2()
        {
            InitializeComponent();
        }

        public override bool UpButtonPressed()
        {
            return true;
        }

        /// <summary>
        /// Picks the navigation crop year if the farm planted that year, otherwise the first year
        /// in the returned list, otherwise empty text. Example: the list is [2024, 2023] and the
        /// navigation year is 2022, so the text becomes "2024".
        /// </summary>
        public void PopulateCropYearTextBox(CropRecordsClientDB.Farm_Desktop farm)
        {
            toolStripComboBoxCropYear.Items.Clear();

            List<int> cropyears = Farm_Manager.CropYearsPlanted(farm);

            int CurrentCropYear = 0;

            foreach (int cy in cropyears)
            {
                toolStripComboBoxCropYear.Items.Add(cy);
            }

            if (cropyears.Contains(_App.NavigationState.CropYear))
            {
                CurrentCropYear = _App.NavigationState.CropYear;
            }
            else
            {
                if (cropyears.Count > 0)
                {
                    CurrentCropYear = cropyears[0];
                }
            }

            toolStripComboBoxCropYear.Text = CurrentCropYear == 0 ? "": CurrentCropYear.ToString();
        }

        public override void RefreshData()
        {
            InhibitComboBoxCropYearChanges = true;

            _Farm = new CropRecordsClientDB.Farm_Desktop(_App.NavigationState.dbinfo, _App.NavigationState.FarmID);

            PopulateCropYearTextBox(_Farm);

            // If the list type matches none of these three values, neither view is refreshed.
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

            listViewSeedFields.Visible = true;
            elementHost1.Visible = false;

            listViewSeedFields.Items.Clear();

            // int.TryParse writes 0 to CropYear when the text does not parse, so the year used is
            // the parsed combo text or 0.
            int CropYear = this._App.NavigationState.ClientDeviceUser.DefaultCropYear;
            int.TryParse(toolStripComboBoxCropYear.Text, out CropYear);

            bool ShowAllStatuses = allFieldsToolStripMenuItem.Checked;

            foreach (CropRecordsClientDB.CropPlantingSeedingStatusStruct item in Farm_Manager.GetCropPlantingsForCropYearWithSeedingStatus(this._Farm, CropYear))
            {
                System.Windows.Forms.ListViewItem lvi = new System.Windows.Forms.ListViewItem();
                lvi.Text = CropYear.ToString();
                lvi.Tag = item;

                ListViewItem.ListViewSubItem lvsi = new ListViewItem.ListViewSubItem();
                lvsi.Text = item.FieldName;
                lvi.SubItems.Add(lvsi);

                ListViewItem.ListViewSubItem lvsi2 = new ListViewItem.ListViewSubItem();
                lvsi2.Text = item.CropsAndVarietiesPlantedString;
                lvi.SubItems.Add(lvsi2);

                ListViewItem.ListViewSubItem lvsi3 = new ListViewItem.ListViewSubItem();
                lvsi3.Text = item.Status;
                lvi.SubItems.Add(lvsi3);

                ListViewItem.ListViewSubItem lvsi4 = new ListViewItem.ListViewSubItem();
                lvsi4.Text = item.WorkOrderStatus;
                lvi.SubItems.Add(lvsi4);

                // Only exactly 100 counts as complete: under Unseeded a row at 99 is shown and one
                // at 100 is dropped; with All Fields checked every row is added.
                bool IsComplete = item.SeedingPercentComplete == 100;

                if ((!IsComplete) | ShowAllStatuses)
                {
                    listViewSeedFields.Items.Add(lvi);
                }

            }
        }

        private void RefreshWorkOrderData()
        {

            listViewSeedFields.Visible = false;
            elementHost1.Visible = true;

            // This path builds the farm from the selected client device user's dbinfo, not from
            // the navigation state's dbinfo as RefreshData does.
            _Farm = new CropRecordsClientDB.Farm_Desktop(_App.Data.SelectedClientDeviceUser.dbinfo, _App.NavigationState.FarmID);
 
            int CropYear = this._App.NavigationState.ClientDeviceUser.DefaultCropYear;
            int.TryParse(toolStripComboBoxCropYear.Text, out CropYear);

            // The Completed Jobs choice sets the status to All and Open Jobs sets it to Open, so
            // only the completed view shows every status.
            bool ShowAllStatuses = (_App.NavigationState.WorkOrderViewJobStatus == WorkOrderViewJobStatus.All);

            // Each refresh creates a new view model, attaches the selection handler, loads the
            // farm and only then hands it to the WPF viewer.
            var viewmodel = new WorkOrdersListView_ViewModel(WorkOrdersListView_ListType.Seeding, true);

            viewmodel.onFieldWorkOrderSelected += workOrdersListView_ViewModel_onFieldWorkOrderSelected;
            viewmodel.SetFarm(_App,_Farm, CropYear, ShowAllStatuses);
            workOrderViewer_WPF1.SetViewModel(viewmodel);
        }

        /// <summary>
        /// Saves the navigation state before overwriting the field, planting and work order IDs,
        /// then opens the crop planting view on its seed work order subscreen.
        /// </summary>
        private void workOrdersListView_ViewModel_onFieldWorkOrderSelected(Guid fieldWorkOrderID)
        {

            _App.SaveNavigationState();

            var workorder = new FieldWorkOrder(_App.NavigationState.dbinfo, fieldWorkOrderID);
            _App.NavigationState.FieldID = workorder.FieldID;
            _App.NavigationState.CropPlantingID = workorder.CropPlantingID;
            _App.NavigationState.FieldWorkOrderID = fieldWorkOrderID;
            _App.Display_CropPlanting_View(CropPlanting_View_SubScreenType.EditSeedWorkOrder.ToString());
        }

        private void toolStripDropDownButtonFilter_Click(object sender, EventArgs e)
        {

        }

        private void allFieldsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToggleAllFieldsState();
        }

        /// <summary>
        /// Both menu items call this, so clicking the item that is already checked still flips the
        /// filter: with All Fields checked, clicking All Fields checks Unseeded.
        /// </summary>
        private void ToggleAllFieldsState()
        {
            ShowAllFields = !ShowAllFields;
            allFieldsToolStripMenuItem.Checked = ShowAllFields;
            unseededFieldsToolStripMenuItem.Checked = !ShowAllFields;
            RefreshData();
        }


        private void unseededFieldsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToggleAllFieldsState();
        }

        /// <summary>
        /// The navigation crop year changes only when the text parses; RefreshData then refills the
        /// combo, and because that year is in the list it stays selected.
        /// </summary>
        private void toolStripComboBoxCropYear_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!InhibitComboBoxCropYearChanges)
            {
                int CropYear = DateTime.Now.Year;

                if (int.TryParse(toolStripComboBoxCropYear.Text, out CropYear))
                {
                    _App.NavigationState.CropYear = CropYear;
                }

                RefreshData();
            }
        }

        private void listViewSeedFields_DoubleClick(object sender, EventArgs e)
        {

            if (listViewSeedFields.SelectedItems.Count > 0)
            {
                // Tag holds the CropPlantingSeedingStatusStruct stored by RefreshByFieldsListView;
                // only the first selected row is used.
                Guid ID = ((CropPlantingSeedingStatusStruct)(listViewSeedFields.SelectedItems[0].Tag)).CropPlantingID;
                _App.SaveNavigationState();
                _App.NavigationState.CropPlantingID = ID;
                _App.Display_CropPlanting_View(CropPlanting_View_SubScreenType.Seeding.ToString());
            }
        }

        private void seedingReportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowSeedingReport(false);
        }

        private void seedingReportWithNotesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowSeedingReport(true);
        }

        private void ShowSeedingReport(bool ShowNotes)
        {
            var farms = new List<IFarm>();
            farms.Add(_Farm);

            // The navigation year is overwritten by TryParse, which leaves 0 when the combo text
            // does not parse.
            int CropYear = _App.NavigationState.CropYear;

            int.TryParse(toolStripComboBoxCropYear.Text, out CropYear);

            var user = _App.Data.SelectedClientDeviceUser;

            // Both the report loader and the launcher come from the current user's service
            // provider; GetRequiredService throws if either is not registered.
            var sp = user.CurrentUser.ServiceProvider;

            var loader = sp.GetRequiredService<FarmSeedingReportXmlLoader>();
            var report = loader.LoadReport(farms, CropYear, user, ShowNotes);

            var launcher = sp.GetRequiredService<ReportsLauncher>();
            launcher.PrintAndLaunchPDF(report);
        }

        private void toolStripDropDownButton1_Click(object sender, EventArgs e)
        {

        }

        private void toolStripComboBoxView_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Does nothing until SetAPP has stored _App; unlike RefreshData, the fields branch reuses
        /// the existing _Farm.
        /// </summary>
        private void toolStripComboBoxView_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_App != null)
            {
                if (toolStripComboBoxView.Text == "View All Fields")
                {
                    _App.NavigationState.WorkOrderViewListType = WorkOrderViewListType.Fields;
                    RefreshByFieldsListView();
                }
                else if (toolStripComboBoxView.Text == "View Open Jobs")
                {
                    _App.NavigationState.WorkOrderViewListType = WorkOrderViewListType.OpenWorkOrders;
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

        /// <summary>
        /// Docks the list and the WPF host to fill the control; their visibility, switched by the
        /// refresh methods, decides which one is seen.
        /// </summary>
        public override void SetAPP(CropRecordsApp App, CRUserControl Parent)
        {
            _App = App;

            toolStripComboBoxView.Text = _SelectionMode;

            listViewSeedFields.Dock = System.Windows.Forms.DockStyle.Fill;
            elementHost1.Dock = System.Windows.Forms.DockStyle.Fill;
            workOrderViewer1.SetApp(_App);

            RefreshData();
        }


    }
}
