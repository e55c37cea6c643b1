/*
 * Walks the user through picking a crop planting on a field and, optionally, an open seeding or
 * fertilizer job to attach the new variable rate prescription to. After construction, SetField
 * must be called: it stores the app and field, and RefreshData picks the first step. That step is
 * an error list when no plantings match, straight to the job step when exactly one matches, or a
 * planting pick list otherwise. The state field records the current step, and the Ok button, radio
 * and list handlers all branch on it. The caller reads SelectedCropPlanting and
 * SelectedFieldWorkOrder after an OK result.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Linq;

using CropRecordsClientDB;

namespace DalbeZo.Views
{
    /// <summary>
    /// The step the dialog is at: showing errors, picking the crop planting, or adding to an
    /// existing work order.
    /// </summary>
    public enum addprescriptionstate
    {
        Errors,
        PickCropPlanting,
        AddToExistingWorkOrder
    }

    public partial class CropPlanting_VariableRatePrescription_AddNew_Dialog : Form
    {
        private CropRecordsApp _App;
        private CropRecordsClientDB.Field _Field;
        /// <summary>
        /// Set by each Show method; until SetField runs it holds its default, Errors, the first
        /// enum member.
        /// </summary>
        private addprescriptionstate state;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Description("Gets or sets the selected crop planting")]
        public CropRecordsClientDB.CropPlanting SelectedCropPlanting
        {
            get { return _SelectedCropPlanting; }
            set { _SelectedCropPlanting = value; }
        }
        /// <summary>
        /// Stays null until RefreshData finds a single planting or Ok is pressed with a row
        /// selected in the pick step.
        /// </summary>
        private CropRecordsClientDB.CropPlanting _SelectedCropPlanting = null;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Description("Gets or sets the selected field work order")]
        public CropRecordsClientDB.FieldWorkOrder SelectedFieldWorkOrder
        {
            get { return _SelectedFieldWorkOrder; }
            set { _SelectedFieldWorkOrder = value; }
        }
        /// <summary>
        /// Left null when the user answers No; otherwise it takes the Tag of the selected job row.
        /// </summary>
        private CropRecordsClientDB.FieldWorkOrder _SelectedFieldWorkOrder = null;

        /// <summary>
        /// Constructor
        /// </summary>
        public CropPlanting_VariableRatePrescription_AddNew_Dialog()
        {
            // Set before InitializeComponent; centering on the parent applies when the dialog is
            // shown with an owner.
            this.StartPosition = FormStartPosition.CenterParent;
            InitializeComponent();


        }

        /// <summary>
        /// Initialize
        /// </summary>
        /// <param name="App"></param>
        /// <param name="field"></param>
        public void SetField(CropRecordsApp App, CropRecordsClientDB.Field field)
        {
            this._App = App;
            this._Field = field;

            // Switches panels immediately, so the dialog shows the right step only if SetField
            // runs before it is displayed.
            this.RefreshData();
        }

        private void RefreshData()
        {
            // This first query is used only to find the latest crop year among the field's
            // plantings.
            List<CropRecordsClientDB.CropPlanting> lstCropPlantings = CropRecordsClientDB.FieldManager.CropPlantings(this._Field);

            // Stays 0 when the field has no plantings, and 0 is then added to the year list below.
            int cropYearMax = 0;
            foreach (CropRecordsClientDB.CropPlanting cp in lstCropPlantings)
            {
                if (cp.CropYear > cropYearMax)
                {
                    cropYearMax = cp.CropYear;
                }
            }

            List<int> cropYears = new List<int>();

            int currentCropYear = DateTime.Now.Year;
            int currentCropYearPlusOne = DateTime.Now.Year + 1;

            // The list is empty here, so the Contains checks only stop duplicates when the latest
            // year equals this year or next year. For example, in 2024 with a latest planting year
            // of 2025, the list becomes [2025, 2024].
            if (!cropYears.Contains(currentCropYearPlusOne))
            {
                cropYears.Add(currentCropYearPlusOne);
            }

            if (!cropYears.Contains(currentCropYear))
            {
                cropYears.Add(currentCropYear);
            }
            if (!cropYears.Contains(cropYearMax))
            {
                cropYears.Add(cropYearMax);
            }

            // Re-queries limited to next year, this year and the latest planting year, so
            // plantings from other years are not offered.
            lstCropPlantings = CropRecordsClientDB.FieldManager.CropPlantingsForYears(this._Field, cropYears);
            if (lstCropPlantings.Count == 0)
            {
                List<string> lstErrors = new List<string>();

                lstErrors.Add("No Crop Plantings");

                this.ShowErrors(lstErrors);
                return;
            }
            else if (lstCropPlantings.Count == 1)
            {
                // With only one candidate the pick step is skipped, and the Ok button keeps the
                // text "Ok" rather than "Continue".
                this._SelectedCropPlanting = lstCropPlantings[0];

                this.ShowAddToExistingWorkOrder(this._SelectedCropPlanting);
                return;
            }

            this.ShowSelectCropPlanting(lstCropPlantings);
        }

        /// <summary>
        /// The three step panels overlap in the designer layout; only the one made visible is
        /// docked Fill over the area above the footer.
        /// </summary>
        private void HideAllPanels()
        {
            this.panelPickCropPlanting.Visible = false;
            this.panelErrors.Visible= false;
            this.panelAddToExistingWorkOrder.Visible = false;
        }

        private void ShowErrors(List<string> ErrorMessages)
        {
            this.state = addprescriptionstate.Errors;

            this.HideAllPanels();
            this.panelErrors.Visible = true;
            this.panelErrors.Dock = DockStyle.Fill;
            this.listBoxErrors.Items.Clear();

            foreach (String Message in ErrorMessages)
            {
                this.listBoxErrors.Items.Add(Message);
            }

            // Ok is disabled, so Cancel is the normal way out; if Ok is triggered anyway,
            // buttonOk_Click closes with Cancel in this state.
            this.buttonOk.Enabled = false;
            this.buttonOk.Text = "Ok";
        }

        private void ShowSelectCropPlanting(List<CropRecordsClientDB.CropPlanting> cropplantings)
        {
            this.state = addprescriptionstate.PickCropPlanting;

            this.HideAllPanels();
            this.panelPickCropPlanting.Visible = true;
            this.panelPickCropPlanting.Dock = DockStyle.Fill;
            this.listViewCropPlantings.Items.Clear();

            foreach(CropRecordsClientDB.CropPlanting cp in cropplantings)
            {
                // The year goes in the first column, and Tag keeps the planting so buttonOk_Click
                // can read it back from the selected row.
                var item = new ListViewItem(cp.CropYear.ToString());
                item.Tag = cp;
                item.SubItems.Add(new ListViewItem.ListViewSubItem(item, cp.CropsAndVarietiesPlantedString()));
                item.SubItems.Add(new ListViewItem.ListViewSubItem(item, cp.PlantingDescription));
                this.listViewCropPlantings.Items.Add(item);
            }

            // Ok stays disabled until listViewCropPlantings_SelectedIndexChanged sees a selected
            // row.
            this.buttonOk.Enabled = false;
            this.buttonOk.Text = "Continue";
        }

        private void listViewCropPlantings_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.buttonOk.Enabled = this.listViewCropPlantings.SelectedItems.Count > 0;

        }

        private void ShowAddToExistingWorkOrder(CropRecordsClientDB.CropPlanting cropplanting)
        {
            this.state = addprescriptionstate.AddToExistingWorkOrder;

            this.HideAllPanels();
            this.panelAddToExistingWorkOrder.Visible = true;
            this.panelAddToExistingWorkOrder.Dock = DockStyle.Fill;
            this.listViewExistingJobs.Items.Clear();

            // Jobs from both queries are merged, keeping only open ones and dropping repeated IDs.
            // A job returned by both queries appears once, as its seeding-list entry.
            List<CropRecordsClientDB.FieldWorkOrder> lstSeedingJobs = CropPlantingManager.FieldWorkOrdersWithSeeding(cropplanting);
            List<CropRecordsClientDB.FieldWorkOrder> lstFertilizerJobs = CropPlantingManager.FieldWorkOrdersWithFertilizer(cropplanting);

            List<CropRecordsClientDB.FieldWorkOrder> lstFieldWorkOrders = new List<CropRecordsClientDB.FieldWorkOrder>();
            List<Guid> lstFieldWorkOrderIDs = new List<Guid>();

            foreach (CropRecordsClientDB.FieldWorkOrder fwo in lstSeedingJobs)
            {
                if (fwo.Open && !lstFieldWorkOrderIDs.Contains(fwo.FieldWorkOrderID))
                {
                    lstFieldWorkOrderIDs.Add(fwo.FieldWorkOrderID);
                    lstFieldWorkOrders.Add(fwo);
                }
            }

            foreach (CropRecordsClientDB.FieldWorkOrder fwo in lstFertilizerJobs)
            {
                if (fwo.Open && !lstFieldWorkOrderIDs.Contains(fwo.FieldWorkOrderID))
                {
                    lstFieldWorkOrderIDs.Add(fwo.FieldWorkOrderID);
                    lstFieldWorkOrders.Add(fwo);
                }
            }

            // Newest job date first.
            lstFieldWorkOrders = lstFieldWorkOrders.OrderByDescending(x => x.WorkOrderDate).ToList();

            foreach (CropRecordsClientDB.FieldWorkOrder fwo in lstFieldWorkOrders)
            {
                // The label depends only on IsSeedWorkOrder, not on which query returned the job.
                var item = new ListViewItem((fwo.IsSeedWorkOrder ? "Seed Job" : "Fertilizer Job"));
                item.Tag = fwo;
                item.SubItems.Add(new ListViewItem.ListViewSubItem(item, fwo.WorkOrderDate.ToLocalTime().ToLongDateString()));
                item.SubItems.Add(new ListViewItem.ListViewSubItem(item, fwo.FarmContact.Contact.FullName));

                this.listViewExistingJobs.Items.Add(item);
            }

            // Ok starts enabled because the No radio is checked by default in the designer, and No
            // needs no selection.
            this.buttonOk.Enabled = true;
            this.buttonOk.Text = "Ok";
        }

        private void radioButton1_CheckedChanged(object sender, EventArgs e)
        {
            // Wired only to the No radio, but the two radios share panel4 and act as one group, so
            // checking Yes also raises this event. The job list is usable only while Yes is
            // checked.
            this.listViewExistingJobs.Enabled = !this.radioButtonDontAddToExisting.Checked;

            if (this.state == addprescriptionstate.AddToExistingWorkOrder)
            {
                if (!this.radioButtonAddToExisting.Checked)
                {
                    this.buttonOk.Enabled = true;
                    return;
                }
                else
                {
                    // With Yes checked, Ok requires a selected job.
                    this.buttonOk.Enabled = (this.listViewExistingJobs.SelectedItems.Count > 0);
                }
            }
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            // Reached only if Ok fires while disabled; it ends the dialog as cancelled.
            if (this.state == addprescriptionstate.Errors)
            {
                this.DialogResult = DialogResult.Cancel;
                this.Close();
                return;
            }

            if(this.state == addprescriptionstate.AddToExistingWorkOrder)
            {
                // Answering No returns OK with no work order; the caller gets only the crop
                // planting.
                if(!this.radioButtonAddToExisting.Checked)
                {
                    this._SelectedFieldWorkOrder = null;
                    this.DialogResult = DialogResult.OK;
                    this.Close();

                    return;
                }
                else if (this.listViewExistingJobs.SelectedItems.Count > 0)
                {
                    ListViewItem item = listViewExistingJobs.SelectedItems[0];
                    this._SelectedFieldWorkOrder = (CropRecordsClientDB.FieldWorkOrder)item.Tag;

                    this.DialogResult = DialogResult.OK;
                    this.Close();
                    return;
                }
                else
                {
                    // Setting DialogResult on a modal form ends the dialog, so this returns Cancel
                    // without calling Close. Ok is normally disabled in this case.
                    this.DialogResult = DialogResult.Cancel;
                    return;
                }
            }

            if (this.state == addprescriptionstate.PickCropPlanting)
            {
                // With nothing selected the click does nothing and the dialog stays on the pick
                // step.
                if(this.listViewCropPlantings.SelectedItems.Count > 0)
                {
                    var item = listViewCropPlantings.SelectedItems[0];

                    CropRecordsClientDB.CropPlanting cpselected = (CropRecordsClientDB.CropPlanting)item.Tag;
                    this._SelectedCropPlanting = cpselected;

                    // Moves to the job step, which resets the Ok button text from "Continue" to
                    // "Ok".
                    this.ShowAddToExistingWorkOrder(this._SelectedCropPlanting);

                }
            }
        }

        private void listViewExistingJobs_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Repeats the Ok-enable rule from the radio handler so selection changes and radio
            // changes give the same result.
            if (this.state == addprescriptionstate.AddToExistingWorkOrder)
            {
                if (!this.radioButtonAddToExisting.Checked)
                {
                    this.buttonOk.Enabled = true;
                    return;
                }
                else
                {
                    this.buttonOk.Enabled = (this.listViewExistingJobs.SelectedItems.Count > 0);
                }
            }
        }

        private void listViewCropPlantings_DoubleClick(object sender, EventArgs e)
        {
            // Double-click acts like Ok; in the pick step it advances only when a row is selected.
            this.buttonOk_Click(sender, e);
        }

        private void listViewExistingJobs_DoubleClick(object sender, EventArgs e)
        {
            // The job list is disabled while No is checked, so this path finishes the dialog only
            // with Yes checked and a job selected.
            this.buttonOk_Click(sender, e);
        }
    }
}
