/*
 * Edits one scouting job (a FieldWorkOrder) chosen through the app's navigation state. RefreshData
 * loads the record and fills the read-only header, the editable details, the scouting window
 * controls, the approval checkboxes and the list of weed observations. Each change handler loads a
 * fresh copy of the work order by the navigation ID, compares the control's value with the stored
 * one, and saves only when they differ. The inhibitevents flag is raised while code fills
 * controls, so those fills are not written back. SetAPP must run before any other member, because
 * every member reads _App.
 */
using CropRecordsClientDB;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DalbeZo.Views.Observations.WeedObservationEditorWPF;

namespace DalbeZo.Views
{
    public partial class CropPlanting_ScoutingWorkOrder_Editor : DalbeZo.Views.CropPlanting_UserControl
    {
        /// <summary>
        /// Application object passed in by SetAPP. It supplies the navigation state (database info,
        /// crop planting, farm contact, work order and current user) that every handler reads, and
        /// it stays null until SetAPP is called.
        /// </summary>
        CropRecordsApp _App = null;
        /// <summary>
        /// While true, the change and validated handlers skip saving, so values that RefreshData or
        /// RefreshFieldWorkOrderWindows put into controls are not persisted as if the user had
        /// typed them.
        /// </summary>
        bool inhibitevents = false;
        /// <summary>
        /// Loaded in RefreshData from the navigation FarmContactID. Its IsConsultant and IsFarmer
        /// flags decide which approval checkboxes are enabled.
        /// </summary>
        FarmContact _FarmContact = null;
        /// <summary>
        /// Work order from the last RefreshData with a non-empty ID. It is used by the observation
        /// add and edit paths, the date-created button and the WPF viewer. The change handlers save
        /// their own freshly loaded copies instead of this one.
        /// </summary>
        FieldWorkOrder _SelectedFieldWorkOrder = null;
        /// <summary>
        /// Window type last shown by RefreshFieldWorkOrderWindows.
        /// </summary>
        FieldWorkOrderWindowType fertilizerwindowtype = FieldWorkOrderWindowType.DateRange;
        /// <summary>
        /// Current user, taken from navigation state on each refresh and passed to the copy-as-new
        /// dialog.
        /// </summary>
        CropRecordsPCL.Models.IClientDeviceUser _clientDeviceUser = null;

        public CropPlanting_ScoutingWorkOrder_Editor()
        {
            InitializeComponent();
        }
        /// <summary>
        /// _App is stored before RefreshData, because RefreshData reads the navigation state from
        /// it.
        /// </summary>
        public override void SetAPP(CropRecordsApp App)
        {
            _App = App;

            RefreshData();

            // The WPF viewer button is shown only when GlobalFlags.IsDebug returns true; the
            // designer hides it by default.
            this.buttonDisplayWPF.Visible = GlobalFlags.IsDebug();
        }

        /// <summary>
        /// Navigation state is saved before switching to the crop planting view on its Scouting
        /// sub-screen. Returning true reports that the press was handled.
        /// </summary>
        public override bool UpButtonPressed()
        {
            // this is called by Mainform_Activated
            _App.SaveNavigationState();
            _App.Display_CropPlanting_View(CropPlanting_View_SubScreenType.Scouting.ToString());
            return true;
        }

        public override void RefreshData()
        {
            // Kept raised for the whole refresh. Setting the checkboxes, the window type combo and
            // the text fields below can raise their change events, which would otherwise save or
            // show a cancellation prompt.
            inhibitevents = true;

            DBInfo dbinfo = _App.NavigationState.dbinfo;
            Guid CropPlantingID = _App.NavigationState.CropPlantingID;
            CropPlanting cropplanting = new CropPlanting(_App.NavigationState.dbinfo, CropPlantingID);
            _clientDeviceUser = _App.NavigationState.ClientDeviceUser;
            _FarmContact = new FarmContact(dbinfo, _App.NavigationState.FarmContactID);

            // All four toolbar buttons start disabled. Add is re-enabled below for jobs that are
            // not complete. Edit, Delete and Remove wait for a row to be selected in the list.
            toolStripButtonDeleteObservation.Enabled = false;
            toolStripButtonEditObservation.Enabled = false;

            toolStripButtonAddObservation.Enabled = false;
            toolStripButtonRemoveObservation.Enabled = false;

            Guid fieldworkorderid = _App.NavigationState.FieldWorkOrderID;
            // With an empty ID, only the status label changes to "Unknown". Every other control
            // keeps whatever it showed before.
            if (fieldworkorderid != Guid.Empty)
            {
                FieldWorkOrder fieldWorkOrder = new FieldWorkOrder(dbinfo, fieldworkorderid);
                _SelectedFieldWorkOrder = fieldWorkOrder;
                textBoxCreatedBy.Text = fieldWorkOrder.FarmContact.Contact.FullName;
                // The stored date is converted to local time and shown as a long date followed by
                // a long time.
                textBoxDateCreated.Text = fieldWorkOrder.WorkOrderDate.ToLocalTime().ToLongDateString() + " " + fieldWorkOrder.WorkOrderDate.ToLocalTime().ToLongTimeString();
                textBoxDescription.Text = fieldWorkOrder.Description;
                textBoxNotes.Text = fieldWorkOrder.Notes;
                textBoxAcres.Text = fieldWorkOrder.Acres.ToString();

                comboBoxWindowDetails.Text = fieldWorkOrder.Window;

                // Runs while inhibitevents is true. It sets comboBoxWindowType.Text, which can
                // raise SelectedIndexChanged, and that handler would otherwise save a window type.
                RefreshFieldWorkOrderWindows(fieldWorkOrder);



                // Add is enabled only when the job is neither completed (in either form) nor
                // cancelled by either party.
                if (fieldWorkOrder.Completed == false && fieldWorkOrder.CompletedWithChanges == false && fieldWorkOrder.CancelledByConsultant == false && fieldWorkOrder.CancelledByFarmer == false)
                {
                    toolStripButtonAddObservation.Enabled = true;
                }

                RefreshFieldWorkOrderWeedObservations(fieldWorkOrder);
                RefreshFieldWorkOrderApprovals(fieldWorkOrder);
                CheckIfUserHasWriteAccess(fieldWorkOrder);

                // Completed is tested before CompletedWithChanges, so a record with both flags set
                // shows "Completed".
                bool adjustpanelvisibility = true;
                if (fieldWorkOrder.Completed == true)
                {
                    labelWorkOrderStatus.Text = "Completed";
                    labelWorkOrderStatus.ForeColor = Color.DarkGreen;
                    adjustpanelvisibility = false;
                }
                else if (fieldWorkOrder.CompletedWithChanges == true)
                {
                    labelWorkOrderStatus.Text = "Completed With Changes";
                    labelWorkOrderStatus.ForeColor = Color.DarkGreen;
                    adjustpanelvisibility = false;
                }
                else
                {
                    labelWorkOrderStatus.Text = "Open";
                    labelWorkOrderStatus.ForeColor = Color.Black;
                }
 


                // This assignment comes after the check above, so the button keeps this value,
                // which depends on completion alone.
                toolStripButtonAddObservation.Enabled = adjustpanelvisibility;

                // Items are cleared before the suggestions are added, so repeated refreshes do not
                // duplicate entries. The suggestions come from
                // FieldWorkOrder_Manager.WindowDetailsHistory for the navigation farm contact.
                comboBoxWindowDetails.Items.Clear();
                foreach (string item in FieldWorkOrder_Manager.WindowDetailsHistory(fieldWorkOrder.DBInfo, _App.NavigationState.FarmContactID))
                {
                    this.comboBoxWindowDetails.Items.Add(item);
                }
            }

            else
            {
                labelWorkOrderStatus.Text = "Unknown";
                labelWorkOrderStatus.ForeColor = Color.Black;
            }

            inhibitevents = false;
        }

        /// <summary>
        /// Checkbox values always come from the record. Enabling depends on the viewing contact:
        /// consultant boxes only for consultants, farmer boxes for farmers or consultants. For
        /// example, a contact who is only a farmer can tick the Farmer row but not the Consultant
        /// row.
        /// </summary>
        void RefreshFieldWorkOrderApprovals(FieldWorkOrder fieldworkorder)
        {
            bool checkfarmer = false;
            bool checkconsultant = false;
            checkconsultant = this._FarmContact.IsConsultant;
            checkfarmer = _FarmContact.IsFarmer;


            checkBoxApprovedByConsultant.Checked = fieldworkorder.ApprovedByConsultant;
            checkBoxApprovedByFarmer.Checked = fieldworkorder.ApprovedByFarmer;
            checkBoxCancelledByConsultant.Checked = fieldworkorder.CancelledByConsultant;
            checkBoxCancelledByFarmer.Checked = fieldworkorder.CancelledByFarmer;
            checkBoxApprovedByConsultant.Enabled = checkconsultant;
            checkBoxCancelledByConsultant.Enabled = checkconsultant;
            checkBoxApprovedByFarmer.Enabled = (checkfarmer || checkconsultant);
            checkBoxCancelledByFarmer.Enabled = (checkfarmer || checkconsultant);
        }
        

        /// <summary>
        /// Editing is allowed unless the job is Completed or CompletedWithChanges. The result sets
        /// read-only on the description, acres, notes and window controls, and enables or disables
        /// the date-created button. The approval checkboxes and the status button are not affected
        /// here.
        /// </summary>
        void CheckIfUserHasWriteAccess(FieldWorkOrder fieldworkorder)
        {
            bool allowedit = true;

            if(fieldworkorder.FarmContactID == Guid.Empty)
            {
                allowedit = true;
            }

            if (fieldworkorder.Completed || fieldworkorder.CompletedWithChanges)
            {
                // Don't allow users to change this field operation status
                allowedit = false;
            }

            textBoxDescription.ReadOnly = !allowedit;
            textBoxAcres.ReadOnly = !allowedit;
            textBoxNotes.ReadOnly = !allowedit;
            this.comboBoxWindowType.ReadOnly = !allowedit;
            this.dateTimePickerWindowStart.ReadOnly = !allowedit;
            this.dateTimePickerWindowEnd.ReadOnly = !allowedit;
            this.comboBoxWindowDetails.ReadOnly = !allowedit;
            this.buttonEditDateCreated.Enabled = allowedit;
        }

        /// <summary>
        /// Rebuilds the observation list. Each row's Tag holds its WeedObservation, which the edit,
        /// delete and remove handlers read back. The columns are the local short observation date,
        /// the observation type and the operator's full name.
        /// </summary>
        void RefreshFieldWorkOrderWeedObservations(FieldWorkOrder fieldworkorder)
        {
            listViewOperations.Items.Clear();
            foreach (WeedObservation item in FieldWorkOrder_Manager.WeedObservations(fieldworkorder))
            {
                ListViewItem li = new ListViewItem(item.ObservationDate.ToLocalTime().ToShortDateString());
                li.Tag = item;
                li.SubItems.Add(new ListViewItem.ListViewSubItem(li, item.ObservationType));
                li.SubItems.Add(new ListViewItem.ListViewSubItem(li, item.FarmContact.Contact.FullName));
                listViewOperations.Items.Add(li);
            }

            // The list is resized after every rebuild so that its height tracks the row count.
            ResizeListViewToFit(listViewOperations);
        }

        /// <summary>
        /// Sets the height to header + rows × row height + 10. An empty list uses the defaults: 25
        /// + 0 × 16 + 10 = 35. With rows, the first item's rectangle supplies both values. For
        /// example, Top 24 and Height 17 with 3 rows give 24 + 51 + 10 = 85.
        /// </summary>
        void ResizeListViewToFit(ListView listview)
        {
            int rowCount = listview.Items.Count;
            int HeaderHeight = 25;
            int RowHeight = 16;

            if (listview.Items.Count > 0)
            {
                RowHeight = listview.GetItemRect(0).Height;
                HeaderHeight = listview.GetItemRect(0).Top; // header  height
            }
            int listViewHeight = HeaderHeight + (rowCount * RowHeight) + 10;  // 10 = magic number for footer height

            listview.Height = listViewHeight;
        }

        /// <summary>
        /// Both pickers are loaded with the stored start and end (converted to local time) whatever
        /// the type, so hidden pickers still hold their dates if the type changes later.
        /// </summary>
        void RefreshFieldWorkOrderWindows(FieldWorkOrder fertilizerWorkOrder)
        {
            fertilizerwindowtype = fertilizerWorkOrder.FieldWorkOrderWindowType;

            this.dateTimePickerWindowStart.Value2 = fertilizerWorkOrder.WindowStart.ToLocalTime();
            this.dateTimePickerWindowEnd.Value2 = fertilizerWorkOrder.WindowEnd.ToLocalTime();

            // The type decides which pickers and labels are visible: Date Range shows both, Ready
            // shows neither, Before End Date shows only the end, and After Start Date shows only
            // the start. Unknown is shown like Date Range. The combo strings must match the
            // designer's Items and the switch in comboBoxWindowType_SelectedIndexChanged.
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
                case FieldWorkOrderWindowType.Unknown:
                    dateTimePickerWindowStart.Visible = true;
                    dateTimePickerWindowEnd.Visible = true;
                    labelWindowStart.Visible = true;
                    labelWindowEnd.Visible = true;
                    comboBoxWindowType.Text = "Date Range";
                    break;
                default:
                    break;
            }
        }

        private void panel1_Paint(object sender, PaintEventArgs e)
        {

        }

        /// <summary>
        /// Maps the combo text back to a window type. Text that matches no case leaves Unknown,
        /// which is then passed to SetWindowType.
        /// </summary>
        private void comboBoxWindowType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (inhibitevents == false)
            {
                Guid CropPlantingID = _App.NavigationState.CropPlantingID;
                CropPlanting cropplanting = new CropPlanting(_App.NavigationState.dbinfo, CropPlantingID);

                FieldWorkOrderWindowType newfertilizerwindowtype = FieldWorkOrderWindowType.Unknown;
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
                    default:
                        break;
                }

                // A fresh copy is loaded from the database by the navigation ID, and it is saved
                // only when SetWindowType returns true.
                FieldWorkOrder fertilizerWorkOrder = new FieldWorkOrder(_App.NavigationState.dbinfo, _App.NavigationState.FieldWorkOrderID);
                if (fertilizerWorkOrder.SetWindowType(newfertilizerwindowtype))
                {
                    fertilizerWorkOrder.Save();
                }

                // Refreshing sets comboBoxWindowType.Text again, so events are inhibited around it
                // to keep this handler from re-entering.
                inhibitevents = true;
                RefreshFieldWorkOrderWindows(fertilizerWorkOrder);
                inhibitevents = false;
            }
        }

        /// <summary>
        /// The picker holds local time. The value is converted to UTC before it is compared with
        /// the stored WindowStart, so an event that carries the same instant causes no save.
        /// </summary>
        private void dateTimePickerWindowStart_ValueChanged(object sender, EventArgs e)
        {
            if (inhibitevents == false)
            {
                Guid fieldworkorderid = _App.NavigationState.FieldWorkOrderID;
                if (fieldworkorderid != Guid.Empty)
                {
                    FieldWorkOrder fieldworkorder = new FieldWorkOrder(_App.NavigationState.dbinfo, fieldworkorderid);

                    DateTime newvalue = this.dateTimePickerWindowStart.Value2.ToUniversalTime();
                    if (fieldworkorder.WindowStart != newvalue)
                    {
                        fieldworkorder.WindowStart = newvalue;
                        fieldworkorder.Save();
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors the start handler for WindowEnd: it converts to UTC, compares, and saves only on
        /// a difference.
        /// </summary>
        private void dateTimePickerWindowEnd_ValueChanged(object sender, EventArgs e)
        {
            if (inhibitevents == false)
            {
                Guid fieldworkorderid = _App.NavigationState.FieldWorkOrderID;
                if (fieldworkorderid != Guid.Empty)
                {
                    FieldWorkOrder fieldworkorder = new FieldWorkOrder(_App.NavigationState.dbinfo, fieldworkorderid);

                    DateTime newvalue = this.dateTimePickerWindowEnd.Value2.ToUniversalTime();
                    if (fieldworkorder.WindowEnd != newvalue)
                    {
                        fieldworkorder.WindowEnd = newvalue;
                        fieldworkorder.Save();
                    }
                }
            }
        }


        /// <summary>
        /// Runs when the window-details combo passes validation on leaving focus. Its text, typed
        /// or picked from the history suggestions, is saved only if it differs from the stored
        /// Window.
        /// </summary>
        private void textBoxWindowDetails_Validated(object sender, EventArgs e)
        {
            if (inhibitevents == false)
            {
                Guid fieldworkorderid = _App.NavigationState.FieldWorkOrderID;
                if (fieldworkorderid != Guid.Empty)
                {
                    FieldWorkOrder fieldworkorder = new FieldWorkOrder(_App.NavigationState.dbinfo, fieldworkorderid);

                    string newvalue = this.comboBoxWindowDetails.Text;
                    if (fieldworkorder.Window != newvalue)
                    {
                        fieldworkorder.Window = newvalue;
                        fieldworkorder.Save();
                    }
                }
            }
        }

        /// <summary>
        /// Notes are saved on validation, only when the text differs from the stored value.
        /// </summary>
        private void textBoxNotes_Validated(object sender, EventArgs e)
        {
            if (inhibitevents == false)
            {
                Guid fieldworkorderid = _App.NavigationState.FieldWorkOrderID;
                if (fieldworkorderid != Guid.Empty)
                {
                    FieldWorkOrder fieldworkorder = new FieldWorkOrder(_App.NavigationState.dbinfo, fieldworkorderid);


                    string newvalue = this.textBoxNotes.Text;
                    if (fieldworkorder.Notes != newvalue)
                    {
                        fieldworkorder.Notes = newvalue;
                        fieldworkorder.Save();
                    }
                }
            }
        }
        /// <summary>
        /// The text is parsed as a double in the current culture. Text that does not parse, such as
        /// "abc" or an empty box, saves nothing and stays in the box until the next refresh. A
        /// parsed value equal to the stored one (for example "12.0" against 12) also skips the
        /// save.
        /// </summary>
        private void textBoxAcres_Validated(object sender, EventArgs e)
        {
            if (inhibitevents == false)
            {
                Guid fieldworkorderid = _App.NavigationState.FieldWorkOrderID;
                if (fieldworkorderid != Guid.Empty)
                {
                    FieldWorkOrder fieldworkorder = new FieldWorkOrder(_App.NavigationState.dbinfo, fieldworkorderid);

                    double acres = 0;
                    if (Double.TryParse(textBoxAcres.Text, out acres))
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
        /// The description is saved on validation, only when it differs from the stored value.
        /// </summary>
        private void textBoxDescription_Validated(object sender, EventArgs e)
        {
            if (inhibitevents == false)
            {
                Guid fieldworkorderid = _App.NavigationState.FieldWorkOrderID;
                if (fieldworkorderid != Guid.Empty)
                {
                    FieldWorkOrder fieldworkorder = new FieldWorkOrder(_App.NavigationState.dbinfo, fieldworkorderid);


                    string newvalue = this.textBoxDescription.Text;
                    if (fieldworkorder.Description != newvalue)
                    {
                        fieldworkorder.Description = newvalue;
                        fieldworkorder.Save();
                    }
                }
            }
        }

        /// <summary>
        /// Offers three choices: add a new observation, attach an existing one, or copy one as new.
        /// No branch below handles the attach choice.
        /// </summary>
        private void toolStripButtonAddObservation_Click(object sender, EventArgs e)
        {
            AddWeedObservationMenu_Dialog dlg = new AddWeedObservationMenu_Dialog();
            dlg.ShowDialog(_App.MainForm);
            // Looks up the farm contact of the current user on the job's farm. The new or copied
            // observation is credited to that contact.
            var fc = CropRecordsClientDB.Farm_Manager.GetFarmContact(_SelectedFieldWorkOrder.CropPlanting.Farm, _App.NavigationState.ClientDeviceUser.Contact);
            if (dlg.Status == AddWeedObservationMenuDialogResult.AddNew)
            {
                // The new observation is linked to the job's crop planting, field and job ID, and
                // it is saved before the editor opens, so the editor works on a stored record.
                WeedObservation newweedobservation = new WeedObservation(_App.NavigationState.dbinfo);
                newweedobservation.CropPlantingID = _SelectedFieldWorkOrder.CropPlantingID;
                newweedobservation.FarmContactID = fc.FarmContactID;
                newweedobservation.FieldID = _SelectedFieldWorkOrder.FieldID;
                newweedobservation.FieldOperationID = _SelectedFieldWorkOrder.FieldWorkOrderID;
                newweedobservation.Save();
                var vm = new WeedObservationEditor2_ViewModel();
                vm.LoadWeedObservation(_App, newweedobservation);
                _App.DisplayWPFWindow(null, true, "Edit Weed Observation", System.Windows.ResizeMode.CanResizeWithGrip, new WeedObservationEditor2(), vm, _App.MainForm.Width - 40, _App.MainForm.Height - 40);

                // The list is rebuilt after DisplayWPFWindow returns, so it shows the new
                // observation.
                RefreshFieldWorkOrderWeedObservations(_SelectedFieldWorkOrder);
            }
            else if (dlg.Status == AddWeedObservationMenuDialogResult.AttachExisting)
            {
            }
            else if (dlg.Status == AddWeedObservationMenuDialogResult.CopyAsNew)
            {
                // The picker dialog lists observations for the job's crop planting and is sized to
                // the main form. Nothing is copied unless it returns OK with a selection.
                SelectWeedObservationToCopyAsNew_Dialog dlg2 = new SelectWeedObservationToCopyAsNew_Dialog();
                dlg2.SetCropPlanting(_App, _SelectedFieldWorkOrder.CropPlanting, _clientDeviceUser);
                dlg2.Width = _App.MainForm.Width;
                dlg2.Height = _App.MainForm.Height;
                if (dlg2.ShowDialog() == DialogResult.OK)
                {
                    if (dlg2.SelectedWeedObservation != null)
                    {
                        // WeedObservation_Manager.CopyAsNew returns a new observation, built from
                        // the chosen one, that belongs to this planting, contact and job. It is
                        // then opened in the same editor as a new observation.
                        WeedObservation neworiginalsoilanalysis = WeedObservation_Manager.CopyAsNew(dlg2.SelectedWeedObservation, _SelectedFieldWorkOrder.CropPlantingID, fc.FarmContactID, _SelectedFieldWorkOrder.FieldWorkOrderID);
                        var vm = new WeedObservationEditor2_ViewModel();
                        vm.LoadWeedObservation(_App, neworiginalsoilanalysis);
                        _App.DisplayWPFWindow(null, true, "Edit Weed Observation", System.Windows.ResizeMode.CanResizeWithGrip, new WeedObservationEditor2(), vm, _App.MainForm.Width - 40, _App.MainForm.Height - 40);

                        RefreshFieldWorkOrderWeedObservations(_SelectedFieldWorkOrder);

                    }
                }
            }
        }

        

        private void toolStripButtonEditFieldObservation_Click(object sender, EventArgs e)
        {
            EditObservation_Click();
        }

        /// <summary>
        /// Shared by the Edit button and double-click. It opens the first selected row's
        /// observation from its Tag and does nothing when no row is selected.
        /// </summary>
        private void EditObservation_Click()
        {
            if (listViewOperations.SelectedItems.Count > 0)
            {
                WeedObservation weedobservation = (WeedObservation)listViewOperations.SelectedItems[0].Tag;
                // Navigation state is saved before the editor window opens. The list is rebuilt
                // after DisplayWPFWindow returns.
                _App.SaveNavigationState();
                var vm = new WeedObservationEditor2_ViewModel();
                vm.LoadWeedObservation(_App, weedobservation);
                _App.DisplayWPFWindow(null, true, "Edit Weed Observation", System.Windows.ResizeMode.CanResizeWithGrip, new WeedObservationEditor2(), vm, _App.MainForm.Width - 40, _App.MainForm.Height - 40);

                RefreshFieldWorkOrderWeedObservations(_SelectedFieldWorkOrder);
            }
        }

        private void listViewOperations_DoubleClick(object sender, EventArgs e)
        {
            EditObservation_Click();
        }

        /// <summary>
        /// Consultant approval is saved to a freshly loaded copy only when it differs from the
        /// record. Loading inhibits this handler, so only user clicks reach the save.
        /// </summary>
        private void checkBoxApprovedByConsultant_CheckedChanged(object sender, EventArgs e)
        {
            if (inhibitevents == false)
            {
                Guid fieldworkorderid = _App.NavigationState.FieldWorkOrderID;
                if (fieldworkorderid != Guid.Empty)
                {
                    FieldWorkOrder fieldworkorder = new FieldWorkOrder(_App.NavigationState.dbinfo, fieldworkorderid);
                    bool value = this.checkBoxApprovedByConsultant.Checked;
                    if (fieldworkorder.ApprovedByConsultant != value)
                    {
                        fieldworkorder.ApprovedByConsultant = value;
                        fieldworkorder.Save();
                    }
                }
            }
        }

        /// <summary>
        /// Farmer approval follows the same compare-then-save rule as the consultant approval.
        /// </summary>
        private void checkBoxApprovedByFarmer_CheckedChanged(object sender, EventArgs e)
        {
            if (inhibitevents == false)
            {
                Guid fieldworkorderid = _App.NavigationState.FieldWorkOrderID;
                if (fieldworkorderid != Guid.Empty)
                {
                    FieldWorkOrder fieldworkorder = new FieldWorkOrder(_App.NavigationState.dbinfo, fieldworkorderid);
                    bool value = this.checkBoxApprovedByFarmer.Checked;
                    if (fieldworkorder.ApprovedByFarmer != value)
                    {
                        fieldworkorder.ApprovedByFarmer = value;
                        fieldworkorder.Save();
                    }
                }
            }
        }

        /// <summary>
        /// Ticking the box asks for confirmation; clearing it saves without asking. If the user
        /// answers No, the stored flag is unchanged, and the checkbox is set back from the record
        /// only on the next RefreshData.
        /// </summary>
        private void checkBoxCancelledByConsultant_CheckedChanged(object sender, EventArgs e)
        {
            if (inhibitevents == false)
            {
                Guid fieldworkorderid = _App.NavigationState.FieldWorkOrderID;
                if (fieldworkorderid != Guid.Empty)
                {
                    FieldWorkOrder fieldworkorder = new FieldWorkOrder(_App.NavigationState.dbinfo, fieldworkorderid);
                    bool value = this.checkBoxCancelledByConsultant.Checked;
                    if (fieldworkorder.CancelledByConsultant != value)
                    {
                        // ask if user wants to cancel this field work order
                        if (value)
                        {
                            DialogResult dlgresult = MessageBox.Show(this._App.MainForm, "Are you sure you want to cancel this scouting job?", "Confirm Cancellation?", MessageBoxButtons.YesNo);
                            if (dlgresult == DialogResult.Yes)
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
        /// Farmer cancellation follows the same confirm-on-set rule as the consultant cancellation.
        /// </summary>
        private void checkBoxCancelledByFarmer_CheckedChanged(object sender, EventArgs e)
        {
            if (inhibitevents == false)
            {
                Guid fieldworkorderid = _App.NavigationState.FieldWorkOrderID;
                if (fieldworkorderid != Guid.Empty)
                {
                    FieldWorkOrder fieldworkorder = new FieldWorkOrder(_App.NavigationState.dbinfo, fieldworkorderid);
                    bool value = this.checkBoxCancelledByFarmer.Checked;
                    if (fieldworkorder.CancelledByFarmer != value)
                    {
                        if (value)
                        {
                            DialogResult dlgresult = MessageBox.Show(this._App.MainForm, "Are you sure you want to cancel this scouting job?", "Confirm Cancellation?", MessageBoxButtons.YesNo);
                            if (dlgresult == DialogResult.Yes)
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
        /// The current status is worked out with CompletedWithChanges taking precedence over
        /// Completed, and that status preselects the dialog. Nothing is saved when the user keeps
        /// the same status.
        /// </summary>
        private void buttonEditWorkOrderStatus_Click(object sender, EventArgs e)
        {
            DBInfo dbinfo = _App.NavigationState.dbinfo;
            Guid fieldworkorderid = _App.NavigationState.FieldWorkOrderID;
            if (fieldworkorderid != Guid.Empty)
            {
                FieldWorkOrder fieldworkorder = new FieldWorkOrder(dbinfo, fieldworkorderid);


                ScoutingJobStatus status = ScoutingJobStatus.Open;
                if (fieldworkorder.CompletedWithChanges == true)
                {
                    status = ScoutingJobStatus.CompleteWithChanges;
                }
                else if (fieldworkorder.Completed == true)
                {
                    status = ScoutingJobStatus.Complete;
                }

                CropPlanting_ScoutingJobStatus_Dialog dlg = new CropPlanting_ScoutingJobStatus_Dialog();
                dlg.ScoutingJobStatus = status;
                if (dlg.ShowDialog(this._App.MainForm) == DialogResult.OK)
                {
                    if (status != dlg.ScoutingJobStatus)
                    {
                        // Open clears both completion flags and saves. Complete and Complete With
                        // Changes both go through FieldWorkOrder_Manager.SetCompleted.
                        switch (dlg.ScoutingJobStatus)
                        {
                            case ScoutingJobStatus.Open:
                                fieldworkorder.Completed = false;
                                fieldworkorder.CompletedWithChanges = false;
                                
                                fieldworkorder.Save();
                                break;
                            case ScoutingJobStatus.Complete:
                                FieldWorkOrder_Manager.SetCompleted(fieldworkorder);
                                break;
                            case ScoutingJobStatus.CompleteWithChanges:
                                FieldWorkOrder_Manager.SetCompleted(fieldworkorder);
                                break;
                            default:
                                break;
                        }
                    }

                    // Any OK triggers a full refresh, so the status label, the write access, the
                    // Add button and the list match the stored record.
                    RefreshData();
                }
            }
        }








        /// <summary>
        /// Edit, Delete and Remove are enabled exactly when at least one row is selected. An empty
        /// selection disables all three.
        /// </summary>
        private void listViewOperations_SelectedIndexChanged(object sender, EventArgs e)
        {
            bool enablebuttons = false;
            bool enableeditbutton = false;
            if (this.listViewOperations.SelectedItems.Count > 0)
            {
                WeedObservation item = (WeedObservation)listViewOperations.SelectedItems[0].Tag;
                enablebuttons = true;
                enableeditbutton = true;
            }

            toolStripButtonDeleteObservation.Enabled = enablebuttons;
            this.toolStripButtonRemoveObservation.Enabled = enablebuttons;
            toolStripButtonEditObservation.Enabled = enableeditbutton;
        }

        /// <summary>
        /// Deletes the first selected observation after a Yes/No confirmation. A full RefreshData
        /// then rebuilds the list and disables the selection buttons.
        /// </summary>
        private void toolStripButtonDeleteObservation_Click(object sender, EventArgs e)
        {
            if (this.listViewOperations.SelectedItems.Count > 0)
            {
                var selectedSoilObs = (WeedObservation)listViewOperations.SelectedItems[0].Tag;

                DialogResult dlgResult = MessageBox.Show("Are you sure you want to completely delete this weed observation forever?", "Confirm Delete", MessageBoxButtons.YesNo);
                if (dlgResult == DialogResult.Yes)
                {
                    selectedSoilObs.Delete();
                    RefreshData();
                }
            }
        }

        /// <summary>
        /// The dialog is seeded with the stored creation date in the local time zone. The change
        /// handlers save their own fresh instances, so the cached _SelectedFieldWorkOrder can lag
        /// behind; Reload is called on it before the new date is assigned and saved.
        /// </summary>
        private void buttonEditDateCreated_Click(object sender, EventArgs e)
        {
            CropRecordsClientDB.Farm_Desktop currentFarm = _SelectedFieldWorkOrder.CropPlanting.Farm;
            DateAndTimePicker_Dialog dlg = new DateAndTimePicker_Dialog();
            dlg.SetDate(_SelectedFieldWorkOrder.WorkOrderDate, TimeZoneInfo.Local);
            if (dlg.ShowDialog(_App.MainForm) == DialogResult.OK)
            {
                DateTime newplanteddate = dlg.SelectedDate;
                _SelectedFieldWorkOrder.Reload();
                _SelectedFieldWorkOrder.WorkOrderDate = newplanteddate;
                _SelectedFieldWorkOrder.Save();

                // Rebuilt from WorkOrderDateLocal in the same long date plus long time format that
                // RefreshData uses.
                textBoxDateCreated.Text = _SelectedFieldWorkOrder.WorkOrderDateLocal.ToLongDateString() + " " + _SelectedFieldWorkOrder.WorkOrderDateLocal.ToLongTimeString();

            }
        }

        private void label1_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Detaches the selected observation from this job by clearing its FieldOperationID and
        /// saving. Unlike Delete, the observation record itself is kept. RefreshData then rebuilds
        /// the view.
        /// </summary>
        private void toolStripButtonRemove_Click(object sender, EventArgs e)
        {
            if (this.listViewOperations.SelectedItems.Count > 0)
            {
                var selectedSoilObs = (WeedObservation)listViewOperations.SelectedItems[0].Tag;

                DialogResult dlgResult = MessageBox.Show("Are you sure you want to remove this weed observation from this job?", "Confirm Removal", MessageBoxButtons.YesNo);
                if (dlgResult == DialogResult.Yes)
                {
                    selectedSoilObs.FieldOperationID = Guid.Empty;
                    selectedSoilObs.Save();
                    RefreshData();
                }
            }
        }

        /// <summary>
        /// Opens the WPF viewer for the cached work order and the current user. It is reached only
        /// through the button that SetAPP shows in debug builds.
        /// </summary>
        private void buttonDisplayWPF_Click(object sender, EventArgs e)
        {
            _App.Display_FieldWorkOrderViewerWPF_View(_App.NavigationState.ClientDeviceUser, _SelectedFieldWorkOrder);
        }
    }
}
