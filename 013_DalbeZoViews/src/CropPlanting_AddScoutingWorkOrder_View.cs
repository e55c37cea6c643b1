/*
 * Builds and saves a new scouting field work order for the crop planting named in the app's
 * navigation state. SetAPP stores the app and calls RefreshData, which creates a fresh in-memory
 * FieldWorkOrder and fills the controls from it. The window type combo, date pickers and window
 * details box then write their values straight into that order as the user edits them. Save copies
 * the text fields and approval choice in and persists the order. The shared inhibitevents flag
 * keeps these handlers quiet while code itself sets control values. In dialog mode, finishing
 * raises OnCreateScoutingWorkOrderDone instead of navigating back to the scouting subscreen.
 */
using System;
using System.Windows.Forms;
using CropRecordsClientDB;
using ElreRa.Models;

namespace DalbeZo.Views
{
    public partial class CropPlanting_AddScoutingWorkOrder_View : CropPlanting_UserControl
    {
        /// <summary>
        /// Replaced by every RefreshData call, and the handlers below dereference it, so SetAPP
        /// must have run before the user touches the controls.
        /// </summary>
        FieldWorkOrder _WorkOrder;

        Guid _FarmContactID = Guid.Empty;

        /// <summary>
        /// Holds the window type last shown by RefreshFieldWorkOrderWindows, copied from the work
        /// order.
        /// </summary>
        FieldWorkOrderWindowType workorderwindowtype = FieldWorkOrderWindowType.Ready;

        /// <summary>
        /// Set true while code fills controls, so their SelectedIndexChanged and ValueChanged
        /// handlers do not copy those values back into _WorkOrder.
        /// </summary>
        bool inhibitevents = false;

        CropRecordsApp _App;
        /// <summary>
        /// When true, Save and Cancel raise OnCreateScoutingWorkOrderDone instead of switching back
        /// to the scouting subscreen.
        /// </summary>
        bool _DialogMode;

        /// <summary>
        /// Starts true, so OkToLeave prompts even when nothing was edited; only Save and Cancel
        /// clear it.
        /// </summary>
        bool _UnsavedChangesExist = true;

        /// <summary>
        /// Stays Guid.Empty until a save, so a Cancel in dialog mode reports Guid.Empty.
        /// </summary>
        Guid _FieldWorkOrderID = Guid.Empty;

        /// <summary>
        /// Raised only in dialog mode: with the saved ID and OK after Save, or with the current ID
        /// and Cancel after Cancel.
        /// </summary>
        public event OnCreateScoutingWorkOrderDoneHandler OnCreateScoutingWorkOrderDone;
        public delegate void OnCreateScoutingWorkOrderDoneHandler(Guid FieldWorkOrderID, DialogResult dialogresult);

        private void CallOnCreateScoutingWorkOrderDone(DialogResult dialogresult)
        {
            OnCreateScoutingWorkOrderDone?.Invoke(_FieldWorkOrderID, dialogresult);
        }

        /// <summary>
        /// The override always uses navigation mode; use the two-argument overload for dialog mode.
        /// </summary>
        public override void SetAPP(CropRecordsApp App)
        {
            _DialogMode = false;

            _App = App;

            RefreshData();
        }

        public void SetAPP(CropRecordsApp App, bool DialogMode)
        {
            _DialogMode = DialogMode;

            _App = App;

            RefreshData();
        }

        /// <summary>
        /// With RequireClose false, the user may answer No and stay. With it true, leaving always
        /// goes ahead: Yes saves first, while No and Cancel both leave without saving.
        /// </summary>
        public override bool OkToLeave(bool RequireClose)
        {
            bool okToleave = false;

            if (_UnsavedChangesExist)
            {
                if (RequireClose == false)
                {
                    if (MessageBox.Show(_App.MainForm, "Exit without saving changes?", "Warning - unsaved changes exist!", MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
                    {
                        okToleave = true;
                    }
                }
                else
                {
                    if (MessageBox.Show(_App.MainForm, "Save changes before exiting?", "Warning - unsaved changes exist!", MessageBoxButtons.YesNoCancel) == System.Windows.Forms.DialogResult.Yes)
                    {
                        // Saves the order, but neither clears _UnsavedChangesExist nor raises the
                        // done event.
                        CreateNewWorkOrder();
                    }

                    okToleave = true;
                }
            }
            else
            {
                okToleave = true;
            }

            return okToleave;
        }

        public CropPlanting_AddScoutingWorkOrder_View()
        {
            InitializeComponent();
        }

        public override bool UpButtonPressed()
        {
            // Navigation state is saved before the switch to the planting view's scouting
            // subscreen.
            _App.SaveNavigationState();
            _App.Display_CropPlanting_View(CropPlanting_View_SubScreenType.Scouting.ToString());

            return true;
        }

        private void CropPlanting_AddFertilizerWorkOrder_View_Load(object sender, EventArgs e)
        {

        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // Cleared before navigating, so the OkToLeave check that may run during navigation
            // does not prompt.
            _UnsavedChangesExist = false;

            if (_DialogMode == false)
            {
                _App.Display_CropPlanting_View(CropPlanting_View_SubScreenType.Scouting.ToString());
            }
            else
            {
                CallOnCreateScoutingWorkOrderDone(DialogResult.Cancel);
            }
        }

        public override void RefreshData()
        {
            // Held true for the whole refill, because setting picker values and combo text would
            // otherwise fire handlers that write into the half-built order.
            inhibitevents = true;

            DBInfo dbinfo = _App.NavigationState.dbinfo;

            Guid UserID = _App.NavigationState.UserID;
            Guid FarmID = _App.NavigationState.FarmID;
            Guid FarmContactID = _App.NavigationState.FarmContactID;

            Guid CropPlantingID = _App.NavigationState.CropPlantingID;
            _WorkOrder = new FieldWorkOrder(dbinfo);

            // Marks the new order as a weed observation work order before anything else reads it.
            _WorkOrder.IsWeedObservationWorkOrder = true;

            _WorkOrder.FarmContactID = FarmContactID;

            _WorkOrder.CropPlantingID = CropPlantingID;

            // Acres, field and field region are copied from the planting only when navigation
            // names one; otherwise they keep whatever the new FieldWorkOrder starts with.
            if (_WorkOrder.CropPlantingID != Guid.Empty)
            {
                CropPlanting cropplanting = _WorkOrder.CropPlanting;
                _WorkOrder.Acres = cropplanting.Acres;
                _WorkOrder.FieldID = cropplanting.FieldID;
                _WorkOrder.FieldRegionID = cropplanting.FieldRegionID;
            }

            // The work order date is shown in local time as long date plus long time.
            textBoxDateCreated.Text = _WorkOrder.WorkOrderDate.ToLocalTime().ToLongDateString() + " " + _WorkOrder.WorkOrderDate.ToLocalTime().ToLongTimeString();
            textBoxAcres.Text = _WorkOrder.Acres.ToString();
            textBoxCreatedBy.Text = _WorkOrder.FarmContact.Contact.FullName;

            comboBoxWindowDetails.Items.Clear();

            // Earlier window detail entries for this farm contact become the suggestion list of
            // the details box.
            var windowDetailsHistory = FieldWorkOrder_Manager.WindowDetailsHistory(_WorkOrder.DBInfo, _App.NavigationState.FarmContactID);
            foreach (var item in windowDetailsHistory)
            {
                comboBoxWindowDetails.Items.Add(item);
            }

            RefreshFieldWorkOrderWindows();

            inhibitevents = false;
        }

        /// <summary>
        /// Shows only the pickers and labels the current window type needs and sets the combo text
        /// to match. For example, BeforeEndDate hides "From" and its picker and shows "Until".
        /// Unknown is displayed as "Date Range" with both pickers visible.
        /// </summary>
        void RefreshFieldWorkOrderWindows()
        {
            workorderwindowtype = _WorkOrder.FieldWorkOrderWindowType;

            // Pickers show local time; the ValueChanged handlers convert back to UTC when storing.
            dateTimePickerWindowStart.Value2 = _WorkOrder.WindowStart.ToLocalTime();
            dateTimePickerWindowEnd.Value2 = _WorkOrder.WindowEnd.ToLocalTime();

            switch (workorderwindowtype)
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

                case FieldWorkOrderWindowType.Unknown:

                    dateTimePickerWindowStart.Visible = true;
                    dateTimePickerWindowEnd.Visible = true;

                    labelWindowStart.Visible = true;
                    labelWindowEnd.Visible = true;

                    comboBoxWindowType.Text = "Date Range";

                    break;
            }
        }







        private void buttonSave_Click(object sender, EventArgs e)
        {
            // Saves before choosing the finish path, so _FieldWorkOrderID already holds the new ID
            // when the event is raised.
            CreateNewWorkOrder();

            _UnsavedChangesExist = false;

            if (_DialogMode == false)
            {
                _App.Display_CropPlanting_View(CropPlanting_View_SubScreenType.Scouting.ToString());
            }
            else
            {
                CallOnCreateScoutingWorkOrderDone(DialogResult.OK);
            }
        }

        private void CreateNewWorkOrder()
        {
            DBInfo dbinfo = _App.NavigationState.dbinfo;

            double acres = 0;
            // On parse failure TryParse sets acres to 0, so "12.5" stores 12.5 and "abc" stores 0.
            double.TryParse(textBoxAcres.Text, out acres);
            _WorkOrder.Acres = acres;

            _WorkOrder.Notes = textBoxNotes.Text;
            _WorkOrder.Description = textBoxDescription.Text;

            FarmContact FarmContact = _WorkOrder.FarmContact;

            // Approve Now sets the approval flag for each role the contact holds, so a contact who
            // is both consultant and farmer sets both flags. Approve Later leaves both flags as
            // the new order had them.
            if (radioButtonApproveNow.Checked)
            {
                if (FarmContact.IsConsultant)
                {
                    _WorkOrder.ApprovedByConsultant = true;
                }

                if (FarmContact.IsFarmer)
                {
                    _WorkOrder.ApprovedByFarmer = true;
                }
            }

            _WorkOrder.Save();

            _FieldWorkOrderID = _WorkOrder.FieldWorkOrderID;
        }


        private void tableLayoutPanel1_Paint(object sender, PaintEventArgs e)
        {

        }

        private void comboBoxWindowType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (inhibitevents == false)
            {
                CropPlanting CropPlanting = _WorkOrder.CropPlanting;

                FieldWorkOrderWindowType windowtype = FieldWorkOrderWindowType.Unknown;

                // Maps the combo text back to the enum. Text matching none of the cases leaves
                // Unknown, which RefreshFieldWorkOrderWindows then shows as "Date Range".
                switch (comboBoxWindowType.Text)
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
                    default:
                        break;
                }

                _WorkOrder.SetWindowType(windowtype);
                // The redisplay sets the combo text and the picker values again, so events are
                // inhibited to stop this handler and the picker handlers from re-entering.
                inhibitevents = true;
                RefreshFieldWorkOrderWindows();
                inhibitevents = false;
            }
        }

        private void textBoxWindowDetails_Validated(object sender, EventArgs e)
        {
            if (inhibitevents == false)
            {
                // Details are stored when the control validates, not on each keystroke.
                _WorkOrder.Window = comboBoxWindowDetails.Text;
            }
        }

        private void dateTimePickerWindowStart_ValueChanged(object sender, EventArgs e)
        {
            if (inhibitevents == false)
            {
                // Converts the picked local time to UTC, mirroring the ToLocalTime in
                // RefreshFieldWorkOrderWindows.
                _WorkOrder.WindowStart = dateTimePickerWindowStart.Value2.ToUniversalTime();
            }
        }

        private void dateTimePickerWindowEnd_ValueChanged(object sender, EventArgs e)
        {
            if (inhibitevents == false)
            {
                _WorkOrder.WindowEnd = dateTimePickerWindowEnd.Value2.ToUniversalTime();
            }
        }

        private void buttonEditDateCreated_Click(object sender, EventArgs e)
        {
            CropPlanting CropPlanting = _WorkOrder.CropPlanting;
            Farm_Desktop farm = CropPlanting.Farm;

            DateAndTimePicker_Dialog dateandtimepickerdialog = new DateAndTimePicker_Dialog();

            // The dialog is seeded with the current work order date in the local time zone. On OK
            // the chosen value is stored, and the text box is rebuilt from WorkOrderDateLocal.
            dateandtimepickerdialog.SetDate(_WorkOrder.WorkOrderDate, TimeZoneInfo.Local);

            if (dateandtimepickerdialog.ShowDialog(_App.MainForm) == DialogResult.OK)
            {
                DateTime selectedddatetime = dateandtimepickerdialog.SelectedDate;

                _WorkOrder.WorkOrderDate = selectedddatetime;

                textBoxDateCreated.Text = _WorkOrder.WorkOrderDateLocal.ToLongDateString() + " " + _WorkOrder.WorkOrderDateLocal.ToLongTimeString();
            }
        }


    }
}
