/*
 * Builds one new fertilizer field work order for a crop planting and saves it with its fertilizer
 * and blend lines. RefreshData creates a fresh in-memory FieldWorkOrder from the navigation state,
 * or from a variable rate prescription in dialog mode, and fills the header and window controls
 * from it. Window, date and acres handlers write user edits back into that object. The add and
 * edit dialogs fill two in-memory lists of unsaved lines, and nothing reaches the database until
 * CreateNewWorkOrder saves the work order and then each line under its ID. Save and Cancel then
 * either return to the fertilizing screen or raise OnCreateFertilizerWorkOrderDone when the view
 * runs as a dialog.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CropRecordsClientDB;

namespace DalbeZo.Views
{
    public partial class CropPlanting_AddFertilizerWorkOrder_View : CropPlanting_UserControl
    {
        /// <summary>
        /// Set only by SetAPP; RefreshData and nearly every handler dereference it, so a SetAPP
        /// overload must run before the view is used.
        /// </summary>
        CropRecordsApp _App = null;

        Guid _FarmContactID = Guid.Empty;
        /// <summary>
        /// The work order being built; it is null until RefreshData runs and is replaced on every
        /// refresh, and the window, date and acres handlers write straight into it.
        /// </summary>
        FieldWorkOrder fertilizerworkorder = null;
        /// <summary>
        /// Mirror of the work order's window type, copied in RefreshFieldWorkOrderWindows before
        /// the switch that decides which date controls show.
        /// </summary>
        FieldWorkOrderWindowType fertilizerworkorderwindowtype = FieldWorkOrderWindowType.Ready;
        /// <summary>
        /// Passed to the add and edit dialogs, which receive the acres value; textBox_AcresChanged
        /// updates it only when the text parses, so it keeps the last valid number.
        /// </summary>
        double _Acres;//unsaved acres to adjust in dialogue without updating the cropplanting
        /// <summary>
        /// Starts true and is cleared only by Save and Cancel, so OkToLeave prompts even when the
        /// user has changed nothing.
        /// </summary>
        bool _UnsavedChangesExist = true;
        /// <summary>
        /// Chooses how Save and Cancel finish: false navigates back to the fertilizing screen, true
        /// raises OnCreateFertilizerWorkOrderDone.
        /// </summary>
        bool _DialogMode = false;
        /// <summary>
        /// Set around programmatic control updates so the change handlers do not write half-loaded
        /// control values back into the work order.
        /// </summary>
        bool inhibitevents = false;

        /// <summary>
        /// Fertilizer lines held until save; list view rows carry these same objects in Tag, which
        /// lets edit and delete map a selected row back to its entry.
        /// </summary>
        List<FieldWorkOrder_Fertilizer_Unsaved> fieldworkorderfertilizers = new List<FieldWorkOrder_Fertilizer_Unsaved>();
        List<FieldWorkOrder_Blend_Unsaved> fieldworkorderblends = new List<FieldWorkOrder_Blend_Unsaved>();

        /// <summary>
        /// Read only by RefreshData in dialog mode, where it supplies the crop planting instead of
        /// the navigation state.
        /// </summary>
        Guid _VariableRatePrescriptionID = Guid.Empty;

        public event OnCreateFertilizerWorkOrderDoneHandler? OnCreateFertilizerWorkOrderDone;
        /// <summary>
        /// Stays Guid.Empty until CreateNewWorkOrder has saved, so a Cancel before any save reports
        /// an empty ID.
        /// </summary>
        Guid _FieldWorkOrderID = Guid.Empty;
        /// <summary>
        /// Does nothing when no handler is attached; otherwise passes the saved ID, or Guid.Empty
        /// if nothing was saved, with the result.
        /// </summary>
        private void CallOnCreateFertilizerWorkOrderDone(DialogResult dialogresult)
        {
            if (OnCreateFertilizerWorkOrderDone is not null)
            {
                OnCreateFertilizerWorkOrderDone(_FieldWorkOrderID, dialogresult);
            }
        }

        /// <summary>
        /// Resets dialog mode and the prescription ID so a reused instance does not keep values
        /// from an earlier dialog-mode call, then reloads.
        /// </summary>
        public override void SetAPP(CropRecordsApp App)
        {
            _DialogMode = false;
            _VariableRatePrescriptionID = Guid.Empty;
            _App = App;
            RefreshData();
        }

        /// <summary>
        /// The fields must be set before RefreshData, because it reads _DialogMode and
        /// _VariableRatePrescriptionID to pick the crop planting.
        /// </summary>
        public void SetAPP(CropRecordsApp App, bool DialogMode, Guid VariableRatePrescriptionID)
        {
            _DialogMode = DialogMode;
            _VariableRatePrescriptionID = VariableRatePrescriptionID;
            _App = App;
            RefreshData();
        }

        /// <summary>
        /// When nothing is unsaved it returns true at once. With unsaved changes and RequireClose
        /// false, the user may cancel and stay. With RequireClose true, it asks whether to save,
        /// and it returns true whether the answer is Yes or No.
        /// </summary>
        public override bool OkToLeave(bool RequireClose)
        {
            bool okay = false;

            if (_UnsavedChangesExist == true)
            {
                if (RequireClose == false)
                {
                    if (MessageBox.Show(_App.MainForm, "Exit without saving changes?", "Warning - unsaved changes exist!", MessageBoxButtons.OKCancel) == DialogResult.OK)
                    {
                        okay = true;
                    }
                }
                else
                {
                    DialogResult result = MessageBox.Show(_App.MainForm, "Save changes before exiting?", "Warning - unsaved changes exist!", MessageBoxButtons.YesNo);
                    if (result == DialogResult.Yes)
                    {
                        // This path saves but neither clears _UnsavedChangesExist nor navigates or
                        // raises the done event.
                        CreateNewWorkOrder();
                    }
                    okay = true;
                }
            }
            else
            {
                okay = true;
            }
            return okay;
        }




        /// <summary>
        /// Only builds the controls; nothing is loaded until a SetAPP overload calls RefreshData.
        /// </summary>
        public CropPlanting_AddFertilizerWorkOrder_View()
        {
            InitializeComponent();
        }

        public override bool UpButtonPressed()
        {
            // Navigation state is saved before the fertilizing subscreen is shown.
            _App.SaveNavigationState();
            _App.Display_CropPlanting_View(CropPlanting_View_SubScreenType.Fertilizing.ToString());
            return true;
        }



        private void CropPlanting_AddFertilizerWorkOrder_View_Load(object sender, EventArgs e)
        {

        }

        private void labelFertilizerWithSeed_Click(object sender, EventArgs e)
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
            // Cleared before leaving so a later OkToLeave check returns true without prompting;
            // the in-memory lines are discarded unsaved.
            _UnsavedChangesExist = false;
            if (_DialogMode == false)
            {
                _App.Display_CropPlanting_View(CropPlanting_View_SubScreenType.Fertilizing.ToString());
            }
            else
            {
                CallOnCreateFertilizerWorkOrderDone(DialogResult.Cancel);
            }
        }

        /// <summary>
        /// Rebuilds the work order and header controls from current state, with handlers suppressed
        /// for the whole load.
        /// </summary>
        public override void RefreshData()
        {
            inhibitevents = true;

            DBInfo dbinfo = _App.NavigationState.dbinfo;
            Guid UserID = _App.NavigationState.UserID;
            Guid FarmID = _App.NavigationState.FarmID;
            Guid FarmContactID = _App.NavigationState.FarmContactID;
            Guid CropPlantingID = _App.NavigationState.CropPlantingID;

            // In dialog mode the crop planting ID from the navigation state is overridden by the
            // one on the prescription.
            if (_DialogMode)
            {
                CropPlantingID = new VariableRatePrescription(dbinfo, _VariableRatePrescriptionID).CropPlantingID;
            }

            // Runs before any rows are loaded, so each list starts at the default height of 25 + 0
            // + 10 = 35.
            ResizeListViewToFit(listViewFertilizers);
            ResizeListViewToFit(listViewBlends);

            // A new unsaved object on every refresh; earlier edits to the previous work order
            // object are dropped.
            fertilizerworkorder = new FieldWorkOrder(dbinfo);
            fertilizerworkorder.IsFertilizerWorkOrder = true;
            fertilizerworkorder.FarmContactID = FarmContactID;
            fertilizerworkorder.CropPlantingID = CropPlantingID;
            // Without a crop planting, acres and field IDs keep the new object's defaults and
            // _Acres keeps whatever value it already had.
            if (fertilizerworkorder.CropPlantingID != Guid.Empty)
            {
                CropPlanting cropplanting = fertilizerworkorder.CropPlanting;
                fertilizerworkorder.Acres = cropplanting.Acres;
                _Acres = cropplanting.Acres;
                fertilizerworkorder.FieldID = cropplanting.FieldID;
                fertilizerworkorder.FieldRegionID = cropplanting.FieldRegionID;
            }

            // The stored date is converted to local time for display; the date-created button
            // later replaces this text.
            textBoxDateCreated.Text = fertilizerworkorder.WorkOrderDate.ToLocalTime().ToLongDateString() + " " + fertilizerworkorder.WorkOrderDate.ToLocalTime().ToLongTimeString();
            this.textBoxAcres.Text = fertilizerworkorder.Acres.ToString();
            textBoxCreatedBy.Text = fertilizerworkorder.FarmContact.Contact.FullName;

            // Cleared first so repeated refreshes do not duplicate the suggestion history loaded
            // for this farm contact.
            comboBoxWindowDetails.Items.Clear();
            var windowdetailshistory = FieldWorkOrder_Manager.WindowDetailsHistory(dbinfo, FarmContactID);
            foreach (string details in windowdetailshistory)
            {
                comboBoxWindowDetails.Items.Add(details);
            }

            RefreshFieldWorkOrderWindows();

            inhibitevents = false;
        }

        /// <summary>
        /// Copies the work order's window type and dates into the controls and shows only the
        /// pickers that type uses. Callers set inhibitevents around it, because setting Value2 and
        /// the combo text would otherwise fire handlers that write back into the work order.
        /// </summary>
        void RefreshFieldWorkOrderWindows()
        {
            fertilizerworkorderwindowtype = fertilizerworkorder.FieldWorkOrderWindowType;
            // Dates are shown in local time; the ValueChanged handlers convert back to UTC.
            this.dateTimePickerWindowStart.Value2 = (fertilizerworkorder.WindowStart).ToLocalTime();
            this.dateTimePickerWindowEnd.Value2 = (fertilizerworkorder.WindowEnd).ToLocalTime();

            switch (fertilizerworkorderwindowtype)
            {
                // Unknown is displayed the same way as a date range, with both pickers visible.
                case FieldWorkOrderWindowType.Unknown:
                    this.dateTimePickerWindowStart.Visible = true;
                    this.dateTimePickerWindowEnd.Visible = true;
                    this.labelWindowStart.Visible = true;
                    this.labelWindowEnd.Visible = true;
                    // The combo is a drop-down list, so setting Text selects the matching item
                    // from its four entries.
                    this.comboBoxWindowType.Text = "Date Range";
                    break;
                case FieldWorkOrderWindowType.Ready:
                    this.dateTimePickerWindowStart.Visible = false;
                    this.dateTimePickerWindowEnd.Visible = false;
                    this.labelWindowStart.Visible = false;
                    this.labelWindowEnd.Visible = false;
                    this.comboBoxWindowType.Text = "Ready";
                    break;
                case FieldWorkOrderWindowType.DateRange:
                    this.dateTimePickerWindowStart.Visible = true;
                    this.dateTimePickerWindowEnd.Visible = true;
                    this.labelWindowStart.Visible = true;
                    this.labelWindowEnd.Visible = true;
                    this.comboBoxWindowType.Text = "Date Range";
                    break;
                case FieldWorkOrderWindowType.BeforeEndDate:
                    this.dateTimePickerWindowStart.Visible = false;
                    this.dateTimePickerWindowEnd.Visible = true;
                    this.labelWindowStart.Visible = false;
                    this.labelWindowEnd.Visible = true;
                    this.comboBoxWindowType.Text = "Before End Date";
                    break;
                case FieldWorkOrderWindowType.AfterStartDate:
                    this.dateTimePickerWindowStart.Visible = true;
                    this.dateTimePickerWindowEnd.Visible = false;
                    this.labelWindowStart.Visible = true;
                    this.labelWindowEnd.Visible = false;
                    this.comboBoxWindowType.Text = "After Start Date";
                    break;
                // Any other value leaves visibility and combo text as they were.
                default:
                    break;
            }
        }

        /// <summary>
        /// Saves first, then clears the unsaved flag, so the done event reports the newly saved ID
        /// with OK.
        /// </summary>
        private void buttonSave_Click(object sender, EventArgs e)
        {
            CreateNewWorkOrder();
            _UnsavedChangesExist = false;

            if (_DialogMode == false)
            {
                _App.Display_CropPlanting_View(CropPlanting_View_SubScreenType.Fertilizing.ToString());
            }
            else
            {
                CallOnCreateFertilizerWorkOrderDone(DialogResult.OK);
            }
        }

        /// <summary>
        /// Copies the header text boxes into the work order, applies approvals, saves it, and then
        /// saves every unsaved line under the new ID. Both saves are needed in order: the lines
        /// read FieldWorkOrderID only after the parent's Save.
        /// </summary>
        private void CreateNewWorkOrder()
        {
            DBInfo dbinfo = _App.NavigationState.dbinfo;

            double acres = 0;
            // A failed parse leaves acres at 0, so "12.5" saves 12.5 but "abc" or an empty box
            // saves 0, unlike _Acres, which keeps its last valid value.
            double.TryParse(textBoxAcres.Text, out acres);

            fertilizerworkorder.Acres = acres;
            fertilizerworkorder.Notes = this.textBoxNotes.Text;
            fertilizerworkorder.Description = this.textBoxDescription.Text;

            FarmContact farmcontact = fertilizerworkorder.FarmContact;
            // Approve Now sets the flag for each role the current contact holds, so a contact who
            // is both consultant and farmer approves for both; Approve Later leaves both flags
            // untouched.
            if (radioButtonApproveNow.Checked == true)
            {
                if (farmcontact.IsConsultant == true)
                {
                    fertilizerworkorder.ApprovedByConsultant = true;
                }
                if (farmcontact.IsFarmer == true)
                {
                    fertilizerworkorder.ApprovedByFarmer = true;
                }
            }


            fertilizerworkorder.Save();
            _FieldWorkOrderID = fertilizerworkorder.FieldWorkOrderID;


            // Each unsaved entry becomes a new FieldWorkOrderFertilizer row; unlike the list view,
            // this loop does not skip entries whose FertilizerID is empty.
            foreach (FieldWorkOrder_Fertilizer_Unsaved fieldworkorderfertilizerunsaved in fieldworkorderfertilizers)
            {
                FieldWorkOrderFertilizer fieldworkorderfertilizer = new FieldWorkOrderFertilizer(dbinfo);
                fieldworkorderfertilizer.FieldWorkOrderID = fertilizerworkorder.FieldWorkOrderID;
                fieldworkorderfertilizer.FertilizerID = fieldworkorderfertilizerunsaved.FertilizerID;
                fieldworkorderfertilizer.Rate = fieldworkorderfertilizerunsaved.Rate;
                fieldworkorderfertilizer.RateUnit = fieldworkorderfertilizerunsaved.RateUnit;
                fieldworkorderfertilizer.TotalQuantityOfProduct = fieldworkorderfertilizerunsaved.TotalQuantityOfProduct;
                fieldworkorderfertilizer.TotalQuantityUnit = fieldworkorderfertilizerunsaved.TotalQuantityUnit;
                fieldworkorderfertilizer.Save();
            }


            // Blend lines are saved the same way, each pointing at the same parent work order ID.
            foreach (FieldWorkOrder_Blend_Unsaved fieldworkorderblendunsaved in fieldworkorderblends)
            {
                FieldWorkOrderBlend fieldworkorderblend = new FieldWorkOrderBlend(dbinfo);
                fieldworkorderblend.FieldWorkOrderID = fertilizerworkorder.FieldWorkOrderID;
                fieldworkorderblend.BlendID = fieldworkorderblendunsaved.BlendID;
                fieldworkorderblend.Rate = fieldworkorderblendunsaved.Rate;
                fieldworkorderblend.RateUnit = fieldworkorderblendunsaved.RateUnit;
                fieldworkorderblend.TotalQuantityOfProduct = fieldworkorderblendunsaved.TotalQuantityOfProduct;
                fieldworkorderblend.TotalQuantityUnit = fieldworkorderblendunsaved.TotalQuantityUnit;
                fieldworkorderblend.Save();
            }
        }



        private void dataGridViewRates_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {

        }

        private void tableLayoutPanel1_Paint(object sender, PaintEventArgs e)
        {

        }

        /// <summary>
        /// Maps the chosen text to a window type; text matching none of the four cases falls
        /// through as Unknown. After SetWindowType, the controls are resynced with events
        /// suppressed so the date pickers' reassignment does not write back.
        /// </summary>
        private void comboBoxWindowType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (inhibitevents == false)
            {
                CropPlanting cropplanting = fertilizerworkorder.CropPlanting;

                FieldWorkOrderWindowType fieldworkorderwindowtype = FieldWorkOrderWindowType.Unknown;
                switch (this.comboBoxWindowType.Text)
                {
                    case "Ready":
                        {
                            fieldworkorderwindowtype = FieldWorkOrderWindowType.Ready;
                            break;
                        }
                    case "Before End Date":
                        {
                            fieldworkorderwindowtype = FieldWorkOrderWindowType.BeforeEndDate;
                            break;
                        }
                    case "After Start Date":
                        {
                            fieldworkorderwindowtype = FieldWorkOrderWindowType.AfterStartDate;
                            break;
                        }
                    case "Date Range":
                        {
                            fieldworkorderwindowtype = FieldWorkOrderWindowType.DateRange;
                            break;
                        }
                    default:
                        {
                            break;
                        }
                }

                fertilizerworkorder.SetWindowType(fieldworkorderwindowtype);

                inhibitevents = true;
                RefreshFieldWorkOrderWindows();
                inhibitevents = false;
            }
        }

        /// <summary>
        /// Runs when focus leaves the combo, storing whatever free text or chosen history entry it
        /// holds as the window description.
        /// </summary>
        private void textBoxWindowDetails_Validated(object sender, EventArgs e)
        {
            if (inhibitevents == false)
            {
                fertilizerworkorder.Window = comboBoxWindowDetails.Text;
            }
        }

        private void dateTimePickerWindowStart_ValueChanged(object sender, EventArgs e)
        {
            if (inhibitevents == false)
            {
                // The picker holds local time; the work order stores UTC, matching the ToLocalTime
                // conversion in RefreshFieldWorkOrderWindows.
                DateTime localwindowstart = dateTimePickerWindowStart.Value2;
                fertilizerworkorder.WindowStart = localwindowstart.ToUniversalTime();
            }
        }

        private void dateTimePickerWindowEnd_ValueChanged(object sender, EventArgs e)
        {
            if (inhibitevents == false)
            {
                DateTime localwindowstart = dateTimePickerWindowEnd.Value2;
                // Same conversion as the start picker, writing the end of the window.
                fertilizerworkorder.WindowEnd = localwindowstart.ToUniversalTime();
            }
        }

        /// <summary>
        /// Sets the height to the header offset plus one row height per item plus 10 pixels. With
        /// three items whose first rectangle has Top 25 and Height 17, the result is 25 + 3 × 17 +
        /// 10 = 86; an empty list uses the defaults 25 and 16 and gets 35.
        /// </summary>
        void ResizeListViewToFit(ListView listview)
        {
            int rows = listview.Items.Count;

            int top = 25;
            int rowHeight = 16;

            //resize the height of the listview so all the rows are visible without a scrollbar
            if (listview.Items.Count > 0)
            {
                rowHeight = listview.GetItemRect(0).Height;
                top = listview.GetItemRect(0).Top;
            }

            int newheight = top + (rows * rowHeight) + 10;
            listview.Height = newheight;
        }

        #region Fertilizers

        private void toolStripButtonAddFertilizer_Click(object sender, EventArgs e)
        {
            CropPlanting_AddEditNew_FertilizerWorkOrder_Fertilizer_Dialog newdialog = new CropPlanting_AddEditNew_FertilizerWorkOrder_Fertilizer_Dialog();
            // The true argument marks a new entry, and the current _Acres value is passed with it.
            newdialog.SetFieldWorkOrderFertilizer(_App, true, _Acres);
            if (newdialog.ShowDialog(_App.MainForm) == DialogResult.OK)
            {
                // On OK the dialog's entry object is appended to the unsaved list; cancel adds
                // nothing.
                fieldworkorderfertilizers.Add(newdialog.fertilizer);

                inhibitevents = true;
                RefreshFieldWorkOrderFertilizers();
                inhibitevents = false;
            }
        }

        /// <summary>
        /// Rebuilds every row from the unsaved list, loading each fertilizer by ID for its name;
        /// entries with an empty FertilizerID get no row but stay in the list.
        /// </summary>
        private void RefreshFieldWorkOrderFertilizers()
        {
            listViewFertilizers.Items.Clear();
            foreach (FieldWorkOrder_Fertilizer_Unsaved FieldWorkOrder_Fertilizer_Unsaved in fieldworkorderfertilizers)
            {
                if (FieldWorkOrder_Fertilizer_Unsaved.FertilizerID != Guid.Empty)
                {
                    Fertilizer fertilizer = new Fertilizer(_App.NavigationState.dbinfo, FieldWorkOrder_Fertilizer_Unsaved.FertilizerID);

                    ListViewItem item = new ListViewItem(fertilizer.FertilizerName);
                    item.Tag = FieldWorkOrder_Fertilizer_Unsaved;
                    item.SubItems.Add(new ListViewItem.ListViewSubItem(item, FieldWorkOrder_Fertilizer_Unsaved.Rate.ToString() + " " + FieldWorkOrder_Fertilizer_Unsaved.RateUnit));
                    item.SubItems.Add(new ListViewItem.ListViewSubItem(item, FieldWorkOrder_Fertilizer_Unsaved.TotalQuantityOfProduct.ToString() + " " + FieldWorkOrder_Fertilizer_Unsaved.TotalQuantityUnit));
                    listViewFertilizers.Items.Add(item);
                }
            }

            ResizeListViewToFit(listViewFertilizers);
        }

        private void toolStripButtonEditFertilizer_Click(object sender, EventArgs e)
        {
            if (listViewFertilizers.SelectedItems.Count > 0)
            {
                FieldWorkOrder_Fertilizer_Unsaved fieldworkorderfertilizer = (FieldWorkOrder_Fertilizer_Unsaved)(listViewFertilizers.SelectedItems[0].Tag);
                // The dialog receives the very object held in the list, and the list itself is not
                // changed here, so edits reach CreateNewWorkOrder only through that shared object.
                CropPlanting_AddEditNew_FertilizerWorkOrder_Fertilizer_Dialog entry = new CropPlanting_AddEditNew_FertilizerWorkOrder_Fertilizer_Dialog() { fertilizer = fieldworkorderfertilizer };
                entry.SetFieldWorkOrderFertilizer(_App, false, _Acres);
                if (entry.ShowDialog(_App.MainForm) == DialogResult.OK)
                {
                    inhibitevents = true;
                    RefreshFieldWorkOrderFertilizers();
                    inhibitevents = false;
                }
            }
        }

        /// <summary>
        /// A double-click uses the same path as the Edit button, acting on the first selected row.
        /// </summary>
        private void listViewFertilizerWithSeed_DoubleClick(object sender, EventArgs e)
        {
            toolStripButtonEditFertilizer_Click(sender, e);
        }

        private void toolStripButtonDeleteFertilizer_Click(object sender, EventArgs e)
        {
            if (listViewFertilizers.SelectedItems.Count > 0)
            {
                ListViewItem item = listViewFertilizers.SelectedItems[0];
                FieldWorkOrder_Fertilizer_Unsaved fieldworkorderfertilizer = (FieldWorkOrder_Fertilizer_Unsaved)item.Tag;
                // Removal is by reference, which works because each row's Tag is the list entry
                // itself; the full rebuild that follows also resizes the view.
                fieldworkorderfertilizers.Remove(fieldworkorderfertilizer);
                listViewFertilizers.Items.Remove(item);

                RefreshFieldWorkOrderFertilizers();
            }
        }
        #endregion

        #region Blends
        /// <summary>
        /// Mirrors the fertilizer add: a new-entry dialog given _Acres, with its blend appended on
        /// OK.
        /// </summary>
        private void toolStripButtonAddBlend_Click(object sender, EventArgs e)
        {
            CropPlanting_AddEditNew_FieldWorkOrder_Blend_Dialog newdialog = new CropPlanting_AddEditNew_FieldWorkOrder_Blend_Dialog();
            newdialog.SetFieldWorkOrderBlend(_App, true, _Acres);
            if (newdialog.ShowDialog(_App.MainForm) == DialogResult.OK)
            {
                fieldworkorderblends.Add(newdialog.blend);

                inhibitevents = true;
                RefreshFieldWorkOrderBlends();
                inhibitevents = false;
            }
        }

        /// <summary>
        /// Rebuilds the blend rows from the unsaved list, loading each blend by ID for its
        /// description and skipping entries whose BlendID is empty.
        /// </summary>
        private void RefreshFieldWorkOrderBlends()
        {
            listViewBlends.Items.Clear();
            foreach (FieldWorkOrder_Blend_Unsaved FieldWorkOrder_Blend_Unsaved in fieldworkorderblends)
            {
                if (FieldWorkOrder_Blend_Unsaved.BlendID != Guid.Empty)
                {
                    Blend blend = new Blend(_App.NavigationState.dbinfo, FieldWorkOrder_Blend_Unsaved.BlendID);

                    ListViewItem item = new ListViewItem(blend.Description);
                    item.Tag = FieldWorkOrder_Blend_Unsaved;
                    item.SubItems.Add(new ListViewItem.ListViewSubItem(item, FieldWorkOrder_Blend_Unsaved.Rate.ToString() + " " + FieldWorkOrder_Blend_Unsaved.RateUnit));
                    item.SubItems.Add(new ListViewItem.ListViewSubItem(item, FieldWorkOrder_Blend_Unsaved.TotalQuantityOfProduct.ToString() + " " + FieldWorkOrder_Blend_Unsaved.TotalQuantityUnit));
                    listViewBlends.Items.Add(item);
                }
            }

            ResizeListViewToFit(listViewBlends);
        }

        private void toolStripButtonEditBlend_Click(object sender, EventArgs e)
        {
            if (listViewBlends.SelectedItems.Count > 0)
            {
                FieldWorkOrder_Blend_Unsaved fieldworkorderblend = (FieldWorkOrder_Blend_Unsaved)(listViewBlends.SelectedItems[0].Tag);
                // As with fertilizers, the dialog is given the list's own object, so only the row
                // display is refreshed afterwards.
                CropPlanting_AddEditNew_FieldWorkOrder_Blend_Dialog entry = new CropPlanting_AddEditNew_FieldWorkOrder_Blend_Dialog() { blend = fieldworkorderblend };
                entry.SetFieldWorkOrderBlend(_App, false, _Acres);
                if (entry.ShowDialog(_App.MainForm) == DialogResult.OK)
                {
                    inhibitevents = true;
                    RefreshFieldWorkOrderBlends();
                    inhibitevents = false;
                }
            }
        }

        /// <summary>
        /// Double-click reuses the edit handler for the first selected blend row.
        /// </summary>
        private void listViewFertilizerBlend_DoubleClick(object sender, EventArgs e)
        {
            toolStripButtonEditBlend_Click(sender, e);
        }

        private void toolStripButtonDeleteBlend_Click(object sender, EventArgs e)
        {
            if (listViewBlends.SelectedItems.Count > 0)
            {
                ListViewItem item = listViewBlends.SelectedItems[0];
                FieldWorkOrder_Blend_Unsaved fieldworkorderblend = (FieldWorkOrder_Blend_Unsaved)item.Tag;
                // Removes the Tag object by reference, then rebuilds and resizes the list.
                fieldworkorderblends.Remove(fieldworkorderblend);
                listViewBlends.Items.Remove(item);

                RefreshFieldWorkOrderBlends();
            }
        }

        #endregion

        private void buttonEditDateCreated_Click(object sender, EventArgs e)
        {
            var farm = fertilizerworkorder.CropPlanting.Farm;

            DateAndTimePicker_Dialog datetimepicker = new DateAndTimePicker_Dialog();
            // The dialog starts from the current work order date with the local time zone, and its
            // chosen date is stored directly.
            datetimepicker.SetDate(fertilizerworkorder.WorkOrderDate, TimeZoneInfo.Local);
            if (datetimepicker.ShowDialog(_App.MainForm) == DialogResult.OK)
            {
                DateTime SelectedDate = datetimepicker.SelectedDate;

                fertilizerworkorder.WorkOrderDate = SelectedDate;

                // Display text is rebuilt from the work order's local-date property rather than
                // from the picker's raw value.
                this.textBoxDateCreated.Text = fertilizerworkorder.WorkOrderDateLocal.ToLongDateString() + " " + fertilizerworkorder.WorkOrderDateLocal.ToLongTimeString();
            }
        }

        private void textBox_AcresChanged(object sender, EventArgs e)
        {
            double acres;
            // Only a parsable value updates _Acres. Typing "abc" after "40" leaves _Acres at 40
            // for the dialogs, while a later save parses the box itself and stores 0.
            if (double.TryParse(this.textBoxAcres.Text, out acres))
            {
                _Acres = acres;
            }
        }

        /// <summary>
        /// Subscribers receive the saved work order ID, or Guid.Empty after a cancel with nothing
        /// saved, together with OK or Cancel.
        /// </summary>
        public delegate void OnCreateFertilizerWorkOrderDoneHandler(Guid FieldWorkOrderID, DialogResult dialogresult);
    }
}
