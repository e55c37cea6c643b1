/*
 * Edits one field work order, identified by FieldWorkOrderID in _App.NavigationState, and lists
 * the field operations recorded against it. SetAPP must run first, because every other method
 * reads _App; it stores the app and calls RefreshData. RefreshData fills all controls while
 * inhibitevents is true, so the change and validation handlers do not write those values back.
 * Each handler reloads the order from the database by ID, compares the stored value with the
 * control and saves only when they differ. Add, edit and up actions save the navigation state
 * through _App before switching to another sub-screen.
 */
using DalbeZo;
using CropRecordsClientDB;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DalbeZo.Views
{
	/// <summary>
	/// Summary description for CropPlanting_FieldWorkOrderFieldWork_Editor.
	/// </summary>
	public partial class CropPlanting_FieldWorkOrderFieldWork_Editor : CropPlanting_UserControl
	{
		#region Variables

		/// <summary>
		/// Set by SetAPP and null until then; every handler and refresh dereferences it.
		/// </summary>
		private CropRecordsApp _App = null;

		/// <summary>
		/// True while controls are being filled from the database. Setting Checked, Value2 or the
		/// combo Text raises CheckedChanged, ValueChanged or SelectedIndexChanged, and without this
		/// guard those handlers would save the loaded values straight back.
		/// </summary>
		private bool inhibitevents = false;
		/// <summary>
		/// Loaded in RefreshData from NavigationState.FarmContactID; RefreshFieldWorkOrderApprovals
		/// reads IsConsultant and IsFarmer from it to decide which approval boxes can be edited.
		/// </summary>
		private CropRecordsClientDB.FarmContact _FarmContact = null;

		/// <summary>
		/// Overwritten by each RefreshFieldWorkOrderWindows call and read only by that method's
		/// switch.
		/// </summary>
		private FieldWorkOrderWindowType fieldworkorderwindowtype = FieldWorkOrderWindowType.DateRange;

		/// <summary>
		/// Set only when RefreshData loads an order with a non-empty ID; it is not cleared when the
		/// ID is empty, so it can still hold the order from an earlier load. buttonDisplayWPF_Click
		/// passes it on.
		/// </summary>
		private CropRecordsClientDB.FieldWorkOrder _SelectedFieldWorkOrder = null;

		#endregion

		#region Constructor

		public CropPlanting_FieldWorkOrderFieldWork_Editor()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		#endregion

		#region Fixed Button Actions

		/// <summary>
		/// Saves the navigation state, then shows the FieldOperationFieldWorks sub-screen; it
		/// returns true in every case.
		/// </summary>
		public override bool UpButtonPressed()
		{
			_App.SaveNavigationState();

			_App.Display_CropPlanting_View(CropPlanting_View_SubScreenType.FieldOperationFieldWorks.ToString());

			return true;
		}

		#endregion

		/// <summary>
		/// The debug-only WPF button is shown only when GlobalFlags.IsDebug() returns true.
		/// </summary>
		public override void SetAPP(CropRecordsApp App)
		{
			_App = App;

			RefreshData();

			buttonDisplayWPF.Visible = GlobalFlags.IsDebug();
		}

		/// <summary>
		/// Reloads the order and the farm contact from the database on each call and repopulates
		/// every control; it is called again after a status edit and after a successful delete.
		/// </summary>
		public override void RefreshData()
		{
			// Must be set before any control is written so that no handler saves during the fill.
			inhibitevents = true;

			var dbinfo = _App.NavigationState.dbinfo;

			Guid cropplantingid = _App.NavigationState.CropPlantingID;
			var cropplanting = new CropPlanting(_App.NavigationState.dbinfo, cropplantingid);

			// All three toolbar buttons start disabled. Add is re-enabled below only for a loaded
			// order that is not Completed; Edit and Delete are enabled by
			// listViewFieldOperationFieldWorks_SelectedIndexChanged once a row is selected.
			toolStripButtonDeleteFieldOperationFieldWork.Enabled = false;
			toolStripButtonEditFieldOperationFieldWork.Enabled = false;
			toolStripButtonAddFieldOperationFieldWork.Enabled = false;

			_FarmContact = new FarmContact(dbinfo, _App.NavigationState.FarmContactID);

			var fieldworkorderid = _App.NavigationState.FieldWorkOrderID;

			// Guid.Empty means no order is selected: the status reads "Unknown" and the text
			// fields keep whatever they last showed.
			if (fieldworkorderid != Guid.Empty)
			{
				var fieldworkorder = new FieldWorkOrder(dbinfo, fieldworkorderid);

				_SelectedFieldWorkOrder = fieldworkorder;

				textBoxCreatedBy.Text = fieldworkorder.FarmContact.Contact.FullName;

				// The stored date is shown in local time. The window date handlers convert picker
				// values back with ToUniversalTime before comparing and saving.
				DateTime startdate = fieldworkorder.WorkOrderDate.ToLocalTime();
				textBoxStartDate.Text = startdate.ToLongDateString() + " " + startdate.ToLongTimeString();

				textBoxDescription.Text = fieldworkorder.Description;

				textBoxNotes.Text = fieldworkorder.Notes;

				textBoxAcres.Text = fieldworkorder.Acres.ToString();

				comboBoxWindowDetails.Text = fieldworkorder.Window;

				// The window pickers are filled here while inhibitevents is still true, so their
				// ValueChanged handlers do not save.
				RefreshFieldWorkOrderWindows(fieldworkorder);

				RefreshFieldWorkOrderFieldWorkOperations(fieldworkorder);
				RefreshFieldWorkOrderApprovals(fieldworkorder);

				CheckIfUserHasWriteAccess(fieldworkorder);

				bool addnewallowed = true;

				// Completed is checked before CompletedWithChanges, so an order with both flags
				// shows "Completed". Only Completed blocks adding operations; "Completed With
				// Changes" leaves Add enabled.
				if (fieldworkorder.Completed == true)
				{
					labelWorkOrderStatus.Text = "Completed";
					labelWorkOrderStatus.ForeColor = Color.DarkGreen;

					addnewallowed = false;
				}
				else if (fieldworkorder.CompletedWithChanges == true)
				{
					labelWorkOrderStatus.Text = "Completed With Changes";
					labelWorkOrderStatus.ForeColor = Color.DarkGreen;
				}
				else
				{
					labelWorkOrderStatus.Text = "Open";
					labelWorkOrderStatus.ForeColor = Color.Black;
				}

				toolStripButtonAddFieldOperationFieldWork.Enabled = addnewallowed;

				// Only the first FieldWorkOrderFieldWork entry supplies the operation type; with
				// an empty list the combo keeps its previous text.
				List<FieldWorkOrderFieldWork> fwoflist = FieldWorkOrder_Manager.FieldWorkOrderFieldWork(fieldworkorder);
				if (fwoflist.Count > 0)
				{
					FieldWorkOrderFieldWork fwof = fwoflist[0];

					comboBoxOperationType.Text = fwof.FieldWorkType;
				}

				// The suggestion list is rebuilt from the window details history for the current
				// farm contact, replacing the previous items.
				comboBoxWindowDetails.Items.Clear();
				var windowhistory = FieldWorkOrder_Manager.WindowDetailsHistory(fieldworkorder.DBInfo, _App.NavigationState.FarmContactID);
				foreach (string wh in windowhistory)
				{
					comboBoxWindowDetails.Items.Add(wh);
				}
			}
			else
			{
				labelWorkOrderStatus.Text = "Unknown";
				labelWorkOrderStatus.ForeColor = Color.Black;
			}

			// The operation type choices are rebuilt on every refresh, whether or not an order is
			// loaded.
			comboBoxOperationType.Items.Clear();
			var fieldworktypes = Common.FieldWorkTypes(dbinfo);
			foreach (FieldWorkType fieldworktype in fieldworktypes)
			{
				comboBoxOperationType.Items.Add(fieldworktype.Description);
			}

			// Handlers respond to user edits again from here on.
			inhibitevents = false;
		}

		/// <summary>
		/// Each box mirrors the stored flag. The consultant boxes are editable only by a
		/// consultant; the farmer boxes are editable by a farmer or a consultant. For example, a
		/// contact who is only a farmer can toggle the two farmer boxes, while the two consultant
		/// boxes stay disabled.
		/// </summary>
		private void RefreshFieldWorkOrderApprovals(FieldWorkOrder fieldworkorder)
		{
			bool isconsultant = false;
			bool isfarmer = false;

			isconsultant = _FarmContact.IsConsultant;
			isfarmer = _FarmContact.IsFarmer;

			checkBoxApprovedByConsultant.Checked = fieldworkorder.ApprovedByConsultant;
			checkBoxApprovedByFarmer.Checked = fieldworkorder.ApprovedByFarmer;
			checkBoxCancelledByConsultant.Checked = fieldworkorder.CancelledByConsultant;
			checkBoxCancelledByFarmer.Checked = fieldworkorder.CancelledByFarmer;

			checkBoxApprovedByConsultant.Enabled = isconsultant;
			checkBoxCancelledByConsultant.Enabled = isconsultant;

			checkBoxApprovedByFarmer.Enabled = isfarmer || isconsultant;
			checkBoxCancelledByFarmer.Enabled = isfarmer || isconsultant;
		}

		private void CheckIfUserHasWriteAccess(FieldWorkOrder fieldworkorder)
		{
			// haswriteaccess is always true, so every editable field below ends up with ReadOnly
			// set to false.
			bool haswriteaccess = true;
			textBoxDescription.ReadOnly = !haswriteaccess;
			textBoxAcres.ReadOnly = !haswriteaccess;
			textBoxNotes.ReadOnly = !haswriteaccess;
			comboBoxOperationType.ReadOnly = !haswriteaccess;

			comboBoxFieldOperationFieldWorkingWindowType.ReadOnly = !haswriteaccess;
			dateTimePickerWindowStart.ReadOnly = !haswriteaccess;
			dateTimePickerWindowEnd.ReadOnly = !haswriteaccess;

			comboBoxWindowDetails.ReadOnly = !haswriteaccess;
		}

		/// <summary>
		/// Rebuilds the list from FieldWorkOrder_Manager.FieldOperations. Each row's Tag holds its
		/// FieldOperation, which the edit, delete and selection handlers cast back.
		/// </summary>
		private void RefreshFieldWorkOrderFieldWorkOperations(FieldWorkOrder fieldworkorder)
		{
			listViewFieldOperationFieldWorks.Items.Clear();

			List<FieldOperation> fops = FieldWorkOrder_Manager.FieldOperations(fieldworkorder);
			foreach (FieldOperation fo in fops)
			{
				// The date column shows the operation's EndTimeStamp converted to local time as a
				// short date.
				DateTime startdate = fo.EndTimeStamp;
				startdate = startdate.ToLocalTime();

				ListViewItem lvi = new ListViewItem(startdate.ToShortDateString());
				lvi.Tag = fo;
				lvi.SubItems.Add(new ListViewItem.ListViewSubItem(lvi, "Status"));
				lvi.SubItems.Add(new ListViewItem.ListViewSubItem(lvi, fo.FarmContact.Contact.FullName));
				lvi.SubItems.Add(new ListViewItem.ListViewSubItem(lvi, fo.Acres.ToString()));

				listViewFieldOperationFieldWorks.Items.Add(lvi);
			}

			ResizeListViewToFit(listViewFieldOperationFieldWorks);
		}

		/// <summary>
		/// Sets the list height to the header offset plus one row height per item plus 10 pixels of
		/// margin. When the list is empty, the defaults of 25 and 16 apply: 25 + 0 + 10 = 35. With
		/// 3 items whose first row measures top 25 and height 17, the height is 25 + 3 × 17 + 10 =
		/// 86.
		/// </summary>
		private void ResizeListViewToFit(ListView listview)
		{
			int nitems = listview.Items.Count;
			int thetop = 25;
			int rowheight = 16;

			if (listview.Items.Count > 0)
			{
				rowheight = listview.GetItemRect(0).Height;
				thetop = listview.GetItemRect(0).Top;
			}

			int height = thetop + nitems * rowheight + 10;
			listview.Height = height;
		}

		/// <summary>
		/// Loads both window dates into the pickers, then shows only the pickers and labels that
		/// the window type uses. An Unknown type is displayed the same way as DateRange. Callers
		/// set inhibitevents first, because setting Value2 or the combo Text can raise this
		/// control's change handlers.
		/// </summary>
		private void RefreshFieldWorkOrderWindows(FieldWorkOrder fieldworkorder)
		{
			fieldworkorderwindowtype = fieldworkorder.FieldWorkOrderWindowType;

			dateTimePickerWindowStart.Value2 = fieldworkorder.WindowStart.ToLocalTime();
			dateTimePickerWindowEnd.Value2 = fieldworkorder.WindowEnd.ToLocalTime();

			switch (fieldworkorderwindowtype)
			{
				case FieldWorkOrderWindowType.Unknown:
					{
						dateTimePickerWindowStart.Visible = true;
						dateTimePickerWindowEnd.Visible = true;

						labelWindowStart.Visible = true;
						labelWindowEnd.Visible = true;

						comboBoxFieldOperationFieldWorkingWindowType.Text = "Date Range";
					}
					break;
				case FieldWorkOrderWindowType.Ready:
					{
						dateTimePickerWindowStart.Visible = false;
						dateTimePickerWindowEnd.Visible = false;

						labelWindowStart.Visible = false;
						labelWindowEnd.Visible = false;

						comboBoxFieldOperationFieldWorkingWindowType.Text = "Ready";
					}
					break;
				case FieldWorkOrderWindowType.BeforeEndDate:
					{
						dateTimePickerWindowStart.Visible = false;
						dateTimePickerWindowEnd.Visible = true;

						labelWindowStart.Visible = false;
						labelWindowEnd.Visible = true;

						comboBoxFieldOperationFieldWorkingWindowType.Text = "Before End Date";
					}
					break;
				case FieldWorkOrderWindowType.AfterStartDate:
					{
						dateTimePickerWindowStart.Visible = true;
						dateTimePickerWindowEnd.Visible = false;

						labelWindowStart.Visible = true;
						labelWindowEnd.Visible = false;

						comboBoxFieldOperationFieldWorkingWindowType.Text = "After Start Date";
					}
					break;
				case FieldWorkOrderWindowType.DateRange:
					{
						dateTimePickerWindowStart.Visible = true;
						dateTimePickerWindowEnd.Visible = true;

						labelWindowStart.Visible = true;
						labelWindowEnd.Visible = true;

						comboBoxFieldOperationFieldWorkingWindowType.Text = "Date Range";
					}
					break;
			}
		}

		private void panel1_Paint(object sender, PaintEventArgs e)
		{

		}

		/// <summary>
		/// Maps the chosen text to a window type; text that matches no case leaves Unknown. The
		/// order is reloaded and saved only when SetWindowType returns true. The redisplay runs
		/// with inhibitevents set, so the Text assignment inside RefreshFieldWorkOrderWindows
		/// cannot re-enter this handler.
		/// </summary>
		private void comboBoxFieldOperationFieldWorkingWindowType_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (inhibitevents == false)
			{
				Guid cropplantingid = _App.NavigationState.CropPlantingID;
				var cropplanting = new CropPlanting(_App.NavigationState.dbinfo, cropplantingid);

				FieldWorkOrderWindowType windowtype = FieldWorkOrderWindowType.Unknown;

				string newvalue = comboBoxFieldOperationFieldWorkingWindowType.Text;
				switch (newvalue)
				{
					case "Ready":
						windowtype = FieldWorkOrderWindowType.Ready;
						break;
					case "Before End Date":
						windowtype = FieldWorkOrderWindowType.BeforeEndDate;
						break;
					case "After Start Date":
						windowtype = FieldWorkOrderWindowType.AfterStartDate;
						break;
					case "Date Range":
						windowtype = FieldWorkOrderWindowType.DateRange;
						break;
				}

				FieldWorkOrder fieldworkorder = new FieldWorkOrder(_App.NavigationState.dbinfo, _App.NavigationState.FieldWorkOrderID);
				if (fieldworkorder.SetWindowType(windowtype) == true)
				{
					fieldworkorder.Save();
				}

				inhibitevents = true;

				RefreshFieldWorkOrderWindows(fieldworkorder);

				inhibitevents = false;
			}
		}

		/// <summary>
		/// The picker holds local time, so the value is converted to UTC before it is compared with
		/// the stored WindowStart. Saving happens only on a real difference.
		/// </summary>
		private void dateTimePickerWindowStart_ValueChanged(object sender, EventArgs e)
		{
			if (inhibitevents == false)
			{
				Guid FieldWorkOrderID = _App.NavigationState.FieldWorkOrderID;
				if (FieldWorkOrderID != Guid.Empty)
				{
					var fieldworkorder = new FieldWorkOrder(_App.NavigationState.dbinfo, FieldWorkOrderID);

					DateTime value = dateTimePickerWindowStart.Value2.ToUniversalTime();
					if (fieldworkorder.WindowStart != value)
					{
						fieldworkorder.WindowStart = value;
						fieldworkorder.Save();
					}
				}
			}
		}

		/// <summary>
		/// Same pattern as the start picker, applied to WindowEnd.
		/// </summary>
		private void dateTimePickerWindowEnd_ValueChanged(object sender, EventArgs e)
		{
			if (inhibitevents == false)
			{
				Guid FieldWorkOrderID = _App.NavigationState.FieldWorkOrderID;

				if (FieldWorkOrderID != Guid.Empty)
				{
					var fieldworkorder = new FieldWorkOrder(_App.NavigationState.dbinfo, FieldWorkOrderID);

					DateTime value = dateTimePickerWindowEnd.Value2.ToUniversalTime();
					if (fieldworkorder.WindowEnd != value)
					{
						fieldworkorder.WindowEnd = value;
						fieldworkorder.Save();
					}
				}
			}
		}

		/// <summary>
		/// Runs on Validated, so the order is saved once focus leaves the combo rather than on
		/// every keystroke.
		/// </summary>
		private void textBoxWindowDetails_Validated(object sender, EventArgs e)
		{
			if (inhibitevents == false)
			{
				Guid FieldWorkOrderID = _App.NavigationState.FieldWorkOrderID;

				if (FieldWorkOrderID != Guid.Empty)
				{
					var fieldworkorder = new FieldWorkOrder(_App.NavigationState.dbinfo, FieldWorkOrderID);

					string value = comboBoxWindowDetails.Text;
					if (fieldworkorder.Window != value)
					{
						fieldworkorder.Window = value;
						fieldworkorder.Save();
					}
				}
			}
		}

		private void textBoxNotes_Validated(object sender, EventArgs e)
		{
			if (inhibitevents == false)
			{
				Guid FieldWorkOrderID = _App.NavigationState.FieldWorkOrderID;

				if (FieldWorkOrderID != Guid.Empty)
				{
					var fieldworkorder = new FieldWorkOrder(_App.NavigationState.dbinfo, FieldWorkOrderID);

					string value = textBoxNotes.Text;
					if (fieldworkorder.Notes != value)
					{
						fieldworkorder.Notes = value;
						fieldworkorder.Save();
					}
				}
			}
		}

		/// <summary>
		/// Text that double.TryParse (current culture) rejects is ignored: nothing is saved and the
		/// box keeps the typed text. For example, "12.5" saves 12.5, while "abc" leaves the stored
		/// Acres unchanged.
		/// </summary>
		private void textBoxAcres_Validated(object sender, EventArgs e)
		{
			if (inhibitevents == false)
			{
				Guid FieldWorkOrderID = _App.NavigationState.FieldWorkOrderID;

				if (FieldWorkOrderID != Guid.Empty)
				{
					var fieldworkorder = new FieldWorkOrder(_App.NavigationState.dbinfo, FieldWorkOrderID);

					double value = 0;
					if (double.TryParse(textBoxAcres.Text, out value) == true)
					{
						if (fieldworkorder.Acres != value)
						{
							fieldworkorder.Acres = value;
							fieldworkorder.Save();
						}
					}
				}
			}
		}

		private void textBoxDescription_Validated(object sender, EventArgs e)
		{
			if (inhibitevents == false)
			{
				Guid FieldWorkOrderID = _App.NavigationState.FieldWorkOrderID;

				if (FieldWorkOrderID != Guid.Empty)
				{
					var fieldworkorder = new FieldWorkOrder(_App.NavigationState.dbinfo, FieldWorkOrderID);

					string value = textBoxDescription.Text;
					if (fieldworkorder.Description != value)
					{
						fieldworkorder.Description = value;
						fieldworkorder.Save();
					}
				}
			}
		}

		/// <summary>
		/// Opens the new field operation menu sub-screen after saving the navigation state.
		/// </summary>
		private void toolStripButtonAddFieldOperationFieldWork_Click(object sender, EventArgs e)
		{
			_App.SaveNavigationState();

			_App.Display_CropPlanting_View(CropPlanting_View_SubScreenType.NewFieldOperationFieldWorkMenu.ToString());
		}

		private void toolStripButtonEditFieldOperationFieldWork_Click(object sender, EventArgs e)
		{
			EditFieldOperationFieldWork_Click();
		}

		/// <summary>
		/// Used by both the Edit button and a double-click. It acts on the first selected row only,
		/// puts that row's FieldOperationID into the navigation state and opens the edit
		/// sub-screen; with no selection it does nothing.
		/// </summary>
		private void EditFieldOperationFieldWork_Click()
		{
			if (listViewFieldOperationFieldWorks.SelectedItems.Count > 0)
			{
				FieldOperation fo = (FieldOperation)listViewFieldOperationFieldWorks.SelectedItems[0].Tag;

				_App.SaveNavigationState();
				_App.NavigationState.FieldOperationID = fo.FieldOperationID;
				_App.Display_CropPlanting_View(CropPlanting_View_SubScreenType.EditFieldOperationFieldWork.ToString());
			}
		}

		private void listViewFieldOperationFieldWorkOperations_DoubleClick(object sender, EventArgs e)
		{
			EditFieldOperationFieldWork_Click();
		}

		/// <summary>
		/// The type is written to the first FieldWorkOrderFieldWork entry, matching how RefreshData
		/// reads it; if the order has no entries, nothing is saved.
		/// </summary>
		private void comboBoxOperationType_Validated(object sender, EventArgs e)
		{
			if (inhibitevents == false)
			{
				Guid FieldWorkOrderID = _App.NavigationState.FieldWorkOrderID;

				if (FieldWorkOrderID != Guid.Empty)
				{
					var fieldworkorder = new FieldWorkOrder(_App.NavigationState.dbinfo, FieldWorkOrderID);

					List<FieldWorkOrderFieldWork> fworkies = FieldWorkOrder_Manager.FieldWorkOrderFieldWork(fieldworkorder);
					if (fworkies.Count > 0)
					{
						FieldWorkOrderFieldWork fwof = fworkies[0];

						var newvalue = comboBoxOperationType.Text;

						if (fwof.FieldWorkType != newvalue)
						{
							fwof.FieldWorkType = newvalue;

							fwof.Save();
						}
					}
				}
			}
		}

		/// <summary>
		/// Reached only from user clicks, since RefreshData sets Checked with inhibitevents on; it
		/// saves only when the flag actually changes.
		/// </summary>
		private void checkBoxApprovedByConsultant_CheckedChanged(object sender, EventArgs e)
		{
			if (inhibitevents == false)
			{
				Guid FieldWorkOrderID = _App.NavigationState.FieldWorkOrderID;

				if (FieldWorkOrderID != Guid.Empty)
				{
					var fieldworkorder = new FieldWorkOrder(_App.NavigationState.dbinfo, FieldWorkOrderID);

					bool newvalue = checkBoxApprovedByConsultant.Checked;
					if (fieldworkorder.ApprovedByConsultant != newvalue)
					{
						fieldworkorder.ApprovedByConsultant = newvalue;
						fieldworkorder.Save();
					}
				}
			}
		}

		private void checkBoxApprovedByFarmer_CheckedChanged(object sender, EventArgs e)
		{
			if (inhibitevents == false)
			{
				Guid FieldWorkOrderID = _App.NavigationState.FieldWorkOrderID;

				if (FieldWorkOrderID != Guid.Empty)
				{
					var fieldworkorder = new FieldWorkOrder(_App.NavigationState.dbinfo, FieldWorkOrderID);

					bool newvalue = checkBoxApprovedByFarmer.Checked;
					if (fieldworkorder.ApprovedByFarmer != newvalue)
					{
						fieldworkorder.ApprovedByFarmer = newvalue;
						fieldworkorder.Save();
					}
				}
			}
		}

		private void checkBoxCancelledByConsultant_CheckedChanged(object sender, EventArgs e)
		{
			if (inhibitevents == false)
			{
				Guid FieldWorkOrderID = _App.NavigationState.FieldWorkOrderID;

				if (FieldWorkOrderID != Guid.Empty)
				{
					var fieldworkorder = new FieldWorkOrder(_App.NavigationState.dbinfo, FieldWorkOrderID);

					// If the order has already been cancelled (The value is currently True), then don't confirm the cancellation
					bool newvalue = checkBoxCancelledByConsultant.Checked;
					// Only checking the box asks for confirmation; unchecking saves at once. If
					// the user answers No, nothing is saved but the box stays checked on screen
					// until the next RefreshData.
					if (fieldworkorder.CancelledByConsultant != newvalue)
					{
						if (newvalue == true)
						{
							var result = MessageBox.Show(_App.MainForm, "Are you sure you want to cancel this job?", "Confirm Cancellation?", MessageBoxButtons.YesNo);
							if (result == DialogResult.Yes)
							{
								fieldworkorder.CancelledByConsultant = newvalue;
								fieldworkorder.Save();
							}
						}
						else
						{
							fieldworkorder.CancelledByConsultant = newvalue;
							fieldworkorder.Save();
						}
					}
				}
			}
		}

		/// <summary>
		/// Same confirmation rule as the consultant cancellation, applied to CancelledByFarmer.
		/// </summary>
		private void checkBoxCancelledByFarmer_CheckedChanged(object sender, EventArgs e)
		{
			if (inhibitevents == false)
			{
				Guid FieldWorkOrderID = _App.NavigationState.FieldWorkOrderID;

				if (FieldWorkOrderID != Guid.Empty)
				{
					var fieldworkorder = new FieldWorkOrder(_App.NavigationState.dbinfo, FieldWorkOrderID);

					bool newvalue = checkBoxCancelledByFarmer.Checked;
					if (fieldworkorder.CancelledByFarmer != newvalue)
					{
						if (newvalue == true)
						{
							var result = MessageBox.Show(_App.MainForm, "Are you sure you want to cancel this job?", "Confirm Cancellation?", MessageBoxButtons.YesNo);
							if (result == DialogResult.Yes)
							{
								fieldworkorder.CancelledByFarmer = newvalue;
								fieldworkorder.Save();
							}
						}
						else
						{
							fieldworkorder.CancelledByFarmer = newvalue;
							fieldworkorder.Save();
						}
					}
				}
			}
		}

		private void buttonEditFieldWorkOrderStatus_Click(object sender, EventArgs e)
		{
			var dbinfo = _App.NavigationState.dbinfo;

			Guid FieldWorkOrderID = _App.NavigationState.FieldWorkOrderID;

			if (FieldWorkOrderID != Guid.Empty)
			{
				var fieldworkorder = new FieldWorkOrder(_App.NavigationState.dbinfo, FieldWorkOrderID);

				// The current status is derived with CompletedWithChanges tested first, unlike
				// RefreshData, so an order with both flags opens the dialog as
				// CompleteWithChanges.
				var thevalue = FieldWorkOrderFieldWorkStatus.Open;
				if (fieldworkorder.CompletedWithChanges == true)
				{
					thevalue = FieldWorkOrderFieldWorkStatus.CompleteWithChanges;
				}
				else if (fieldworkorder.Completed == true)
				{
					thevalue = FieldWorkOrderFieldWorkStatus.Complete;
				}

				CropPlanting_FieldWorkOrderFieldWorkStatus_Dialog dlg = new CropPlanting_FieldWorkOrderFieldWorkStatus_Dialog();
				dlg.FieldWorkOrderFieldWorkStatus = thevalue;

				DialogResult result = dlg.ShowDialog(_App.MainForm);
				if (result == DialogResult.OK)
				{
					if (thevalue != dlg.FieldWorkOrderFieldWorkStatus)
					{
						// Both completed choices call FieldWorkOrder_Manager.SetCompleted; Open
						// clears both completion flags and saves directly. Nothing is written when
						// the dialog returns the status it was given.
						switch(dlg.FieldWorkOrderFieldWorkStatus)
						{
							case FieldWorkOrderFieldWorkStatus.Complete:
								FieldWorkOrder_Manager.SetCompleted(fieldworkorder);
								break;
							case FieldWorkOrderFieldWorkStatus.CompleteWithChanges:
								FieldWorkOrder_Manager.SetCompleted(fieldworkorder);
								break;
							case FieldWorkOrderFieldWorkStatus.Open:
								{
									fieldworkorder.Completed = false;
									fieldworkorder.CompletedWithChanges = false;
									fieldworkorder.Save();
								}
								break;
						}
					}

					// Runs after any OK, so the status label and the Add button reflect the saved
					// state.
					RefreshData();
				}
			}
		}

		/// <summary>
		/// Edit needs only a selection; Delete also needs FieldOperation_Manager to report the
		/// selected operation as deleteable by the current farm contact.
		/// </summary>
		private void listViewFieldOperationFieldWorks_SelectedIndexChanged(object sender, EventArgs e)
		{
			bool isselected = false;
			bool deleteableByFarmContact = false;

			if (listViewFieldOperationFieldWorks.SelectedItems.Count > 0)
			{
				deleteableByFarmContact = FieldOperation_Manager.DeleteableByFarmContact((FieldOperation)listViewFieldOperationFieldWorks.SelectedItems[0].Tag, _App.NavigationState.FarmContactID);
				isselected = true;
			}

			toolStripButtonDeleteFieldOperationFieldWork.Enabled = deleteableByFarmContact;

			toolStripButtonEditFieldOperationFieldWork.Enabled = isselected;
		}

		private void toolStripButtonDeleteFieldOperationFieldWork_Click(object sender, EventArgs e)
		{
			if (listViewFieldOperationFieldWorks.SelectedItems.Count > 0)
			{
				FieldOperation fo = (FieldOperation)listViewFieldOperationFieldWorks.SelectedItems[0].Tag;

				Guid farmcontactid = _App.NavigationState.FarmContactID;

				// On success the whole view is reloaded, which rebuilds the list and disables Edit
				// and Delete again; on failure only a warning is shown.
				if (FieldOperation_Manager.DeleteByFarmContact(fo, farmcontactid) == true)
				{
					this.RefreshData();
				}
				else
				{
					MessageBox.Show(_App.MainForm, "Could not delete field operation", "Warning");
				}
			}
		}

		/// <summary>
		/// Passes the order held from the last RefreshData together with the navigation state's
		/// device user.
		/// </summary>
		private void buttonDisplayWPF_Click(object sender, EventArgs e)
		{
			_App.Display_FieldWorkOrderViewerWPF_View(_App.NavigationState.ClientDeviceUser, _SelectedFieldWorkOrder);
		}
	}
}
