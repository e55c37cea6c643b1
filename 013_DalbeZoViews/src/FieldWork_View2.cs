/*
 * A WinForms control that shows fieldwork for the farm in the app's navigation state, in one of
 * two forms: a list of crop plantings with their fieldwork status, or a hosted WPF viewer of work
 * orders. RefreshData rebuilds the farm, fills the crop-year combo and picks the form from
 * NavigationState.WorkOrderViewListType, while the view combo writes the chosen type back.
 * Double-clicking a planting or selecting a work order sets IDs in the navigation state and asks
 * the app to show the crop planting screen. SetAPP must run first, since the refresh methods read
 * _App.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CropRecordsClientDB;
using DalbeZo.Views.FarmView.WorkOrderViewer2;

namespace DalbeZo.Views;

public class FieldWork_View2 : Farm_UserControl
{
	private CropRecordsApp _App;

	private Farm_Desktop _Farm;

	/// <summary>
	/// When false, the field list keeps only plantings with at least one open work order; either
	/// filter menu item flips it.
	/// </summary>
	private bool ShowAllFields;

	/// <summary>
	/// Raised for the span of RefreshData so that rebuilding the crop-year combo, which can raise
	/// SelectedIndexChanged, does not re-enter RefreshData.
	/// </summary>
	private bool InhibitComboBoxCropYearChanges;

	private System.ComponentModel.IContainer components;

	private ToolStrip toolStrip1;

	private ToolStripDropDownButton toolStripDropDownButtonFilter;

	private ToolStripMenuItem openFieldworkWorkOrdersToolStripMenuItem;

	private ToolStripMenuItem allFieldsToolStripMenuItem;

	private ListView listViewFieldOperationFieldWorkFields;

	private ColumnHeader columnHeaderFieldName;

	private ColumnHeader columnHeaderCrop;

	private ColumnHeader columnHeaderStatus;

	private ToolStripComboBox toolStripComboBoxCropYear;

	private ColumnHeader columnHeaderCropYear;

	private Panel panelHeader;

	private Panel panelHeaderLeft;

	private Label label1;

	private System.Windows.Forms.Integration.ElementHost elementHost1;

	private WorkOrderViewer_WPF workOrderViewer_WPF1;

	private ToolStripComboBox toolStripComboBoxView;

	public FieldWork_View2()
	{
		InitializeComponent();
	}

	/// <summary>
	/// Docks both views to fill the control, since only one is visible at a time, then loads the
	/// data.
	/// </summary>
	public override void SetAPP(CropRecordsApp App, CRUserControl Parent)
	{
		_App = App;
		listViewFieldOperationFieldWorkFields.Dock = DockStyle.Fill;
		elementHost1.Dock = DockStyle.Fill;
		RefreshData();
	}

	/// <summary>
	/// Picks the navigation state's year if the farm planted in it, else the first listed year,
	/// else blank. For example, with years [2023, 2024] and a state year of 2022, the combo shows
	/// 2023.
	/// </summary>
	public void PopulateCropYearTextBox(Farm_Desktop farm)
	{
		toolStripComboBoxCropYear.Items.Clear();
		List<int> cropYears = Farm_Manager.CropYearsPlanted(farm);
		int cropYear = 0;
		foreach (int item in cropYears)
		{
			toolStripComboBoxCropYear.Items.Add(item);
		}
		if (cropYears.Contains(_App.NavigationState.CropYear))
		{
			cropYear = _App.NavigationState.CropYear;
		}
		else if (cropYears.Count > 0)
		{
			cropYear = cropYears[0];
		}
		toolStripComboBoxCropYear.Text = ((cropYear == 0) ? "" : cropYear.ToString());
	}

	public override void RefreshData()
	{
		InhibitComboBoxCropYearChanges = true;
		// The farm is reloaded on every refresh, so a changed FarmID in the navigation state is
		// picked up.
		_Farm = new Farm_Desktop(_App.Data.SelectedClientDeviceUser.dbinfo, _App.NavigationState.FarmID);
		PopulateCropYearTextBox(_Farm);
		// No default case, so any other list type leaves both the view text and the displayed data
		// unchanged.
		switch (_App.NavigationState.WorkOrderViewListType)
		{
		case WorkOrderViewListType.Fields:
			toolStripComboBoxView.Text = "View All Fields";
			RefreshByFieldsListView();
			break;
		case WorkOrderViewListType.CompletedWorkOrders:
			toolStripComboBoxView.Text = "View Completed Jobs";
			RefreshWorkOrderData();
			break;
		case WorkOrderViewListType.OpenWorkOrders:
			toolStripComboBoxView.Text = "View Open Jobs";
			RefreshWorkOrderData();
			break;
		}
		InhibitComboBoxCropYearChanges = false;
	}

	private void RefreshByFieldsListView()
	{
		listViewFieldOperationFieldWorkFields.Visible = true;
		elementHost1.Visible = false;
		listViewFieldOperationFieldWorkFields.Items.Clear();
		// If the combo text is blank or not a number, TryParse sets cropYear to 0, so the query
		// runs with year 0 rather than the current year.
		int cropYear = DateTime.Now.Year;
		int.TryParse(toolStripComboBoxCropYear.Text, out cropYear);
		List<CropPlantingFieldWorkStatusStruct> cropPlantingsForCropYearWithFieldWorkStatus = Farm_Manager.GetCropPlantingsForCropYearWithFieldWorkStatus(_Farm, cropYear);
		foreach (CropPlantingFieldWorkStatusStruct fieldWorkStatus in cropPlantingsForCropYearWithFieldWorkStatus.Where(s => ShowAllFields || s.NumberOfOpenWorkOrders > 0))
		{
			// Subitems follow the designer's column order: year, field, crop, status. Tag keeps
			// the struct for the double-click handler.
			ListViewItem listViewItem = new ListViewItem();
			listViewItem.Text = cropYear.ToString();
			listViewItem.Tag = fieldWorkStatus;
			ListViewItem.ListViewSubItem fieldNameSubItem = new ListViewItem.ListViewSubItem();
			fieldNameSubItem.Text = fieldWorkStatus.FieldName;
			listViewItem.SubItems.Add(fieldNameSubItem);
			ListViewItem.ListViewSubItem cropSubItem = new ListViewItem.ListViewSubItem();
			cropSubItem.Text = fieldWorkStatus.CropsAndVarietiesPlantedString;
			listViewItem.SubItems.Add(cropSubItem);
			ListViewItem.ListViewSubItem statusSubItem = new ListViewItem.ListViewSubItem();
			statusSubItem.Text = fieldWorkStatus.Status;
			listViewItem.SubItems.Add(statusSubItem);
			listViewFieldOperationFieldWorkFields.Items.Add(listViewItem);
		}
	}

	private void RefreshWorkOrderData()
	{
		listViewFieldOperationFieldWorkFields.Visible = false;
		elementHost1.Visible = true;
		_Farm = new Farm_Desktop(_App.Data.SelectedClientDeviceUser.dbinfo, _App.NavigationState.FarmID);
		int cropYear = DateTime.Now.Year;
		int.TryParse(toolStripComboBoxCropYear.Text, out cropYear);
		// True only for status All, which the completed-jobs choice sets.
		bool showWholeFarm = _App.NavigationState.WorkOrderViewJobStatus == WorkOrderViewJobStatus.All;
		WorkOrdersListView_ViewModel workOrdersListView_ViewModel = new WorkOrdersListView_ViewModel(WorkOrdersListView_ListType.FieldWork, true);
		// Each refresh builds a fresh view model and subscribes to its selection event.
		workOrdersListView_ViewModel.onFieldWorkOrderSelected += workOrdersListView_ViewModel_onFieldWorkOrderSelected;
		workOrdersListView_ViewModel.SetFarm(_App, _Farm, cropYear, showWholeFarm);
		workOrderViewer_WPF1.SetViewModel(workOrdersListView_ViewModel);
	}

	/// <summary>
	/// Saves the navigation state before overwriting its IDs, then loads the work order to learn
	/// its field and planting.
	/// </summary>
	private void workOrdersListView_ViewModel_onFieldWorkOrderSelected(Guid fieldWorkOrderID)
	{
		_App.SaveNavigationState();
		FieldWorkOrder fieldWorkOrder = new FieldWorkOrder(_App.NavigationState.dbinfo, fieldWorkOrderID);
		_App.NavigationState.FieldID = fieldWorkOrder.FieldID;
		_App.NavigationState.CropPlantingID = fieldWorkOrder.CropPlantingID;
		_App.NavigationState.FieldWorkOrderID = fieldWorkOrderID;
		_App.Display_CropPlanting_View(CropPlanting_View_SubScreenType.EditFieldWorkOrderFieldWork.ToString());
	}

	private void toolStripDropDownButtonFilter_Click(object sender, EventArgs e)
	{
	}

	private void allFieldsToolStripMenuItem_Click(object sender, EventArgs e)
	{
		ToggleAllFieldsState();
	}

	/// <summary>
	/// Both filter items call this, so clicking the already-checked item also flips the state. The
	/// check marks always stay opposite.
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
	/// The navigation year changes only when the text parses, but the data is refreshed either way.
	/// </summary>
	private void toolStripComboBoxCropYear_SelectedIndexChanged(object sender, EventArgs e)
	{
		if (!InhibitComboBoxCropYearChanges)
		{
			int cropYear = DateTime.Now.Year;
			if (int.TryParse(toolStripComboBoxCropYear.Text, out cropYear))
			{
				_App.NavigationState.CropYear = cropYear;
			}
			RefreshData();
		}
	}

	/// <summary>
	/// Reads the struct stored in Tag by RefreshByFieldsListView to get the planting to open.
	/// </summary>
	private void listViewFieldOperationFieldWorkFields_DoubleClick(object sender, EventArgs e)
	{
		if (listViewFieldOperationFieldWorkFields.SelectedItems.Count > 0)
		{
			Guid cropPlantingID = ((CropPlantingFieldWorkStatusStruct)listViewFieldOperationFieldWorkFields.SelectedItems[0].Tag).CropPlantingID;
			_App.SaveNavigationState();
			_App.NavigationState.CropPlantingID = cropPlantingID;
			_App.Display_CropPlanting_View(CropPlanting_View_SubScreenType.FieldOperationFieldWorks.ToString());
		}
	}

	/// <summary>
	/// Guards against events raised before SetAPP has supplied _App. The open-jobs choice also sets
	/// job status to Open and the completed-jobs choice sets it to All. The all-fields choice
	/// leaves the status as it was.
	/// </summary>
	private void toolStripComboBoxView_SelectedIndexChanged(object sender, EventArgs e)
	{
		if (_App == null)
		{
			return;
		}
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

	/// <summary>
	/// Disposes designer-owned components, then the base control.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// The view combo's item strings must match the literals that RefreshData and
	/// toolStripComboBoxView_SelectedIndexChanged compare against. The filter menu starts with the
	/// open-work-order item checked, which matches ShowAllFields starting false.
	/// </summary>
	private void InitializeComponent()
	{
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DalbeZo.Views.FieldWork_View2));
		this.listViewFieldOperationFieldWorkFields = new System.Windows.Forms.ListView();
		this.columnHeaderCropYear = new System.Windows.Forms.ColumnHeader();
		this.columnHeaderFieldName = new System.Windows.Forms.ColumnHeader();
		this.columnHeaderCrop = new System.Windows.Forms.ColumnHeader();
		this.columnHeaderStatus = new System.Windows.Forms.ColumnHeader();
		this.toolStrip1 = new System.Windows.Forms.ToolStrip();
		this.toolStripDropDownButtonFilter = new System.Windows.Forms.ToolStripDropDownButton();
		this.openFieldworkWorkOrdersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.allFieldsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.toolStripComboBoxCropYear = new System.Windows.Forms.ToolStripComboBox();
		this.panelHeader = new System.Windows.Forms.Panel();
		this.panelHeaderLeft = new System.Windows.Forms.Panel();
		this.label1 = new System.Windows.Forms.Label();
		this.elementHost1 = new System.Windows.Forms.Integration.ElementHost();
		this.workOrderViewer_WPF1 = new DalbeZo.Views.FarmView.WorkOrderViewer2.WorkOrderViewer_WPF();
		this.toolStripComboBoxView = new System.Windows.Forms.ToolStripComboBox();
		this.toolStrip1.SuspendLayout();
		this.panelHeader.SuspendLayout();
		this.panelHeaderLeft.SuspendLayout();
		base.SuspendLayout();
		this.listViewFieldOperationFieldWorkFields.CheckBoxes = true;
		this.listViewFieldOperationFieldWorkFields.Columns.AddRange(new System.Windows.Forms.ColumnHeader[4] { this.columnHeaderCropYear, this.columnHeaderFieldName, this.columnHeaderCrop, this.columnHeaderStatus });
		this.listViewFieldOperationFieldWorkFields.FullRowSelect = true;
		this.listViewFieldOperationFieldWorkFields.HideSelection = false;
		this.listViewFieldOperationFieldWorkFields.Location = new System.Drawing.Point(0, 25);
		this.listViewFieldOperationFieldWorkFields.Name = "listViewFieldOperationFieldWorkFields";
		this.listViewFieldOperationFieldWorkFields.Size = new System.Drawing.Size(438, 374);
		this.listViewFieldOperationFieldWorkFields.TabIndex = 1;
		this.listViewFieldOperationFieldWorkFields.UseCompatibleStateImageBehavior = false;
		this.listViewFieldOperationFieldWorkFields.View = System.Windows.Forms.View.Details;
		this.listViewFieldOperationFieldWorkFields.DoubleClick += new System.EventHandler(listViewFieldOperationFieldWorkFields_DoubleClick);
		this.columnHeaderCropYear.Text = "Year";
		this.columnHeaderFieldName.Text = "Field";
		this.columnHeaderFieldName.Width = 200;
		this.columnHeaderCrop.Text = "Crop";
		this.columnHeaderCrop.Width = 200;
		this.columnHeaderStatus.Text = "Status";
		this.columnHeaderStatus.Width = 200;
		this.toolStrip1.Dock = System.Windows.Forms.DockStyle.Fill;
		this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
		this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[3] { this.toolStripDropDownButtonFilter, this.toolStripComboBoxCropYear, this.toolStripComboBoxView });
		this.toolStrip1.Location = new System.Drawing.Point(150, 0);
		this.toolStrip1.Name = "toolStrip1";
		this.toolStrip1.Size = new System.Drawing.Size(801, 25);
		this.toolStrip1.TabIndex = 0;
		this.toolStrip1.Text = "toolStrip1";
		this.toolStripDropDownButtonFilter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
		this.toolStripDropDownButtonFilter.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[2] { this.openFieldworkWorkOrdersToolStripMenuItem, this.allFieldsToolStripMenuItem });
		this.toolStripDropDownButtonFilter.Image = (System.Drawing.Image)resources.GetObject("toolStripDropDownButtonFilter.Image");
		this.toolStripDropDownButtonFilter.ImageTransparentColor = System.Drawing.Color.Magenta;
		this.toolStripDropDownButtonFilter.Name = "toolStripDropDownButtonFilter";
		this.toolStripDropDownButtonFilter.Size = new System.Drawing.Size(45, 22);
		this.toolStripDropDownButtonFilter.Text = "View";
		this.toolStripDropDownButtonFilter.Click += new System.EventHandler(toolStripDropDownButtonFilter_Click);
		this.openFieldworkWorkOrdersToolStripMenuItem.Checked = true;
		this.openFieldworkWorkOrdersToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
		this.openFieldworkWorkOrdersToolStripMenuItem.Name = "openFieldworkWorkOrdersToolStripMenuItem";
		this.openFieldworkWorkOrdersToolStripMenuItem.Size = new System.Drawing.Size(277, 22);
		this.openFieldworkWorkOrdersToolStripMenuItem.Text = "Fields with open fieldwork work orders";
		this.openFieldworkWorkOrdersToolStripMenuItem.Click += new System.EventHandler(unfieldoperationfieldworkedFieldsToolStripMenuItem_Click);
		this.allFieldsToolStripMenuItem.Name = "allFieldsToolStripMenuItem";
		this.allFieldsToolStripMenuItem.Size = new System.Drawing.Size(277, 22);
		this.allFieldsToolStripMenuItem.Text = "All Fields";
		this.allFieldsToolStripMenuItem.Click += new System.EventHandler(allFieldsToolStripMenuItem_Click);
		this.toolStripComboBoxCropYear.Name = "toolStripComboBoxCropYear";
		this.toolStripComboBoxCropYear.Size = new System.Drawing.Size(121, 25);
		this.toolStripComboBoxCropYear.SelectedIndexChanged += new System.EventHandler(toolStripComboBoxCropYear_SelectedIndexChanged);
		this.panelHeader.Controls.Add(this.toolStrip1);
		this.panelHeader.Controls.Add(this.panelHeaderLeft);
		this.panelHeader.Dock = System.Windows.Forms.DockStyle.Top;
		this.panelHeader.Location = new System.Drawing.Point(0, 0);
		this.panelHeader.Name = "panelHeader";
		this.panelHeader.Size = new System.Drawing.Size(951, 25);
		this.panelHeader.TabIndex = 1;
		this.panelHeaderLeft.BackColor = System.Drawing.Color.FromArgb(43, 60, 89);
		this.panelHeaderLeft.Controls.Add(this.label1);
		this.panelHeaderLeft.Dock = System.Windows.Forms.DockStyle.Left;
		this.panelHeaderLeft.Location = new System.Drawing.Point(0, 0);
		this.panelHeaderLeft.Name = "panelHeaderLeft";
		this.panelHeaderLeft.Size = new System.Drawing.Size(150, 25);
		this.panelHeaderLeft.TabIndex = 2;
		this.label1.AutoSize = true;
		this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
		this.label1.ForeColor = System.Drawing.Color.White;
		this.label1.Location = new System.Drawing.Point(5, 5);
		this.label1.Name = "label1";
		this.label1.Size = new System.Drawing.Size(68, 13);
		this.label1.TabIndex = 0;
		this.label1.Text = "Field Work";
		this.elementHost1.Location = new System.Drawing.Point(554, 152);
		this.elementHost1.Name = "elementHost1";
		this.elementHost1.Size = new System.Drawing.Size(200, 100);
		this.elementHost1.TabIndex = 4;
		this.elementHost1.Text = "elementHost1";
		this.elementHost1.Visible = false;
		this.elementHost1.Child = workOrderViewer_WPF1;
		this.toolStripComboBoxView.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.toolStripComboBoxView.Items.AddRange(new object[3] { "View All Fields", "View Open Jobs", "View Completed Jobs" });
		this.toolStripComboBoxView.Name = "toolStripComboBoxView";
		this.toolStripComboBoxView.Size = new System.Drawing.Size(150, 25);
		this.toolStripComboBoxView.SelectedIndexChanged += new System.EventHandler(toolStripComboBoxView_SelectedIndexChanged);
		base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
		base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		base.Controls.Add(this.elementHost1);
		base.Controls.Add(this.listViewFieldOperationFieldWorkFields);
		base.Controls.Add(this.panelHeader);
		base.Name = "FieldWork_View2";
		base.Size = new System.Drawing.Size(951, 548);
		this.toolStrip1.ResumeLayout(false);
		this.toolStrip1.PerformLayout();
		this.panelHeader.ResumeLayout(false);
		this.panelHeader.PerformLayout();
		this.panelHeaderLeft.ResumeLayout(false);
		this.panelHeaderLeft.PerformLayout();
		base.ResumeLayout(false);
	}
}
