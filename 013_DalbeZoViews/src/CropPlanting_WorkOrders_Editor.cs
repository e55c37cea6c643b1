/*
 * A crop planting's job list of one kind: the abstract base control builds the grouped list and
 * its toolbar, and each subclass supplies its jobs, their description text, its New and Edit
 * screens and its Up screen. SetAPP must come first, since it stores the app that every other
 * method reads and then fills the list. RefreshData reads the planting from the app's
 * NavigationState and rebuilds everything. New, Edit and Up leave through the app's display
 * methods, and Delete deletes the job, then rebuilds the list.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CropRecordsClientDB;

namespace DalbeZo.Views
{
    /// <summary>
    /// A crop planting's jobs of one kind, grouped Open, Completed and Cancelled as on the harvest
    /// screen, with New, Edit (or a double-click) and Delete. Each job kind lists its work orders,
    /// describes one, names its screens and goes up to its farm screen.
    /// </summary>
    public abstract class CropPlanting_WorkOrders_Editor : CropPlanting_UserControl
    {
        /// <summary>
        /// Null until SetAPP runs; RefreshData, Up and every button handler dereference it.
        /// </summary>
        protected CropRecordsApp _App;
        private Label labelCropYear;
        private Label labelAcres;
        private ToolStrip toolStripWorkOrders;
        private ToolStripButton toolStripButtonAdd;
        private ToolStripButton toolStripButtonEdit;
        private ToolStripButton toolStripButtonDelete;
        private ListView listViewWorkOrders;

        /// <summary>
        /// Its enum name is passed as a string to Display_CropPlanting_View when New is pressed.
        /// </summary>
        protected abstract CropPlanting_View_SubScreenType NewWorkOrderScreen { get; }

        protected abstract CropPlanting_View_SubScreenType EditWorkOrderScreen { get; }

        /// <summary>
        /// Called only for a planting that exists in the database.
        /// </summary>
        protected abstract List<FieldWorkOrder> WorkOrders(CropPlanting cropPlanting);

        protected abstract string Description(FieldWorkOrder fieldWorkOrder);

        protected abstract void DisplayFarmScreen();

        /// <summary>
        /// jobName builds the three button captions, e.g. "Scouting Job" gives "New Scouting Job",
        /// "Edit Scouting Job" and "Delete Scouting Job".
        /// </summary>
        protected CropPlanting_WorkOrders_Editor(string jobName)
        {
            InitializeComponent();
            toolStripButtonAdd.Text = "New " + jobName;
            toolStripButtonEdit.Text = "Edit " + jobName;
            toolStripButtonDelete.Text = "Delete " + jobName;
        }

        public override void SetAPP(CropRecordsApp App)
        {
            _App = App;
            RefreshData();
        }

        /// <summary>
        /// Saves the navigation state before switching to the subclass's farm screen, and reports
        /// the press as handled.
        /// </summary>
        public override bool UpButtonPressed()
        {
            _App.SaveNavigationState();
            DisplayFarmScreen();
            return true;
        }

        /// <summary>
        /// The list is rebuilt, so any selection is lost; that is why Edit and Delete are disabled
        /// here until a row is picked again.
        /// </summary>
        public override void RefreshData()
        {
            DBInfo dbinfo = _App.NavigationState.dbinfo;
            CropPlanting cropPlanting = new CropPlanting(dbinfo, _App.NavigationState.CropPlantingID);
            labelCropYear.Text = "Crop Year " + cropPlanting.CropYear.ToString();
            labelAcres.Text = cropPlanting.Acres.ToString() + " acres";
            // A planting that is not in the database cannot get a new job.
            toolStripButtonAdd.Enabled = cropPlanting.ExistsInDatabase;
            toolStripButtonEdit.Enabled = false;
            toolStripButtonDelete.Enabled = false;

            listViewWorkOrders.Items.Clear();
            // Groups are cleared and recreated on each refresh, so the list always shows them in
            // the order Open, Completed, Cancelled.
            listViewWorkOrders.Groups.Clear();
            ListViewGroup groupOpen = new ListViewGroup("Open");
            ListViewGroup groupCompleted = new ListViewGroup("Completed");
            ListViewGroup groupCancelled = new ListViewGroup("Cancelled");
            listViewWorkOrders.Groups.AddRange(new[] { groupOpen, groupCompleted, groupCancelled });

            // An unsaved planting leaves the three groups empty, and WorkOrders is not called.
            if (!cropPlanting.ExistsInDatabase)
            {
                return;
            }

            foreach (FieldWorkOrder wo in WorkOrders(cropPlanting))
            {
                string status = "Open";
                ListViewGroup group = groupOpen;
                // Cancelled wins over completion: a job cancelled by either party that is also
                // marked Completed shows as "Cancelled" in the Cancelled group.
                if (wo.CancelledByConsultant | wo.CancelledByFarmer)
                {
                    status = "Cancelled";
                    group = groupCancelled;
                }
                else if (wo.CompletedWithChanges)
                {
                    // Checked before Completed, so a job with both flags shows "Completed With
                    // Changes".
                    status = "Completed With Changes";
                    group = groupCompleted;
                }
                else if (wo.Completed)
                {
                    status = "Complete";
                    group = groupCompleted;
                }

                // The first column is the long date; the sub-items that follow match the Status,
                // Created By, Description, Window, Consultant and Farmer columns, in that order.
                ListViewItem item = new ListViewItem(wo.WorkOrderDateLocal.ToLongDateString());
                // The Tag carries the job itself, so Edit and Delete get it back from the selected
                // row.
                item.Tag = wo;
                item.Group = group;
                item.SubItems.Add(status);
                // Each row loads its farm contact separately.
                item.SubItems.Add(new FarmContact(dbinfo, wo.FarmContactID).Contact.FullName);
                item.SubItems.Add(Description(wo));
                item.SubItems.Add(wo.WindowText);
                item.SubItems.Add(wo.ApprovedByConsultant ? "Approved" : "");
                item.SubItems.Add(wo.ApprovedByFarmer ? "Approved" : "");
                listViewWorkOrders.Items.Add(item);
            }
        }

        private void toolStripButtonAdd_Click(object sender, EventArgs e)
        {
            _App.Display_CropPlanting_View(NewWorkOrderScreen.ToString());
        }

        /// <summary>
        /// Shared by the Edit button and a double-click on the list; with no row selected it does
        /// nothing.
        /// </summary>
        private void EditSelectedWorkOrder(object sender, EventArgs e)
        {
            if (listViewWorkOrders.SelectedItems.Count > 0)
            {
                FieldWorkOrder wo = (FieldWorkOrder)listViewWorkOrders.SelectedItems[0].Tag;
                _App.SaveNavigationState();
                // Set after the state is saved and before the edit screen is displayed.
                _App.NavigationState.FieldWorkOrderID = wo.FieldWorkOrderID;
                _App.Display_CropPlanting_View(EditWorkOrderScreen.ToString());
            }
        }

        private void toolStripButtonDelete_Click(object sender, EventArgs e)
        {
            // The && stops the confirmation from appearing when nothing is selected; the job is
            // deleted only on Yes.
            if (listViewWorkOrders.SelectedItems.Count > 0
                && MessageBox.Show(_App.MainForm, "Delete the selected job?", "Confirm Delete", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                ((FieldWorkOrder)listViewWorkOrders.SelectedItems[0].Tag).Delete();
                // Refreshing drops the deleted row and disables Edit and Delete again.
                RefreshData();
            }
        }

        private void listViewWorkOrders_SelectedIndexChanged(object sender, EventArgs e)
        {
            // MultiSelect is off, so at most one row is selected, and the handlers read index 0.
            bool selected = listViewWorkOrders.SelectedItems.Count > 0;
            toolStripButtonEdit.Enabled = selected;
            toolStripButtonDelete.Enabled = selected;
        }

        private void InitializeComponent()
        {
            labelCropYear = new Label();
            labelAcres = new Label();
            toolStripWorkOrders = new ToolStrip();
            toolStripButtonAdd = new ToolStripButton();
            toolStripButtonEdit = new ToolStripButton();
            toolStripButtonDelete = new ToolStripButton();
            listViewWorkOrders = new ListView();
            toolStripWorkOrders.SuspendLayout();
            SuspendLayout();
            // 
            // labelCropYear, labelAcres
            // 
            labelCropYear.AutoSize = true;
            labelCropYear.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            labelCropYear.Location = new Point(12, 12);
            labelCropYear.Name = "labelCropYear";
            labelAcres.AutoSize = true;
            labelAcres.Location = new Point(160, 12);
            labelAcres.Name = "labelAcres";
            // 
            // toolStripWorkOrders
            // 
            toolStripWorkOrders.Dock = DockStyle.None;
            toolStripWorkOrders.GripStyle = ToolStripGripStyle.Hidden;
            toolStripWorkOrders.Items.AddRange(new ToolStripItem[] { toolStripButtonAdd, toolStripButtonEdit, toolStripButtonDelete });
            toolStripWorkOrders.Location = new Point(12, 36);
            toolStripWorkOrders.Name = "toolStripWorkOrders";
            toolStripButtonAdd.Image = DalbeZo.Properties.Resources.plus1;
            toolStripButtonAdd.Click += new EventHandler(toolStripButtonAdd_Click);
            toolStripButtonEdit.Click += new EventHandler(EditSelectedWorkOrder);
            toolStripButtonDelete.Image = DalbeZo.Properties.Resources.cross;
            toolStripButtonDelete.Click += new EventHandler(toolStripButtonDelete_Click);
            // 
            // listViewWorkOrders
            // 
            listViewWorkOrders.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            listViewWorkOrders.Columns.Add("Date", 160);
            listViewWorkOrders.Columns.Add("Status", 140);
            listViewWorkOrders.Columns.Add("Created By", 140);
            listViewWorkOrders.Columns.Add("Description", 140);
            listViewWorkOrders.Columns.Add("Window", 160);
            listViewWorkOrders.Columns.Add("Consultant", 80);
            listViewWorkOrders.Columns.Add("Farmer", 80);
            listViewWorkOrders.FullRowSelect = true;
            listViewWorkOrders.Location = new Point(12, 64);
            listViewWorkOrders.MultiSelect = false;
            listViewWorkOrders.Name = "listViewWorkOrders";
            listViewWorkOrders.Size = new Size(900, 400);
            listViewWorkOrders.UseCompatibleStateImageBehavior = false;
            listViewWorkOrders.View = View.Details;
            listViewWorkOrders.SelectedIndexChanged += new EventHandler(listViewWorkOrders_SelectedIndexChanged);
            listViewWorkOrders.DoubleClick += new EventHandler(EditSelectedWorkOrder);
            // 
            // CropPlanting_WorkOrders_Editor
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(labelCropYear);
            Controls.Add(labelAcres);
            Controls.Add(toolStripWorkOrders);
            Controls.Add(listViewWorkOrders);
            Name = "CropPlanting_WorkOrders_Editor";
            Size = new Size(924, 476);
            toolStripWorkOrders.ResumeLayout(false);
            toolStripWorkOrders.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }

    /// <summary>
    /// The crop planting's field work jobs (the Field Work entry of the crop planting menu).
    /// </summary>
    public class CropPlanting_FieldOperationFieldWorks_Editor : CropPlanting_WorkOrders_Editor
    {
        public CropPlanting_FieldOperationFieldWorks_Editor() : base("Field Work Job") { }

        protected override CropPlanting_View_SubScreenType NewWorkOrderScreen => CropPlanting_View_SubScreenType.NewFieldWorkOrderFieldWork;

        protected override CropPlanting_View_SubScreenType EditWorkOrderScreen => CropPlanting_View_SubScreenType.EditFieldWorkOrderFieldWork;

        protected override List<FieldWorkOrder> WorkOrders(CropPlanting cropPlanting)
        {
            // The field work jobs listed are the ones this manager call returns for the planting.
            return CropPlantingManager.FieldWorkOrdersWithFieldWork(cropPlanting);
        }

        protected override string Description(FieldWorkOrder fieldWorkOrder)
        {
            // The description is the type of the job's first field work entry, or empty when it
            // has none.
            List<FieldWorkOrderFieldWork> fieldWork = FieldWorkOrder_Manager.FieldWorkOrderFieldWork(fieldWorkOrder);
            return fieldWork.Count > 0 ? fieldWork[0].FieldWorkType : "";
        }

        protected override void DisplayFarmScreen()
        {
            _App.Display_FieldWork_View();
        }
    }

    /// <summary>
    /// The crop planting's scouting jobs (the Scouting entry of the crop planting menu).
    /// </summary>
    public class CropPlanting_Scouting_Editor : CropPlanting_WorkOrders_Editor
    {
        public CropPlanting_Scouting_Editor() : base("Scouting Job") { }

        protected override CropPlanting_View_SubScreenType NewWorkOrderScreen => CropPlanting_View_SubScreenType.NewScoutingWorkOrder;

        protected override CropPlanting_View_SubScreenType EditWorkOrderScreen => CropPlanting_View_SubScreenType.EditScoutingWorkOrder;

        protected override List<FieldWorkOrder> WorkOrders(CropPlanting cropPlanting)
        {
            return CropPlantingManager.FieldWorkOrdersWithScouting(cropPlanting);
        }

        protected override string Description(FieldWorkOrder fieldWorkOrder)
        {
            // Scouting jobs show the work order's own description.
            return fieldWorkOrder.Description;
        }

        protected override void DisplayFarmScreen()
        {
            _App.Display_ScoutFields_View();
        }
    }
}
