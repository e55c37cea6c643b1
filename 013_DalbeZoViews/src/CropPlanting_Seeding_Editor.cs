/*
 * A user control that shows one crop planting's seeding progress, its crop varieties with seeding
 * rates, and its seeding work orders grouped as open, completed or cancelled. SetAPP stores the
 * application object and calls RefreshData, which reads the planting ID from the app's
 * NavigationState, reloads the planting and rebuilds both lists. Handlers either save navigation
 * state and ask the app to switch screens, or change data or filter flags and then call
 * RefreshData again. SetAPP must run before any handler, because every handler reads _App. The
 * three view flags are shared between the filter menu handlers and RefreshData.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using CropRecordsClientDB;

namespace DalbeZo.Views
{
    public class CropPlanting_Seeding_Editor : CropPlanting_UserControl
    {
        //
        // ===================================== PRIVATE 
        //
        private CropRecordsApp _App = null;

        /// <summary>
        /// Holds components that need disposal, such as imageList1, which is created with this
        /// container; Dispose releases them.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.SplitContainer splitContainerTopBottom;
        private System.Windows.Forms.Label labelFieldWorkOrders;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton toolStripButtonAddFieldWorkOrder;
        private System.Windows.Forms.ToolStripButton toolStripButtonDeleteFieldWorkOrder;
        private System.Windows.Forms.ListView listViewFieldWorkOrders;
        private System.Windows.Forms.ColumnHeader columnHeaderCreatedBy;
        private System.Windows.Forms.ColumnHeader columnHeaderDescription;
        private System.Windows.Forms.ColumnHeader columnHeaderWindow;
        private System.Windows.Forms.ColumnHeader columnHeaderStatus;
        private System.Windows.Forms.ColumnHeader columnHeaderWorkOrderDate;
        private System.Windows.Forms.ListView listViewCropVarieties;
        private System.Windows.Forms.ColumnHeader columnHeaderCrop;
        private System.Windows.Forms.ColumnHeader columnHeaderRate;
        private System.Windows.Forms.TextBox textBoxAcres;
        private System.Windows.Forms.Label labelAcres;
        private System.Windows.Forms.Button buttonEditCrop;
        private System.Windows.Forms.Label labelCropYear;
        private System.Windows.Forms.ToolStripButton toolStripButtonEditFieldWorkOrder;
        private System.Windows.Forms.ColumnHeader columnHeaderApprovedByConsultant;
        private System.Windows.Forms.ColumnHeader columnHeaderApprovedByFarmer;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.GroupBox groupBoxSeedingStatus;
        private System.Windows.Forms.Label labelSeedingStatus;
        private System.Windows.Forms.Button buttonEditSeedingStatus;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButton1;
        private System.Windows.Forms.ToolStripMenuItem openToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem completedToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem cancelledToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton toolStripButtonCancelWorkOrder;

        //
        // ===================================== FIELDS 
        //

        bool _ViewOpenWorkOrders = true;
        /// <summary>
        /// One flag covers both the "Complete" and "Completed With Changes" statuses.
        /// </summary>
        bool _ViewCompletedWorkOrders = true;
        /// <summary>
        /// Covers work orders cancelled by either the consultant or the farmer.
        /// </summary>
        bool _ViewCancelledWorkOrders = true;

        //
        // ============================ CONSTRUCTORS AND RELATED 
        //
        public CropPlanting_Seeding_Editor()
        {
            // Builds the controls only. No data is shown until SetAPP supplies the application
            // object.
            InitializeComponent();
        }
        /// <summary>
        /// Must be called before any event handler runs, since every handler dereferences _App. It
        /// loads the data immediately.
        /// </summary>
        public override void SetAPP(CropRecordsApp App)
        {
            _App = App;

            RefreshData();
        }
        /// <summary>
        /// Saves navigation state before moving to the seed-fields view. Always returns true.
        /// </summary>
        public override bool UpButtonPressed()
        {
            _App.SaveNavigationState();
            _App.Display_SeedFields_View();


            return true;
        }
        /// <summary>
        /// Rebuilds the whole screen from NavigationState.dbinfo and CropPlantingID, so any handler
        /// that changes data can call it to resync.
        /// </summary>
        public override void RefreshData()
        {
            DBInfo MyDBInfo = _App.NavigationState.dbinfo;
            Guid CropPlantingID = _App.NavigationState.CropPlantingID;

            CropPlanting SelectedCropPlanting = new CropPlanting(_App.NavigationState.dbinfo, CropPlantingID);

            textBoxAcres.Text = SelectedCropPlanting.Acres.ToString();
            labelCropYear.Text = SelectedCropPlanting.CropYear.ToString();

            listViewCropVarieties.Items.Clear();
            // Becomes false only when seeding is complete, which disables adding new seeding jobs.
            Boolean AllowNewJobs = true;

            // so show the seeding status now 
            int PC = SelectedCropPlanting.SeedingPercentComplete;

            // For example, 100 or more shows "Seeded" in dark green, 40 shows "40% Seeded" in
            // black, and 0 or any negative value shows "Un-Seeded" in dark red.
            if ( PC >= 100 )
            {
                labelSeedingStatus.Text = "Seeded";
                labelSeedingStatus.ForeColor = System.Drawing.Color.DarkGreen;
                AllowNewJobs = false;
            }
            else if ( PC > 0 )
            {
                labelSeedingStatus.Text = PC.ToString() + "% Seeded";
                labelSeedingStatus.ForeColor = System.Drawing.Color.Black;
            }
            else
            {
                labelSeedingStatus.Text = "Un-Seeded";
                labelSeedingStatus.ForeColor = System.Drawing.Color.DarkRed;
            }


            toolStripButtonAddFieldWorkOrder.Enabled = AllowNewJobs;
            // Both lists are cleared below and the selection is lost, so these buttons start
            // disabled. listViewFieldWorkOrders_SelectedIndexChanged enables them again.
            toolStripButtonEditFieldWorkOrder.Enabled = false;
            toolStripButtonDeleteFieldWorkOrder.Enabled = false;
            toolStripButtonCancelWorkOrder.Enabled = false;

            foreach ( CropPlantingVariety Entry in CropPlantingManager.Varieties( SelectedCropPlanting ) )
            {
                String CropString = Entry.CropVariety.CropAndVarietyString;
                // The "0.#####" format keeps up to five decimals and drops trailing zeros. A rate
                // of 1.250000 with RateUnit "lb" becomes "1.25 lb".
                String RateString = Entry.Rate.ToString("0.#####") + " " + Entry.RateUnit;

                ListViewItem LViewItem = new ListViewItem( CropString );
                LViewItem.Tag = Entry;
                System.Windows.Forms.ListViewItem.ListViewSubItem SubItem = new System.Windows.Forms.ListViewItem.ListViewSubItem();
                SubItem.Text = RateString;
                LViewItem.SubItems.Add( SubItem );
                listViewCropVarieties.Items.Add( LViewItem ); 
            }

            listViewFieldWorkOrders.Items.Clear();
            // Discards the groups set up in InitializeComponent and creates new ones, so the open
            // group's heading becomes "Open" rather than "Open Jobs".
            listViewFieldWorkOrders.Groups.Clear();

            ListViewGroup Group1 = new ListViewGroup( "Open" );
            ListViewGroup Group2 = new ListViewGroup( "Completed" );
            ListViewGroup Group3 = new ListViewGroup( "Cancelled" );

            listViewFieldWorkOrders.Groups.Add( Group1 );
            listViewFieldWorkOrders.Groups.Add( Group2 );
            listViewFieldWorkOrders.Groups.Add( Group3 );

            foreach ( FieldWorkOrder entry in CropPlantingManager.FieldWorkOrdersWithSeeding( SelectedCropPlanting ) )
            {
                String WorkOrderDateString = entry.WorkOrderDate.ToLongDateString();

                Boolean OKToAdd = true;
                String StatusString = "Open";

                // These checks run in order, and the last match sets StatusString. A completed
                // entry that is also cancelled shows "Cancelled". Any matching category whose view
                // flag is off hides the row.
                if ( entry.Completed )
                {
                    StatusString = "Complete";
                    if ( !_ViewCompletedWorkOrders )
                        OKToAdd = false;
                }

                if ( entry.CompletedWithChanges )
                {
                    StatusString = "Completed With Changes";
                    if ( !_ViewCompletedWorkOrders )
                        OKToAdd = false;
                }


                if ( entry.CancelledByConsultant || entry.CancelledByFarmer )
                {
                    StatusString = "Cancelled";
                    if ( !_ViewCancelledWorkOrders )
                        OKToAdd = false;
                }

                // Manage Open Work Orders
                if ( !entry.Completed && !entry.CompletedWithChanges && !( entry.CancelledByConsultant || entry.CancelledByFarmer ) && !_ViewOpenWorkOrders )
                {
                    OKToAdd = false;
                }

                // Loads one FarmContact per work order to get the creator's name.
                FarmContact CreatedBy = new FarmContact( MyDBInfo, entry.FarmContactID );

                string CreatedByString = CreatedBy.Contact.FullName;
                string DescriptionString = entry.Description;
                string WindowString = entry.WindowText;
                string ApprovedByConsultantString = entry.ApprovedByConsultant ? "Approved" : "";
                string ApprovedByFarmerString = entry.ApprovedByFarmer ? "Approved" : "";

                ListViewItem LViewItem = new ListViewItem( WorkOrderDateString );
                // The Tag carries the FieldWorkOrder itself. The double-click, selection, delete
                // and cancel handlers read it back.
                LViewItem.Tag = entry;
                LViewItem.SubItems.Add( new ListViewItem.ListViewSubItem( LViewItem, StatusString ) );
                LViewItem.SubItems.Add( new ListViewItem.ListViewSubItem( LViewItem, CreatedByString ) );
                LViewItem.SubItems.Add( new ListViewItem.ListViewSubItem( LViewItem, DescriptionString ) );
                LViewItem.SubItems.Add( new ListViewItem.ListViewSubItem( LViewItem, WindowString ) );
                LViewItem.SubItems.Add( new ListViewItem.ListViewSubItem( LViewItem, ApprovedByConsultantString ) );
                LViewItem.SubItems.Add( new ListViewItem.ListViewSubItem( LViewItem, ApprovedByFarmerString ) );

                // Completion is checked before cancellation. An entry that is both goes in the
                // Completed group, even though its status text reads "Cancelled".
                if ( entry.Completed || entry.CompletedWithChanges )
                {
                    LViewItem.Group = Group2;
                }
                else if ( entry.CancelledByConsultant || entry.CancelledByFarmer )
                {
                    LViewItem.Group = Group3;
                }
                else
                {
                    LViewItem.Group = Group1;
                }

                // Every row is built, but filtered rows are never added, so hidden entries cannot
                // be selected.
                if ( OKToAdd )
                    listViewFieldWorkOrders.Items.Add( LViewItem );
            }
        }
        private void buttonEditCrop_Click(object sender, EventArgs e)
        {
            // Saves navigation state first, then opens the crop-plan edit sub-screen.
            _App.SaveNavigationState();
            _App.Display_CropPlanting_View( CropPlanting_View_SubScreenType.EditCrop.ToString() );
        }
        private void toolStripButtonAddFieldWorkOrder_Click(object sender, EventArgs e)
        {
            // Opens the new-seed-work-order sub-screen. The button stays disabled once seeding
            // reaches 100%.
            _App.SaveNavigationState();
            _App.Display_CropPlanting_View( CropPlanting_View_SubScreenType.NewSeedWorkOrder.ToString() );
        }

        private void listViewFieldWorkOrders_DoubleClick(object sender, EventArgs e)
        {
            // Does nothing when no row is selected. Otherwise it takes the first selected row.
            if ( listViewFieldWorkOrders.SelectedItems.Count > 0 )
            {
                FieldWorkOrder SelectedFieldWorkOrder = (FieldWorkOrder)listViewFieldWorkOrders.SelectedItems[ 0 ].Tag;

                _App.SaveNavigationState();
                // Passes the chosen work order to the edit sub-screen through NavigationState,
                // after the state is saved.
                _App.NavigationState.FieldWorkOrderID = SelectedFieldWorkOrder.FieldWorkOrderID;
                _App.Display_CropPlanting_View( CropPlanting_View_SubScreenType.EditSeedWorkOrder.ToString() );
            }
        }

        private void toolStripButtonEditFieldWorkOrder_Click(object sender, EventArgs e)
        {
            // Reuses the double-click path, so the edit button and a double-click behave the same
            // way.
            listViewFieldWorkOrders_DoubleClick( sender, e );
        }

        private void listViewCropVarieties_DoubleClick(object sender, EventArgs e)
        {
            // Opens the same crop edit screen as buttonEditCrop, whatever row is selected.
            _App.SaveNavigationState();
            _App.Display_CropPlanting_View( CropPlanting_View_SubScreenType.EditCrop.ToString() );
        }

        private void buttonEditSeedingStatus_Click(object sender, EventArgs e)
        {
            DBInfo MyDBInfo = _App.NavigationState.dbinfo;
            Guid CropPlantingID = _App.NavigationState.CropPlantingID;

            // Reloads the planting rather than reusing the one loaded in RefreshData, so the
            // dialog starts from the stored percentage.
            CropPlanting SelectedCropPlanting = new CropPlanting(_App.NavigationState.dbinfo, CropPlantingID);

            CropPlanting_SeedingStatus_Dialog frm = new CropPlanting_SeedingStatus_Dialog();

            frm.PercentComplete = SelectedCropPlanting.SeedingPercentComplete;



            // Only OK writes the new percentage and saves. Any other result leaves the planting
            // unchanged and skips the refresh.
            if ( frm.ShowDialog( _App.MainForm ) == DialogResult.OK )
            {
                SelectedCropPlanting.SeedingPercentComplete = frm.PercentComplete; 
                SelectedCropPlanting.Save();
                // Refreshing updates the status label and re-evaluates whether new jobs may be
                // added.
                RefreshData();
            }
        }

        private void openToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Toggles the flag and keeps the menu check mark in step with it. Both start true,
            // matching the Checked state set in InitializeComponent.
            _ViewOpenWorkOrders = !_ViewOpenWorkOrders;
            openToolStripMenuItem.Checked = _ViewOpenWorkOrders;
            RefreshData();
        }

        private void completedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            _ViewCompletedWorkOrders = !_ViewCompletedWorkOrders;
            completedToolStripMenuItem.Checked = _ViewCompletedWorkOrders;
            RefreshData();
        }

        private void cancelledToolStripMenuItem_Click(object sender, EventArgs e)
        {
            _ViewCancelledWorkOrders = !_ViewCancelledWorkOrders;
            cancelledToolStripMenuItem.Checked = _ViewCancelledWorkOrders;
            RefreshData();
        }

        private void listViewFieldWorkOrders_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Edit needs only a selection. Delete and cancel share one permission.
            bool AllowEdit = false;
            bool AllowDelete = false;

            if ( listViewFieldWorkOrders.SelectedItems.Count > 0 )
            {
                AllowEdit = true;
                AllowDelete = true;

                // Replaces the true set just above with the result of DeleteableByFarmContact for
                // the current contact in NavigationState.
                AllowDelete = FieldWorkOrder_Manager.DeleteableByFarmContact( (FieldWorkOrder)listViewFieldWorkOrders.SelectedItems[ 0 ].Tag, _App.NavigationState.FarmContactID );
            }

            toolStripButtonEditFieldWorkOrder.Enabled = AllowEdit;
            toolStripButtonDeleteFieldWorkOrder.Enabled = AllowDelete;
            // The cancel button uses the delete permission, so a row the contact cannot delete
            // cannot be cancelled from here either.
            toolStripButtonCancelWorkOrder.Enabled = AllowDelete;
        }

        private void toolStripButtonDeleteFieldWorkOrder_Click(object sender, EventArgs e)
        {
            if ( listViewFieldWorkOrders.SelectedItems.Count > 0 )
            {
                FieldWorkOrder SelectedFieldWorkOrder = (FieldWorkOrder)listViewFieldWorkOrders.SelectedItems[ 0 ].Tag;
                // Deletes the first selected work order without asking for confirmation, then
                // reloads the lists.
                SelectedFieldWorkOrder.Delete();
                RefreshData();
            }
        }

        private void toolStripButtonCancelWorkOrder_Click(object sender, EventArgs e)
        {
            if ( listViewFieldWorkOrders.SelectedItems.Count > 0 )
            {
                FieldWorkOrder SelectedFieldWorkOrder = (FieldWorkOrder)listViewFieldWorkOrders.SelectedItems[ 0 ].Tag;
                Guid MyFarmContactID = _App.NavigationState.FarmContactID;

                // A true result triggers a refresh. A false result leaves the list as it is and
                // shows a warning instead.
                if ( FieldWorkOrder_Manager.CancelByFarmContact( SelectedFieldWorkOrder, MyFarmContactID ) )
                {
                    RefreshData();
                }
                else
                {
                    MessageBox.Show( _App.MainForm, "Could not cancel seed work order", "Warning", MessageBoxButtons.OK );
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The designer components are released only on an explicit dispose. The base class is
            // always called afterwards.
            if ( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Lays out a fixed 200-pixel top panel for seeding status and crop details, with the
        /// work-order toolbar and list filling the bottom. It wires each handler in this class and
        /// starts all three filter items checked.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CropPlanting_Seeding_Editor));
            System.Windows.Forms.ListViewGroup listViewGroup1 = new System.Windows.Forms.ListViewGroup("Open Jobs", System.Windows.Forms.HorizontalAlignment.Left);
            System.Windows.Forms.ListViewGroup listViewGroup2 = new System.Windows.Forms.ListViewGroup("Completed", System.Windows.Forms.HorizontalAlignment.Left);
            System.Windows.Forms.ListViewGroup listViewGroup3 = new System.Windows.Forms.ListViewGroup("Cancelled", System.Windows.Forms.HorizontalAlignment.Left);
            this.splitContainerTopBottom = new System.Windows.Forms.SplitContainer();
            this.groupBoxSeedingStatus = new System.Windows.Forms.GroupBox();
            this.buttonEditSeedingStatus = new System.Windows.Forms.Button();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.panel1 = new System.Windows.Forms.Panel();
            this.labelSeedingStatus = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.labelCropYear = new System.Windows.Forms.Label();
            this.textBoxAcres = new System.Windows.Forms.TextBox();
            this.labelAcres = new System.Windows.Forms.Label();
            this.buttonEditCrop = new System.Windows.Forms.Button();
            this.listViewCropVarieties = new System.Windows.Forms.ListView();
            this.columnHeaderCrop = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderRate = new System.Windows.Forms.ColumnHeader();
            this.labelFieldWorkOrders = new System.Windows.Forms.Label();
            this.listViewFieldWorkOrders = new System.Windows.Forms.ListView();
            this.columnHeaderWorkOrderDate = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderStatus = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderCreatedBy = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderDescription = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderWindow = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderApprovedByConsultant = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderApprovedByFarmer = new System.Windows.Forms.ColumnHeader();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonAddFieldWorkOrder = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonEditFieldWorkOrder = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDeleteFieldWorkOrder = new System.Windows.Forms.ToolStripButton();
            this.toolStripDropDownButton1 = new System.Windows.Forms.ToolStripDropDownButton();
            this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.completedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cancelledToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripButtonCancelWorkOrder = new System.Windows.Forms.ToolStripButton();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerTopBottom)).BeginInit();
            this.splitContainerTopBottom.Panel1.SuspendLayout();
            this.splitContainerTopBottom.Panel2.SuspendLayout();
            this.splitContainerTopBottom.SuspendLayout();
            this.groupBoxSeedingStatus.SuspendLayout();
            this.panel1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainerTopBottom
            // 
            this.splitContainerTopBottom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerTopBottom.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainerTopBottom.IsSplitterFixed = true;
            this.splitContainerTopBottom.Location = new System.Drawing.Point(0, 0);
            this.splitContainerTopBottom.Name = "splitContainerTopBottom";
            this.splitContainerTopBottom.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainerTopBottom.Panel1.Controls.Add(this.groupBoxSeedingStatus);
            this.splitContainerTopBottom.Panel1.Controls.Add(this.groupBox1);
            this.splitContainerTopBottom.Panel1.Controls.Add(this.labelFieldWorkOrders);
            this.splitContainerTopBottom.Panel2.Controls.Add(this.listViewFieldWorkOrders);
            this.splitContainerTopBottom.Panel2.Controls.Add(this.toolStrip1);
            this.splitContainerTopBottom.Size = new System.Drawing.Size(1011, 589);
            this.splitContainerTopBottom.SplitterDistance = 200;
            this.splitContainerTopBottom.TabIndex = 0;
            // 
            // groupBoxSeedingStatus
            // 
            this.groupBoxSeedingStatus.Controls.Add(this.buttonEditSeedingStatus);
            this.groupBoxSeedingStatus.Controls.Add(this.panel1);
            this.groupBoxSeedingStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBoxSeedingStatus.Location = new System.Drawing.Point(6, 11);
            this.groupBoxSeedingStatus.Name = "groupBoxSeedingStatus";
            this.groupBoxSeedingStatus.Size = new System.Drawing.Size(311, 176);
            this.groupBoxSeedingStatus.TabIndex = 10;
            this.groupBoxSeedingStatus.TabStop = false;
            this.groupBoxSeedingStatus.Text = "Seeding Status";
            // 
            // buttonEditSeedingStatus
            // 
            this.buttonEditSeedingStatus.ImageIndex = 0;
            this.buttonEditSeedingStatus.ImageList = this.imageList1;
            this.buttonEditSeedingStatus.Location = new System.Drawing.Point(167, 27);
            this.buttonEditSeedingStatus.Name = "buttonEditSeedingStatus";
            this.buttonEditSeedingStatus.Size = new System.Drawing.Size(70, 40);
            this.buttonEditSeedingStatus.TabIndex = 1;
            this.buttonEditSeedingStatus.Text = "Edit";
            this.buttonEditSeedingStatus.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonEditSeedingStatus.UseVisualStyleBackColor = true;
            this.buttonEditSeedingStatus.Click += new System.EventHandler(this.buttonEditSeedingStatus_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "EditText1.ico");
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel1.Controls.Add(this.labelSeedingStatus);
            this.panel1.Location = new System.Drawing.Point(6, 27);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(155, 40);
            this.panel1.TabIndex = 2;
            // 
            // labelSeedingStatus
            // 
            this.labelSeedingStatus.AutoSize = true;
            this.labelSeedingStatus.Location = new System.Drawing.Point(13, 13);
            this.labelSeedingStatus.Name = "labelSeedingStatus";
            this.labelSeedingStatus.Size = new System.Drawing.Size(50, 13);
            this.labelSeedingStatus.TabIndex = 0;
            this.labelSeedingStatus.Text = "Seeded";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.labelCropYear);
            this.groupBox1.Controls.Add(this.textBoxAcres);
            this.groupBox1.Controls.Add(this.labelAcres);
            this.groupBox1.Controls.Add(this.buttonEditCrop);
            this.groupBox1.Controls.Add(this.listViewCropVarieties);
            this.groupBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox1.Location = new System.Drawing.Point(323, 11);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(427, 176);
            this.groupBox1.TabIndex = 9;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Crop";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(15, 27);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(29, 13);
            this.label2.TabIndex = 8;
            this.label2.Text = "Year";
            // 
            // labelCropYear
            // 
            this.labelCropYear.AutoSize = true;
            this.labelCropYear.Location = new System.Drawing.Point(54, 27);
            this.labelCropYear.Name = "labelCropYear";
            this.labelCropYear.Size = new System.Drawing.Size(59, 13);
            this.labelCropYear.TabIndex = 7;
            this.labelCropYear.Text = "CropYear";
            // 
            // textBoxAcres
            // 
            this.textBoxAcres.Location = new System.Drawing.Point(202, 24);
            this.textBoxAcres.Name = "textBoxAcres";
            this.textBoxAcres.ReadOnly = true;
            this.textBoxAcres.Size = new System.Drawing.Size(100, 20);
            this.textBoxAcres.TabIndex = 3;
            // 
            // labelAcres
            // 
            this.labelAcres.AutoSize = true;
            this.labelAcres.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelAcres.Location = new System.Drawing.Point(162, 27);
            this.labelAcres.Name = "labelAcres";
            this.labelAcres.Size = new System.Drawing.Size(34, 13);
            this.labelAcres.TabIndex = 2;
            this.labelAcres.Text = "Acres";
            // 
            // buttonEditCrop
            // 
            this.buttonEditCrop.Location = new System.Drawing.Point(338, 19);
            this.buttonEditCrop.Name = "buttonEditCrop";
            this.buttonEditCrop.Size = new System.Drawing.Size(75, 40);
            this.buttonEditCrop.TabIndex = 6;
            this.buttonEditCrop.Text = "Edit Crop Plan";
            this.buttonEditCrop.UseVisualStyleBackColor = true;
            this.buttonEditCrop.Click += new System.EventHandler(this.buttonEditCrop_Click);
            // 
            // listViewCropVarieties
            // 
            this.listViewCropVarieties.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderCrop,
            this.columnHeaderRate});
            this.listViewCropVarieties.FullRowSelect = true;
            this.listViewCropVarieties.Location = new System.Drawing.Point(11, 68);
            this.listViewCropVarieties.Name = "listViewCropVarieties";
            this.listViewCropVarieties.Size = new System.Drawing.Size(402, 99);
            this.listViewCropVarieties.TabIndex = 5;
            this.listViewCropVarieties.UseCompatibleStateImageBehavior = false;
            this.listViewCropVarieties.View = System.Windows.Forms.View.Details;
            this.listViewCropVarieties.DoubleClick += new System.EventHandler(this.listViewCropVarieties_DoubleClick);
            // 
            // columnHeaderCrop
            // 
            this.columnHeaderCrop.Text = "Crop";
            this.columnHeaderCrop.Width = 177;
            // 
            // columnHeaderRate
            // 
            this.columnHeaderRate.Text = "Rate";
            this.columnHeaderRate.Width = 200;
            // 
            // labelFieldWorkOrders
            // 
            this.labelFieldWorkOrders.AutoSize = true;
            this.labelFieldWorkOrders.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelFieldWorkOrders.Location = new System.Drawing.Point(3, 187);
            this.labelFieldWorkOrders.Name = "labelFieldWorkOrders";
            this.labelFieldWorkOrders.Size = new System.Drawing.Size(83, 13);
            this.labelFieldWorkOrders.TabIndex = 0;
            this.labelFieldWorkOrders.Text = "Seeding Jobs";
            // 
            // listViewFieldWorkOrders
            // 
            this.listViewFieldWorkOrders.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderWorkOrderDate,
            this.columnHeaderStatus,
            this.columnHeaderCreatedBy,
            this.columnHeaderDescription,
            this.columnHeaderWindow,
            this.columnHeaderApprovedByConsultant,
            this.columnHeaderApprovedByFarmer});
            this.listViewFieldWorkOrders.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewFieldWorkOrders.FullRowSelect = true;
            listViewGroup1.Header = "Open Jobs";
            listViewGroup1.Name = "listViewGroupOpen";
            listViewGroup2.Header = "Completed";
            listViewGroup2.Name = "listViewGroupCompleted";
            listViewGroup3.Header = "Cancelled";
            listViewGroup3.Name = "listViewGroupCancelled";
            this.listViewFieldWorkOrders.Groups.AddRange(new System.Windows.Forms.ListViewGroup[] {
            listViewGroup1,
            listViewGroup2,
            listViewGroup3});
            this.listViewFieldWorkOrders.Location = new System.Drawing.Point(0, 25);
            this.listViewFieldWorkOrders.Name = "listViewFieldWorkOrders";
            this.listViewFieldWorkOrders.Size = new System.Drawing.Size(1011, 360);
            this.listViewFieldWorkOrders.TabIndex = 1;
            this.listViewFieldWorkOrders.UseCompatibleStateImageBehavior = false;
            this.listViewFieldWorkOrders.View = System.Windows.Forms.View.Details;
            this.listViewFieldWorkOrders.SelectedIndexChanged += new System.EventHandler(this.listViewFieldWorkOrders_SelectedIndexChanged);
            this.listViewFieldWorkOrders.DoubleClick += new System.EventHandler(this.listViewFieldWorkOrders_DoubleClick);
            // 
            // columnHeaderWorkOrderDate
            // 
            this.columnHeaderWorkOrderDate.Text = "Seeding Job Date";
            this.columnHeaderWorkOrderDate.Width = 160;
            // 
            // columnHeaderStatus
            // 
            this.columnHeaderStatus.Text = "Status";
            this.columnHeaderStatus.Width = 120;
            // 
            // columnHeaderCreatedBy
            // 
            this.columnHeaderCreatedBy.Text = "Created By";
            this.columnHeaderCreatedBy.Width = 120;
            // 
            // columnHeaderDescription
            // 
            this.columnHeaderDescription.Text = "Description";
            this.columnHeaderDescription.Width = 120;
            // 
            // columnHeaderWindow
            // 
            this.columnHeaderWindow.Text = "Window";
            this.columnHeaderWindow.Width = 168;
            // 
            // columnHeaderApprovedByConsultant
            // 
            this.columnHeaderApprovedByConsultant.Text = "Consultant";
            this.columnHeaderApprovedByConsultant.Width = 100;
            // 
            // columnHeaderApprovedByFarmer
            // 
            this.columnHeaderApprovedByFarmer.Text = "Farmer";
            this.columnHeaderApprovedByFarmer.Width = 100;
            // 
            // toolStrip1
            // 
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonAddFieldWorkOrder,
            this.toolStripButtonEditFieldWorkOrder,
            this.toolStripButtonDeleteFieldWorkOrder,
            this.toolStripButtonCancelWorkOrder,
            this.toolStripDropDownButton1});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(1011, 25);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripButtonAddFieldWorkOrder
            // 
            this.toolStripButtonAddFieldWorkOrder.Image = global::DalbeZo.Properties.Resources.plus1;
            this.toolStripButtonAddFieldWorkOrder.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonAddFieldWorkOrder.Name = "toolStripButtonAddFieldWorkOrder";
            this.toolStripButtonAddFieldWorkOrder.Size = new System.Drawing.Size(76, 22);
            this.toolStripButtonAddFieldWorkOrder.Text = "Add New";
            this.toolStripButtonAddFieldWorkOrder.Click += new System.EventHandler(this.toolStripButtonAddFieldWorkOrder_Click);
            // 
            // toolStripButtonEditFieldWorkOrder
            // 
            this.toolStripButtonEditFieldWorkOrder.Image = global::DalbeZo.Properties.Resources.EditText1;
            this.toolStripButtonEditFieldWorkOrder.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonEditFieldWorkOrder.Name = "toolStripButtonEditFieldWorkOrder";
            this.toolStripButtonEditFieldWorkOrder.Size = new System.Drawing.Size(47, 22);
            this.toolStripButtonEditFieldWorkOrder.Text = "Edit";
            this.toolStripButtonEditFieldWorkOrder.Click += new System.EventHandler(this.toolStripButtonEditFieldWorkOrder_Click);
            // 
            // toolStripButtonDeleteFieldWorkOrder
            // 
            this.toolStripButtonDeleteFieldWorkOrder.Image = global::DalbeZo.Properties.Resources.cross;
            this.toolStripButtonDeleteFieldWorkOrder.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonDeleteFieldWorkOrder.Name = "toolStripButtonDeleteFieldWorkOrder";
            this.toolStripButtonDeleteFieldWorkOrder.Size = new System.Drawing.Size(60, 22);
            this.toolStripButtonDeleteFieldWorkOrder.Text = "Delete";
            this.toolStripButtonDeleteFieldWorkOrder.Click += new System.EventHandler(this.toolStripButtonDeleteFieldWorkOrder_Click);
            // 
            // toolStripDropDownButton1
            // 
            this.toolStripDropDownButton1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openToolStripMenuItem,
            this.completedToolStripMenuItem,
            this.cancelledToolStripMenuItem});
            this.toolStripDropDownButton1.Image = global::DalbeZo.Properties.Resources.flag_blue;
            this.toolStripDropDownButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButton1.Name = "toolStripDropDownButton1";
            this.toolStripDropDownButton1.Size = new System.Drawing.Size(62, 22);
            this.toolStripDropDownButton1.Text = "Filter";
            // 
            // openToolStripMenuItem
            // 
            this.openToolStripMenuItem.Checked = true;
            this.openToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            this.openToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.openToolStripMenuItem.Text = "Open";
            this.openToolStripMenuItem.Click += new System.EventHandler(this.openToolStripMenuItem_Click);
            // 
            // completedToolStripMenuItem
            // 
            this.completedToolStripMenuItem.Checked = true;
            this.completedToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.completedToolStripMenuItem.Name = "completedToolStripMenuItem";
            this.completedToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.completedToolStripMenuItem.Text = "Completed";
            this.completedToolStripMenuItem.Click += new System.EventHandler(this.completedToolStripMenuItem_Click);
            // 
            // cancelledToolStripMenuItem
            // 
            this.cancelledToolStripMenuItem.Checked = true;
            this.cancelledToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cancelledToolStripMenuItem.Name = "cancelledToolStripMenuItem";
            this.cancelledToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.cancelledToolStripMenuItem.Text = "Cancelled";
            this.cancelledToolStripMenuItem.Click += new System.EventHandler(this.cancelledToolStripMenuItem_Click);
            // 
            // toolStripButtonCancelWorkOrder
            // 
            this.toolStripButtonCancelWorkOrder.Image = global::DalbeZo.Properties.Resources.cross;
            this.toolStripButtonCancelWorkOrder.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonCancelWorkOrder.Name = "toolStripButtonCancelWorkOrder";
            this.toolStripButtonCancelWorkOrder.Size = new System.Drawing.Size(63, 22);
            this.toolStripButtonCancelWorkOrder.Text = "Cancel";
            this.toolStripButtonCancelWorkOrder.Click += new System.EventHandler(this.toolStripButtonCancelWorkOrder_Click);
            // 
            // CropPlanting_Seeding_Editor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainerTopBottom);
            this.Name = "CropPlanting_Seeding_Editor";
            this.Size = new System.Drawing.Size(1011, 589);
            this.splitContainerTopBottom.Panel1.ResumeLayout(false);
            this.splitContainerTopBottom.Panel1.PerformLayout();
            this.splitContainerTopBottom.Panel2.ResumeLayout(false);
            this.splitContainerTopBottom.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerTopBottom)).EndInit();
            this.splitContainerTopBottom.ResumeLayout(false);
            this.groupBoxSeedingStatus.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
