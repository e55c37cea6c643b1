/*
 * Edits one fertilizer field work order, chosen through the app's navigation state. RefreshData
 * reads the order and its related rows from the database and fills the header, approval, window,
 * fertilizer, blend, variable-rate prescription and application sections. Most edit handlers
 * rebuild a FieldWorkOrder from NavigationState.FieldWorkOrderID, compare the control's value with
 * the stored one and call Save only when they differ, so each change is written as soon as its
 * control changes or validates. The inhibitevents flag is raised around every programmatic refill,
 * so those handlers skip saving values the code itself put into controls. List edits go through
 * modal dialogs and end with a partial or full refresh, while the application and up-button paths
 * save navigation state and switch to another crop planting sub-screen.
 */
using CropRecordsClientDB;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;
using ElreRa.Models;

namespace DalbeZo.Views
{
    public partial class CropPlanting_FertilizerWorkOrder_Editor : CropPlanting_UserControl
    {
        /// <summary>
        /// Application host that supplies navigation state, the main form used as dialog owner, and
        /// screen switching. It is null until SetAPP runs, and nearly every member dereferences it.
        /// </summary>
        CropRecordsApp _App = null;
        /// <summary>
        /// True while code fills controls. Handlers that check it skip saving, so a refresh never
        /// writes back the values it just loaded and never raises a cancellation prompt.
        /// </summary>
        bool inhibitevents = false;
        /// <summary>
        /// Contact for NavigationState.FarmContactID, loaded in RefreshData. Its IsConsultant and
        /// IsFarmer values decide which approval boxes are enabled.
        /// </summary>
        FarmContact _FarmContact = null;
        /// <summary>
        /// Window type of the last order shown, written by RefreshFieldWorkOrderWindows.
        /// </summary>
        FieldWorkOrderWindowType fertilizerwindowtype = FieldWorkOrderWindowType.Unknown;
        /// <summary>
        /// Order loaded by the last RefreshData that had a non-empty ID; null until then. The
        /// prescription delete, add-existing and date-created handlers work on this instance
        /// instead of building a new one from the ID.
        /// </summary>
        FieldWorkOrder _SelectedFieldWorkOrder = null;
        /// <summary>
        /// Copy of NavigationState.VREnabled taken at each refresh. It gates the prescription add,
        /// add-existing and delete buttons, and the double-click edit.
        /// </summary>
        bool vrEnabled;
        public CropPlanting_FertilizerWorkOrder_Editor()
        {
            // Builds the controls and wires their events; no data is shown until SetAPP is called.
            InitializeComponent();
        }
        /// <summary>
        /// Entry point from the host: stores the app and loads the screen at once.
        /// </summary>
        public override void SetAPP(CropRecordsApp App)
        {
            _App = App;
            RefreshData();
        }
        /// <summary>
        /// Saves navigation state before asking the app for the Fertilizing sub-screen of the crop
        /// planting view; returns true in every case.
        /// </summary>
        public override bool UpButtonPressed()
        {
            _App.SaveNavigationState();
            _App.Display_CropPlanting_View(CropPlanting_View_SubScreenType.Fertilizing.ToString());
            return true;
        }
        public override void RefreshData()
        {
            // Raised before any control is filled, so the CheckedChanged, ValueChanged,
            // SelectedIndexChanged and Validated handlers that test it do nothing while the stored
            // values are loaded.
            inhibitevents = true;

            vrEnabled = _App.NavigationState.VREnabled;

            DBInfo dbinfo = _App.NavigationState.dbinfo;
            Guid cropplantingid = _App.NavigationState.CropPlantingID;
            CropPlanting cropplanting = new CropPlanting(_App.NavigationState.dbinfo, cropplantingid);

            _FarmContact = new FarmContact(dbinfo, _App.NavigationState.FarmContactID);

            // The application buttons start disabled on every refresh. Edit and delete are
            // re-enabled only by selecting a row, and add only by the status checks below.
            toolStripButtonDeleteApplication.Enabled = false;
            toolStripButtonEditApplication.Enabled = false;
            toolStripButtonAddOperation.Enabled = false;

            Guid fieldworkorderid = _App.NavigationState.FieldWorkOrderID;
            // With no work order selected, only the status label and the prescription buttons are
            // updated.
            if (fieldworkorderid != Guid.Empty)
            {
                // This instance is kept in _SelectedFieldWorkOrder for the handlers that use it
                // directly. The other handlers construct their own copy from the same ID.
                FieldWorkOrder fertilizerWorkOrder = new FieldWorkOrder(dbinfo, fieldworkorderid);
                _SelectedFieldWorkOrder = fertilizerWorkOrder;
                textBoxCreatedBy.Text = fertilizerWorkOrder.FarmContact.Contact.FullName;
                // Read-only on this screen except through buttonEditDateCreated, which rewrites
                // this text after saving a new date.
                textBoxDateCreated.Text = fertilizerWorkOrder.WorkOrderDate.ToLocalTime().ToLongDateString() + " " + fertilizerWorkOrder.WorkOrderDate.ToLocalTime().ToLongTimeString();
                textBoxDescription.Text = fertilizerWorkOrder.Description;
                textBoxNotes.Text = fertilizerWorkOrder.Notes;
                // Written back by textBoxAcres_Validated, which saves only text that parses as a
                // double.
                textBoxAcres.Text = fertilizerWorkOrder.Acres.ToString();
                comboBoxWindowDetails.Text = fertilizerWorkOrder.Window;

				// Sets the window pickers and the combo text. Because inhibitevents is already
				// true, the events these assignments raise do not save anything.
				RefreshFieldWorkOrderWindows(fertilizerWorkOrder);

				// Enables adding an application only while the order is neither completed nor
				// cancelled by either party. The ok assignment further down then sets the button's
				// final state.
				if (!fertilizerWorkOrder.Completed && !fertilizerWorkOrder.CompletedWithChanges && !fertilizerWorkOrder.CancelledByConsultant && !fertilizerWorkOrder.CancelledByFarmer)
                {
                    toolStripButtonAddOperation.Enabled = true;
                }

                // Each list refresh clears and refills its own ListView, then resizes it to fit
                // its rows.
                RefreshFieldWorkOrderApplications(fertilizerWorkOrder);
                RefreshFieldWorkOrderFertilizers(fertilizerWorkOrder);
                RefreshFieldWorkOrderBlends(fertilizerWorkOrder);
                RefreshFieldWorkOrderApprovals(fertilizerWorkOrder);
                RefreshVariableRatePrescriptions(fertilizerWorkOrder);
                
                // Locks the detail fields and the fertilizer and blend toolbars once the order is
                // completed in either form.
                CheckIfUserHasWriteAccess(fertilizerWorkOrder);
                // ok ends false for either completed state and becomes the final enabled state of
                // the add-application button, replacing the value set above.
                bool ok = true;
                if (fertilizerWorkOrder.Completed)
                {
                    labelWorkOrderStatus.Text = "Completed";
                    labelWorkOrderStatus.ForeColor = Color.DarkGreen;
                    ok = false;
                }
                else if (fertilizerWorkOrder.CompletedWithChanges)
                {
                    labelWorkOrderStatus.Text = "Completed With Changes";
                    labelWorkOrderStatus.ForeColor = Color.DarkGreen;
                    ok = false;
                }
                else
                {
                    labelWorkOrderStatus.Text = "Open";
                    labelWorkOrderStatus.ForeColor = Color.Black;
                }

                toolStripButtonAddOperation.Enabled = ok;

                // The window-details suggestions are rebuilt from past entries for the current
                // farm contact, so values entered earlier are offered again after each refresh.
                comboBoxWindowDetails.Items.Clear();
                List<string> fieldworkorderwindowhistory = FieldWorkOrder_Manager.WindowDetailsHistory(fertilizerWorkOrder.DBInfo, _App.NavigationState.FarmContactID);
                foreach (string str in fieldworkorderwindowhistory)
                {
                    comboBoxWindowDetails.Items.Add(str);
                }
            }
            else
            {
                // Without an order, the detail fields and _SelectedFieldWorkOrder keep whatever
                // they held before this call.
                labelWorkOrderStatus.Text = "Unknown";
                labelWorkOrderStatus.ForeColor = Color.Black;
            }

            // These buttons follow vrEnabled even when no order is loaded. The add handlers check
            // the order ID themselves before doing anything.
            toolStripButtonAddVariableRatePrescription.Enabled = vrEnabled;
            toolStripButtonDeleteVariableRatePrescription.Enabled = vrEnabled;
            toolStripButtonAddExisting.Enabled = vrEnabled;

            inhibitevents = false;
        }

        /// <summary>
        /// Shows the four stored flags and enables the boxes by role. A consultant may change all
        /// four; a farmer may change only the farmer row; a contact that is neither sees all four
        /// disabled. Example: IsFarmer true and IsConsultant false disables both consultant boxes
        /// and enables both farmer boxes.
        /// </summary>
        private void RefreshFieldWorkOrderApprovals(FieldWorkOrder fieldworkorder)
        {
            bool IsConsultant = false;
            bool IsFarmer = false;

            IsConsultant = _FarmContact.IsConsultant;
            IsFarmer = _FarmContact.IsFarmer;

            // Setting Checked can raise CheckedChanged. Because the callers hold inhibitevents,
            // the handlers neither save nor ask to confirm a cancellation here.
            checkBoxApprovedByConsultant.Checked = fieldworkorder.ApprovedByConsultant;
            checkBoxApprovedByFarmer.Checked = fieldworkorder.ApprovedByFarmer;
            checkBoxCancelledByConsultant.Checked = fieldworkorder.CancelledByConsultant;
            checkBoxCancelledByFarmer.Checked = fieldworkorder.CancelledByFarmer;

            checkBoxApprovedByConsultant.Enabled = IsConsultant;
            checkBoxCancelledByConsultant.Enabled = IsConsultant;

            checkBoxApprovedByFarmer.Enabled = IsFarmer || IsConsultant;
            checkBoxCancelledByFarmer.Enabled = IsFarmer || IsConsultant;
        }

        /// <summary>
        /// Modification rights depend only on completion: a completed or completed-with-changes
        /// order locks the text fields, window controls, both product toolbars and the date button.
        /// Every other order, including one with an empty FarmContactID, keeps the default of true.
        /// </summary>
        private void CheckIfUserHasWriteAccess(FieldWorkOrder fieldworkorder)
        {
            bool allowmodifications = true;

            if (fieldworkorder.FarmContactID == Guid.Empty)
            {
                allowmodifications = true;
            }

            if (fieldworkorder.Completed || fieldworkorder.CompletedWithChanges)
            {
                allowmodifications = false;
            }

            textBoxDescription.ReadOnly = !allowmodifications;
            textBoxAcres.ReadOnly = !allowmodifications;
            textBoxNotes.ReadOnly = !allowmodifications;
            // ReadOnly on the combo and the date pickers belongs to the CR control classes; the
            // standard WinForms ComboBox and DateTimePicker have no such property.
            comboBoxWindowType.ReadOnly = !allowmodifications;
            dateTimePickerWindowStart.ReadOnly = !allowmodifications;
            dateTimePickerWindowEnd.ReadOnly = !allowmodifications;
            comboBoxWindowDetails.ReadOnly = !allowmodifications;
            // Disabling whole toolbars also blocks the double-click edit paths, which test
            // toolStripFertilizers.Enabled and toolStripBlends.Enabled.
            toolStripFertilizers.Enabled = allowmodifications;
            toolStripBlends.Enabled = allowmodifications;
            buttonEditDateCreated.Enabled = allowmodifications;
        }

        /// <summary>
        /// Builds one row per field operation of the order, tagged with its FieldOperation so the
        /// selection, edit and delete handlers can read it back.
        /// </summary>
        private void RefreshFieldWorkOrderApplications(FieldWorkOrder fieldworkorder)
        {
            listViewApplications.Items.Clear();
            foreach (FieldOperation fieldoperation in FieldWorkOrder_Manager.FieldOperations(fieldworkorder))
            {
                // The first column shows the operation's end time stamp as a local short date.
                ListViewItem lvi = new ListViewItem(fieldoperation.EndTimeStamp.ToLocalTime().ToShortDateString());
                lvi.Tag = fieldoperation;
                // The status column receives the literal text "Status" for every row.
                lvi.SubItems.Add(new ListViewItem.ListViewSubItem(lvi, "Status"));
                lvi.SubItems.Add(new ListViewItem.ListViewSubItem(lvi,
                    fieldoperation.FarmContact.Contact.FullName));
                lvi.SubItems.Add(new ListViewItem.ListViewSubItem(lvi,
                    fieldoperation.Acres.ToString()));
                listViewApplications.Items.Add(lvi);
            }
            ResizeListViewToFit(listViewApplications);
        }
        /// <summary>
        /// Height is the first row's top (the header offset), plus the row count times the row
        /// height, plus a 10 px margin. An empty list uses 25 + 0 + 10 = 35. Example: three rows
        /// starting at top 20 with height 17 give 20 + 51 + 10 = 81.
        /// </summary>
        private void ResizeListViewToFit(ListView listview)
        {
            int itemcount = listview.Items.Count;
            int height = 25;
            int itemheight = 16;
            if (listview.Items.Count > 0)
            {
                itemheight = listview.GetItemRect(0).Height;
                height = listview.GetItemRect(0).Top;
            }
            int newlistviewheight = height + (itemcount * itemheight) + 10;
            listview.Height = newlistviewheight;
        }
        /// <summary>
        /// Copies the stored window type and dates into the controls and shows only the pickers
        /// that type uses: both for DateRange, start only for AfterStartDate, end only for
        /// BeforeEndDate, none for Ready. The combo texts match its item strings, so assigning Text
        /// selects the item. Callers hold inhibitevents so the events these assignments raise do
        /// not save.
        /// </summary>
        private void RefreshFieldWorkOrderWindows(FieldWorkOrder fertilizerWorkOrder)
        {
            fertilizerwindowtype = fertilizerWorkOrder.FieldWorkOrderWindowType;
            // Both dates are set before visibility is chosen, so a hidden picker still holds the
            // stored date if the type changes later.
            dateTimePickerWindowStart.Value2 = fertilizerWorkOrder.WindowStart.ToLocalTime();
            dateTimePickerWindowEnd.Value2 = fertilizerWorkOrder.WindowEnd.ToLocalTime();
            switch (fertilizerwindowtype)
            {
                case FieldWorkOrderWindowType.DateRange:
                    dateTimePickerWindowStart.Visible = true;
                    dateTimePickerWindowEnd.Visible = true;
                    labelWindowStart.Visible = true;
                    labelWindowEnd.Visible = true;
                    comboBoxWindowType.Text = "Date Range";
                    break;
                case FieldWorkOrderWindowType.Ready:
                    dateTimePickerWindowStart.Visible = false;
                    dateTimePickerWindowEnd.Visible = false;
                    labelWindowStart.Visible = false;
                    labelWindowEnd.Visible = false;
                    comboBoxWindowType.Text = "Ready";
                    break;
                case FieldWorkOrderWindowType.BeforeEndDate:
                    dateTimePickerWindowStart.Visible = false;
                    dateTimePickerWindowEnd.Visible = true;
                    labelWindowStart.Visible = false;
                    labelWindowEnd.Visible = true;
                    comboBoxWindowType.Text = "Before End Date";
                    break;
                case FieldWorkOrderWindowType.AfterStartDate:
                    dateTimePickerWindowStart.Visible = true;
                    dateTimePickerWindowEnd.Visible = false;
                    labelWindowStart.Visible = true;
                    labelWindowEnd.Visible = false;
                    comboBoxWindowType.Text = "After Start Date";
                    break;
                // Unknown shows both pickers and the same combo text as DateRange.
                case FieldWorkOrderWindowType.Unknown:
                    dateTimePickerWindowStart.Visible = true;
                    dateTimePickerWindowEnd.Visible = true;
                    labelWindowStart.Visible = true;
                    labelWindowEnd.Visible = true;
                    comboBoxWindowType.Text = "Date Range";
                    break;
            }
        }

        /// <summary>
        /// Each row shows the fertilizer name, the rate with its unit and the total quantity with
        /// its unit, and is tagged with its FieldWorkOrderFertilizer for edit and delete. An order
        /// not yet in the database gets an empty list, which is still resized.
        /// </summary>
        private void RefreshFieldWorkOrderFertilizers(FieldWorkOrder fieldworkorder)
        {
            listViewFertilizer.Items.Clear();
            if (fieldworkorder.ExistsInDatabase)
            {
                foreach (FieldWorkOrderFertilizer fieldworkorderfertilizer in FieldWorkOrder_Manager.FieldWorkOrderFertilizers(fieldworkorder))
                {
                    ListViewItem item = new ListViewItem(fieldworkorderfertilizer.Fertilizer.FertilizerName);
                    item.Tag = fieldworkorderfertilizer;
                    item.SubItems.Add(new ListViewItem.ListViewSubItem(item,
                        fieldworkorderfertilizer.Rate + " " + fieldworkorderfertilizer.RateUnit));
                    item.SubItems.Add(new ListViewItem.ListViewSubItem(item,
                        fieldworkorderfertilizer.TotalQuantityOfProduct + " " + fieldworkorderfertilizer.TotalQuantityUnit));

                    listViewFertilizer.Items.Add(item);
                }
            }
            ResizeListViewToFit(listViewFertilizer);
        }
        /// <summary>
        /// Same layout as the fertilizer list, built from FieldWorkOrderBlend rows and labelled
        /// with the blend's description.
        /// </summary>
        private void RefreshFieldWorkOrderBlends(FieldWorkOrder fieldworkorder)
        {
            listViewBlend.Items.Clear();

            if (fieldworkorder.ExistsInDatabase)
            {
                foreach (FieldWorkOrderBlend fieldBlendfertilizer in FieldWorkOrder_Manager.FieldWorkOrderBlends(fieldworkorder))
                {
                    ListViewItem item = new ListViewItem(fieldBlendfertilizer.Blend.Description);
                    item.Tag = fieldBlendfertilizer;
                    item.SubItems.Add(new ListViewItem.ListViewSubItem(item, fieldBlendfertilizer.Rate + " " + fieldBlendfertilizer.RateUnit));
                    item.SubItems.Add(new ListViewItem.ListViewSubItem(item, fieldBlendfertilizer.TotalQuantityOfProduct + " " + fieldBlendfertilizer.TotalQuantityUnit));

                    listViewBlend.Items.Add(item);
                }
            }
            ResizeListViewToFit(listViewBlend);
        }
        /// <summary>
        /// Lists the prescriptions linked to the order with their local date and creator, each
        /// tagged with its VariableRatePrescription. Unlike the fertilizer and blend lists, this
        /// one does not check ExistsInDatabase.
        /// </summary>
        private void RefreshVariableRatePrescriptions(FieldWorkOrder fieldworkorder)
        {
            listViewVariableRatePrescriptions.Items.Clear();
            foreach (VariableRatePrescription vrp in FieldWorkOrder_Manager.VariableRatePrescriptions(fieldworkorder))
            {
                ListViewItem lvi = new ListViewItem(vrp.PrescriptionDate.ToLocalTime().ToShortDateString());
                lvi.Tag = vrp;
                lvi.SubItems.Add(new ListViewItem.ListViewSubItem(lvi,
                    vrp.FarmContact.Contact.FullName));
                listViewVariableRatePrescriptions.Items.Add(lvi);
            }
            ResizeListViewToFit(listViewVariableRatePrescriptions);
        }

        private void panel1_Paint(object sender, PaintEventArgs e)
        {

        }

        /// <summary>
        /// Maps the chosen text to a window type and saves it only when SetWindowType reports a
        /// change. It then redisplays from that order, so picker visibility follows the new type.
        /// </summary>
        private void comboBoxWindowType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (inhibitevents == false)
            {
                Guid cropplantingid = _App.NavigationState.CropPlantingID;
                CropPlanting cropplanting = new CropPlanting(_App.NavigationState.dbinfo, cropplantingid);
                // Any text that matches no case falls back to DateRange.
                FieldWorkOrderWindowType newfertilizerwindowtype = FieldWorkOrderWindowType.DateRange;
                // The match is on the displayed strings, so renaming an item in the combo's list
                // also requires changing the case labels here.
                switch (comboBoxWindowType.Text)
                {
                    case "Ready":
                        newfertilizerwindowtype = FieldWorkOrderWindowType.Ready;
                        break;
                    case "Before End Date":
                        newfertilizerwindowtype = FieldWorkOrderWindowType.BeforeEndDate;
                        break;
                    case "After Start Date":
                        newfertilizerwindowtype = FieldWorkOrderWindowType.AfterStartDate;
                        break;
                    case "Date Range":
                        newfertilizerwindowtype = FieldWorkOrderWindowType.DateRange;
                        break;
                }
                // Built from NavigationState rather than _SelectedFieldWorkOrder, so the change is
                // applied to the record as currently stored.
                FieldWorkOrder fertilizerWorkOrder =
                    new FieldWorkOrder(_App.NavigationState.dbinfo,
                    _App.NavigationState.FieldWorkOrderID);
                if (fertilizerWorkOrder.SetWindowType(newfertilizerwindowtype))
                {
					fertilizerWorkOrder.Save();
				}

                // The redisplay assigns comboBoxWindowType.Text, which would raise this handler
                // again; the flag stops that re-entry.
                inhibitevents = true;
                RefreshFieldWorkOrderWindows(fertilizerWorkOrder);
                inhibitevents = false;
			}
        }

        private void dateTimePickerWindowStart_ValueChanged(object sender, EventArgs e)
        {
            if (inhibitevents == false)
            {
                Guid fieldworkorderid = _App.NavigationState.FieldWorkOrderID;

                if (fieldworkorderid != Guid.Empty)
                {
                    FieldWorkOrder fieldworkorder = new FieldWorkOrder(_App.NavigationState.dbinfo, fieldworkorderid);
                    // The picker shows local time. Its value is converted to universal time before
                    // comparing, so a date left unchanged does not trigger a Save.
                    DateTime windowstart = dateTimePickerWindowStart.Value2.ToUniversalTime();
                    if (fieldworkorder.WindowStart != windowstart)
                    {
                        fieldworkorder.WindowStart = windowstart;
                        fieldworkorder.Save();
                    }
                }
            }
        }

        private void dateTimePickerWindowEnd_ValueChanged(object sender, EventArgs e)
        {
            if (inhibitevents == false)
            {
                Guid fieldworkorderid = _App.NavigationState.FieldWorkOrderID;

                if (fieldworkorderid != Guid.Empty)
                {
                    FieldWorkOrder fieldworkorder = new FieldWorkOrder(_App.NavigationState.dbinfo, fieldworkorderid);
                    // Same conversion and compare as the start picker, applied to WindowEnd.
                    DateTime windowend = dateTimePickerWindowEnd.Value2.ToUniversalTime();
                    if (fieldworkorder.WindowEnd != windowend)
                    {
                        fieldworkorder.WindowEnd = windowend;
                        fieldworkorder.Save();
                    }
                }
            }
        }

        /// <summary>
        /// Validated fires after focus leaves the combo. Typed free text is saved exactly as
        /// entered, an empty string included, whenever it differs from the stored Window.
        /// </summary>
        private void textBoxWindowDetails_Validated(object sender, EventArgs e)
        {
            if (inhibitevents == false)
            {
                Guid fieldworkorderid = _App.NavigationState.FieldWorkOrderID;

                if (fieldworkorderid != Guid.Empty)
                {
                    FieldWorkOrder fieldworkorder = new FieldWorkOrder(_App.NavigationState.dbinfo, fieldworkorderid);
                    string windowdetails = comboBoxWindowDetails.Text;
                    if (fieldworkorder.Window != windowdetails)
                    {
                        fieldworkorder.Window = windowdetails;
                        fieldworkorder.Save();
                    }
                }
            }
        }

        /// <summary>
        /// Same read-compare-save pattern as the other field handlers, so leaving the notes box
        /// unchanged writes nothing.
        /// </summary>
        private void textBoxNotes_Validated(object sender, EventArgs e)
        {
            if (inhibitevents == false)
            {
                Guid fieldworkorderid = _App.NavigationState.FieldWorkOrderID;

                if (fieldworkorderid != Guid.Empty)
                {
                    FieldWorkOrder fieldworkorder = new FieldWorkOrder(_App.NavigationState.dbinfo, fieldworkorderid);
                    string wonotes = textBoxNotes.Text;
                    if (fieldworkorder.Notes != wonotes)
                    {
                        fieldworkorder.Notes = wonotes;
                        fieldworkorder.Save();
                    }
                }
            }
        }

		/// <summary>
		/// Opens the fertilizer dialog for a new line: Guid.Empty is passed where the edit handler
		/// passes the selected row's ID. The list is refilled only when the dialog returns OK.
		/// </summary>
		private void toolStripButtonAddFertilizer_Click(object sender, EventArgs e)
		{
			Guid fieldworkorderid = _App.NavigationState.FieldWorkOrderID;

			if (fieldworkorderid != Guid.Empty)
			{
				FieldWorkOrder fieldworkorder = new FieldWorkOrder(_App.NavigationState.dbinfo, fieldworkorderid);
				CropPlanting_AddEdit_FertilizerWorkOrder_Fertilizer_Dialog dialog =
					new CropPlanting_AddEdit_FertilizerWorkOrder_Fertilizer_Dialog();
				dialog.SetFieldWorkOrderFertilizer(_App, fieldworkorder.FieldWorkOrderID, Guid.Empty);
				if (dialog.ShowDialog(_App.MainForm) == DialogResult.OK)
				{
					inhibitevents = true;
					fieldworkorder.Reload();
					RefreshFieldWorkOrderFertilizers(fieldworkorder);
					inhibitevents = false;
				}
			}
		}
		private void toolStripButtonEditFertilizer_Click(object sender, EventArgs e)
		{
			// Acts on the first selected row only; with no selection the click does nothing.
			if (listViewFertilizer.SelectedItems.Count > 0)
			{
				FieldWorkOrderFertilizer fieldApplicationFertilizer = (FieldWorkOrderFertilizer)listViewFertilizer.SelectedItems[0].Tag;

				Guid fieldworkorderid = _App.NavigationState.FieldWorkOrderID;
				if (fieldworkorderid != Guid.Empty)
				{
					FieldWorkOrder fieldworkorder = new FieldWorkOrder(_App.NavigationState.dbinfo, fieldworkorderid);
					CropPlanting_AddEdit_FertilizerWorkOrder_Fertilizer_Dialog dialog =
						new CropPlanting_AddEdit_FertilizerWorkOrder_Fertilizer_Dialog();
					dialog.SetFieldWorkOrderFertilizer(_App, fieldworkorder.FieldWorkOrderID, fieldApplicationFertilizer.FieldWorkOrderFertilizerID);
					if (dialog.ShowDialog(_App.MainForm) == DialogResult.OK)
					{
						inhibitevents = true;
						fieldworkorder.Reload();
						RefreshFieldWorkOrderFertilizers(fieldworkorder);
						inhibitevents = false;
					}
				}
			}
		}
		/// <summary>
		/// After a Yes, the tagged FieldWorkOrderFertilizer is deleted and the list is rebuilt from
		/// a freshly built order. No leaves everything untouched.
		/// </summary>
		private void toolStripButtonDeleteFertilizer_Click(object sender, EventArgs e)
		{
			if (listViewFertilizer.SelectedItems.Count > 0)
			{
				FieldWorkOrderFertilizer fieldApplicationFertilizer = (FieldWorkOrderFertilizer)listViewFertilizer.SelectedItems[0].Tag;
				if (MessageBox.Show(_App.MainForm, "Are you sure you want to delete this Fertilizer?", "Confirm Delete?",
					MessageBoxButtons.YesNo) == DialogResult.Yes)
				{
					// The delete happens before the order-ID check, so the row is removed even if
					// the list is not rebuilt afterwards.
					fieldApplicationFertilizer.Delete();

					Guid fieldworkorderid = _App.NavigationState.FieldWorkOrderID;
					if (fieldworkorderid != Guid.Empty)
					{
						FieldWorkOrder fieldworkorder = new FieldWorkOrder(_App.NavigationState.dbinfo, fieldworkorderid);
						RefreshFieldWorkOrderFertilizers(fieldworkorder);
					}
				}
			}
		}

		/// <summary>
		/// Blend counterpart of the fertilizer add handler, passing Guid.Empty for a new blend line
		/// and refreshing only on OK.
		/// </summary>
		private void toolStripButtonFertilizerBlend_Click(object sender, EventArgs e)
		{
			Guid fieldworkorderid = _App.NavigationState.FieldWorkOrderID;

			if (fieldworkorderid != Guid.Empty)
			{
				FieldWorkOrder fieldworkorder = new FieldWorkOrder(_App.NavigationState.dbinfo, fieldworkorderid);
				CropPlanting_AddEdit_FertilizerWorkOrder_Blend_Dialog dialog =
					new CropPlanting_AddEdit_FertilizerWorkOrder_Blend_Dialog();
				dialog.SetFieldWorkOrderBlend(_App, fieldworkorder.FieldWorkOrderID, Guid.Empty);
				if (dialog.ShowDialog(_App.MainForm) == DialogResult.OK)
				{
					inhibitevents = true;
					fieldworkorder.Reload();
					RefreshFieldWorkOrderBlends(fieldworkorder);
					inhibitevents = false;
				}
			}
		}
		/// <summary>
		/// Opens the blend dialog with the selected row's FieldWorkOrderBlendID, then refills the
		/// blend list on OK.
		/// </summary>
		private void toolStripButtonEditFertilizerBlend_Click(object sender, EventArgs e)
		{
			if (listViewBlend.SelectedItems.Count > 0)
			{
				FieldWorkOrderBlend fieldApplicationBlend = (FieldWorkOrderBlend)listViewBlend.SelectedItems[0].Tag;

				Guid fieldworkorderid = _App.NavigationState.FieldWorkOrderID;
				if (fieldworkorderid != Guid.Empty)
				{
					FieldWorkOrder fieldworkorder = new FieldWorkOrder(_App.NavigationState.dbinfo, fieldworkorderid);
					CropPlanting_AddEdit_FertilizerWorkOrder_Blend_Dialog dialog =
						new CropPlanting_AddEdit_FertilizerWorkOrder_Blend_Dialog();
					dialog.SetFieldWorkOrderBlend(_App, fieldworkorder.FieldWorkOrderID, fieldApplicationBlend.FieldWorkOrderBlendID);
					if (dialog.ShowDialog(_App.MainForm) == DialogResult.OK)
					{
						inhibitevents = true;
						fieldworkorder.Reload();
						RefreshFieldWorkOrderBlends(fieldworkorder);
						inhibitevents = false;
					}
				}
			}
		}
		/// <summary>
		/// Same confirm-delete-refill sequence as the fertilizer delete, applied to the tagged
		/// FieldWorkOrderBlend.
		/// </summary>
		private void toolStripButtonDeleteFertilizerBlend_Click(object sender, EventArgs e)
		{
			if (listViewBlend.SelectedItems.Count > 0)
			{
				FieldWorkOrderBlend fieldApplicationBlend =
					(FieldWorkOrderBlend)listViewBlend.SelectedItems[0].Tag;

				if (MessageBox.Show(_App.MainForm, "Are you sure you want to delete this Blend?", "Confirm Delete?",
					MessageBoxButtons.YesNo) == DialogResult.Yes)
				{
					fieldApplicationBlend.Delete();

					Guid fieldworkorderid = _App.NavigationState.FieldWorkOrderID;
					if (fieldworkorderid != Guid.Empty)
					{
						FieldWorkOrder fieldworkorder = new FieldWorkOrder(_App.NavigationState.dbinfo, fieldworkorderid);
						RefreshFieldWorkOrderBlends(fieldworkorder);
					}
				}
			}
		}
		private void textBoxAcres_Validated(object sender, EventArgs e)
		{
			if (inhibitevents == false)
			{
				Guid fieldworkorderid = _App.NavigationState.FieldWorkOrderID;

				if (fieldworkorderid != Guid.Empty)
				{
					FieldWorkOrder fieldworkorder = new FieldWorkOrder(_App.NavigationState.dbinfo, fieldworkorderid);
					double acres = 0.0;
					// Text that fails double.TryParse is neither saved nor reset. For example,
					// "12.5" stores 12.5, while "12.5a" leaves the stored acres as they were and
					// the box keeps the typed text until the next refresh.
					if (double.TryParse(textBoxAcres.Text, out acres))
					{
						if (fieldworkorder.Acres != acres)
						{
							fieldworkorder.Acres = acres;
							fieldworkorder.Save();
						}
					}
				}
			}
		}

		/// <summary>
		/// Saves the description when focus leaves the box and the text differs from the stored
		/// value.
		/// </summary>
		private void textBoxDescription_Validated(object sender, EventArgs e)
		{
			if (inhibitevents == false)
			{
				Guid fieldworkorderid = _App.NavigationState.FieldWorkOrderID;

				if (fieldworkorderid != Guid.Empty)
				{
					FieldWorkOrder fieldworkorder = new FieldWorkOrder(_App.NavigationState.dbinfo, fieldworkorderid);
					string description = textBoxDescription.Text;
					if (fieldworkorder.Description != description)
					{
						fieldworkorder.Description = description;
						fieldworkorder.Save();
					}
				}
			}
		}

		/// <summary>
		/// Navigation state is saved before switching to the new-application menu sub-screen, as
		/// every screen switch in this control does.
		/// </summary>
		private void toolStripButtonAddOperation_Click(object sender, EventArgs e)
		{
            _App.SaveNavigationState();

            _App.Display_CropPlanting_View(CropPlanting_View_SubScreenType.NewFertilizerApplicationMenu.ToString());
        }

        /// <summary>
        /// Double-click edits only while the fertilizer toolbar is enabled, so a completed order
        /// cannot be edited this way either.
        /// </summary>
        private void listViewFertilizer_DoubleClick(object sender, EventArgs e)
        {
            if (toolStripFertilizers.Enabled)
            {
                this.toolStripButtonEditFertilizer_Click(sender, e);
            }
        }

        /// <summary>
        /// Same gate as the fertilizer list, using the blend toolbar's enabled state.
        /// </summary>
        private void listViewBlend_DoubleClick(object sender, EventArgs e)
        {
            if (toolStripBlends.Enabled)
            {
                this.toolStripButtonEditFertilizerBlend_Click(sender, e);
            }
        }

        private void toolStripButtonEditFieldOperation_Click(object sender, EventArgs e)
        {
            EditApplication_Click();
        }

        /// <summary>
        /// Shared by the Edit button and the list's double-click. Unlike the fertilizer and blend
        /// lists, this path is not gated by completion.
        /// </summary>
        private void EditApplication_Click()
        {
            if (listViewApplications.SelectedItems.Count > 0)
            {
                FieldOperation fieldoperation = (FieldOperation)listViewApplications.SelectedItems[0].Tag;
                _App.SaveNavigationState();

                // The selected operation's ID is put into NavigationState after the state is saved
                // and before the switch, so the edit screen is opened with this ID set.
                _App.NavigationState.FieldOperationID = fieldoperation.FieldOperationID;
                _App.Display_CropPlanting_View(CropPlanting_View_SubScreenType.EditFertilizerApplication.ToString());
            }
        }

        private void listViewOperations_DoubleClick(object sender, EventArgs e)
        {
            EditApplication_Click();
        }

        /// <summary>
        /// Writes the consultant approval as soon as the box changes; unlike the cancel boxes,
        /// there is no confirmation.
        /// </summary>
        private void checkBoxApprovedByConsultant_CheckedChanged(object sender, EventArgs e)
        {
            if (inhibitevents == false)
            {
                Guid fieldworkorderid = _App.NavigationState.FieldWorkOrderID;

                if (fieldworkorderid != Guid.Empty)
                {
                    FieldWorkOrder fieldworkorder = new FieldWorkOrder(_App.NavigationState.dbinfo, fieldworkorderid);
                    bool approvedbyconsultant = checkBoxApprovedByConsultant.Checked;
                    if (fieldworkorder.ApprovedByConsultant != approvedbyconsultant)
                    {
                        fieldworkorder.ApprovedByConsultant = approvedbyconsultant;
                        fieldworkorder.Save();
                    }
                }
            }
        }

        /// <summary>
        /// Same immediate save as the consultant approval, for the farmer's approval flag.
        /// </summary>
        private void checkBoxApprovedByFarmer_CheckedChanged(object sender, EventArgs e)
        {
            if (inhibitevents == false)
            {
                Guid fieldworkorderid = _App.NavigationState.FieldWorkOrderID;

                if (fieldworkorderid != Guid.Empty)
                {
                    FieldWorkOrder fieldworkorder = new FieldWorkOrder(_App.NavigationState.dbinfo, fieldworkorderid);
                    bool approvedbyfarmer = checkBoxApprovedByFarmer.Checked;
                    if (fieldworkorder.ApprovedByFarmer != approvedbyfarmer)
                    {
                        fieldworkorder.ApprovedByFarmer = approvedbyfarmer;
                        fieldworkorder.Save();
                    }
                }
            }
        }

        /// <summary>
        /// Checking the box asks for confirmation; unchecking saves without asking. If the user
        /// answers No, nothing is saved and the box stays checked on screen until the next
        /// RefreshData shows the stored false.
        /// </summary>
        private void checkBoxCancelledByConsultant_CheckedChanged(object sender, EventArgs e)
        {
            if (inhibitevents == false)
            {
                Guid fieldworkorderid = _App.NavigationState.FieldWorkOrderID;

                if (fieldworkorderid != Guid.Empty)
                {
                    FieldWorkOrder fieldworkorder = new FieldWorkOrder(_App.NavigationState.dbinfo, fieldworkorderid);
                    bool cancelledbyConsultant = checkBoxCancelledByConsultant.Checked;
                    if (fieldworkorder.CancelledByConsultant != cancelledbyConsultant)
                    {
                        if (cancelledbyConsultant)
                        {
                            if (MessageBox.Show(_App.MainForm, "Are you sure you want to cancel this fertilizer job?", "Confirm Cancellation?",
                                            MessageBoxButtons.YesNo) == DialogResult.Yes)
                            {
                                fieldworkorder.CancelledByConsultant = cancelledbyConsultant;
                                fieldworkorder.Save();
                            }
                        }
                        else
                        {
                            fieldworkorder.CancelledByConsultant = cancelledbyConsultant;
                            fieldworkorder.Save();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same confirm-on-check, save-on-uncheck rule as the consultant cancel box, applied to
        /// CancelledByFarmer.
        /// </summary>
        private void checkBoxCancelledByFarmer_CheckedChanged(object sender, EventArgs e)
        {
            if (inhibitevents == false)
            {
                Guid fieldworkorderid = _App.NavigationState.FieldWorkOrderID;

                if (fieldworkorderid != Guid.Empty)
                {
                    FieldWorkOrder fieldworkorder = new FieldWorkOrder(_App.NavigationState.dbinfo, fieldworkorderid);
                    bool cancelledbyFarmer = checkBoxCancelledByFarmer.Checked;
                    if (fieldworkorder.CancelledByFarmer != cancelledbyFarmer)
                    {
                        if (cancelledbyFarmer)
                        {
                            if (MessageBox.Show(_App.MainForm, "Are you sure you want to cancel this fertilizer job?", "Confirm Cancellation?",
                                            MessageBoxButtons.YesNo) == DialogResult.Yes)
                            {
                                fieldworkorder.CancelledByFarmer = cancelledbyFarmer;
                                fieldworkorder.Save();
                            }
                        }
                        else
                        {
                            fieldworkorder.CancelledByFarmer = cancelledbyFarmer;
                            fieldworkorder.Save();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Derives the current status, with CompletedWithChanges taking precedence over Completed,
        /// shows the status dialog, and acts only when the chosen status differs. Both completed
        /// choices are handed to FieldWorkOrder_Manager.SetCompleted; Open clears both flags and
        /// saves directly.
        /// </summary>
        private void buttonEditFertilizerWorkOrderStatus_Click(object sender, EventArgs e)
        {
            DBInfo dbinfo = _App.NavigationState.dbinfo;
            Guid fieldworkorderid = _App.NavigationState.FieldWorkOrderID;

            if (fieldworkorderid != Guid.Empty)
            {
                FieldWorkOrder fieldworkorder = new FieldWorkOrder(dbinfo, fieldworkorderid);
                FertilizerJobStatus fertilizerjobstatus = FertilizerJobStatus.Open;
                if (fieldworkorder.CompletedWithChanges)
                {
                    fertilizerjobstatus = FertilizerJobStatus.CompleteWithChanges;
                }
                else if (fieldworkorder.Completed)
                {
                    fertilizerjobstatus = FertilizerJobStatus.Complete;
                }

                CropPlanting_FertilizerJobStatus_Dialog dialog = new CropPlanting_FertilizerJobStatus_Dialog();
                dialog.FertilizerJobStatus = fertilizerjobstatus;

				if (dialog.ShowDialog(_App.MainForm) == DialogResult.OK)
                {
                    if (fertilizerjobstatus != dialog.FertilizerJobStatus)
                    {
                        switch (dialog.FertilizerJobStatus)
                        {
                            case FertilizerJobStatus.Complete:
                                FieldWorkOrder_Manager.SetCompleted(fieldworkorder);
                                break;
                            case FertilizerJobStatus.CompleteWithChanges:
                                FieldWorkOrder_Manager.SetCompleted(fieldworkorder);
                                break;
                            case FertilizerJobStatus.Open:
                                fieldworkorder.Completed = false;
                                fieldworkorder.CompletedWithChanges = false;
                                fieldworkorder.Save();
                                break;
                        }
                    }
                    // Runs after any OK, changed or not, so the status label, lock state and add
                    // button follow the stored flags.
                    RefreshData();
                }
            }
        }

        /// <summary>
        /// Edit is enabled by any selection; delete only when
        /// FieldOperation_Manager.DeleteableByFarmContact approves the first selected operation for
        /// the current contact.
        /// </summary>
        private void listViewApplications_SelectedIndexChanged(object sender, EventArgs e)
        {
            bool buttioneditoperationenabled = false;
            bool buttondeleteoperationenabled = false;

            if (listViewApplications.SelectedItems.Count > 0)
            {
                buttondeleteoperationenabled = FieldOperation_Manager.DeleteableByFarmContact((FieldOperation)listViewApplications.SelectedItems[0].Tag, _App.NavigationState.FarmContactID);

                buttioneditoperationenabled = true;
            }

            toolStripButtonDeleteApplication.Enabled = buttondeleteoperationenabled;

            toolStripButtonEditApplication.Enabled = buttioneditoperationenabled;
        }

        private void toolStripButtonDeleteApplication_Click(object sender, EventArgs e)
        {
            if (listViewApplications.SelectedItems.Count > 0)
            {
                FieldOperation selectedop = (FieldOperation)listViewApplications.SelectedItems[0].Tag;

                Guid farmcontactid = _App.NavigationState.FarmContactID;
                // The manager decides deletion for the current contact. A false result shows a
                // warning and leaves the screen as is; success reloads everything.
                if (FieldOperation_Manager.DeleteByFarmContact(selectedop, farmcontactid) == false)
                {
                    MessageBox.Show(_App.MainForm, "Could not delete fertilizer application", "Warning", MessageBoxButtons.OK);
                }
                else
                {
                    RefreshData();
                }
            }
        }

		/// <summary>
		/// Returns Task and is attached to Click through an async lambda that awaits it, so
		/// RefreshData runs only after the prescription screen's task completes. It marks the order
		/// variable-rate if needed, then creates and saves a prescription linked to the order,
		/// field, crop planting and current contact.
		/// </summary>
		private async Task toolStripButtonAddVariableRatePrescription_Click(object sender, EventArgs e)
		{
			DBInfo dbinfo = _App.NavigationState.dbinfo;
			Guid fieldworkorderid = _App.NavigationState.FieldWorkOrderID;

			if (fieldworkorderid != Guid.Empty)
			{
				FieldWorkOrder fieldworkorder = new FieldWorkOrder(dbinfo, fieldworkorderid);
				if (fieldworkorder.IsVariableRateWorkOrder == false)
				{
					fieldworkorder.IsVariableRateWorkOrder = true;
					fieldworkorder.Save();
				}

				VariableRatePrescription vr = new VariableRatePrescription(dbinfo);
				vr.FieldWorkOrderID = fieldworkorderid;
				vr.FieldID = fieldworkorder.CropPlanting.FieldID;
				vr.CropPlantingID = fieldworkorder.CropPlantingID;
				// The crop year falls back to 0 when the order has no crop planting.
				vr.NPKSTotalsCropYear = fieldworkorder.CropPlanting?.CropYear ?? 0;
				vr.FarmContactID = _App.NavigationState.FarmContactID;
				// Saved before the defaults are offered, so the prescription exists in the
				// database even if the user declines them.
				vr.Save();

				// If the field has stored VR defaults, the user may apply their area and map to
				// the new prescription; No keeps it without them. This message box, unlike the
				// others here, is shown without an owner window.
				FieldVRDefault fieldappdefault = FieldManager.FieldVRDefault(vr.Field);
				if (fieldappdefault.ExistsInDatabase)
				{
					DialogResult result = MessageBox.Show("Use default area and map? ", "Use defaults?", MessageBoxButtons.YesNo);
					if (result == DialogResult.Yes)
					{
						VariableRatePrescription_Manager.ApplyFieldDefaults(vr, fieldappdefault);
					}
				}
				// The list is refreshed before the screen opens, so the new row already appears.
				// RefreshData after the await picks up anything that screen changed.
				RefreshVariableRatePrescriptions(fieldworkorder);
				await _App.DisplayVariableRatePrescriptionScreen(vr, _App.NavigationState.ClientDeviceUser, _App.NavigationState.Farm);
                RefreshData();
			}
		}

		/// <summary>
		/// Opens the first selected prescription only when VR is enabled. The Edit button reuses
		/// this path, so it is gated the same way even though the button itself is never disabled
		/// by RefreshData.
		/// </summary>
		private async Task listViewVariableRatePrescriptions_DoubleClick(object sender, EventArgs e)
		{
			if (listViewVariableRatePrescriptions.SelectedItems.Count > 0 && vrEnabled == true)
			{
				VariableRatePrescription vrp =
					(VariableRatePrescription)listViewVariableRatePrescriptions.SelectedItems[0].Tag;
				await _App.DisplayVariableRatePrescriptionScreen(
					vrp, _App.NavigationState.ClientDeviceUser, _App.NavigationState.Farm);
                RefreshData();
			}
		}
		private async Task toolStripButtonEditVariableRatePrescription_Click(object sender, EventArgs e)
		{
			await listViewVariableRatePrescriptions_DoubleClick(sender, e);
		}
        /// <summary>
        /// The dialog chooses between Delete, which deletes the prescription record, and Remove,
        /// which clears only its FieldWorkOrderID and leaves it unlinked. Either way the row is
        /// dropped from the list without a full refresh, and the order's variable-rate flag is
        /// recomputed from the prescriptions still linked. For example, removing the last one gives
        /// a count of 0, so false is saved.
        /// </summary>
        private void toolStripButtonDeleteVariableRatePrescription_Click(object sender, EventArgs e)
        {
            if (listViewVariableRatePrescriptions.SelectedItems.Count > 0)
            {
                // The item is kept so it can be removed from the list directly after the database
                // change.
                ListViewItem selecteditem = listViewVariableRatePrescriptions.SelectedItems[0];
                VariableRatePrescription vrp = (VariableRatePrescription)selecteditem.Tag;

                CropPlanting_Remove_Delete_Dialog dialog = new CropPlanting_Remove_Delete_Dialog();
                if (dialog.ShowDialog(_App.MainForm) == DialogResult.OK)
                {
                    if (dialog.DeletionResult == RemoveDeleteOptions.Delete)
                    {
                        vrp.Delete();
                        listViewVariableRatePrescriptions.Items.Remove(selecteditem);
                        ResizeListViewToFit(listViewVariableRatePrescriptions);

                        // Works on _SelectedFieldWorkOrder, reloaded first so the flag comparison
                        // uses stored values and Save runs only when the flag changes.
                        _SelectedFieldWorkOrder.Reload();
                        bool isvariablerate = FieldWorkOrder_Manager.VariableRatePrescriptions(_SelectedFieldWorkOrder).Count > 0;
                        if (_SelectedFieldWorkOrder.IsVariableRateWorkOrder != isvariablerate)
                        {
                            _SelectedFieldWorkOrder.IsVariableRateWorkOrder = isvariablerate;
                            _SelectedFieldWorkOrder.Save();
                        }
                    }
                    else if (dialog.DeletionResult == RemoveDeleteOptions.Remove)
                    {
                        // Clearing the link instead of deleting keeps the prescription available
                        // to be linked again through Add Existing.
                        vrp.FieldWorkOrderID = Guid.Empty;
                        vrp.Save();
                        listViewVariableRatePrescriptions.Items.Remove(selecteditem);
                        ResizeListViewToFit(listViewVariableRatePrescriptions);

                        _SelectedFieldWorkOrder.Reload();
                        bool isvariablerate = FieldWorkOrder_Manager.VariableRatePrescriptions(_SelectedFieldWorkOrder).Count > 0;
                        if (_SelectedFieldWorkOrder.IsVariableRateWorkOrder != isvariablerate)
                        {
                            _SelectedFieldWorkOrder.IsVariableRateWorkOrder = isvariablerate;
                            _SelectedFieldWorkOrder.Save();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Links a prescription chosen from this crop planting to the order and marks the order
        /// variable-rate. It does nothing while no work order is loaded.
        /// </summary>
        private void toolStripButtonAddExisting_Click(object sender, EventArgs e)
        {
            if (_App.NavigationState.FieldWorkOrderID == Guid.Empty || _SelectedFieldWorkOrder == null)
            {
                return;
            }
            CropPlanting cropplanting = _SelectedFieldWorkOrder.CropPlanting;
            // The dialog is given this order's crop planting, so only prescriptions from that
            // planting are offered.
            CropPlanting_FertilizerWorkOrderEditor_AddExistingVR_Dialog dialog = new CropPlanting_FertilizerWorkOrderEditor_AddExistingVR_Dialog();
            dialog.SetCropPlanting(_App, cropplanting);

            if (dialog.ShowDialog(_App.MainForm) == DialogResult.OK)
            {
                if (dialog.SelectedPrescription != null)
                {
                    VariableRatePrescription vr = dialog.SelectedPrescription;
                    // Linking moves the prescription to this order by overwriting its
                    // FieldWorkOrderID, even if it was linked to another order.
                    vr.FieldWorkOrderID = _SelectedFieldWorkOrder.FieldWorkOrderID;

                    vr.Save();
                    // Reloaded after the link is saved, so the variable-rate check reads the
                    // current stored flag.
                    _SelectedFieldWorkOrder.Reload();

                    if (_SelectedFieldWorkOrder.IsVariableRateWorkOrder == false)
                    {
                        _SelectedFieldWorkOrder.IsVariableRateWorkOrder = true;
                        _SelectedFieldWorkOrder.Save();
                    }
                    RefreshData();
                }
            }
        }

        /// <summary>
        /// Relies on _SelectedFieldWorkOrder, so an order must have been loaded by RefreshData.
        /// CheckIfUserHasWriteAccess disables this button for completed orders. The dialog opens at
        /// the stored date in the local time zone.
        /// </summary>
        private void buttonEditDateCreated_Click(object sender, EventArgs e)
        {
            Farm_Desktop farm = _SelectedFieldWorkOrder.CropPlanting.Farm;
            DateAndTimePicker_Dialog dateandtimepickerdialog = new DateAndTimePicker_Dialog();
            dateandtimepickerdialog.SetDate(_SelectedFieldWorkOrder.WorkOrderDate, TimeZoneInfo.Local);

            if (dateandtimepickerdialog.ShowDialog(_App.MainForm) == DialogResult.OK)
            {
                DateTime datecreated = dateandtimepickerdialog.SelectedDate;
                // Reloaded before assigning, so Save writes the latest stored fields plus the new
                // date rather than the state from the last refresh.
                _SelectedFieldWorkOrder.Reload();

                _SelectedFieldWorkOrder.WorkOrderDate = datecreated;
                _SelectedFieldWorkOrder.Save();
                // Only this text is updated, with no full refresh, using WorkOrderDateLocal in the
                // same long date plus long time layout that RefreshData uses.
                textBoxDateCreated.Text = _SelectedFieldWorkOrder.WorkOrderDateLocal.ToLongDateString() + " " + _SelectedFieldWorkOrder.WorkOrderDateLocal.ToLongTimeString();
            }
        }
    }
}
