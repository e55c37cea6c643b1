/*
 * Shows the spraying work for the farm chosen in the app's navigation state, in one of two forms:
 * a list of crop plantings with their spray status, or a WPF work-order list hosted in an
 * ElementHost. RefreshData rebuilds the farm object and refills the crop-year combo, then branches
 * on NavigationState.WorkOrderViewListType to one of two refresh methods; each of them shows its
 * own control and hides the other. Every refresh, report and dialog reads the crop year back from
 * the combo's text, so PopulateCropYearTextBox must run before them. Picking a field or work order
 * writes its IDs into NavigationState and asks the app to show the crop planting view. Most
 * handlers use _App, so SetAPP must run first; the view and sort handlers do nothing while _App is
 * null.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Extensions.DependencyInjection;
using DalbeZo;
using CropRecordsClientDB;
using CropRecordsPCL.Models;
using CropRecordsPCL.Reports;
using DalbeZo.Views.FarmView.WorkOrderViewer2;

namespace DalbeZo.Views
{
    public class Spray_View2 : Farm_UserControl
    {
        /// <summary>
        /// Built from the selected user's dbinfo and NavigationState.FarmID. It is replaced on
        /// every RefreshData and RefreshWorkOrderData call, and the reports and the batch-approve
        /// dialog use whichever instance is current.
        /// </summary>
        private CropRecordsClientDB.Farm_Desktop _Farm;
        private CropRecordsApp _App;
        /// <summary>
        /// Follows the check on the "All Fields" menu item and starts true, as that item does. It
        /// is passed negated to the planting query, so false asks for unsprayed plantings only.
        /// </summary>
        bool ShowAllFields = true;
        /// <summary>
        /// Is true while RefreshData runs. Setting the crop-year combo's text can raise
        /// SelectedIndexChanged, and this flag stops that handler from calling RefreshData again in
        /// a loop.
        /// </summary>
        bool InhibitComboBoxCropYearChanges;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButtonFilter;
        private System.Windows.Forms.ToolStripMenuItem openFieldworkWorkOrdersToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem allFieldsToolStripMenuItem;
        private System.Windows.Forms.ListView listViewFieldOperationFieldWorkFields;
        private System.Windows.Forms.ColumnHeader columnHeaderFieldName;
        private System.Windows.Forms.ColumnHeader columnHeaderCrop;
        private System.Windows.Forms.ColumnHeader columnHeaderStatus;
        private System.Windows.Forms.ToolStripComboBox toolStripComboBoxCropYear;
        private System.Windows.Forms.ColumnHeader columnHeaderCropYear;
        private System.Windows.Forms.Panel panelHeader;
        private System.Windows.Forms.Panel panelTopLeft;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButtonReports;
        private System.Windows.Forms.ToolStripMenuItem farmSprayReportToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem farmSprayReportWithNotesToolStripMenuItem;
        private System.Windows.Forms.ToolStripComboBox toolStripComboBoxView;
        private WorkOrderViewer workOrderViewer2;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButtonTools;
        private System.Windows.Forms.ToolStripMenuItem batchApproveJobsToolStripMenuItem;
        private System.Windows.Forms.Integration.ElementHost elementHost1;
        private DalbeZo.Views.FarmView.WorkOrderViewer2.WorkOrderViewer_WPF workOrderViewer_WPF1;
        private System.Windows.Forms.ToolStripComboBox toolStripComboBoxSortBy;

        public Spray_View2()
        {
            InitializeComponent();
            this.toolStripComboBoxView.Text = "Fields";
            // This matches the first Sort By item, so RefreshWorkOrderData starts with
            // SortWO_ByFieldName false, which means priority order.
            this.toolStripComboBoxSortBy.Text = "Sort By Priority";
        }
        /// <summary>
        /// Loads the data first, then docks the list view, the old viewer and the ElementHost to
        /// fill. The three overlap, and the refresh methods choose which one is visible.
        /// </summary>
        public override void SetAPP(CropRecordsApp App, CRUserControl Parent)
        {
            _App = App;
            RefreshData();
            this.workOrderViewer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewFieldOperationFieldWorkFields.Dock = System.Windows.Forms.DockStyle.Fill;
            elementHost1.Dock = DockStyle.Fill;
        }

        /// <summary>
        /// Lists every planted year and then chooses the displayed one. The navigation crop year is
        /// used if it was planted, otherwise the first year in the list, otherwise blank. For
        /// example, with years [2023, 2024] and a navigation year of 2022, the text becomes "2023".
        /// With no years at all, the text is "" and the later TryParse calls fail.
        /// </summary>
        public void PopulateCropYearTextBox(CropRecordsClientDB.Farm_Desktop farm)
        {
            this.toolStripComboBoxCropYear.Items.Clear();
            List<int> arrayCropYears = CropRecordsClientDB.Farm_Manager.CropYearsPlanted(farm);
            int iCropYear = 0;
            foreach (int year in arrayCropYears)
            {
                this.toolStripComboBoxCropYear.Items.Add(year);
            }
            if (arrayCropYears.Contains(_App.NavigationState.CropYear))
            {
                iCropYear = _App.NavigationState.CropYear;
            }
            else if (arrayCropYears.Count > 0)
            {
                iCropYear = arrayCropYears[0];
            }
            this.toolStripComboBoxCropYear.Text = iCropYear == 0 ? "" : iCropYear.ToString();
        }

        /// <summary>
        /// The guard flag wraps the whole refresh, so combo changes made here are not treated as
        /// user choices.
        /// </summary>
        public override void RefreshData()
        {
            InhibitComboBoxCropYearChanges = true;
            // A new Farm_Desktop is made on each refresh, so data changed in other screens is
            // picked up.
            _Farm = new Farm_Desktop(_App.Data.SelectedClientDeviceUser.dbinfo, _App.NavigationState.FarmID);

            PopulateCropYearTextBox(_Farm);
            // If the list type matches none of the three values, the combo and the content are
            // left as they were.
            if (this._App.NavigationState.WorkOrderViewListType == WorkOrderViewListType.Fields)
            {
                this.toolStripComboBoxView.Text = "View All Fields";
                this.RefreshByFieldsListView();
            }
            else if (this._App.NavigationState.WorkOrderViewListType == WorkOrderViewListType.CompletedWorkOrders)
            {
                this.toolStripComboBoxView.Text = "View Completed Jobs";
                this.RefreshWorkOrderData();
            }
            else if (_App.NavigationState.WorkOrderViewListType == WorkOrderViewListType.OpenWorkOrders)
            {
                this.toolStripComboBoxView.Text = "View Open Jobs";
                this.RefreshWorkOrderData();
            }

            this.InhibitComboBoxCropYearChanges = false;
        }
        /// <summary>
        /// Fills the field list for the year currently shown in the crop-year combo.
        /// </summary>
        private void RefreshByFieldsListView()
        {
            listViewFieldOperationFieldWorkFields.Visible = true;
            this.elementHost1.Visible = false;
            toolStripComboBoxSortBy.Visible = false;
            listViewFieldOperationFieldWorkFields.Items.Clear();
            int cropyear = this._App.NavigationState.ClientDeviceUser.DefaultCropYear;
            int.TryParse(toolStripComboBoxCropYear.Text, out cropyear);

            // When ShowAllFields is false, the query is asked for the restricted set. The check
            // below then also drops plantings that have no open work orders.
            foreach (CropPlantingSprayingStatusStruct cpSprayStatus in CropRecordsClientDB.Farm_Manager.GetCropPlantingsForCropYearWithSprayingStatus(_Farm, cropyear, !ShowAllFields))
            {
                // A row is kept if it has an open work order or "All Fields" is checked. For
                // example, in Unsprayed Fields mode, a planting with NumberOfOpenWorkOrders 0 is
                // skipped.
                if (cpSprayStatus.NumberOfOpenWorkOrders > 0 || allFieldsToolStripMenuItem.Checked)
                {
                    // The item text is the year and the three sub-items follow in column order:
                    // field, crop, status. Tag keeps the whole struct so that a double-click can
                    // read its CropPlantingID.
                    ListViewItem item = new ListViewItem();
                    item.Text = cropyear.ToString();
                    item.Tag = cpSprayStatus;
                    ListViewItem.ListViewSubItem subitem;
                    subitem = new ListViewItem.ListViewSubItem();
                    subitem.Text = cpSprayStatus.FieldName;
                    item.SubItems.Add(subitem);
                    subitem = new ListViewItem.ListViewSubItem();
                    subitem.Text = cpSprayStatus.CropsAndVarietiesPlantedString;
                    item.SubItems.Add(subitem);
                    subitem = new ListViewItem.ListViewSubItem();
                    subitem.Text = cpSprayStatus.Status;
                    item.SubItems.Add(subitem);

                    listViewFieldOperationFieldWorkFields.Items.Add(item);
                }
            }
        }

        /// <summary>
        /// Builds a new view model on every call, using the current sort and the job-status filter,
        /// and hands it to the hosted WPF viewer. This is how a change of sort or view takes
        /// effect.
        /// </summary>
        private void RefreshWorkOrderData()
        {
            listViewFieldOperationFieldWorkFields.Visible = false;
            this.elementHost1.Visible = true;
            toolStripComboBoxSortBy.Visible = true;

            _Farm = new Farm_Desktop(_App.Data.SelectedClientDeviceUser.dbinfo, _App.NavigationState.FarmID);
            int cropyear = this._App.NavigationState.ClientDeviceUser.DefaultCropYear;
            int.TryParse(toolStripComboBoxCropYear.Text, out cropyear);
            // Only the Completed Jobs view sets the status to All. Open Jobs sets it to Open.
            bool ShowAllFieldWorkOrders = _App.NavigationState.WorkOrderViewJobStatus == WorkOrderViewJobStatus.All;
            // This must match the Sort By item text exactly. Any other text gives priority order.
            bool SortWO_ByFieldName = toolStripComboBoxSortBy.Text == "Sort By FieldName";
            WorkOrdersListView_ViewModel viewmodel = new WorkOrdersListView_ViewModel(WorkOrdersListView_ListType.Spray, SortWO_ByFieldName);
            // The subscription goes on each new view model, so a selection always reaches this
            // control.
            viewmodel.onFieldWorkOrderSelected += viewmodel_onFieldWorkOrderSelected;
            viewmodel.SetFarm(_App, _Farm, cropyear, ShowAllFieldWorkOrders);
            workOrderViewer_WPF1.SetViewModel(viewmodel);
        }

        /// <summary>
        /// Saves the current navigation state before overwriting it. It then loads the work order
        /// to learn its field and planting and opens the spray work-order editor for them.
        /// </summary>
        void viewmodel_onFieldWorkOrderSelected(System.Guid fieldWorkOrderID)
        {
            _App.SaveNavigationState();
            FieldWorkOrder fieldworkorder = new FieldWorkOrder(_App.NavigationState.dbinfo, fieldWorkOrderID);
            _App.NavigationState.FieldID = fieldworkorder.FieldID;
            _App.NavigationState.CropPlantingID = fieldworkorder.CropPlantingID;
            _App.NavigationState.FieldWorkOrderID = fieldWorkOrderID;
            _App.Display_CropPlanting_View(CropPlanting_View_SubScreenType.EditSprayWorkOrder.ToString());
        }

        private void toolStripDropDownButtonFilter_Click(object sender, EventArgs e)
        {

        }

        private void allFieldsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToggleAllFieldsState();
        }
        /// <summary>
        /// Both filter menu items call this method, so a click always flips the mode. Clicking "All
        /// Fields" while it is already checked switches to Unsprayed Fields. The two check marks
        /// are always set opposite each other.
        /// </summary>
        private void ToggleAllFieldsState()
        {
            ShowAllFields = !ShowAllFields;
            allFieldsToolStripMenuItem.Checked = ShowAllFields;
            openFieldworkWorkOrdersToolStripMenuItem.Checked = !ShowAllFields;
            RefreshData();
        }

        private void unfieldoperationfieldworkedFieldsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToggleAllFieldsState();
        }

        /// <summary>
        /// Does nothing during RefreshData. For a real user choice, it stores a year that parses
        /// into NavigationState.CropYear and then does a full refresh.
        /// </summary>
        private void toolStripComboBoxCropYear_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!InhibitComboBoxCropYearChanges)
            {
                int selectedYear = DateTime.Now.Year;
                if (int.TryParse(toolStripComboBoxCropYear.Text, out selectedYear))
                {
                    this._App.NavigationState.CropYear = selectedYear;
                }
                RefreshData();
            }
        }

        /// <summary>
        /// Uses the first selected row. Its Tag holds the CropPlantingSprayingStatusStruct set when
        /// the list was filled. It opens the planting's Spraying subscreen after saving the
        /// navigation state.
        /// </summary>
        private void listViewFieldOperationFieldWorkFields_DoubleClick(object sender, EventArgs e)
        {
            if (listViewFieldOperationFieldWorkFields.SelectedItems.Count > 0)
            {
                Guid CropPlantingID = (((CropPlantingSprayingStatusStruct)(listViewFieldOperationFieldWorkFields.SelectedItems[0].Tag)).CropPlantingID);
                _App.SaveNavigationState();
                _App.NavigationState.CropPlantingID = CropPlantingID;
                _App.Display_CropPlanting_View(CropPlanting_View_SubScreenType.Spraying.ToString());
            }

        }

        private void farmSprayReportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowSprayReport(false);
        }

        private void farmSprayReportWithNotesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowSprayReport(true);
        }

        /// <summary>
        /// Reports on the current _Farm alone. The year comes from the combo text. The loader and
        /// the launcher come from the current user's service provider, and GetRequiredService
        /// throws if either type is not registered.
        /// </summary>
        private void ShowSprayReport(bool ShowNotes)
        {
            List<IFarm> farms = new List<IFarm>();
            farms.Add(_Farm);
            int selectedcropyear = _App.NavigationState.CropYear;
            int.TryParse(this.toolStripComboBoxCropYear.Text, out selectedcropyear);
            CropRecordsClientDB.ClientDeviceUser clientdeviceuser = _App.Data.SelectedClientDeviceUser;
            IServiceProvider serviceprovider = clientdeviceuser.CurrentUser.ServiceProvider;
            FarmSprayingReportXML reportToDisplay = serviceprovider.GetRequiredService<FarmSprayingReportXmlLoader>().LoadReport(farms, selectedcropyear, clientdeviceuser, ShowNotes);
            serviceprovider.GetRequiredService<ReportsLauncher>().PrintAndLaunchPDF(reportToDisplay);
        }

        private void toolStripComboBoxView_TextChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Maps the chosen text to a list type and a job status, stores both in NavigationState so
        /// that RefreshData can restore them, and then refreshes only the matching view.
        /// </summary>
        private void toolStripComboBoxView_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this._App is not null)
            {
                if (this.toolStripComboBoxView.Text == "View All Fields")
                {
                    _App.NavigationState.WorkOrderViewListType = WorkOrderViewListType.Fields;
                    this.RefreshByFieldsListView();
                }
                else if (this.toolStripComboBoxView.Text == "View Open Jobs")
                {
                    _App.NavigationState.WorkOrderViewListType = WorkOrderViewListType.OpenWorkOrders;
                    _App.NavigationState.WorkOrderViewJobStatus = WorkOrderViewJobStatus.Open;
                    this.RefreshWorkOrderData();
                }
                else if (this.toolStripComboBoxView.Text == "View Completed Jobs")
                {
                    _App.NavigationState.WorkOrderViewListType = WorkOrderViewListType.CompletedWorkOrders;
                    _App.NavigationState.WorkOrderViewJobStatus = WorkOrderViewJobStatus.All;
                    this.RefreshWorkOrderData();
                }
            }
        }

        /// <summary>
        /// Shows the dialog modally, owned by the main form, for the farm and the year in the
        /// combo. The work-order list is rebuilt only when the dialog returns OK.
        /// </summary>
        private void batchApproveJobsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            BatchApproveSprayJobs_Dialog dialog = new BatchApproveSprayJobs_Dialog();


            int selectedYear = DateTime.Now.Year;
            int.TryParse(toolStripComboBoxCropYear.Text, out selectedYear);

            dialog.SetFarm(_App, _Farm, selectedYear);
            DialogResult result = dialog.ShowDialog(_App.MainForm);

            if (result == DialogResult.OK)
            {
                this.RefreshWorkOrderData();
            }
        }

        /// <summary>
        /// A new sort choice takes effect by rebuilding the work-order view model.
        /// </summary>
        private void toolStripComboBoxSortBy_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this._App is not null)
            {
                this.RefreshWorkOrderData();
            }
        }

        /// <summary>
        /// Releases designer components when disposing is true, then lets the base control dispose
        /// the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the toolbar, the field list and the two hidden work-order viewers, and hosts the
        /// WPF viewer inside elementHost1. panelHeader is added to Controls last, so WinForms docks
        /// it first to take the top strip. The fill-docked controls then take the remaining space.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Spray_View2));
            this.listViewFieldOperationFieldWorkFields = new System.Windows.Forms.ListView();
            this.columnHeaderCropYear = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderFieldName = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderCrop = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderStatus = new System.Windows.Forms.ColumnHeader();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripDropDownButtonFilter = new System.Windows.Forms.ToolStripDropDownButton();
            this.allFieldsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openFieldworkWorkOrdersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripComboBoxCropYear = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripDropDownButtonReports = new System.Windows.Forms.ToolStripDropDownButton();
            this.farmSprayReportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.farmSprayReportWithNotesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripDropDownButtonTools = new System.Windows.Forms.ToolStripDropDownButton();
            this.batchApproveJobsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripComboBoxView = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripComboBoxSortBy = new System.Windows.Forms.ToolStripComboBox();
            this.panelHeader = new System.Windows.Forms.Panel();
            this.panelTopLeft = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.workOrderViewer2 = new WorkOrderViewer();
            this.elementHost1 = new System.Windows.Forms.Integration.ElementHost();
            this.workOrderViewer_WPF1 = new DalbeZo.Views.FarmView.WorkOrderViewer2.WorkOrderViewer_WPF();
            this.toolStrip1.SuspendLayout();
            this.panelHeader.SuspendLayout();
            this.panelTopLeft.SuspendLayout();
            this.SuspendLayout();
            // 
            // listViewFieldOperationFieldWorkFields
            // 
            this.listViewFieldOperationFieldWorkFields.CheckBoxes = true;
            this.listViewFieldOperationFieldWorkFields.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderCropYear,
            this.columnHeaderFieldName,
            this.columnHeaderCrop,
            this.columnHeaderStatus});
            this.listViewFieldOperationFieldWorkFields.FullRowSelect = true;
            this.listViewFieldOperationFieldWorkFields.HideSelection = false;
            this.listViewFieldOperationFieldWorkFields.Location = new System.Drawing.Point(0, 25);
            this.listViewFieldOperationFieldWorkFields.Name = "listViewFieldOperationFieldWorkFields";
            this.listViewFieldOperationFieldWorkFields.Size = new System.Drawing.Size(378, 278);
            this.listViewFieldOperationFieldWorkFields.TabIndex = 1;
            this.listViewFieldOperationFieldWorkFields.UseCompatibleStateImageBehavior = false;
            this.listViewFieldOperationFieldWorkFields.View = System.Windows.Forms.View.Details;
            this.listViewFieldOperationFieldWorkFields.DoubleClick += new System.EventHandler(this.listViewFieldOperationFieldWorkFields_DoubleClick);
            // 
            // columnHeaderCropYear
            // 
            this.columnHeaderCropYear.Text = "Year";
            // 
            // columnHeaderFieldName
            // 
            this.columnHeaderFieldName.Text = "Field";
            this.columnHeaderFieldName.Width = 200;
            // 
            // columnHeaderCrop
            // 
            this.columnHeaderCrop.Text = "Crop";
            this.columnHeaderCrop.Width = 200;
            // 
            // columnHeaderStatus
            // 
            this.columnHeaderStatus.Text = "Status";
            this.columnHeaderStatus.Width = 200;
            // 
            // toolStrip1
            // 
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripDropDownButtonFilter,
            this.toolStripComboBoxCropYear,
            this.toolStripDropDownButtonReports,
            this.toolStripDropDownButtonTools,
            this.toolStripComboBoxView,
            this.toolStripComboBoxSortBy});
            this.toolStrip1.Location = new System.Drawing.Point(150, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(801, 25);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripDropDownButtonFilter
            // 
            this.toolStripDropDownButtonFilter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripDropDownButtonFilter.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.allFieldsToolStripMenuItem,
            this.openFieldworkWorkOrdersToolStripMenuItem});
            this.toolStripDropDownButtonFilter.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDropDownButtonFilter.Image")));
            this.toolStripDropDownButtonFilter.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButtonFilter.Name = "toolStripDropDownButtonFilter";
            this.toolStripDropDownButtonFilter.Size = new System.Drawing.Size(63, 22);
            this.toolStripDropDownButtonFilter.Text = "   View   ";
            this.toolStripDropDownButtonFilter.Click += new System.EventHandler(this.toolStripDropDownButtonFilter_Click);
            // 
            // allFieldsToolStripMenuItem
            // 
            this.allFieldsToolStripMenuItem.Checked = true;
            this.allFieldsToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.allFieldsToolStripMenuItem.Name = "allFieldsToolStripMenuItem";
            this.allFieldsToolStripMenuItem.Size = new System.Drawing.Size(163, 22);
            this.allFieldsToolStripMenuItem.Text = "All Fields";
            this.allFieldsToolStripMenuItem.Click += new System.EventHandler(this.allFieldsToolStripMenuItem_Click);
            // 
            // openFieldworkWorkOrdersToolStripMenuItem
            // 
            this.openFieldworkWorkOrdersToolStripMenuItem.Name = "openFieldworkWorkOrdersToolStripMenuItem";
            this.openFieldworkWorkOrdersToolStripMenuItem.Size = new System.Drawing.Size(163, 22);
            this.openFieldworkWorkOrdersToolStripMenuItem.Text = "Unsprayed Fields";
            this.openFieldworkWorkOrdersToolStripMenuItem.Click += new System.EventHandler(this.unfieldoperationfieldworkedFieldsToolStripMenuItem_Click);
            // 
            // toolStripComboBoxCropYear
            // 
            this.toolStripComboBoxCropYear.Name = "toolStripComboBoxCropYear";
            this.toolStripComboBoxCropYear.Size = new System.Drawing.Size(121, 25);
            this.toolStripComboBoxCropYear.SelectedIndexChanged += new System.EventHandler(this.toolStripComboBoxCropYear_SelectedIndexChanged);
            // 
            // toolStripDropDownButtonReports
            // 
            this.toolStripDropDownButtonReports.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.farmSprayReportToolStripMenuItem,
            this.farmSprayReportWithNotesToolStripMenuItem});
            this.toolStripDropDownButtonReports.Image = global::DalbeZo.Properties.Resources.printer_dot_matrix;
            this.toolStripDropDownButtonReports.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButtonReports.Name = "toolStripDropDownButtonReports";
            this.toolStripDropDownButtonReports.Size = new System.Drawing.Size(76, 22);
            this.toolStripDropDownButtonReports.Text = "Reports";
            // 
            // farmSprayReportToolStripMenuItem
            // 
            this.farmSprayReportToolStripMenuItem.Image = global::DalbeZo.Properties.Resources.printer_dot_matrix;
            this.farmSprayReportToolStripMenuItem.Name = "farmSprayReportToolStripMenuItem";
            this.farmSprayReportToolStripMenuItem.Size = new System.Drawing.Size(233, 22);
            this.farmSprayReportToolStripMenuItem.Text = "Farm Spray Report";
            this.farmSprayReportToolStripMenuItem.Click += new System.EventHandler(this.farmSprayReportToolStripMenuItem_Click);
            // 
            // farmSprayReportWithNotesToolStripMenuItem
            // 
            this.farmSprayReportWithNotesToolStripMenuItem.Image = global::DalbeZo.Properties.Resources.printer_dot_matrix;
            this.farmSprayReportWithNotesToolStripMenuItem.Name = "farmSprayReportWithNotesToolStripMenuItem";
            this.farmSprayReportWithNotesToolStripMenuItem.Size = new System.Drawing.Size(233, 22);
            this.farmSprayReportWithNotesToolStripMenuItem.Text = "Farm Spray Report With Notes";
            this.farmSprayReportWithNotesToolStripMenuItem.Click += new System.EventHandler(this.farmSprayReportWithNotesToolStripMenuItem_Click);
            // 
            // toolStripDropDownButtonTools
            // 
            this.toolStripDropDownButtonTools.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripDropDownButtonTools.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.batchApproveJobsToolStripMenuItem});
            this.toolStripDropDownButtonTools.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDropDownButtonTools.Image")));
            this.toolStripDropDownButtonTools.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButtonTools.Name = "toolStripDropDownButtonTools";
            this.toolStripDropDownButtonTools.Size = new System.Drawing.Size(49, 22);
            this.toolStripDropDownButtonTools.Text = "Tools";
            // 
            // batchApproveJobsToolStripMenuItem
            // 
            this.batchApproveJobsToolStripMenuItem.Name = "batchApproveJobsToolStripMenuItem";
            this.batchApproveJobsToolStripMenuItem.Size = new System.Drawing.Size(178, 22);
            this.batchApproveJobsToolStripMenuItem.Text = "Batch Approve Jobs";
            this.batchApproveJobsToolStripMenuItem.Click += new System.EventHandler(this.batchApproveJobsToolStripMenuItem_Click);
            // 
            // toolStripComboBoxView
            // 
            this.toolStripComboBoxView.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.toolStripComboBoxView.Items.AddRange(new object[] {
            "View All Fields",
            "View Open Jobs",
            "View Completed Jobs"});
            this.toolStripComboBoxView.Name = "toolStripComboBoxView";
            this.toolStripComboBoxView.Size = new System.Drawing.Size(150, 25);
            this.toolStripComboBoxView.SelectedIndexChanged += new System.EventHandler(this.toolStripComboBoxView_SelectedIndexChanged);
            this.toolStripComboBoxView.TextChanged += new System.EventHandler(this.toolStripComboBoxView_TextChanged);
            // 
            // toolStripComboBoxSortBy
            // 
            this.toolStripComboBoxSortBy.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.toolStripComboBoxSortBy.Items.AddRange(new object[] {
            "Sort By Priority",
            "Sort By FieldName"});
            this.toolStripComboBoxSortBy.Name = "toolStripComboBoxSortBy";
            this.toolStripComboBoxSortBy.Size = new System.Drawing.Size(121, 25);
            this.toolStripComboBoxSortBy.SelectedIndexChanged += new System.EventHandler(this.toolStripComboBoxSortBy_SelectedIndexChanged);
            // 
            // panelHeader
            // 
            this.panelHeader.Controls.Add(this.toolStrip1);
            this.panelHeader.Controls.Add(this.panelTopLeft);
            this.panelHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelHeader.Location = new System.Drawing.Point(0, 0);
            this.panelHeader.Name = "panelHeader";
            this.panelHeader.Size = new System.Drawing.Size(951, 25);
            this.panelHeader.TabIndex = 1;
            // 
            // panelTopLeft
            // 
            this.panelTopLeft.BackColor = System.Drawing.Color.FromArgb(43, 60, 89);
            this.panelTopLeft.Controls.Add(this.label1);
            this.panelTopLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelTopLeft.Location = new System.Drawing.Point(0, 0);
            this.panelTopLeft.Name = "panelTopLeft";
            this.panelTopLeft.Size = new System.Drawing.Size(150, 25);
            this.panelTopLeft.TabIndex = 2;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(5, 5);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(56, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Spraying";
            // 
            // workOrderViewer2
            // 
            this.workOrderViewer2.Location = new System.Drawing.Point(466, 41);
            this.workOrderViewer2.Name = "workOrderViewer2";
            this.workOrderViewer2.Size = new System.Drawing.Size(429, 456);
            this.workOrderViewer2.TabIndex = 2;
            this.workOrderViewer2.Visible = false;
            // 
            // elementHost1
            // 
            this.elementHost1.Location = new System.Drawing.Point(256, 350);
            this.elementHost1.Name = "elementHost1";
            this.elementHost1.Size = new System.Drawing.Size(200, 100);
            this.elementHost1.TabIndex = 3;
            this.elementHost1.Text = "elementHost1";
            this.elementHost1.Visible = false;
            this.elementHost1.Child = this.workOrderViewer_WPF1;
            // 
            // Spray_View2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.elementHost1);
            this.Controls.Add(this.workOrderViewer2);
            this.Controls.Add(this.listViewFieldOperationFieldWorkFields);
            this.Controls.Add(this.panelHeader);
            this.Name = "Spray_View2";
            this.Size = new System.Drawing.Size(951, 548);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.panelHeader.ResumeLayout(false);
            this.panelHeader.PerformLayout();
            this.panelTopLeft.ResumeLayout(false);
            this.panelTopLeft.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
