/*
 * Builds a new field operation from the app's navigation state, lets the user adjust its dates,
 * acres and notes, and saves it together with a linked fieldwork record. SetAPP stores the app and
 * calls RefreshData, which creates a fresh FieldOperation and fills acres, field and fieldwork
 * type from the current work order. The date buttons change that same object in place. Save, or a
 * Yes answer in OkToLeave, calls CreateNewWorkOrder, which saves the operation and then a
 * FieldOperationFieldWork that points to it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml.XPath;
using CropRecordsClientDB;
using DalbeZo;
using DalbeZo.Views;


namespace DalbeZo.Views
{
    public partial class CropPlanting_AddFieldOperationFieldWork_View : CropPlanting_UserControl
    {

        /// <summary>
        /// Replaced by every RefreshData call; the date handlers and CreateNewWorkOrder all change
        /// this one instance, so SetAPP must run before any button is used.
        /// </summary>
        private CropRecordsClientDB.FieldOperation fieldoperation;

        private CropRecordsApp _App;

		private Guid _FarmContactID = Guid.Empty;

		/// <summary>
		/// Taken from the first fieldwork entry of the work order. It stays Guid.Empty when there
		/// is no work order or the work order has no entries, and CreateNewWorkOrder copies it
		/// unchanged.
		/// </summary>
		private Guid _FieldWorkOrderFieldWorkID = Guid.Empty;

        /// <summary>
        /// Starts as true, so leaving prompts even when nothing was edited; only Save and Cancel
        /// set it to false.
        /// </summary>
        private bool _UnsavedChangesExist = true;

		/// <summary>
		/// Refreshes straight away because RefreshData reads from _App.NavigationState.
		/// </summary>
		public override void SetAPP(CropRecordsApp App)
        {
            _App = App;
            RefreshData();
        }

		public override bool UpButtonPressed()
		{
			_App.SaveNavigationState();
			_App.Display_CropPlanting_View(CropPlanting_View_SubScreenType.EditFieldWorkOrderFieldWork.ToString());
			return true;
		}

		/// <summary>
		/// With RequireClose false, answering Cancel keeps the user on this screen. With
		/// RequireClose true the result is always true, and answering Yes saves before leaving.
		/// </summary>
		public override bool OkToLeave(bool RequireClose)
		{
			bool OkToLeave = false;

			if (this._UnsavedChangesExist == true)
			{
				if (RequireClose == false)
				{
					if (MessageBox.Show(_App.MainForm, "Exit without saving changes?", "Warning - unsaved changes exist!", MessageBoxButtons.OKCancel) == DialogResult.OK)
					{
						OkToLeave = true;
					}
				}
				else
				{
					if (MessageBox.Show(_App.MainForm, "Save changes before exiting?", "Warning - unsaved changes exist!", MessageBoxButtons.YesNo) == DialogResult.Yes)
					{
						this.CreateNewWorkOrder();
					}
					OkToLeave = true;
				}
			}
			else
			{
				OkToLeave = true;
			}
			return OkToLeave;
		}

		/// <summary>
		/// Initializes the user control by setting its initial properties 
		/// and components.
		/// </summary>
		public CropPlanting_AddFieldOperationFieldWork_View()
        {
            InitializeComponent();
        }

        private void CropPlanting_AddFieldWorkOrder_View_Load(object sender, EventArgs e)
        {

        }

		private void labelFertilizerWithField_Click(object sender, EventArgs e)
		{
		}

		private void labelFertilizerBlend_Click(object sender, EventArgs e)
		{

		}

		private void listView2_SelectedIndexChanged(object sender, EventArgs e)
		{
		}

		private void listView1_SelectedIndexChanged(object sender, EventArgs e)
		{
		}

        private void buttonCancel_Click(object sender, EventArgs e)
        {
			// Clearing the flag first means OkToLeave returns true without a prompt if it is asked
			// while this screen is left.
			_UnsavedChangesExist = false;
			_App.Display_CropPlanting_View(CropPlanting_View_SubScreenType.EditFieldWorkOrderFieldWork.ToString());
        }

		public override void RefreshData()
		{
			DBInfo dbinfo = _App.NavigationState.dbinfo;
			Guid UserID = _App.NavigationState.UserID;
			Guid FarmID = _App.NavigationState.FarmID;

			string fieldworkType = "";
			fieldoperation = new FieldOperation(dbinfo);
			fieldoperation.FarmContactID = _App.NavigationState.FarmContactID;
			fieldoperation.CropPlantingID = _App.NavigationState.CropPlantingID;
			fieldoperation.FieldWorkOrderID = _App.NavigationState.FieldWorkOrderID;

			_FieldWorkOrderFieldWorkID = Guid.Empty;

			// With no work order, acres and field keep their defaults, the type stays blank and
			// the fieldwork ID stays empty.
			if (fieldoperation.FieldWorkOrderID != Guid.Empty)
			{
				FieldWorkOrder workorder = new FieldWorkOrder(dbinfo, fieldoperation.FieldWorkOrderID);
				fieldoperation.Acres = workorder.Acres;
                fieldoperation.FieldID = workorder.FieldID;

                List<CropRecordsClientDB.FieldWorkOrderFieldWork> workorderfieldwork = CropRecordsClientDB.FieldWorkOrder_Manager.FieldWorkOrderFieldWork(fieldoperation.FieldWorkOrder);

                // Only the first entry is used; any further entries are ignored.
                if (workorderfieldwork.Count > 0)
				{
					CropRecordsClientDB.FieldWorkOrderFieldWork fieldworkorder = workorderfieldwork[0];
					fieldworkType = fieldworkorder.FieldWorkType; 
					_FieldWorkOrderFieldWorkID = fieldworkorder.FieldWorkOrderFieldWorkID;
				}
			}

			textBoxAcres.Text = fieldoperation.Acres.ToString();
			this.textBoxCreatedBy.Text = fieldoperation.FarmContact.Contact.FullName;
			this.textBoxOperationType.Text = fieldworkType;
			// Both timestamps show in local time as the long date followed by the long time, the
			// same format the date buttons use.
			DateTime startTime = fieldoperation.StartTimeStamp.ToLocalTime();
			this.textBoxStartTimeStamp.Text = startTime.ToLongDateString() + " " + startTime.ToLongTimeString();
			DateTime endTime = fieldoperation.EndTimeStamp.ToLocalTime();
			this.textBoxEndTimeStamp.Text = endTime.ToLongDateString() + " " + endTime.ToLongTimeString();
		}

		private void buttonSave_Click(object sender, EventArgs e)
		{
			CreateNewWorkOrder();			
			_UnsavedChangesExist = false;
			_App.Display_CropPlanting_View(CropPlanting_View_SubScreenType.EditFieldWorkOrderFieldWork.ToString());
		}

		private void CreateNewWorkOrder()
		{
			DBInfo dbinfo = _App.NavigationState.dbinfo;

			double acres = 0d;
			// TryParse uses the current culture and gives 0 on failure, so "abc" or an empty box
			// saves 0 acres without a warning.
			double.TryParse(this.textBoxAcres.Text, out acres);
			fieldoperation.Acres = acres;
			fieldoperation.Notes = this.textBoxNotes.Text;
			// The operation is saved first, and its FieldOperationID is read only afterwards, for
			// the link record.
			fieldoperation.Save();

			CropRecordsClientDB.FieldOperationFieldWork fieldoperationfieldwork = new FieldOperationFieldWork(dbinfo);
			fieldoperationfieldwork.FieldOperationID = fieldoperation.FieldOperationID;
			fieldoperationfieldwork.FieldWorkOrderFieldWorkID = this._FieldWorkOrderFieldWorkID;
			fieldoperationfieldwork.FieldWorkType = this.textBoxOperationType.Text;
			fieldoperationfieldwork.Save();

		}

        private void dataGridViewRates_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {

        }

		private void tableLayoutPanel1_Paint(object sender, PaintEventArgs e)
		{

		}

		/// <summary>
		/// Height = header top + items × item height + 10. With no items the defaults give 25 + 0 +
		/// 10 = 35; with 3 items of height 17 starting at top 24 it gives 24 + 51 + 10 = 85.
		/// </summary>
		private void ResizeListViewToFit(ListView listview)
		{
			int numItems = listview.Items.Count;
			int headerHeight = 25;
			int itemHeight = 16;
			if (listview.Items.Count > 0)
			{
				itemHeight = listview.GetItemRect(0).Height;
				headerHeight = listview.GetItemRect(0).Top;
			}

			int listHeight = headerHeight + (numItems * itemHeight) + 10;
			listview.Height = listHeight;
		}

		private void buttonEditStartDate_Click(object sender, EventArgs e)
		{
			CropRecordsClientDB.CropPlanting cropplanting = fieldoperation.CropPlanting;
			CropRecordsClientDB.Farm_Desktop farm = cropplanting.Farm;

			DateAndTimePicker_Dialog dialog = new DateAndTimePicker_Dialog();
			// The picker opens on the current start time, in the local zone.
			dialog.SetDate(fieldoperation.StartTimeStamp, TimeZoneInfo.Local);
			DialogResult dialogResult = dialog.ShowDialog(_App.MainForm);
			// Cancelling the dialog leaves both the timestamp and the text box unchanged.
			if (dialogResult == DialogResult.OK)
			{
				DateTime datetime = dialog.SelectedDate;

				fieldoperation.StartTimeStamp = datetime;
                DateTime startTime = fieldoperation.StartTimeStamp.ToLocalTime();
                this.textBoxStartTimeStamp.Text = startTime.ToLongDateString() + " " + startTime.ToLongTimeString();
            }
		}

		private void buttonEditEndDate_Click(object sender, EventArgs e)
		{
			CropRecordsClientDB.CropPlanting cropplanting = fieldoperation.CropPlanting;
			CropRecordsClientDB.Farm_Desktop farm = cropplanting.Farm;

			DateAndTimePicker_Dialog dialog = new DateAndTimePicker_Dialog();
			// Works like the start-date handler, but for the end timestamp and its text box.
			dialog.SetDate(fieldoperation.EndTimeStamp, TimeZoneInfo.Local);
			DialogResult dialogResult = dialog.ShowDialog(_App.MainForm);
			if (dialogResult == DialogResult.OK)
			{
				DateTime datetime = dialog.SelectedDate;

				fieldoperation.EndTimeStamp = datetime;
                DateTime endTime = fieldoperation.EndTimeStamp.ToLocalTime();
                this.textBoxEndTimeStamp.Text = endTime.ToLongDateString() + " " + endTime.ToLongTimeString();
            }
		}
	}
}
