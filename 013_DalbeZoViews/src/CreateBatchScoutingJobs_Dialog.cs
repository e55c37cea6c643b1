/*
 * Lists the farm's crop plantings for one crop year, each with its last weed-observation date and
 * its open scouting jobs, and on Ok saves a new weed-observation work order for every checked row.
 * SetFarm stores the app, farm and year, builds a template FieldWorkOrder and fills the form
 * through RefreshForm. The header controls edit that template: window type, start, end and details
 * are written back into it by event handlers, while _InhibitEvents stops the form's own control
 * updates from being copied back. Saving copies the template's description and window fields into
 * each new order and sets approval flags by the logged-in contact's role.
 */
namespace DalbeZo.Views
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;

    using NLog;
    using CropRecordsClientDB;
    using CropRecordsPCL.Models;

    // Dialog creates one scouting job for each checked field planted in the crop year
    public partial class CreateBatchScoutingJobs_Dialog : System.Windows.Forms.Form
    {
        private CropRecordsApp _App;
        private CropRecordsClientDB.Farm_Desktop _Farm;
        private int _CropYear;

        /// <summary>
        /// True while the form itself writes to header controls, so the ValueChanged,
        /// SelectedIndexChanged and Validated handlers skip copying those values into
        /// _FieldWorkOrder.
        /// </summary>
        private bool _InhibitEvents;

        /// <summary>
        /// Template order edited by the header controls; buttonSave_Click copies its description
        /// and window fields into every order it creates and never saves the template itself.
        /// </summary>
        private FieldWorkOrder _FieldWorkOrder;

        /// <summary>
        /// RefreshForm reads _App, _Farm and _FieldWorkOrder, so all three are assigned before it
        /// is called.
        /// </summary>
        public void SetFarm(CropRecordsApp app, Farm_Desktop farm, int CropYear)
        {
            _App = app;
            _Farm = farm;
            _CropYear = CropYear;
            _FieldWorkOrder = new FieldWorkOrder(_Farm.DBInfo);
            RefreshForm();
        }

        public CreateBatchScoutingJobs_Dialog()
        {
            StartPosition = FormStartPosition.CenterParent;
            InitializeComponent();
        }

        /// <summary>
        /// Each row's Tag holds a BatchJobListItem carrying the planting and a HasJobs flag; the
        /// Save button and the Select menu rely on that Tag.
        /// </summary>
        public void RefreshForm()
        {
            // at this point, the field work order is blank
            _InhibitEvents = true;
            // Looks up the logged-in user's contact on this farm only to show a name in the
            // read-only Created By box.
            FarmContact createdBy = Farm_Manager.GetFarmContact(_Farm, _App.NavigationState.ClientDeviceUser.Contact); // who is logged in
            textBoxCreatedBy.Text = createdBy.Contact.FullName;

            RefreshFieldWorkOrderWindows();

            List<CropPlanting> cropPlantings = Farm_Manager.GetCropPlantingsForCropYear(_Farm, _CropYear);

            // Cleared first so that calling RefreshForm again does not duplicate rows.
            listViewCropPlantings.Items.Clear();
            foreach (CropPlanting cropPlanting in cropPlantings)
            {
                BatchJobListItem bji = new BatchJobListItem();
                bji.cropPlanting = cropPlanting;
                Field field = cropPlanting.Field;

                string openJobs = "";
                // Builds the Open Jobs text: two open orders with window texts "A" and "B" give "2
                // open jobs. A, B"; with none it is "none". HasJobs is set only in this branch.
                List<FieldWorkOrder> jobsForThisCropPlanting = CropPlantingManager.FieldWorkOrdersWithScouting_OpenOnly(cropPlanting);
                if (jobsForThisCropPlanting.Count > 0)
                {
                    bji.HasJobs = true;
                    string plural = jobsForThisCropPlanting.Count > 1 ? "s" : "";
                    openJobs += "" + jobsForThisCropPlanting.Count.ToString() + " open job"+plural+". ";
                    string windowtext = "";
                    foreach (FieldWorkOrder fwo in jobsForThisCropPlanting)
                    {
                        if (windowtext != "")
                        {
                            windowtext += ", ";
                        }
                        windowtext += fwo.WindowText;
                    }
                    openJobs += windowtext;
                }
                else
                {
                    openJobs = "none";
                }

                string lastScouted = "";
                // MinValue marks "no observation yet": with no weed observations it never changes
                // and Last Scouted stays empty.
                DateTime maxObservationDate = DateTime.MinValue;
               
                List<WeedObservation> weedObservations =  CropPlantingManager.WeedObservations(cropPlanting);
                foreach (WeedObservation Observation in weedObservations)
                {
                    if (Observation.ObservationDate > maxObservationDate)
                    {
                        maxObservationDate = Observation.ObservationDate;
                    }
                }
                if (maxObservationDate > DateTime.MinValue)
                {
                    // Observation dates are shown in the farm's local time, not the machine's.
                    lastScouted = IFarm_Manager.ToFarmLocalTime(maxObservationDate, _Farm).ToString("MMM d,yyyy");
                }



                // Sub-items follow the designer's column order: field, crop, last scouted, open
                // jobs. Every row starts unchecked.
                ListViewItem lvi = new ListViewItem(field.FieldName);
                lvi.Tag = bji;
                lvi.SubItems.Add(new ListViewItem.ListViewSubItem(lvi, cropPlanting.CropsAndVarietiesPlantedString()));
                lvi.SubItems.Add(new ListViewItem.ListViewSubItem(lvi, lastScouted));
                lvi.SubItems.Add(new ListViewItem.ListViewSubItem(lvi, openJobs));
                lvi.Checked = false;
                listViewCropPlantings.Items.Add(lvi);
            }
            _InhibitEvents = false;
        }

        /// <summary>
        /// Last window type read from the template; it is assigned only in
        /// RefreshFieldWorkOrderWindows.
        /// </summary>
        FieldWorkOrderWindowType workorderwindowtype = FieldWorkOrderWindowType.Ready;
        /// <summary>
        /// Shows the template's window in the header: Ready hides both pickers, Date Range shows
        /// both, Before End Date only the end, After Start Date only the start. Setting the picker
        /// values and the combo text can raise their handlers, so both callers set _InhibitEvents
        /// around this.
        /// </summary>
        private void RefreshFieldWorkOrderWindows()
        {
            workorderwindowtype = _FieldWorkOrder.FieldWorkOrderWindowType;
            // The template holds UTC, since the picker handlers convert with ToUniversalTime; here
            // it is converted back to local for display.
            dateTimePickerWindowStart.Value2 = _FieldWorkOrder.WindowStart.ToLocalTime();
            dateTimePickerWindowEnd.Value2 = _FieldWorkOrder.WindowEnd.ToLocalTime();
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
                default: break;
            }
        }

        /// <summary>
        /// Setting DialogResult on a modal form closes it.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }


        /// <summary>
        /// An order is created only for rows whose checkbox is set; selection highlight is ignored.
        /// </summary>
        private void buttonSave_Click(object sender, EventArgs e)
        {
            DBInfo dBInfo = _App.NavigationState.dbinfo;
            
            int SavedCount = 0;
            // Loaded from the navigation state's FarmContactID; its roles decide which approval
            // flags are set.
            FarmContact farmContact = new FarmContact(dBInfo, _App.NavigationState.FarmContactID);


            _FieldWorkOrder.Description = textBoxDescription.Text;

            bool ApproveNow = radioButtonApproveNow.Checked;
            foreach (ListViewItem lvi in listViewCropPlantings.Items)
            {
                if (lvi.Checked)
                {
                    // This cast depends on RefreshForm storing a BatchJobListItem in every row's
                    // Tag.
                    CropPlanting cropPlanting = ((BatchJobListItem)lvi.Tag).cropPlanting;

                    FieldWorkOrder fieldWorkOrder = new FieldWorkOrder(dBInfo);
                    fieldWorkOrder.CropPlantingID = cropPlanting.CropPlantingID;
                    fieldWorkOrder.FieldID = cropPlanting.FieldID;
                    fieldWorkOrder.FieldRegionID = cropPlanting.FieldRegionID;
                    fieldWorkOrder.FarmContactID = farmContact.FarmContactID;
                    fieldWorkOrder.Description = _FieldWorkOrder.Description;
                    fieldWorkOrder.Acres = cropPlanting.Acres;

                    // Each flag is set only for a matching role, so a contact who is both
                    // consultant and farmer sets both, and one who is neither sets none.
                    if (farmContact.IsConsultant)
                    {
                        fieldWorkOrder.ApprovedByConsultant = ApproveNow;
                    }
                    if (farmContact.IsFarmer)
                    {
                        fieldWorkOrder.ApprovedByFarmer = ApproveNow;
                    }
                    fieldWorkOrder.WindowStart = _FieldWorkOrder.WindowStart;
                    fieldWorkOrder.WindowEnd = _FieldWorkOrder.WindowEnd;
                    fieldWorkOrder.Window = _FieldWorkOrder.Window;
                    fieldWorkOrder.Description = _FieldWorkOrder.Description;
                    fieldWorkOrder.IsWeedObservationWorkOrder= true;
                    // Orders are saved one at a time; if a save throws, the orders saved before it
                    // stay saved and the dialog stays open.
                    fieldWorkOrder.Save();

                    SavedCount++;
                }
            }
            // With no row checked nothing is saved, a warning is shown and the dialog stays open
            // for another try.
            if (SavedCount > 0)
            {
                string plural = SavedCount > 1 ? "s" : "";
                MessageBox.Show(_App.MainForm, "Created " + SavedCount.ToString() + " Scouting Job"+plural, "Created", MessageBoxButtons.OK);
                DialogResult = DialogResult.OK;
                Close();
            }
            else
            {
                MessageBox.Show(_App.MainForm, "No Jobs Created", "Warning", MessageBoxButtons.OK);
            }
        }

        private void toolStripDropDownButtonSelect_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Only the checkbox state matters to Save, so this clears the set of plantings that would
        /// get jobs.
        /// </summary>
        private void selectNoneToolStripMenuSelectNoneItem_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in listViewCropPlantings.Items)
            {
                if (item.Checked)
                {
                    item.Checked = false;
                }
            }
        }

        /// <summary>
        /// Checks every row, so Save would create one job per planting in the crop year.
        /// </summary>
        private void selectAllToolStripMenuSelectAllItem_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in listViewCropPlantings.Items)
            {
                if (!item.Checked)
                {
                    item.Checked = true;
                }
            }
        }

        /// <summary>
        /// Maps the combo text to a window type, applies it to the template, then re-reads the
        /// template into the controls so the pickers show whatever SetWindowType leaves.
        /// </summary>
        private void comboBoxWindowType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!_InhibitEvents)
            {
                CropPlanting cropPlanting = _FieldWorkOrder.CropPlanting;
                FieldWorkOrderWindowType fwt = FieldWorkOrderWindowType.DateRange;
                // Text matching none of the cases stays DateRange.
                switch (comboBoxWindowType.Text)
                {
                    case "Ready":
                        fwt = FieldWorkOrderWindowType.Ready;
                        break;
                    case "Before End Date":
                        fwt = FieldWorkOrderWindowType.BeforeEndDate;
                        break;
                    case "After Start Date":
                        fwt = FieldWorkOrderWindowType.AfterStartDate;
                        break;
                    case "Date Range":
                        fwt = FieldWorkOrderWindowType.DateRange;
                        break;
                }
                _FieldWorkOrder.SetWindowType(fwt);
                // Inhibited because the refresh sets comboBoxWindowType.Text, which could re-enter
                // this handler.
                _InhibitEvents = true;
                RefreshFieldWorkOrderWindows();
                _InhibitEvents = false;
            }
        }


        private void dateTimePickerWindowStart_ValueChanged(object sender, EventArgs e)
        {
            if (!_InhibitEvents)
            {
                // Stored as UTC; RefreshFieldWorkOrderWindows converts it back to local time.
                _FieldWorkOrder.WindowStart = dateTimePickerWindowStart.Value2.ToUniversalTime();
            }
        }

        private void dateTimePickerWindowEnd_ValueChanged(object sender, EventArgs e)
        {
            if (!_InhibitEvents)
            {
                _FieldWorkOrder.WindowEnd = dateTimePickerWindowEnd.Value2.ToUniversalTime();
            }
        }

        /// <summary>
        /// Validated fires only after focus leaves the combo and validation passes, so typed text
        /// reaches the template at that point, not per keystroke.
        /// </summary>
        private void comboBoxWindowDetails_Validated(object sender, EventArgs e)
        {
            if (!_InhibitEvents)
            {
                _FieldWorkOrder.Window = comboBoxWindowDetails.Text;
            }
        }

        /// <summary>
        /// Replaces the current selection: rows with open jobs are unchecked and rows without any
        /// are checked.
        /// </summary>
        private void fieldsWithNoOpenJobsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in listViewCropPlantings.Items)
            {
                BatchJobListItem bji = (BatchJobListItem)item.Tag;
                if (bji.HasJobs)
                {
                    if (item.Checked)
                    {
                        item.Checked = false;
                    }
                }
                else
                {
                    if (!item.Checked)
                    {
                        item.Checked = true;
                    }

                }
            }

        }

       
    }
}
