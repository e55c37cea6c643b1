/*
 * Shows field work orders as rows in a repeater and lets the user select, edit and reorder them.
 * Setting FieldWorkOrders makes PopulateList build one SprayWorkOrderItem per order and give the
 * repeater a new binding list. Edit, from a row's link or from the toolbar, stores the order's ID
 * in the app's navigation state and then opens the edit screen, so SetApp must be called first.
 * Move Up and Move Down change priority through FieldWorkOrder_Manager before swapping items in
 * the bound list and reloading the repeater.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace DalbeZo.Views
{
	public partial class WorkOrderViewer : UserControl
	{
		private CropRecordsApp _App = null;
		public void SetApp(CropRecordsApp App)
		{
			_App = App;
		}

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public List<CropRecordsClientDB.FieldWorkOrder> FieldWorkOrders
		{
			get {
				return _FieldWorkOrders;
			}

			// Each assignment rebuilds every row; the field starts as an empty list, which gives
			// the repeater an empty binding list.
			set {
				_FieldWorkOrders = value;
				PopulateList();
			}
		}
		private List<CropRecordsClientDB.FieldWorkOrder> _FieldWorkOrders = new List<CropRecordsClientDB.FieldWorkOrder>();


		public WorkOrderViewer()
		{
			InitializeComponent();

			repeater1.RowButtonPressed += repeater1_RowButtonPressed;
		}

		private void repeater1_RowButtonPressed(CropRecordsRepeater.IRepeatableObject repeatableObject, string arg)
		{
			if (repeatableObject != null && arg == "Edit")
			{
				if (repeatableObject is SprayWorkOrderItem)
				{
					SprayWorkOrderItem swoi = (SprayWorkOrderItem)repeatableObject;
					_App.NavigationState.FieldWorkOrderID = swoi.FieldWorkOrder.FieldWorkOrderID;
					_App.Display_CropPlanting_View(CropPlanting_View_SubScreenType.EditSprayWorkOrder.ToString());
				}
			}
		}

		public void PopulateList()
		{
			BindingList<CropRecordsRepeater.IRepeatableObject> bl = new BindingList<CropRecordsRepeater.IRepeatableObject>();
			foreach (CropRecordsClientDB.FieldWorkOrder fwo in _FieldWorkOrders)
			{
				CropRecordsClientDB.CropPlanting cp = fwo.CropPlanting;
				CropRecordsClientDB.Field f = cp.Field;

				SprayWorkOrderItem swo = new SprayWorkOrderItem();
				swo.FieldName = f.FieldName;
				swo.LandLocation = f.LandLocation;
				swo.CropAndVarietyPlantedString = fwo.CropPlanting.CropsAndVarietiesPlantedString();
				// Both figures keep at most two decimals, so 40.5 and 160 give "40.5 of 160
				// acres".
				swo.Acres = fwo.Acres.ToString("0.##") + " of " + cp.Acres.ToString("0.##") + " acres";
				swo.Window = fwo.WindowText;
				swo.FieldWorkOrder = fwo;

				foreach (CropRecordsClientDB.FieldWorkOrderProduct fwop in CropRecordsClientDB.FieldWorkOrder_Manager.FieldWorkOrderProducts(fwo))
				{
					string s = "";
					s = fwop.HerbicideName + " - " + fwop.Rate + " " + fwop.RateType;
					if (s != "")
					{
						swo.ProductsAndRates.Add(s);
					}
				}

				swo.Priority = fwo.PriorityString;

				bl.Add(swo);
			}

			repeater1.BindingList = bl;
		}

		private void allToolStripMenuItem_Click(object sender, EventArgs e)
		{
			repeater1.SelectAll();
			// Called directly so the toolbar buttons follow the new selection.
			repeater1_SelectedItemsChanged();
		}

		private void noneToolStripMenuItem_Click(object sender, EventArgs e)
		{
			repeater1.SelectNone();
			repeater1_SelectedItemsChanged();
		}

		private void repeater1_SelectedItemsChanged()
		{
			// Edit and both move buttons are usable only while at least one row is selected.
			bool enabled = repeater1.SelectedItems.Count > 0;
			toolStripButtonEdit.Enabled = enabled;
			toolStripButtonMoveUp.Enabled = enabled;
			toolStripButtonMoveDown.Enabled = enabled;
		}

		private void toolStripButtonEdit_Click(object sender, EventArgs e)
		{
			if (repeater1.SelectedItems.Count > 0)
			{
				// With several rows selected, only the first one is opened.
				CropRecordsRepeater.IRepeatableObject ro = repeater1.SelectedItems[0];
				if (ro is SprayWorkOrderItem)
				{
					SprayWorkOrderItem swoi = (SprayWorkOrderItem)ro;
					_App.NavigationState.FieldWorkOrderID = swoi.FieldWorkOrder.FieldWorkOrderID;
					_App.Display_CropPlanting_View(CropPlanting_View_SubScreenType.EditSprayWorkOrder.ToString());
				}
			}
		}

		private void toolStripButtonMoveUp_Click(object sender, EventArgs e)
		{
			bool changed = false;

			BindingList<CropRecordsRepeater.IRepeatableObject> items = repeater1.BindingList;
			// Scanning from the top moves a block of selected rows up together: with rows 2 and 3
			// selected, row 2 swaps with 1, then row 3 swaps with the unselected row now at 2.
			for (int i = 0; i < items.Count; i++)
			{
				CropRecordsRepeater.IRepeatableObject ro = items[i];
				if (ro.Selected)
				{
					// If a selected row is already first, nothing moves, so the selected rows keep
					// their order relative to each other.
					if (i <= 0)
					{
						break;
					}

					FieldWorkOrderItem fwi = (FieldWorkOrderItem)ro;
					FieldWorkOrderItem fwiAbove = (FieldWorkOrderItem)items[i - 1];

					//Move the item above to be below the item we have here.
					if (CropRecordsClientDB.FieldWorkOrder_Manager.MoveWorkOrderPriorityAbove(fwi.FieldWorkOrder, fwiAbove.FieldWorkOrder) == false)
					{
						// Stops when the priority change fails; swaps already made stay, and the
						// list is still reloaded.
						break;
					}

					//Swap the two items.
					items.Remove(fwi);
					// Remove then Insert swaps the pair in the bound list to match the new
					// priority.
					items.Insert(i - 1, fwi);
					changed = true;
				}
			}

			//Redisplay the list if anything moved.
			if (changed)
			{
				// Reloading redraws the rows in the new order.
				repeater1.Reload();
			}
		}

		private void toolStripButtonMoveDown_Click(object sender, EventArgs e)
		{
			bool changed = false;

			BindingList<CropRecordsRepeater.IRepeatableObject> items = repeater1.BindingList;
			// Mirrors Move Up from the bottom: with rows 5 and 6 of 8 selected, 6 swaps with 7,
			// then 5 swaps with 6.
			for (int i = items.Count - 1; i >= 0; i--)
			{
				CropRecordsRepeater.IRepeatableObject ro = items[i];
				if (ro.Selected)
				{
					// A selected last row stops the whole move.
					if (i >= items.Count - 1)
					{
						break;
					}

					FieldWorkOrderItem fwi = (FieldWorkOrderItem)ro;
					FieldWorkOrderItem fwiBelow = (FieldWorkOrderItem)items[i + 1];

					//Move the item below to be above the item we have here.
					if (CropRecordsClientDB.FieldWorkOrder_Manager.MoveWorkOrderPriorityAbove(fwiBelow.FieldWorkOrder, fwi.FieldWorkOrder) == false)
					{
						break;
					}

					//Swap the two items.
					items.Remove(fwi);
					items.Insert(i + 1, fwi);
					changed = true;
				}
			}

			//Redisplay the list if anything moved.
			if (changed)
			{
				repeater1.Reload();
			}
		}
	}
}
