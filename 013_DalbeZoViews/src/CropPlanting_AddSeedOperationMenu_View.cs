/*
 * A WinForms control offering three ways to record seeding on the field work order selected in the
 * app's navigation state, plus a Cancel button. SetAPP stores the app object and calls
 * RefreshData, which enables one of two buttons depending on whether the order already has field
 * operations. Each click handler reads the database info and IDs from navigation state, builds a
 * fresh FieldWorkOrder, records the result, and then asks the app to show another crop planting
 * subscreen. SetAPP must be called before any refresh or click, because every path reads through
 * _App.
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
    /// This View is used to choose how a seed operation is added to a field work order
    /// </summary>
    public class CropPlanting_AddSeedOperationMenu_View : CropPlanting_UserControl
    {
        /// <summary>
        /// Stays null until SetAPP runs; the constructor never assigns it.
        /// </summary>
        private CropRecordsApp _App;
        private IContainer components;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn5;
        private ToolStrip miniToolStrip;
        private ToolStripButton toolStripButtonAddFertilizer;
        private ToolStripButton toolStripButtonEditFertilizer;
        private ToolStripButton toolStripButtonDeleteFertilizer;
        private System.Windows.Forms.Button buttonCancel;
        private ToolStrip toolStrip3;
        private Button buttonSeededAsRecommended;
        private Label labelAddFieldOperation;
        private Button buttonSeededWithChanges;
        private Button buttonSeededRemainingAcres;

        #region  [  Private Variables  ]
        private Guid _FarmContactID = Guid.Empty;


        #endregion

        //!  Set Application
        public override void SetAPP(CropRecordsApp App)
        {
            // _App must be set before RefreshData runs, since every handler and RefreshData read
            // navigation state through it.
            _App = App;
            RefreshData();
        }

        public CropPlanting_AddSeedOperationMenu_View()
        {
            // Only builds the controls; nothing is loaded until SetAPP calls RefreshData.
            InitializeComponent();
        }

        public override void RefreshData()
        {
            DBInfo di = _App.NavigationState.dbinfo;

            Guid fieldWorkOrderID = _App.NavigationState.FieldWorkOrderID;
            FieldWorkOrder fw = new FieldWorkOrder(di, fieldWorkOrderID);

            // The count is read fresh from a newly built FieldWorkOrder each time, so the buttons
            // follow the operations stored when RefreshData runs.
            int operationCnt = FieldWorkOrder_Manager.FieldOperations(fw).Count;
            // isVis is true only when the order has no operations. For example, 0 operations
            // enables "As Recommended" and disables "Remaining Acres", while 2 operations reverses
            // both. The two buttons are always in opposite states, and "With Changes" is never
            // touched here.
            bool isVis = operationCnt > 0 ? false : true;

            this.buttonSeededAsRecommended.Enabled = isVis;
            this.buttonSeededRemainingAcres.Enabled = !isVis;

        }

        #region  Events
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // Leaves without writing anything; the subscreen is named by the enum value's string
            // form.
            _App.Display_CropPlanting_View(CropPlanting_View_SubScreenType.EditSeedWorkOrder.ToString());
        }

        private void buttonSeededAsRecommended_Click(object sender, EventArgs e)
        {
            DBInfo di = _App.NavigationState.dbinfo;
            Guid farmContactID = _App.NavigationState.FarmContactID;

            Guid fieldWorkOrderID = _App.NavigationState.FieldWorkOrderID;
            FieldWorkOrder fw = new FieldWorkOrder(di, fieldWorkOrderID);

            // Records the whole order as seeded as recommended, for the farm contact taken from
            // navigation state.
            fw.CompletedWorkOrderAsRecommended(farmContactID, Guid.Empty);

            _App.Display_CropPlanting_View(CropPlanting_View_SubScreenType.EditSeedWorkOrder.ToString());
        }

        private void buttonSeededWithChanges_Click(object sender, EventArgs e)
        {
            // Writes nothing here; the next screen takes the changed seed details.
            _App.Display_CropPlanting_View(CropPlanting_View_SubScreenType.NewSeedOperation.ToString());
        }

        private void buttonSeededRemainingAcres_Click(object sender, EventArgs e)
        {
            DBInfo di = _App.NavigationState.dbinfo;

            Guid fieldWorkOrderID = _App.NavigationState.FieldWorkOrderID;
            FieldWorkOrder fw = new FieldWorkOrder(di, fieldWorkOrderID);

            Guid farmContactID = _App.NavigationState.FarmContactID;
            // Unlike the as-recommended path, this goes through the manager and passes only the
            // farm contact.
            FieldWorkOrder_Manager.CompletedWorkOrderRemainingAcresAsRecommended(fw, farmContactID);

            _App.Display_CropPlanting_View(CropPlanting_View_SubScreenType.EditSeedWorkOrder.ToString());
        }
        #endregion

        #region [ System Code ]
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Child components are released only on an explicit dispose, and the base dispose runs
            // in both cases.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(CropPlanting_AddSeedOperationMenu_View));
            this.dataGridViewTextBoxColumn1 = new DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn4 = new DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn5 = new DataGridViewTextBoxColumn();
            this.miniToolStrip = new ToolStrip();
            this.toolStripButtonAddFertilizer = new ToolStripButton();
            this.toolStripButtonEditFertilizer = new ToolStripButton();
            this.toolStripButtonDeleteFertilizer = new ToolStripButton();
            this.buttonCancel = new Button();
            this.toolStrip3 = new ToolStrip();
            this.buttonSeededAsRecommended = new Button();
            this.labelAddFieldOperation = new Label();
            this.buttonSeededWithChanges = new Button();
            this.buttonSeededRemainingAcres = new Button();
            this.toolStrip3.SuspendLayout();
            this.SuspendLayout();

            this.dataGridViewTextBoxColumn1.DataPropertyName = "Crop";
            this.dataGridViewTextBoxColumn1.HeaderText = "Crop";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.DataPropertyName = "Rate";
            this.dataGridViewTextBoxColumn2.HeaderText = "Rate";
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            // 
            // dataGridViewTextBoxColumn3
            // 
            this.dataGridViewTextBoxColumn3.DataPropertyName = "RateUnit";
            this.dataGridViewTextBoxColumn3.HeaderText = "Rate Unit";
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            // 
            // dataGridViewTextBoxColumn4
            // 
            this.dataGridViewTextBoxColumn4.DataPropertyName = "TotalRequired";
            this.dataGridViewTextBoxColumn4.HeaderText = "Total Required";
            this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
            this.dataGridViewTextBoxColumn4.Width = 120;
            // 
            // dataGridViewTextBoxColumn5
            // 
            this.dataGridViewTextBoxColumn5.DataPropertyName = "TotalRequiredUnit";
            this.dataGridViewTextBoxColumn5.HeaderText = "Total Required Unit";
            this.dataGridViewTextBoxColumn5.Name = "dataGridViewTextBoxColumn5";
            this.dataGridViewTextBoxColumn5.Width = 150;
            // 
            // miniToolStrip
            // 
            this.miniToolStrip.AutoSize = false;
            this.miniToolStrip.CanOverflow = false;
            this.miniToolStrip.Dock = DockStyle.None;
            this.miniToolStrip.GripStyle = ToolStripGripStyle.Hidden;
            this.miniToolStrip.Location = new Point(0, 0);
            this.miniToolStrip.Name = "miniToolStrip";
            this.miniToolStrip.Size = new Size(680, 25);
            this.miniToolStrip.TabIndex = 16;
            // 
            // toolStripButtonAddFertilizer
            // 
            this.toolStripButtonAddFertilizer.Image = global::DalbeZo.Properties.Resources.plus1;
            this.toolStripButtonAddFertilizer.ImageTransparentColor = global::System.Drawing.Color.Magenta;
            this.toolStripButtonAddFertilizer.Name = "toolStripButtonAddFertilizer";
            this.toolStripButtonAddFertilizer.Size = new Size(49, 22);
            this.toolStripButtonAddFertilizer.Text = "Add";
            // 
            // toolStripButtonEditFertilizer
            // 
            this.toolStripButtonEditFertilizer.Image = ((Image)(resources.GetObject("toolStripButtonEditFertilizer.Image")));
            this.toolStripButtonEditFertilizer.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonEditFertilizer.Name = "toolStripButtonEditFertilizer";
            this.toolStripButtonEditFertilizer.Size = new Size(47, 22);
            this.toolStripButtonEditFertilizer.Text = "Edit";
            // 
            // toolStripButtonDeleteFertilizer
            // 
            this.toolStripButtonDeleteFertilizer.Image = global::DalbeZo.Properties.Resources.cross;
            this.toolStripButtonDeleteFertilizer.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonDeleteFertilizer.Name = "toolStripButtonDeleteFertilizer";
            this.toolStripButtonDeleteFertilizer.Size = new Size(60, 22);
            this.toolStripButtonDeleteFertilizer.Text = "Delete";
            // 
            // buttonCancel
            // 
            this.buttonCancel.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.buttonCancel.Location = new Point(31, 258);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(218, 62);
            this.buttonCancel.TabIndex = 16;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
            // 
            // toolStrip3
            // 
            this.toolStrip3.Dock = DockStyle.Fill;
            this.toolStrip3.GripStyle = ToolStripGripStyle.Hidden;
            this.toolStrip3.Items.AddRange(new ToolStripItem[] {
            this.toolStripButtonAddFertilizer,
            this.toolStripButtonEditFertilizer,
            this.toolStripButtonDeleteFertilizer});
            this.toolStrip3.Location = new Point(0, 266);
            this.toolStrip3.Name = "toolStrip3";
            this.toolStrip3.Size = new Size(680, 25);
            this.toolStrip3.TabIndex = 16;
            this.toolStrip3.Text = "toolStrip3";
            // 
            // buttonSeededAsRecommended
            // 
            this.buttonSeededAsRecommended.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.buttonSeededAsRecommended.Location = new Point(31, 54);
            this.buttonSeededAsRecommended.Name = "buttonSeededAsRecommended";
            this.buttonSeededAsRecommended.Size = new Size(218, 62);
            this.buttonSeededAsRecommended.TabIndex = 17;
            this.buttonSeededAsRecommended.Text = "Seeded Job As Recommended";
            this.buttonSeededAsRecommended.UseVisualStyleBackColor = true;
            this.buttonSeededAsRecommended.Click += new EventHandler(this.buttonSeededAsRecommended_Click);
            // 
            // labelAddFieldOperation
            // 
            this.labelAddFieldOperation.AutoSize = true;
            this.labelAddFieldOperation.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.labelAddFieldOperation.Location = new Point(68, 14);
            this.labelAddFieldOperation.Name = "labelAddFieldOperation";
            this.labelAddFieldOperation.Size = new Size(121, 13);
            this.labelAddFieldOperation.TabIndex = 18;
            this.labelAddFieldOperation.Text = "Add Seed Operation";
            // 
            // buttonSeededWithChanges
            // 
            this.buttonSeededWithChanges.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.buttonSeededWithChanges.Location = new Point(31, 190);
            this.buttonSeededWithChanges.Name = "buttonSeededWithChanges";
            this.buttonSeededWithChanges.Size = new Size(218, 62);
            this.buttonSeededWithChanges.TabIndex = 19;
            this.buttonSeededWithChanges.Text = "Seeded With Changes";
            this.buttonSeededWithChanges.UseVisualStyleBackColor = true;
            this.buttonSeededWithChanges.Click += new EventHandler(this.buttonSeededWithChanges_Click);
            // 
            // buttonSeededRemainingAcres
            // 
            this.buttonSeededRemainingAcres.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.buttonSeededRemainingAcres.Location = new Point(31, 122);
            this.buttonSeededRemainingAcres.Name = "buttonSeededRemainingAcres";
            this.buttonSeededRemainingAcres.Size = new Size(218, 62);
            this.buttonSeededRemainingAcres.TabIndex = 20;
            this.buttonSeededRemainingAcres.Text = "Seeded Remaining Acres";
            this.buttonSeededRemainingAcres.UseVisualStyleBackColor = true;
            this.buttonSeededRemainingAcres.Click += new EventHandler(this.buttonSeededRemainingAcres_Click);
            // 
            // CropPlanting_AddSeedOperationMenu_View
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.AutoScroll = true;
            this.Controls.Add(this.buttonSeededRemainingAcres);
            this.Controls.Add(this.buttonSeededWithChanges);
            this.Controls.Add(this.labelAddFieldOperation);
            this.Controls.Add(this.buttonSeededAsRecommended);
            this.Controls.Add(this.buttonCancel);
            this.Name = "CropPlanting_AddFieldOperationMenu_View";
            this.Size = new Size(357, 386);
            this.toolStrip3.ResumeLayout(false);
            this.toolStrip3.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
        #endregion

    }
}
