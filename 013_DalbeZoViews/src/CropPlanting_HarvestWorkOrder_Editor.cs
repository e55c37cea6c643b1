/*
 * Shows one harvest work order in a WinForms control and writes each edit back to the database as
 * soon as it is made. SetAPP stores the app and calls RefreshData, which reads the work order,
 * farm contact, operation types, field operations, approvals and window-detail history and fills
 * the controls. While RefreshData fills the controls, inhibitevents is true, so the change
 * handlers it sets off skip their writes. Each edit handler reloads the work order by the
 * FieldWorkOrderID in the navigation state, compares the control's value with the stored one, and
 * calls Save only when they differ. The navigation buttons call SaveNavigationState before
 * switching to another crop planting sub-screen. A status change goes through a dialog and
 * FieldWorkOrder_Manager, and then RefreshData redraws the whole control.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CropRecordsClientDB;

namespace DalbeZo.Views
{
    /// <summary>
    /// Editor screen for a harvest work order, shown as one sub-screen of the crop planting view;
    /// every value it reads or writes comes from _App.NavigationState.
    /// </summary>
    public class CropPlanting_HarvestWorkOrder_Editor : CropPlanting_UserControl
    {
        /// <summary>
        /// Set by SetAPP. RefreshData and every handler read _App.NavigationState without a null
        /// check, so SetAPP must run before any of them.
        /// </summary>
        private CropRecordsApp _App;
        /// <summary>
        /// True while code fills controls (RefreshData, and the window refresh inside the
        /// window-type handler). Value-changed, checked-changed and validated handlers test it so
        /// they do not write the loaded values back and re-save.
        /// </summary>
        private bool inhibitevents = false;
        /// <summary>
        /// Loaded from NavigationState.FarmContactID in RefreshData. Its IsConsultant and IsFarmer
        /// flags decide which approval boxes are enabled.
        /// </summary>
        private FarmContact _FarmContact;
        /// <summary>
        /// Filled only when RefreshData finds a non-empty work order id. The edit handlers load
        /// their own copies by id; only the WPF button uses this field.
        /// </summary>
        private FieldWorkOrder _SelectedFieldWorkOrder;
        /// <summary>
        /// Replaced with the work order's own window type each time RefreshHarvestWorkOrderWindows
        /// runs; DateRange is used only until then.
        /// </summary>
        private FieldWorkOrderWindowType harvestwindowtype = FieldWorkOrderWindowType.DateRange;

        /// <summary>
        /// Builds the controls and wires their events. No data loads until SetAPP is called.
        /// </summary>
        public CropPlanting_HarvestWorkOrder_Editor()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Loads data straight away. The WPF button is hidden by default and shown only when
        /// GlobalFlags.IsDebug() returns true.
        /// </summary>
        public override void SetAPP(CropRecordsApp App)
        {
            _App = App;
            RefreshData();
            buttonDisplayWPF.Visible = GlobalFlags.IsDebug();
        }

        /// <summary>
        /// Saves navigation state, then switches to the Harvesting sub-screen, and returns true
        /// every time.
        /// </summary>
        public override bool UpButtonPressed()
        {
            _App.SaveNavigationState();
            _App.Display_CropPlanting_View(CropPlanting_View_SubScreenType.Harvesting.ToString());
            return true;
        }

        /// <summary>
        /// Rebuilds every control from the database. If FieldWorkOrderID is empty, only the contact
        /// and the operation-type list are reloaded, and the other controls keep whatever they
        /// showed before.
        /// </summary>
        public override void RefreshData()
        {
            // Must be set before any control value is assigned, so that the handlers wired in
            // InitializeComponent ignore the changes made here.
            inhibitevents = true;
            DBInfo dbinfo = _App.NavigationState.dbinfo;
            Guid plantingid = _App.NavigationState.CropPlantingID;
            CropPlanting selectedcroppanting = new CropPlanting(_App.NavigationState.dbinfo, plantingid);
            _FarmContact = new FarmContact(dbinfo, _App.NavigationState.FarmContactID);

            // Clearing first stops the descriptions from being added again on each refresh.
            comboBoxOperationType.Items.Clear();

            List<HarvestOperationType> harvestoperationtypes = Common.HarvestOperationTypes(dbinfo);
            foreach (HarvestOperationType harvestoperationtype in harvestoperationtypes)
            {
                comboBoxOperationType.Items.Add(harvestoperationtype.Description);
            }

            Guid harvestworkorderid = _App.NavigationState.FieldWorkOrderID;
            // Guid.Empty means no work order is selected, so the detail section below is skipped.
            if (harvestworkorderid != Guid.Empty)
            {
                FieldWorkOrder fieldworkorder = new FieldWorkOrder(dbinfo, harvestworkorderid );
                _SelectedFieldWorkOrder = fieldworkorder;

                textBoxCreatedBy.Text = fieldworkorder.FarmContact.Contact.FullName;
                // The stored time is turned to local time for display; the window pickers follow
                // the same rule and turn their values back with ToUniversalTime when saving.
                DateTime date = fieldworkorder.WorkOrderDate.ToLocalTime();
                textBoxDateCreated.Text = date.ToLongDateString() + " " + date.ToLongTimeString();
                textBoxDescription.Text = fieldworkorder.Description;
                textBoxNotes.Text = fieldworkorder.Notes;
                textBoxAcres.Text = fieldworkorder.Acres.ToString();
                comboBoxWindowDetails.Text = fieldworkorder.Window;
                // Sets the picker values, picker visibility and window-type text for the order's
                // window type.
                RefreshHarvestWorkOrderWindows(fieldworkorder);

                // A finished order, whether Completed or CompletedWithChanges, disables Add New.
                // Completed is tested first, so if both flags are set the label reads "Completed".
                bool allownewoperation = true;
                if (fieldworkorder.Completed)
                {
                    labelWorkOrderStatus.Text = "Completed";
                    labelWorkOrderStatus.ForeColor = Color.DarkGreen;
                    allownewoperation = false;
                }
                else if (fieldworkorder.CompletedWithChanges)
                {
                    labelWorkOrderStatus.Text = "Completed With Changes";
                    labelWorkOrderStatus.ForeColor = Color.DarkGreen;
                    allownewoperation = false;
                }
                else
                {
                    labelWorkOrderStatus.Text = "Open";
                    labelWorkOrderStatus.ForeColor = Color.Black;                    
                }

                toolStripButtonAddHarvestOperation.Enabled = allownewoperation;

                RefreshHarvestWorkOrderOperations(fieldworkorder);

                // Only the first harvest record sets the operation-type text. With no records, the
                // combo keeps its previous text.
                List<FieldWorkOrderHarvest> harvests = FieldWorkOrder_Manager.FieldWorkOrderHarvests(fieldworkorder);
                if (harvests.Count > 0)
                {
                    FieldWorkOrderHarvest harvest = harvests[0];
                    comboBoxOperationType.Text = harvest.HarvestOperationType;
                }

                RefreshHarvestWorkOrderApprovals(fieldworkorder);
                // Runs after the approvals, and makes the window and notes fields read-only for
                // finished orders.
                CheckIfUserHasWriteAccess(fieldworkorder);


                // Refresh the Window Details
                comboBoxWindowDetails.Items.Clear();
                // Fills the Window Details suggestions from history for this farm contact. The
                // current Window text was already assigned above.
                List<string> windowdetails = FieldWorkOrder_Manager.WindowDetailsHistory(fieldworkorder.DBInfo, _App.NavigationState.FarmContactID);
                foreach (string windowdetail in windowdetails)
                {
                    comboBoxWindowDetails.Items.Add(windowdetail);
                }

            }
            inhibitevents = false; 
        }

        /// <summary>
        /// Adds one row per field operation: the local end date, the fixed text "Status", the
        /// operator's full name and the acres. Each row's Tag holds its FieldOperation, which
        /// EditHarvestOperation_Click casts back.
        /// </summary>
        private void RefreshHarvestWorkOrderOperations(FieldWorkOrder fieldworkorder)
        {
            listViewHarvestOperations.Items.Clear();

            List<FieldOperation> operations = FieldWorkOrder_Manager.FieldOperations(fieldworkorder);
            foreach ( FieldOperation operation in operations)
            {
                DateTime date = operation.EndTimeStamp.ToLocalTime();
                ListViewItem item = new ListViewItem(date.ToShortDateString());
                item.Tag = operation;
                item.SubItems.Add(new ListViewItem.ListViewSubItem(item, "Status"));
                item.SubItems.Add(new ListViewItem.ListViewSubItem(item, operation.FarmContact.Contact.FullName));
                item.SubItems.Add(new ListViewItem.ListViewSubItem(item, operation.Acres.ToString()));
                listViewHarvestOperations.Items.Add(item);
            }

            // Shrinks or grows the list so it shows every row without its own scroll area.
            ResizeListViewToFit(listViewHarvestOperations);
        }

        /// <summary>
        /// Shows the four approval and cancellation flags and enables them by role. A consultant
        /// can change all four boxes, a farmer only the two farmer boxes, and a contact who is
        /// neither can change none.
        /// </summary>
        private void RefreshHarvestWorkOrderApprovals(FieldWorkOrder fieldworkorder)
        {
            bool allowappear = false;
            bool allowfarmer = false;
            allowappear = _FarmContact.IsConsultant;
            allowfarmer = _FarmContact.IsFarmer;

            // Called from RefreshData while inhibitevents is true, so these Checked assignments do
            // not trigger saves.
            checkBoxApprovedByConsultant.Checked = fieldworkorder.ApprovedByConsultant;
            checkBoxApprovedByFarmer.Checked = fieldworkorder.ApprovedByFarmer;
            checkBoxCancelledByConsultant.Checked = fieldworkorder.CancelledByConsultant;
            checkBoxCancelledByFarmer.Checked = fieldworkorder.CancelledByFarmer;

            checkBoxApprovedByConsultant.Enabled = allowappear;
            checkBoxCancelledByConsultant.Enabled = allowappear;
            // Non-short-circuit OR on two bools; either role enables the farmer boxes.
            checkBoxApprovedByFarmer.Enabled = allowfarmer | allowappear;
            checkBoxCancelledByFarmer.Enabled = allowfarmer | allowappear;
        }

        /// <summary>
        /// Only the completion flags decide here; the contact's role is not checked. Description,
        /// operation type and the approval boxes stay editable for finished orders.
        /// </summary>
        private void CheckIfUserHasWriteAccess(FieldWorkOrder fieldworkorder)
        {
            bool allowwriteaccess = true;

            if (fieldworkorder.Completed | fieldworkorder.CompletedWithChanges)
            {
                allowwriteaccess = false;
            }

            textBoxAcres.ReadOnly = !allowwriteaccess;
            textBoxNotes.ReadOnly = !allowwriteaccess;

            comboBoxHarvestingWindowType.ReadOnly = !allowwriteaccess;

            dateTimePickerWindowStart.ReadOnly = !allowwriteaccess;
            dateTimePickerWindowEnd.ReadOnly = !allowwriteaccess;
            comboBoxWindowDetails.ReadOnly = !allowwriteaccess;
        }

        /// <summary>
        /// Sets the list height to the header offset, plus all rows, plus 10 pixels of padding. For
        /// example, 3 rows of height 17 with the first row at top 25 give 25 + 51 + 10 = 86. An
        /// empty list uses the defaults: 25 + 0 + 10 = 35.
        /// </summary>
        private void ResizeListViewToFit(ListView listview)
        {
            int count = listview.Items.Count;

            int topfirstrow = 25;

            int itemheight = 16; //default;
            if (listview.Items.Count > 0)
            {
                // Real row metrics replace the defaults only when at least one row exists, since
                // GetItemRect(0) needs an item.
                itemheight = listview.GetItemRect(0).Height; // real item height
                topfirstrow = listview.GetItemRect(0).Top;   // top of first row
            }

            int requiredHeight = (topfirstrow + (count * itemheight)) + 10;   // top of first row + height of rows + 10 for padding

            listview.Height = requiredHeight;
        }


        /// <summary>
        /// Shows only the date pickers and labels that the order's window type uses, and sets the
        /// window-type text to match. Callers hold inhibitevents true, so any change events from
        /// these assignments do not save.
        /// </summary>
        private void RefreshHarvestWorkOrderWindows(FieldWorkOrder harvestWorkOrder)
        {
            
                harvestwindowtype = harvestWorkOrder.FieldWorkOrderWindowType;


                // Both pickers are loaded even when the window type will hide one of them, so a
                // hidden date is kept if the user switches type later.
                dateTimePickerWindowStart.Value2 = harvestWorkOrder.WindowStart.ToLocalTime();
                dateTimePickerWindowEnd.Value2 = harvestWorkOrder.WindowEnd.ToLocalTime();
                switch (harvestwindowtype)
                {
                    // Unknown is shown the same as DateRange: both pickers visible and the text
                    // "Date Range".
                    case FieldWorkOrderWindowType.Unknown:
                        dateTimePickerWindowStart.Visible = true;
                        dateTimePickerWindowEnd.Visible = true;
                        labelWindowStart.Visible = true;
                        labelWindowEnd.Visible = true;
                        comboBoxHarvestingWindowType.Text = "Date Range";
                        break;
                    case FieldWorkOrderWindowType.Ready:
                        dateTimePickerWindowStart.Visible = false;
                        dateTimePickerWindowEnd.Visible = false;
                        labelWindowStart.Visible = false;
                        labelWindowEnd.Visible = false;
                        comboBoxHarvestingWindowType.Text = "Ready";
                        break;
                    case FieldWorkOrderWindowType.BeforeEndDate:
                        dateTimePickerWindowStart.Visible = false;
                        dateTimePickerWindowEnd.Visible = true;
                        labelWindowStart.Visible = false;
                        labelWindowEnd.Visible = true;
                        comboBoxHarvestingWindowType.Text = "Before End Date";
                        break;
                    case FieldWorkOrderWindowType.AfterStartDate:
                        dateTimePickerWindowStart.Visible = true;
                        dateTimePickerWindowEnd.Visible = false;
                        labelWindowStart.Visible = true;
                        labelWindowEnd.Visible = false;
                        comboBoxHarvestingWindowType.Text = "After Start Date";
                        break;
                    case FieldWorkOrderWindowType.DateRange:
                        dateTimePickerWindowStart.Visible = true;
                        dateTimePickerWindowEnd.Visible = true;
                        labelWindowStart.Visible = true;
                        labelWindowEnd.Visible = true;
                        comboBoxHarvestingWindowType.Text = "Date Range";
                        break;
                }
        }

        private void panel1_Paint(object sender, PaintEventArgs e)
        {

        }

        /// <summary>
        /// Turns the chosen text into a window type and stores it. The four case strings must match
        /// the item strings added to this combo in InitializeComponent; text that matches none
        /// becomes Unknown.
        /// </summary>
        private void comboBoxHarvestingWindowType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!inhibitevents)
            {
                Guid selectedcroppantingid = _App.NavigationState.CropPlantingID;
                new CropPlanting(_App.NavigationState.dbinfo, selectedcroppantingid);

                FieldWorkOrderWindowType newharvestwindowtype = FieldWorkOrderWindowType.Unknown;

                switch (comboBoxHarvestingWindowType.Text)
                {
                    case "Ready":
                        newharvestwindowtype = FieldWorkOrderWindowType.Ready;
                        break;
                    case "Before End Date":
                        newharvestwindowtype = FieldWorkOrderWindowType.BeforeEndDate;
                        break;
                    case "After Start Date":
                        newharvestwindowtype = FieldWorkOrderWindowType.AfterStartDate;
                        break;
                    case "Date Range":
                        newharvestwindowtype = FieldWorkOrderWindowType.DateRange;
                        break;
                }

                // Loaded fresh by id, so any edits saved earlier by other handlers are in this
                // copy.
                FieldWorkOrder harvestworkorder = new FieldWorkOrder(_App.NavigationState.dbinfo, _App.NavigationState.FieldWorkOrderID);
                // SetWindowType reports whether the value changed, and Save runs only then.
                bool changed = harvestworkorder.SetWindowType(newharvestwindowtype);
                if (changed) harvestworkorder.Save();
                // The flag is raised around the redraw because it sets
                // comboBoxHarvestingWindowType.Text, which would otherwise re-enter this handler.
                // For example, choosing "Before End Date" hides the start picker and its label and
                // keeps the end picker.
                inhibitevents = true;
                RefreshHarvestWorkOrderWindows(harvestworkorder);
                inhibitevents = false;
            }
        }

        /// <summary>
        /// Runs on every picker value change. It turns the local value to UTC and saves only if it
        /// differs from the stored WindowStart.
        /// </summary>
        private void dateTimePickerWindowStart_ValueChanged(object sender, EventArgs e)
        {
            if (!inhibitevents)
            {
                Guid fieldworkorderid = _App.NavigationState.FieldWorkOrderID;
                if (fieldworkorderid != Guid.Empty)
                {
                    FieldWorkOrder fieldworkorder = new FieldWorkOrder(_App.NavigationState.dbinfo, fieldworkorderid);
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
        /// Same as the start picker handler, for WindowEnd.
        /// </summary>
        private void dateTimePickerWindowEnd_ValueChanged(object sender, EventArgs e)
        {
            if (!inhibitevents)
            {
                Guid fieldworkorderid = _App.NavigationState.FieldWorkOrderID;
                if (fieldworkorderid != Guid.Empty)
                {
                    FieldWorkOrder fieldworkorder = new FieldWorkOrder(_App.NavigationState.dbinfo, fieldworkorderid);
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
        /// Writes the Window Details combo text on Validated, which fires once focus leaves the
        /// combo and validation succeeds.
        /// </summary>
        private void textBoxWindowDetails_Validated(object sender, EventArgs e)
        {
            if (!inhibitevents)
            {
                Guid fieldworkorderid = _App.NavigationState.FieldWorkOrderID;
                if (fieldworkorderid != Guid.Empty)
                {
                    FieldWorkOrder fieldworkorder = new FieldWorkOrder(_App.NavigationState.dbinfo, fieldworkorderid);
                    string value = comboBoxWindowDetails.Text;
                    if (fieldworkorder.Window != value)
                    {
                        fieldworkorder.Window = value;
                        fieldworkorder.Save();
                    }
                }
            }
        }

        /// <summary>
        /// Saves the notes when focus leaves the box and the text differs from the stored value.
        /// </summary>
        private void textBoxNotes_Validated(object sender, EventArgs e)
        {
            if (!inhibitevents)
            {
                Guid fieldworkorderid = _App.NavigationState.FieldWorkOrderID;
                if (fieldworkorderid != Guid.Empty)
                {
                    FieldWorkOrder fieldworkorder = new FieldWorkOrder(_App.NavigationState.dbinfo, fieldworkorderid);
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
        /// Saves acres only if the text parses as a double in the current culture. For example,
        /// "12.5" is stored as 12.5, while "abc" is left in the box and not stored.
        /// </summary>
        private void textBoxAcres_Validated(object sender, EventArgs e)
        {
            if (!inhibitevents)
            {
                Guid fieldworkorderid = _App.NavigationState.FieldWorkOrderID;
                if (fieldworkorderid != Guid.Empty)
                {
                    FieldWorkOrder fieldworkorder = new FieldWorkOrder(_App.NavigationState.dbinfo, fieldworkorderid);
                   
                    double value = 0;
                    if (double.TryParse(textBoxAcres.Text, out value))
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

        /// <summary>
        /// Saves the description when focus leaves the box and the text differs from the stored
        /// value.
        /// </summary>
        private void textBoxDescription_Validated(object sender, EventArgs e)
        {
            if (!inhibitevents)
            {
                Guid fieldworkorderid = _App.NavigationState.FieldWorkOrderID;
                if (fieldworkorderid != Guid.Empty)
                {
                    FieldWorkOrder fieldworkorder = new FieldWorkOrder(_App.NavigationState.dbinfo, fieldworkorderid);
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
        /// Saves navigation state, then opens the menu for adding a harvest operation.
        /// </summary>
        private void toolStripButtonAddHarvestOperation_Click(object sender, EventArgs e)
        {
            _App.SaveNavigationState();
            _App.Display_CropPlanting_View(CropPlanting_View_SubScreenType.NewHarvestOperationMenu.ToString());
        }

        private void toolStripButtonEditHarvestOperation_Click(object sender, EventArgs e)
        {
            EditHarvestOperation_Click();
        }

        /// <summary>
        /// Opens the first selected operation for editing; it does nothing when no row is selected.
        /// The Tag cast relies on RefreshHarvestWorkOrderOperations storing a FieldOperation in
        /// each row.
        /// </summary>
        private void EditHarvestOperation_Click()
        {
            if (listViewHarvestOperations.SelectedItems.Count > 0)
            {
                FieldOperation fieldoperation = (FieldOperation)listViewHarvestOperations.SelectedItems[0].Tag;
                _App.SaveNavigationState();
                // The editing screen finds the operation through NavigationState.FieldOperationID,
                // so the id has to be set before Display_CropPlanting_View is called.
                _App.NavigationState.FieldOperationID = fieldoperation.FieldOperationID;
                _App.Display_CropPlanting_View(CropPlanting_View_SubScreenType.EditHarvestOperation.ToString());
            }
        }

        private void listViewHarvestOperations_DoubleClick(object sender, EventArgs e)
        {
            EditHarvestOperation_Click();
        }

        /// <summary>
        /// The operation type is saved on the first harvest record, not on the work order itself.
        /// With no harvest records, the typed value is not stored. The combo allows free text, so
        /// the value need not be in the list.
        /// </summary>
        private void comboBoxOperationType_Validated(object sender, EventArgs e)
        {
            if (!inhibitevents)
            {
                Guid fieldworkorderid = _App.NavigationState.FieldWorkOrderID;
                if ( fieldworkorderid != Guid.Empty)
                {
                    FieldWorkOrder fieldworkorder = new FieldWorkOrder(_App.NavigationState.dbinfo, fieldworkorderid);
                    List<FieldWorkOrderHarvest> harvests = FieldWorkOrder_Manager.FieldWorkOrderHarvests(fieldworkorder);
                    if (harvests.Count > 0)
                    {
                        FieldWorkOrderHarvest harvest = harvests[0];
                        string operationtype = comboBoxOperationType.Text;
                        if (harvest.HarvestOperationType != operationtype)
                        {
                            harvest.HarvestOperationType = operationtype;
                            harvest.Save();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Saves the consultant approval whenever the box differs from the stored flag.
        /// </summary>
        private void checkBoxApprovedByConsultant_CheckedChanged(object sender, EventArgs e)
        {
            if (!inhibitevents)
            {
                Guid fieldworkorderid = _App.NavigationState.FieldWorkOrderID;
                if (fieldworkorderid != Guid.Empty)
                {
                    FieldWorkOrder fieldworkorder = new FieldWorkOrder(_App.NavigationState.dbinfo, fieldworkorderid);
                    bool value = checkBoxApprovedByConsultant.Checked;
                    if (fieldworkorder.ApprovedByConsultant != value)
                    {
                        fieldworkorder.ApprovedByConsultant = value;
                        fieldworkorder.Save();
                    }
                }
            }
        }

        /// <summary>
        /// Checking the box asks for confirmation first and saves only on Yes. Unchecking saves
        /// with no prompt.
        /// </summary>
        private void checkBoxCancelledByConsultant_CheckedChanged(object sender, EventArgs e)
        {
            if (!inhibitevents)
            {
                Guid fieldworkorderid = _App.NavigationState.FieldWorkOrderID;
                if (fieldworkorderid != Guid.Empty)
                {
                    FieldWorkOrder fieldworkorder = new FieldWorkOrder(_App.NavigationState.dbinfo, fieldworkorderid);
                    bool value = checkBoxCancelledByConsultant.Checked;
                    if (fieldworkorder.CancelledByConsultant != value)
                    {
                        if (value == true)
                        {
                            if (MessageBox.Show(_App.MainForm, "Are you sure you want to cancel this harvest job?", "Confirm Cancellation?", MessageBoxButtons.YesNo) == DialogResult.Yes)
                            {                                
                                fieldworkorder.CancelledByConsultant = value;
                                fieldworkorder.Save();
                            }
                        }
                        else
                        {
                            fieldworkorder.CancelledByConsultant = value;
                            fieldworkorder.Save();
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Saves the farmer approval whenever the box differs from the stored flag.
        /// </summary>
        private void checkBoxApprovedByFarmer_CheckedChanged(object sender, EventArgs e)
        {
            if (!inhibitevents)
            {
                Guid fieldworkorderid = _App.NavigationState.FieldWorkOrderID;
                if (fieldworkorderid != Guid.Empty)
                {
                    FieldWorkOrder fieldworkorder = new FieldWorkOrder(_App.NavigationState.dbinfo, fieldworkorderid);
                    bool value = checkBoxApprovedByFarmer.Checked;
                    if (fieldworkorder.ApprovedByFarmer != value)
                    {
                        fieldworkorder.ApprovedByFarmer = value;
                        fieldworkorder.Save();
                    }
                }
            }
        }

        /// <summary>
        /// Same confirmation rule as the consultant cancellation, applied to CancelledByFarmer.
        /// </summary>
        private void checkBoxCancelledByFarmer_CheckedChanged(object sender, EventArgs e)
        {
            if (!inhibitevents)
            {
                Guid fieldworkorderid = _App.NavigationState.FieldWorkOrderID;
                if (fieldworkorderid != Guid.Empty)
                {
                    FieldWorkOrder fieldworkorder = new FieldWorkOrder(_App.NavigationState.dbinfo, fieldworkorderid);
                    bool value = checkBoxCancelledByFarmer.Checked;
                    if (fieldworkorder.CancelledByFarmer != value)
                    {
                        if (value == true)
                        {
                            if (MessageBox.Show(_App.MainForm, "Are you sure you want to cancel this harvest job?", "Confirm Cancellation?", MessageBoxButtons.YesNo) == DialogResult.Yes)
                            {
                                fieldworkorder.CancelledByFarmer = value;
                                fieldworkorder.Save();
                            }
                        }
                        else
                        {
                            fieldworkorder.CancelledByFarmer = value;
                            fieldworkorder.Save();
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Edits the completion status through a dialog. The dialog starts at the current status:
        /// CompletedWithChanges is tested before Completed, and Open is used when neither flag is
        /// set.
        /// </summary>
        private void buttonEditSprayWorkOrderStatus_Click(object sender, EventArgs e)
        {
            DBInfo dbinfo = _App.NavigationState.dbinfo;
            {
                Guid fieldworkorderid = _App.NavigationState.FieldWorkOrderID;
                if (fieldworkorderid != Guid.Empty)
                {
                    FieldWorkOrder fieldworkorder = new FieldWorkOrder(dbinfo, fieldworkorderid);
                    FieldWorkOrderHarvestStatus originalstatus = FieldWorkOrderHarvestStatus.Open;
                    if (fieldworkorder.CompletedWithChanges)
                    {
                        originalstatus = FieldWorkOrderHarvestStatus.CompleteWithChanges;
                    }
                    else if (fieldworkorder.Completed )
                    {
                        originalstatus = FieldWorkOrderHarvestStatus.Complete;
                    }
                    CropPlanting_FieldWorkOrderHarvestStatus_Dialog dlg = new CropPlanting_FieldWorkOrderHarvestStatus_Dialog();
                    dlg.FieldWorkOrderHarvestStatus = originalstatus;
                    if (dlg.ShowDialog(_App.MainForm) == DialogResult.OK )
                    {
                        // Nothing is written on Cancel or when the same status is picked again,
                        // but RefreshData still runs after any OK.
                        if (originalstatus != dlg.FieldWorkOrderHarvestStatus)
                        {
                            // Complete and CompleteWithChanges both call SetCompleted. Open clears
                            // both flags and saves. For example, picking Complete on an open order
                            // disables Add New and makes the window and notes fields read-only
                            // after the refresh.
                            switch (dlg.FieldWorkOrderHarvestStatus)
                            {
                                case FieldWorkOrderHarvestStatus.Complete:
                                    FieldWorkOrder_Manager.SetCompleted(fieldworkorder);
                                    break;
                                case FieldWorkOrderHarvestStatus.CompleteWithChanges:
                                    FieldWorkOrder_Manager.SetCompleted(fieldworkorder);
                                    break;
                                case FieldWorkOrderHarvestStatus.Open:                                    
                                    fieldworkorder.Completed = false;
                                    fieldworkorder.CompletedWithChanges = false;
                                    fieldworkorder.Save();
                                    break;
                            }
                        }
                        RefreshData();
                    }
                }
            }
        }

        /// <summary>
        /// Passes the work order cached by the last RefreshData, together with the client device
        /// user, to the WPF viewer.
        /// </summary>
        private void buttonDisplayWPF_Click(object sender, EventArgs e)
        {
            FieldWorkOrder harvestworkorder = _SelectedFieldWorkOrder;
            _App.Display_FieldWorkOrderViewerWPF_View(_App.NavigationState.ClientDeviceUser, harvestworkorder);
        }

        /// <summary>
        /// Disposes the components container when it exists, then lets the base class dispose the
        /// child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Builds the layout and wires every event handler. These events also fire when RefreshData
        /// assigns values, which is why the handlers test inhibitevents. The window-type combo is a
        /// DropDownList with four fixed strings that the two window-type switches depend on.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonAddHarvestOperation = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonEditHarvestOperation = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDeleteHarvestOperation = new System.Windows.Forms.ToolStripButton();
            this.label1 = new System.Windows.Forms.Label();
            this.labelHarvestWorkOrder = new System.Windows.Forms.Label();
            this.listViewHarvestOperations = new System.Windows.Forms.ListView();
            this.columnHeaderOperationDate = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderStatus = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderOperator = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderAcres = new System.Windows.Forms.ColumnHeader();
            this.panel1 = new System.Windows.Forms.Panel();
            this.comboBoxOperationType = new System.Windows.Forms.ComboBox();
            this.labelHarvestOperationType = new System.Windows.Forms.Label();
            this.textBoxAcres = new System.Windows.Forms.TextBox();
            this.labelAcres = new System.Windows.Forms.Label();
            this.comboBoxHarvestingWindowType = new CRComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.labelWindowEnd = new System.Windows.Forms.Label();
            this.dateTimePickerWindowEnd = new CRDateTimePicker();
            this.labelWindowStart = new System.Windows.Forms.Label();
            this.dateTimePickerWindowStart = new CRDateTimePicker();
            this.label4 = new System.Windows.Forms.Label();
            this.comboBoxWindowDetails = new SuggestComboBox();
            this.textBoxNotes = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.textBoxDescription = new System.Windows.Forms.TextBox();
            this.labelDescription = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.groupBoxWorkOrderStatus = new System.Windows.Forms.GroupBox();
            this.buttonEditSprayWorkOrderStatus = new System.Windows.Forms.Button();
            this.panel3 = new System.Windows.Forms.Panel();
            this.labelWorkOrderStatus = new System.Windows.Forms.Label();
            this.groupBoxApprovals = new System.Windows.Forms.GroupBox();
            this.checkBoxCancelledByConsultant = new System.Windows.Forms.CheckBox();
            this.checkBoxCancelledByFarmer = new System.Windows.Forms.CheckBox();
            this.labelApprovals = new System.Windows.Forms.Label();
            this.labelCancelled = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.checkBoxApprovedByConsultant = new System.Windows.Forms.CheckBox();
            this.label7 = new System.Windows.Forms.Label();
            this.checkBoxApprovedByFarmer = new System.Windows.Forms.CheckBox();
            this.textBoxDateCreated = new System.Windows.Forms.TextBox();
            this.labelCreatedBy = new System.Windows.Forms.Label();
            this.textBoxCreatedBy = new System.Windows.Forms.TextBox();
            this.labelWorkOrderDate = new System.Windows.Forms.Label();
            this.buttonDisplayWPF = new System.Windows.Forms.Button();
            this.tableLayoutPanel1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.groupBoxWorkOrderStatus.SuspendLayout();
            this.panel3.SuspendLayout();
            this.groupBoxApprovals.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.toolStrip1, 0, 7);
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 6);
            this.tableLayoutPanel1.Controls.Add(this.labelHarvestWorkOrder, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.listViewHarvestOperations, 0, 8);
            this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.panel2, 0, 1);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 10;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 16F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(775, 840);
            this.tableLayoutPanel1.TabIndex = 1;
            // 
            // toolStrip1
            // 
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonAddHarvestOperation,
            this.toolStripButtonEditHarvestOperation,
            this.toolStripButtonDeleteHarvestOperation});
            this.toolStrip1.Location = new System.Drawing.Point(0, 429);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(775, 25);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripButtonAddHarvestOperation
            // 
            this.toolStripButtonAddHarvestOperation.Image = global::DalbeZo.Properties.Resources.plus1;
            this.toolStripButtonAddHarvestOperation.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonAddHarvestOperation.Name = "toolStripButtonAddHarvestOperation";
            this.toolStripButtonAddHarvestOperation.Size = new System.Drawing.Size(76, 22);
            this.toolStripButtonAddHarvestOperation.Text = "Add New";
            this.toolStripButtonAddHarvestOperation.Click += new System.EventHandler(this.toolStripButtonAddHarvestOperation_Click);
            // 
            // toolStripButtonEditHarvestOperation
            // 
            this.toolStripButtonEditHarvestOperation.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonEditHarvestOperation.Name = "toolStripButtonEditHarvestOperation";
            this.toolStripButtonEditHarvestOperation.Size = new System.Drawing.Size(31, 22);
            this.toolStripButtonEditHarvestOperation.Text = "Edit";
            this.toolStripButtonEditHarvestOperation.Click += new System.EventHandler(this.toolStripButtonEditHarvestOperation_Click);
            // 
            // toolStripButtonDeleteHarvestOperation
            // 
            this.toolStripButtonDeleteHarvestOperation.Image = global::DalbeZo.Properties.Resources.cross;
            this.toolStripButtonDeleteHarvestOperation.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonDeleteHarvestOperation.Name = "toolStripButtonDeleteHarvestOperation";
            this.toolStripButtonDeleteHarvestOperation.Size = new System.Drawing.Size(60, 22);
            this.toolStripButtonDeleteHarvestOperation.Text = "Delete";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(3, 413);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(116, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Harvest Operations";
            // 
            // labelHarvestWorkOrder
            // 
            this.labelHarvestWorkOrder.AutoSize = true;
            this.labelHarvestWorkOrder.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelHarvestWorkOrder.Location = new System.Drawing.Point(3, 0);
            this.labelHarvestWorkOrder.Name = "labelHarvestWorkOrder";
            this.labelHarvestWorkOrder.Size = new System.Drawing.Size(75, 13);
            this.labelHarvestWorkOrder.TabIndex = 0;
            this.labelHarvestWorkOrder.Text = "Harvest Job";
            // 
            // listViewHarvestOperations
            // 
            this.listViewHarvestOperations.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderOperationDate,
            this.columnHeaderStatus,
            this.columnHeaderOperator,
            this.columnHeaderAcres});
            this.listViewHarvestOperations.FullRowSelect = true;
            this.listViewHarvestOperations.HideSelection = false;
            this.listViewHarvestOperations.Location = new System.Drawing.Point(3, 457);
            this.listViewHarvestOperations.Name = "listViewHarvestOperations";
            this.listViewHarvestOperations.Size = new System.Drawing.Size(765, 360);
            this.listViewHarvestOperations.TabIndex = 1;
            this.listViewHarvestOperations.UseCompatibleStateImageBehavior = false;
            this.listViewHarvestOperations.View = System.Windows.Forms.View.Details;
            this.listViewHarvestOperations.DoubleClick += new System.EventHandler(this.listViewHarvestOperations_DoubleClick);
            // 
            // columnHeaderOperationDate
            // 
            this.columnHeaderOperationDate.Text = "Operation Date";
            this.columnHeaderOperationDate.Width = 160;
            // 
            // columnHeaderStatus
            // 
            this.columnHeaderStatus.Text = "Status";
            this.columnHeaderStatus.Width = 120;
            // 
            // columnHeaderOperator
            // 
            this.columnHeaderOperator.Text = "Operator";
            this.columnHeaderOperator.Width = 120;
            // 
            // columnHeaderAcres
            // 
            this.columnHeaderAcres.Text = "Acres";
            this.columnHeaderAcres.Width = 120;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.comboBoxOperationType);
            this.panel1.Controls.Add(this.labelHarvestOperationType);
            this.panel1.Controls.Add(this.textBoxAcres);
            this.panel1.Controls.Add(this.labelAcres);
            this.panel1.Controls.Add(this.comboBoxHarvestingWindowType);
            this.panel1.Controls.Add(this.label8);
            this.panel1.Controls.Add(this.labelWindowEnd);
            this.panel1.Controls.Add(this.dateTimePickerWindowEnd);
            this.panel1.Controls.Add(this.labelWindowStart);
            this.panel1.Controls.Add(this.dateTimePickerWindowStart);
            this.panel1.Controls.Add(this.label4);
            this.panel1.Controls.Add(this.comboBoxWindowDetails);
            this.panel1.Controls.Add(this.textBoxNotes);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.textBoxDescription);
            this.panel1.Controls.Add(this.labelDescription);
            this.panel1.Location = new System.Drawing.Point(3, 170);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(765, 240);
            this.panel1.TabIndex = 2;
            this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
            // 
            // comboBoxOperationType
            // 
            this.comboBoxOperationType.FormattingEnabled = true;
            this.comboBoxOperationType.Location = new System.Drawing.Point(68, 34);
            this.comboBoxOperationType.Name = "comboBoxOperationType";
            this.comboBoxOperationType.Size = new System.Drawing.Size(171, 21);
            this.comboBoxOperationType.TabIndex = 19;
            this.comboBoxOperationType.Validated += new System.EventHandler(this.comboBoxOperationType_Validated);
            // 
            // labelHarvestOperationType
            // 
            this.labelHarvestOperationType.AutoSize = true;
            this.labelHarvestOperationType.Location = new System.Drawing.Point(3, 34);
            this.labelHarvestOperationType.Name = "labelHarvestOperationType";
            this.labelHarvestOperationType.Size = new System.Drawing.Size(31, 13);
            this.labelHarvestOperationType.TabIndex = 18;
            this.labelHarvestOperationType.Text = "Type";
            // 
            // textBoxAcres
            // 
            this.textBoxAcres.Location = new System.Drawing.Point(339, 6);
            this.textBoxAcres.Name = "textBoxAcres";
            this.textBoxAcres.Size = new System.Drawing.Size(79, 20);
            this.textBoxAcres.TabIndex = 17;
            this.textBoxAcres.Validated += new System.EventHandler(this.textBoxAcres_Validated);
            // 
            // labelAcres
            // 
            this.labelAcres.AutoSize = true;
            this.labelAcres.Location = new System.Drawing.Point(263, 8);
            this.labelAcres.Name = "labelAcres";
            this.labelAcres.Size = new System.Drawing.Size(34, 13);
            this.labelAcres.TabIndex = 16;
            this.labelAcres.Text = "Acres";
            // 
            // comboBoxHarvestingWindowType
            // 
            this.comboBoxHarvestingWindowType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxHarvestingWindowType.FormattingEnabled = true;
            this.comboBoxHarvestingWindowType.Items.AddRange(new object[] {
            "Ready",
            "Date Range",
            "After Start Date",
            "Before End Date"});
            this.comboBoxHarvestingWindowType.Location = new System.Drawing.Point(108, 157);
            this.comboBoxHarvestingWindowType.Name = "comboBoxHarvestingWindowType";
            this.comboBoxHarvestingWindowType.ReadOnly = false;
            this.comboBoxHarvestingWindowType.Size = new System.Drawing.Size(200, 21);
            this.comboBoxHarvestingWindowType.TabIndex = 15;
            this.comboBoxHarvestingWindowType.SelectedIndexChanged += new System.EventHandler(this.comboBoxHarvestingWindowType_SelectedIndexChanged);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(3, 189);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(81, 13);
            this.label8.TabIndex = 14;
            this.label8.Text = "Window Details";
            // 
            // labelWindowEnd
            // 
            this.labelWindowEnd.AutoSize = true;
            this.labelWindowEnd.Location = new System.Drawing.Point(316, 189);
            this.labelWindowEnd.Name = "labelWindowEnd";
            this.labelWindowEnd.Size = new System.Drawing.Size(28, 13);
            this.labelWindowEnd.TabIndex = 13;
            this.labelWindowEnd.Text = "Until";
            // 
            // dateTimePickerWindowEnd
            // 
            this.dateTimePickerWindowEnd.Location = new System.Drawing.Point(350, 182);
            this.dateTimePickerWindowEnd.Name = "dateTimePickerWindowEnd";
            this.dateTimePickerWindowEnd.ReadOnly = false;
            this.dateTimePickerWindowEnd.Size = new System.Drawing.Size(200, 20);
            this.dateTimePickerWindowEnd.TabIndex = 12;
            this.dateTimePickerWindowEnd.Value = new System.DateTime(2014, 6, 10, 14, 20, 46, 772);
            this.dateTimePickerWindowEnd.Value2 = new System.DateTime(2014, 6, 10, 14, 20, 46, 772);
            this.dateTimePickerWindowEnd.ValueChanged += new System.EventHandler(this.dateTimePickerWindowEnd_ValueChanged);
            // 
            // labelWindowStart
            // 
            this.labelWindowStart.AutoSize = true;
            this.labelWindowStart.Location = new System.Drawing.Point(316, 163);
            this.labelWindowStart.Name = "labelWindowStart";
            this.labelWindowStart.Size = new System.Drawing.Size(30, 13);
            this.labelWindowStart.TabIndex = 11;
            this.labelWindowStart.Text = "From";
            // 
            // dateTimePickerWindowStart
            // 
            this.dateTimePickerWindowStart.Location = new System.Drawing.Point(350, 157);
            this.dateTimePickerWindowStart.Name = "dateTimePickerWindowStart";
            this.dateTimePickerWindowStart.ReadOnly = false;
            this.dateTimePickerWindowStart.Size = new System.Drawing.Size(200, 20);
            this.dateTimePickerWindowStart.TabIndex = 10;
            this.dateTimePickerWindowStart.Value = new System.DateTime(2014, 6, 10, 14, 20, 46, 779);
            this.dateTimePickerWindowStart.Value2 = new System.DateTime(2014, 6, 10, 14, 20, 46, 779);
            this.dateTimePickerWindowStart.ValueChanged += new System.EventHandler(this.dateTimePickerWindowStart_ValueChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(3, 160);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(100, 13);
            this.label4.TabIndex = 9;
            this.label4.Text = "Harvesting Window";
            // 
            // comboBoxWindowDetails
            // 
            this.comboBoxWindowDetails.FilterRule = null;
            this.comboBoxWindowDetails.Location = new System.Drawing.Point(108, 186);
            this.comboBoxWindowDetails.Name = "comboBoxWindowDetails";
            this.comboBoxWindowDetails.PropertySelector = null;
            this.comboBoxWindowDetails.ReadOnly = false;
            this.comboBoxWindowDetails.Size = new System.Drawing.Size(200, 21);
            this.comboBoxWindowDetails.SuggestBoxHeight = 96;
            this.comboBoxWindowDetails.SuggestListOrderRule = null;
            this.comboBoxWindowDetails.TabIndex = 8;
            this.comboBoxWindowDetails.Validated += new System.EventHandler(this.textBoxWindowDetails_Validated);
            // 
            // textBoxNotes
            // 
            this.textBoxNotes.Location = new System.Drawing.Point(68, 59);
            this.textBoxNotes.Multiline = true;
            this.textBoxNotes.Name = "textBoxNotes";
            this.textBoxNotes.Size = new System.Drawing.Size(604, 91);
            this.textBoxNotes.TabIndex = 7;
            this.textBoxNotes.Validated += new System.EventHandler(this.textBoxNotes_Validated);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(3, 59);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(35, 13);
            this.label3.TabIndex = 6;
            this.label3.Text = "Notes";
            // 
            // textBoxDescription
            // 
            this.textBoxDescription.Location = new System.Drawing.Point(68, 5);
            this.textBoxDescription.Name = "textBoxDescription";
            this.textBoxDescription.Size = new System.Drawing.Size(171, 20);
            this.textBoxDescription.TabIndex = 5;
            this.textBoxDescription.Validated += new System.EventHandler(this.textBoxDescription_Validated);
            // 
            // labelDescription
            // 
            this.labelDescription.AutoSize = true;
            this.labelDescription.Location = new System.Drawing.Point(3, 8);
            this.labelDescription.Name = "labelDescription";
            this.labelDescription.Size = new System.Drawing.Size(60, 13);
            this.labelDescription.TabIndex = 4;
            this.labelDescription.Text = "Description";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.buttonDisplayWPF);
            this.panel2.Controls.Add(this.groupBoxWorkOrderStatus);
            this.panel2.Controls.Add(this.groupBoxApprovals);
            this.panel2.Controls.Add(this.textBoxDateCreated);
            this.panel2.Controls.Add(this.labelCreatedBy);
            this.panel2.Controls.Add(this.textBoxCreatedBy);
            this.panel2.Controls.Add(this.labelWorkOrderDate);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(3, 23);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(769, 141);
            this.panel2.TabIndex = 3;
            // 
            // groupBoxWorkOrderStatus
            // 
            this.groupBoxWorkOrderStatus.Controls.Add(this.buttonEditSprayWorkOrderStatus);
            this.groupBoxWorkOrderStatus.Controls.Add(this.panel3);
            this.groupBoxWorkOrderStatus.Location = new System.Drawing.Point(319, 29);
            this.groupBoxWorkOrderStatus.Name = "groupBoxWorkOrderStatus";
            this.groupBoxWorkOrderStatus.Size = new System.Drawing.Size(270, 99);
            this.groupBoxWorkOrderStatus.TabIndex = 14;
            this.groupBoxWorkOrderStatus.TabStop = false;
            this.groupBoxWorkOrderStatus.Text = "Harvest Job Status";
            // 
            // buttonEditSprayWorkOrderStatus
            // 
            this.buttonEditSprayWorkOrderStatus.ImageIndex = 0;
            this.buttonEditSprayWorkOrderStatus.Location = new System.Drawing.Point(181, 29);
            this.buttonEditSprayWorkOrderStatus.Name = "buttonEditSprayWorkOrderStatus";
            this.buttonEditSprayWorkOrderStatus.Size = new System.Drawing.Size(70, 40);
            this.buttonEditSprayWorkOrderStatus.TabIndex = 3;
            this.buttonEditSprayWorkOrderStatus.Text = "Edit";
            this.buttonEditSprayWorkOrderStatus.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonEditSprayWorkOrderStatus.UseVisualStyleBackColor = true;
            this.buttonEditSprayWorkOrderStatus.Click += new System.EventHandler(this.buttonEditSprayWorkOrderStatus_Click);
            // 
            // panel3
            // 
            this.panel3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel3.Controls.Add(this.labelWorkOrderStatus);
            this.panel3.Location = new System.Drawing.Point(20, 29);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(155, 40);
            this.panel3.TabIndex = 4;
            // 
            // labelWorkOrderStatus
            // 
            this.labelWorkOrderStatus.AutoSize = true;
            this.labelWorkOrderStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelWorkOrderStatus.Location = new System.Drawing.Point(13, 13);
            this.labelWorkOrderStatus.Name = "labelWorkOrderStatus";
            this.labelWorkOrderStatus.Size = new System.Drawing.Size(37, 13);
            this.labelWorkOrderStatus.TabIndex = 0;
            this.labelWorkOrderStatus.Text = "Open";
            // 
            // groupBoxApprovals
            // 
            this.groupBoxApprovals.Controls.Add(this.checkBoxCancelledByConsultant);
            this.groupBoxApprovals.Controls.Add(this.checkBoxCancelledByFarmer);
            this.groupBoxApprovals.Controls.Add(this.labelApprovals);
            this.groupBoxApprovals.Controls.Add(this.labelCancelled);
            this.groupBoxApprovals.Controls.Add(this.label9);
            this.groupBoxApprovals.Controls.Add(this.checkBoxApprovedByConsultant);
            this.groupBoxApprovals.Controls.Add(this.label7);
            this.groupBoxApprovals.Controls.Add(this.checkBoxApprovedByFarmer);
            this.groupBoxApprovals.Location = new System.Drawing.Point(10, 29);
            this.groupBoxApprovals.Name = "groupBoxApprovals";
            this.groupBoxApprovals.Size = new System.Drawing.Size(229, 99);
            this.groupBoxApprovals.TabIndex = 13;
            this.groupBoxApprovals.TabStop = false;
            this.groupBoxApprovals.Text = "Approvals";
            // 
            // checkBoxCancelledByConsultant
            // 
            this.checkBoxCancelledByConsultant.AutoSize = true;
            this.checkBoxCancelledByConsultant.Location = new System.Drawing.Point(173, 43);
            this.checkBoxCancelledByConsultant.Name = "checkBoxCancelledByConsultant";
            this.checkBoxCancelledByConsultant.Size = new System.Drawing.Size(15, 14);
            this.checkBoxCancelledByConsultant.TabIndex = 10;
            this.checkBoxCancelledByConsultant.UseVisualStyleBackColor = true;
            this.checkBoxCancelledByConsultant.CheckedChanged += new System.EventHandler(this.checkBoxCancelledByConsultant_CheckedChanged);
            // 
            // checkBoxCancelledByFarmer
            // 
            this.checkBoxCancelledByFarmer.AutoSize = true;
            this.checkBoxCancelledByFarmer.Location = new System.Drawing.Point(173, 72);
            this.checkBoxCancelledByFarmer.Name = "checkBoxCancelledByFarmer";
            this.checkBoxCancelledByFarmer.Size = new System.Drawing.Size(15, 14);
            this.checkBoxCancelledByFarmer.TabIndex = 11;
            this.checkBoxCancelledByFarmer.UseVisualStyleBackColor = true;
            this.checkBoxCancelledByFarmer.CheckedChanged += new System.EventHandler(this.checkBoxCancelledByFarmer_CheckedChanged);
            // 
            // labelApprovals
            // 
            this.labelApprovals.AutoSize = true;
            this.labelApprovals.Location = new System.Drawing.Point(96, 16);
            this.labelApprovals.Name = "labelApprovals";
            this.labelApprovals.Size = new System.Drawing.Size(53, 13);
            this.labelApprovals.TabIndex = 4;
            this.labelApprovals.Text = "Approved";
            // 
            // labelCancelled
            // 
            this.labelCancelled.AutoSize = true;
            this.labelCancelled.Location = new System.Drawing.Point(155, 16);
            this.labelCancelled.Name = "labelCancelled";
            this.labelCancelled.Size = new System.Drawing.Size(54, 13);
            this.labelCancelled.TabIndex = 5;
            this.labelCancelled.Text = "Cancelled";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(22, 72);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(39, 13);
            this.label9.TabIndex = 9;
            this.label9.Text = "Farmer";
            // 
            // checkBoxApprovedByConsultant
            // 
            this.checkBoxApprovedByConsultant.AutoSize = true;
            this.checkBoxApprovedByConsultant.Location = new System.Drawing.Point(115, 43);
            this.checkBoxApprovedByConsultant.Name = "checkBoxApprovedByConsultant";
            this.checkBoxApprovedByConsultant.Size = new System.Drawing.Size(15, 14);
            this.checkBoxApprovedByConsultant.TabIndex = 6;
            this.checkBoxApprovedByConsultant.UseVisualStyleBackColor = true;
            this.checkBoxApprovedByConsultant.CheckedChanged += new System.EventHandler(this.checkBoxApprovedByConsultant_CheckedChanged);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(18, 44);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(57, 13);
            this.label7.TabIndex = 8;
            this.label7.Text = "Consultant";
            // 
            // checkBoxApprovedByFarmer
            // 
            this.checkBoxApprovedByFarmer.AutoSize = true;
            this.checkBoxApprovedByFarmer.Location = new System.Drawing.Point(115, 72);
            this.checkBoxApprovedByFarmer.Name = "checkBoxApprovedByFarmer";
            this.checkBoxApprovedByFarmer.Size = new System.Drawing.Size(15, 14);
            this.checkBoxApprovedByFarmer.TabIndex = 7;
            this.checkBoxApprovedByFarmer.UseVisualStyleBackColor = true;
            this.checkBoxApprovedByFarmer.CheckedChanged += new System.EventHandler(this.checkBoxApprovedByFarmer_CheckedChanged);
            // 
            // textBoxDateCreated
            // 
            this.textBoxDateCreated.Location = new System.Drawing.Point(339, 3);
            this.textBoxDateCreated.Name = "textBoxDateCreated";
            this.textBoxDateCreated.ReadOnly = true;
            this.textBoxDateCreated.Size = new System.Drawing.Size(333, 20);
            this.textBoxDateCreated.TabIndex = 3;
            // 
            // labelCreatedBy
            // 
            this.labelCreatedBy.AutoSize = true;
            this.labelCreatedBy.Location = new System.Drawing.Point(3, 6);
            this.labelCreatedBy.Name = "labelCreatedBy";
            this.labelCreatedBy.Size = new System.Drawing.Size(59, 13);
            this.labelCreatedBy.TabIndex = 0;
            this.labelCreatedBy.Text = "Created By";
            // 
            // textBoxCreatedBy
            // 
            this.textBoxCreatedBy.Location = new System.Drawing.Point(68, 3);
            this.textBoxCreatedBy.Name = "textBoxCreatedBy";
            this.textBoxCreatedBy.ReadOnly = true;
            this.textBoxCreatedBy.Size = new System.Drawing.Size(171, 20);
            this.textBoxCreatedBy.TabIndex = 1;
            // 
            // labelWorkOrderDate
            // 
            this.labelWorkOrderDate.AutoSize = true;
            this.labelWorkOrderDate.Location = new System.Drawing.Point(263, 6);
            this.labelWorkOrderDate.Name = "labelWorkOrderDate";
            this.labelWorkOrderDate.Size = new System.Drawing.Size(70, 13);
            this.labelWorkOrderDate.TabIndex = 2;
            this.labelWorkOrderDate.Text = "Date Created";
            // 
            // buttonDisplayWPF
            // 
            this.buttonDisplayWPF.Location = new System.Drawing.Point(624, 45);
            this.buttonDisplayWPF.Name = "buttonDisplayWPF";
            this.buttonDisplayWPF.Size = new System.Drawing.Size(75, 23);
            this.buttonDisplayWPF.TabIndex = 17;
            this.buttonDisplayWPF.Text = "WPF";
            this.buttonDisplayWPF.UseVisualStyleBackColor = true;
            this.buttonDisplayWPF.Visible = false;
            this.buttonDisplayWPF.Click += new System.EventHandler(this.buttonDisplayWPF_Click);
            // 
            // CropPlanting_HarvestWorkOrder_Editor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.AutoSize = true;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "CropPlanting_HarvestWorkOrder_Editor";
            this.Size = new System.Drawing.Size(781, 846);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.groupBoxWorkOrderStatus.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.groupBoxApprovals.ResumeLayout(false);
            this.groupBoxApprovals.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        /// <summary>
        /// Disposed in Dispose only when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label labelHarvestWorkOrder;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton toolStripButtonAddHarvestOperation;
        private System.Windows.Forms.ToolStripButton toolStripButtonDeleteHarvestOperation;
        private System.Windows.Forms.ListView listViewHarvestOperations;
        private System.Windows.Forms.ColumnHeader columnHeaderOperator;
        private System.Windows.Forms.ColumnHeader columnHeaderAcres;
        private System.Windows.Forms.ColumnHeader columnHeaderStatus;
        private System.Windows.Forms.ColumnHeader columnHeaderOperationDate;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TextBox textBoxCreatedBy;
        private System.Windows.Forms.Label labelCreatedBy;
        private System.Windows.Forms.TextBox textBoxDateCreated;
        private System.Windows.Forms.Label labelWorkOrderDate;
        private System.Windows.Forms.TextBox textBoxDescription;
        private System.Windows.Forms.Label labelDescription;
        private System.Windows.Forms.TextBox textBoxNotes;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        /// <summary>
        /// Suggestion combo whose items come from WindowDetailsHistory; its ReadOnly is set by
        /// CheckIfUserHasWriteAccess.
        /// </summary>
        private SuggestComboBox comboBoxWindowDetails;
        private System.Windows.Forms.ToolStripButton toolStripButtonEditHarvestOperation;
        /// <summary>
        /// Window-type selector; its ReadOnly property locks it for finished orders.
        /// </summary>
        private CRComboBox comboBoxHarvestingWindowType;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label labelWindowEnd;
        /// <summary>
        /// The code reads and writes Value2 on these pickers, in local time, and converts to UTC
        /// when saving.
        /// </summary>
        private CRDateTimePicker dateTimePickerWindowEnd;
        private System.Windows.Forms.Label labelWindowStart;
        private CRDateTimePicker dateTimePickerWindowStart;
        private System.Windows.Forms.TextBox textBoxAcres;
        private System.Windows.Forms.Label labelAcres;
        private System.Windows.Forms.ComboBox comboBoxOperationType;
        private System.Windows.Forms.Label labelHarvestOperationType;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.GroupBox groupBoxApprovals;
        private System.Windows.Forms.CheckBox checkBoxCancelledByConsultant;
        private System.Windows.Forms.CheckBox checkBoxCancelledByFarmer;
        private System.Windows.Forms.Label labelApprovals;
        private System.Windows.Forms.Label labelCancelled;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.CheckBox checkBoxApprovedByConsultant;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.CheckBox checkBoxApprovedByFarmer;
        private System.Windows.Forms.GroupBox groupBoxWorkOrderStatus;
        private System.Windows.Forms.Button buttonEditSprayWorkOrderStatus;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Label labelWorkOrderStatus;
        private System.Windows.Forms.Button buttonDisplayWPF;

    }
}
