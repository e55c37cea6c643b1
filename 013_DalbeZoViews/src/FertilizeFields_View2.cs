/*
 * Shows a farm's fertilizing work for one crop year in one of two ways: a WinForms list of crop
 * plantings with their fertilizing status, or a hosted WPF work-order viewer for open or completed
 * jobs. SetAPP stores the app and triggers RefreshData, which reloads the farm, fills the
 * crop-year box and picks a view from the app's NavigationState. The toolbar handlers write the
 * user's choices back into NavigationState before redrawing. Picking a planting or a work order
 * saves navigation state, records the chosen IDs and asks the app to open the crop planting
 * screen.
 */
using CropRecordsClientDB;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Data.Common;
using System.Drawing.Drawing2D;
using DalbeZo.Views.FarmView.WorkOrderViewer2;

namespace DalbeZo.Views
{
	public partial class FertilizeFields_View2 : Farm_UserControl
	{
		/// <summary>
		/// Replaced with a freshly loaded farm on every RefreshData and RefreshWorkOrderData call.
		/// </summary>
		CropRecordsClientDB.Farm_Desktop _Farm;
		CropRecordsApp _App;
		/// <summary>
		/// Starts false, matching the designer's checked "Unfertilizered Fields" item, so only
		/// plantings with open work orders are listed at first.
		/// </summary>
		bool ShowAllFields;
		/// <summary>
		/// True only while RefreshData runs, so crop-year changes made in code do not start a
		/// nested refresh.
		/// </summary>
		bool InhibitComboBoxCropYearChanges;

		public FertilizeFields_View2()
		{
			InitializeComponent();
		}

		#region INITIALIZATION
		public override void SetAPP(CropRecordsApp App, CRUserControl Parent)
		{
			this._App = App;

			RefreshData();

			// Docking is set here rather than in the designer; only one of the two controls is
			// visible at a time.
			this.listViewFieldOperationFieldWorkFields.Dock = DockStyle.Fill;
			this.elementHost1.Dock = DockStyle.Fill;
		}

		public void PopulateCropYearTextBox(Farm_Desktop farm)
		{

			{
				toolStripComboBoxCropYear.Items.Clear();

				List<int> CropYearsPlanted = Farm_Manager.CropYearsPlanted(farm);
				int CropYear = 0;

				foreach (int year in CropYearsPlanted)
				{
					toolStripComboBoxCropYear.Items.Add(year);
				}

				// Keeps the navigated year if that year has plantings, else falls back to the
				// first listed year; e.g. years [2023, 2024] with navigated year 2022 show "2023",
				// and no years show an empty box.
				if (CropYearsPlanted.Contains(_App.NavigationState.CropYear))
				{
					CropYear = _App.NavigationState.CropYear;
				}
				else if (CropYearsPlanted.Count > 0)
				{
					CropYear = CropYearsPlanted[0];
				}

				this.toolStripComboBoxCropYear.Text = (CropYear == 0) ? "" : CropYear.ToString();
			}

		}

		#endregion

		#region Move To CropPlanting Tab Control

		#region REFRESH SCREEN DATA
		public override void RefreshData()
		{
			InhibitComboBoxCropYearChanges = true;
			_Farm = new CropRecordsClientDB.Farm_Desktop(_App.Data.SelectedClientDeviceUser.dbinfo, _App.NavigationState.FarmID);

			// Must run before either view refresh, because both read the crop year back from this
			// box's text.
			PopulateCropYearTextBox(_Farm);

			// Setting the view box's text can also raise its SelectedIndexChanged handler, which
			// the inhibit flag does not cover.
			if (_App.NavigationState.WorkOrderViewListType == WorkOrderViewListType.Fields)
			{
				this.toolStripComboBoxView.Text = "View All Fields";
				RefreshByFieldsListView();
			}
			else if (_App.NavigationState.WorkOrderViewListType == WorkOrderViewListType.CompletedWorkOrders)
			{
				this.toolStripComboBoxView.Text = "View Completed Jobs";
				RefreshWorkOrderData();
			}
			else if (_App.NavigationState.WorkOrderViewListType == WorkOrderViewListType.OpenWorkOrders)
			{
				this.toolStripComboBoxView.Text = "View Open Jobs";
				RefreshWorkOrderData();
			}

			InhibitComboBoxCropYearChanges = false;
		}

		private void RefreshByFieldsListView()
		{
			this.listViewFieldOperationFieldWorkFields.Visible = true;
			this.elementHost1.Visible = false;

			this.listViewFieldOperationFieldWorkFields.Items.Clear();

			int cropyear = System.DateTime.Now.Year;
			int.TryParse(toolStripComboBoxCropYear.Text, out cropyear);

			// The Tag keeps the whole status record so the double-click handler can read its
			// CropPlantingID; subitems follow the Year, Field, Crop, Status column order.
			foreach (CropPlantingFertilizingStatusStruct fieldworkStatus in Farm_Manager.GetCropPlantingsForCropYearWithFertilizingStatus(_Farm, cropyear).Where(s => ShowAllFields || s.NumberOfOpenWorkOrders > 0))
			{
				ListViewItem item = new ListViewItem();

				item.Text = cropyear.ToString();
				item.Tag = fieldworkStatus;

				ListViewItem.ListViewSubItem subItem;
				subItem = new ListViewItem.ListViewSubItem();
				subItem.Text = fieldworkStatus.FieldName;
				item.SubItems.Add(subItem);

				subItem = new ListViewItem.ListViewSubItem();
				subItem.Text = fieldworkStatus.CropsAndVarietiesPlantedString;
				item.SubItems.Add(subItem);

				subItem = new ListViewItem.ListViewSubItem();
				subItem.Text = fieldworkStatus.Status;
				item.SubItems.Add(subItem);

				this.listViewFieldOperationFieldWorkFields.Items.Add(item);
			}
		}

		private void RefreshWorkOrderData()
		{
			this.listViewFieldOperationFieldWorkFields.Visible = false;
			this.elementHost1.Visible = true;
			_Farm = new CropRecordsClientDB.Farm_Desktop(_App.Data.SelectedClientDeviceUser.dbinfo, _App.NavigationState.FarmID);

			int cropyear = System.DateTime.Now.Year;
			int.TryParse(toolStripComboBoxCropYear.Text, out cropyear);

			bool showAll = _App.NavigationState.WorkOrderViewJobStatus == WorkOrderViewJobStatus.All;

			// A new view model is built on each call and handed to the WPF viewer, which raises
			// work-order selections back to this control.
			var vm = new WorkOrdersListView_ViewModel(WorkOrdersListView_ListType.Fertilize, true);
			vm.onFieldWorkOrderSelected += workOrdersListView_ViewModel_onFieldWorkOrderSelected;

			vm.SetFarm(_App, _Farm, cropyear, showAll);

			this.workOrderViewer_WPF1.SetViewModel(vm);

		}

		private void workOrdersListView_ViewModel_onFieldWorkOrderSelected(Guid fieldWorkOrderID)
		{
			// Saved before the IDs below are overwritten.
			_App.SaveNavigationState();
			// The work order is loaded only to find its field and crop planting.
			FieldWorkOrder WO = new FieldWorkOrder(_App.NavigationState.dbinfo, fieldWorkOrderID);
			_App.NavigationState.FieldID = WO.FieldID;
			_App.NavigationState.CropPlantingID = WO.CropPlantingID;
			_App.NavigationState.FieldWorkOrderID = fieldWorkOrderID;
			_App.Display_CropPlanting_View(CropPlanting_View_SubScreenType.EditFertilizerWorkOrder.ToString());
		}

		#endregion

		#region TOOLSTRIP EVENTS

		private void toolStripDropDownButtonFilter_Click(object sender, EventArgs e)
		{
		}

		private void allFieldsToolStripMenuItem_Click(object sender, EventArgs e)
		{
			ToggleAllFieldsState();
		}

		/// <summary>
		/// Both menu items call this, so clicking either one flips the state, and the pair's check
		/// marks stay opposite.
		/// </summary>
		private void ToggleAllFieldsState()
		{
			ShowAllFields = !ShowAllFields;
			this.allFieldsToolStripMenuItem.Checked = ShowAllFields;
			this.openFieldworkWorkOrdersToolStripMenuItem.Checked = !ShowAllFields;
			RefreshData();
		}


		private void unfieldoperationfieldworkedFieldsToolStripMenuItem_Click(object sender, EventArgs e)
		{
			ToggleAllFieldsState();
		}


		private void toolStripComboBoxCropYear_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Inhibit updates that come from programmatic changes to the combo box. Setting .Text also
			// triggers this event, and there's no good reason to behave as though the operator entered
			// the cropYear. It's fine to change the cropyear if it was clicked on, but we don't
			// want a refresh triggered by .Text = "...".
			if (!InhibitComboBoxCropYearChanges)
			{
				int CropYear = System.DateTime.Now.Year;
				if (Int32.TryParse(toolStripComboBoxCropYear.Text, out CropYear))
				{
					// The year is stored only when the text parses; RefreshData then uses it when
					// it repopulates the box.
					_App.NavigationState.CropYear = CropYear;
				}

				RefreshData();
			}
		}

		#endregion


		#region GENERAL LISTVIEW EVENTS

		private void listViewFieldOperationFieldWorkFields_DoubleClick(object sender, EventArgs e)
		{
			if (this.listViewFieldOperationFieldWorkFields.SelectedItems.Count > 0)
			{
				// Only the first selected row is used.
				Guid CropPlantingID = ((CropPlantingFertilizingStatusStruct)this.listViewFieldOperationFieldWorkFields.SelectedItems[0].Tag).CropPlantingID;

				_App.SaveNavigationState();
				_App.NavigationState.CropPlantingID = CropPlantingID;
				_App.Display_CropPlanting_View(CropPlanting_View_SubScreenType.Fertilizing.ToString());
			}
		}

		#endregion
		#endregion

		private void toolStripComboBoxView_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Guards against the event firing before SetAPP has stored the app.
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
					// Completed jobs use the All status, which RefreshWorkOrderData turns into
					// showAll = true; open jobs pass false.
					_App.NavigationState.WorkOrderViewJobStatus = WorkOrderViewJobStatus.All;
					RefreshWorkOrderData();
				}
			}
		}
	}
}
