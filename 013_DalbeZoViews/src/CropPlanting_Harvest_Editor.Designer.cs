namespace DalbeZo.Views
{
    partial class CropPlanting_Harvest_Editor
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CropPlanting_Harvest_Editor));
            this.splitContainerTopBottom = new System.Windows.Forms.SplitContainer();
            this.groupBoxHarvestStatus = new System.Windows.Forms.GroupBox();
            this.buttonEditHarvestStatus = new System.Windows.Forms.Button();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.panel1 = new System.Windows.Forms.Panel();
            this.labelHarvestStatus = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.labelCropYear = new System.Windows.Forms.Label();
            this.textBoxAcres = new System.Windows.Forms.TextBox();
            this.labelAcres = new System.Windows.Forms.Label();
            this.buttonEditCrop = new System.Windows.Forms.Button();
            this.listViewCropVarieties = new System.Windows.Forms.ListView();
            this.columnHeaderCrop = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderRate = new System.Windows.Forms.ColumnHeader();
            this.panelJobs = new System.Windows.Forms.Panel();
            this.listViewHarvestWorkOrders = new System.Windows.Forms.ListView();
            this.columnHeaderWorkOrderDate = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderStatus = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderCreatedBy = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderDescription = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderWindow = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderApprovedByConsultant = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderApprovedByFarmer = new System.Windows.Forms.ColumnHeader();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonAddHarvestWorkOrder = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonEditHarvestWorkOrder = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDeleteHarvestWorkOrder = new System.Windows.Forms.ToolStripButton();
            this.toolStripDropDownButton1 = new System.Windows.Forms.ToolStripDropDownButton();
            this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.completedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cancelledToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.panelHarvestJobsHeading = new System.Windows.Forms.Panel();
            this.labelHarvestWorkOrders = new System.Windows.Forms.Label();
            this.panelYields = new System.Windows.Forms.Panel();
            this.cropPlantingYield_Editor1 = new DalbeZo.Views.CropPlantingYield_Editor();
            this.toolStripButtonCancelHarvestWorkOrder = new System.Windows.Forms.ToolStripButton();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerTopBottom)).BeginInit();
            this.splitContainerTopBottom.Panel1.SuspendLayout();
            this.splitContainerTopBottom.Panel2.SuspendLayout();
            this.splitContainerTopBottom.SuspendLayout();
            this.groupBoxHarvestStatus.SuspendLayout();
            this.panel1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.panelJobs.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.panelHarvestJobsHeading.SuspendLayout();
            this.panelYields.SuspendLayout();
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
            // 
            // splitContainerTopBottom.Panel1
            // 
            this.splitContainerTopBottom.Panel1.Controls.Add(this.groupBoxHarvestStatus);
            this.splitContainerTopBottom.Panel1.Controls.Add(this.groupBox1);
            // 
            // splitContainerTopBottom.Panel2
            // 
            this.splitContainerTopBottom.Panel2.Controls.Add(this.panelJobs);
            this.splitContainerTopBottom.Panel2.Controls.Add(this.panelYields);
            this.splitContainerTopBottom.Size = new System.Drawing.Size(1011, 589);
            this.splitContainerTopBottom.SplitterDistance = 152;
            this.splitContainerTopBottom.TabIndex = 0;
            // 
            // groupBoxHarvestStatus
            // 
            this.groupBoxHarvestStatus.Controls.Add(this.buttonEditHarvestStatus);
            this.groupBoxHarvestStatus.Controls.Add(this.panel1);
            this.groupBoxHarvestStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBoxHarvestStatus.Location = new System.Drawing.Point(6, 3);
            this.groupBoxHarvestStatus.Name = "groupBoxHarvestStatus";
            this.groupBoxHarvestStatus.Size = new System.Drawing.Size(311, 145);
            this.groupBoxHarvestStatus.TabIndex = 11;
            this.groupBoxHarvestStatus.TabStop = false;
            this.groupBoxHarvestStatus.Text = "Harvest Status";
            // 
            // buttonEditHarvestStatus
            // 
            this.buttonEditHarvestStatus.ImageKey = "EditText1.ico";
            this.buttonEditHarvestStatus.ImageList = this.imageList1;
            this.buttonEditHarvestStatus.Location = new System.Drawing.Point(167, 27);
            this.buttonEditHarvestStatus.Name = "buttonEditHarvestStatus";
            this.buttonEditHarvestStatus.Size = new System.Drawing.Size(70, 40);
            this.buttonEditHarvestStatus.TabIndex = 1;
            this.buttonEditHarvestStatus.Text = "Edit";
            this.buttonEditHarvestStatus.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonEditHarvestStatus.UseVisualStyleBackColor = true;
            this.buttonEditHarvestStatus.Click += new System.EventHandler(this.buttonEditHarvestStatus_Click);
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
            this.panel1.Controls.Add(this.labelHarvestStatus);
            this.panel1.Location = new System.Drawing.Point(6, 27);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(155, 40);
            this.panel1.TabIndex = 2;
            // 
            // labelHarvestStatus
            // 
            this.labelHarvestStatus.AutoSize = true;
            this.labelHarvestStatus.Location = new System.Drawing.Point(13, 13);
            this.labelHarvestStatus.Name = "labelHarvestStatus";
            this.labelHarvestStatus.Size = new System.Drawing.Size(65, 13);
            this.labelHarvestStatus.TabIndex = 0;
            this.labelHarvestStatus.Text = "Harvested";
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
            this.groupBox1.Location = new System.Drawing.Point(323, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(427, 145);
            this.groupBox1.TabIndex = 10;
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
            this.buttonEditCrop.Location = new System.Drawing.Point(338, 13);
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
            this.listViewCropVarieties.Location = new System.Drawing.Point(11, 59);
            this.listViewCropVarieties.Name = "listViewCropVarieties";
            this.listViewCropVarieties.Size = new System.Drawing.Size(402, 77);
            this.listViewCropVarieties.TabIndex = 5;
            this.listViewCropVarieties.UseCompatibleStateImageBehavior = false;
            this.listViewCropVarieties.View = System.Windows.Forms.View.Details;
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
            // panelJobs
            // 
            this.panelJobs.Controls.Add(this.listViewHarvestWorkOrders);
            this.panelJobs.Controls.Add(this.toolStrip1);
            this.panelJobs.Controls.Add(this.panelHarvestJobsHeading);
            this.panelJobs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelJobs.Location = new System.Drawing.Point(0, 112);
            this.panelJobs.Name = "panelJobs";
            this.panelJobs.Size = new System.Drawing.Size(1011, 321);
            this.panelJobs.TabIndex = 2;
            // 
            // listViewHarvestWorkOrders
            // 
            this.listViewHarvestWorkOrders.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderWorkOrderDate,
            this.columnHeaderStatus,
            this.columnHeaderCreatedBy,
            this.columnHeaderDescription,
            this.columnHeaderWindow,
            this.columnHeaderApprovedByConsultant,
            this.columnHeaderApprovedByFarmer});
            this.listViewHarvestWorkOrders.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewHarvestWorkOrders.FullRowSelect = true;
            this.listViewHarvestWorkOrders.Location = new System.Drawing.Point(0, 43);
            this.listViewHarvestWorkOrders.Name = "listViewHarvestWorkOrders";
            this.listViewHarvestWorkOrders.Size = new System.Drawing.Size(1011, 278);
            this.listViewHarvestWorkOrders.TabIndex = 1;
            this.listViewHarvestWorkOrders.UseCompatibleStateImageBehavior = false;
            this.listViewHarvestWorkOrders.View = System.Windows.Forms.View.Details;
            this.listViewHarvestWorkOrders.DoubleClick += new System.EventHandler(this.listViewHarvestWorkOrders_DoubleClick);
            // 
            // columnHeaderWorkOrderDate
            // 
            this.columnHeaderWorkOrderDate.Text = "Harvest Job Date";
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
            this.toolStripButtonAddHarvestWorkOrder,
            this.toolStripButtonEditHarvestWorkOrder,
            this.toolStripButtonDeleteHarvestWorkOrder,
            this.toolStripButtonCancelHarvestWorkOrder,
            this.toolStripDropDownButton1});
            this.toolStrip1.Location = new System.Drawing.Point(0, 18);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(1011, 25);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripButtonAddHarvestWorkOrder
            // 
            this.toolStripButtonAddHarvestWorkOrder.Image = global::DalbeZo.Properties.Resources.plus1;
            this.toolStripButtonAddHarvestWorkOrder.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonAddHarvestWorkOrder.Name = "toolStripButtonAddHarvestWorkOrder";
            this.toolStripButtonAddHarvestWorkOrder.Size = new System.Drawing.Size(76, 22);
            this.toolStripButtonAddHarvestWorkOrder.Text = "Add New";
            this.toolStripButtonAddHarvestWorkOrder.Click += new System.EventHandler(this.toolStripButtonAddHarvestWorkOrder_Click);
            // 
            // toolStripButtonEditHarvestWorkOrder
            // 
            this.toolStripButtonEditHarvestWorkOrder.Image = global::DalbeZo.Properties.Resources.EditText1;
            this.toolStripButtonEditHarvestWorkOrder.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonEditHarvestWorkOrder.Name = "toolStripButtonEditHarvestWorkOrder";
            this.toolStripButtonEditHarvestWorkOrder.Size = new System.Drawing.Size(47, 22);
            this.toolStripButtonEditHarvestWorkOrder.Text = "Edit";
            this.toolStripButtonEditHarvestWorkOrder.Click += new System.EventHandler(this.toolStripButtonEditHarvestWorkOrder_Click);
            // 
            // toolStripButtonDeleteHarvestWorkOrder
            // 
            this.toolStripButtonDeleteHarvestWorkOrder.Image = global::DalbeZo.Properties.Resources.cross;
            this.toolStripButtonDeleteHarvestWorkOrder.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonDeleteHarvestWorkOrder.Name = "toolStripButtonDeleteHarvestWorkOrder";
            this.toolStripButtonDeleteHarvestWorkOrder.Size = new System.Drawing.Size(60, 22);
            this.toolStripButtonDeleteHarvestWorkOrder.Text = "Delete";
            this.toolStripButtonDeleteHarvestWorkOrder.Click += new System.EventHandler(this.toolStripButtonDeleteHarvestWorkOrder_Click);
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
            this.openToolStripMenuItem.Size = new System.Drawing.Size(133, 22);
            this.openToolStripMenuItem.Text = "Open";
            this.openToolStripMenuItem.Click += new System.EventHandler(this.openToolStripMenuItem_Click);
            // 
            // completedToolStripMenuItem
            // 
            this.completedToolStripMenuItem.Checked = true;
            this.completedToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.completedToolStripMenuItem.Name = "completedToolStripMenuItem";
            this.completedToolStripMenuItem.Size = new System.Drawing.Size(133, 22);
            this.completedToolStripMenuItem.Text = "Completed";
            this.completedToolStripMenuItem.Click += new System.EventHandler(this.completedToolStripMenuItem_Click);
            // 
            // cancelledToolStripMenuItem
            // 
            this.cancelledToolStripMenuItem.Checked = true;
            this.cancelledToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cancelledToolStripMenuItem.Name = "cancelledToolStripMenuItem";
            this.cancelledToolStripMenuItem.Size = new System.Drawing.Size(133, 22);
            this.cancelledToolStripMenuItem.Text = "Cancelled";
            this.cancelledToolStripMenuItem.Click += new System.EventHandler(this.cancelledToolStripMenuItem_Click);
            // 
            // panelHarvestJobsHeading
            // 
            this.panelHarvestJobsHeading.Controls.Add(this.labelHarvestWorkOrders);
            this.panelHarvestJobsHeading.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelHarvestJobsHeading.Location = new System.Drawing.Point(0, 0);
            this.panelHarvestJobsHeading.Name = "panelHarvestJobsHeading";
            this.panelHarvestJobsHeading.Size = new System.Drawing.Size(1011, 18);
            this.panelHarvestJobsHeading.TabIndex = 2;
            // 
            // labelHarvestWorkOrders
            // 
            this.labelHarvestWorkOrders.AutoSize = true;
            this.labelHarvestWorkOrders.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelHarvestWorkOrders.Location = new System.Drawing.Point(3, 3);
            this.labelHarvestWorkOrders.Name = "labelHarvestWorkOrders";
            this.labelHarvestWorkOrders.Size = new System.Drawing.Size(81, 13);
            this.labelHarvestWorkOrders.TabIndex = 0;
            this.labelHarvestWorkOrders.Text = "Harvest Jobs";
            // 
            // panelYields
            // 
            this.panelYields.Controls.Add(this.cropPlantingYield_Editor1);
            this.panelYields.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelYields.Location = new System.Drawing.Point(0, 0);
            this.panelYields.Name = "panelYields";
            this.panelYields.Size = new System.Drawing.Size(1011, 112);
            this.panelYields.TabIndex = 3;
            // 
            // cropPlantingYield_Editor1
            // 
            this.cropPlantingYield_Editor1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cropPlantingYield_Editor1.Location = new System.Drawing.Point(0, 0);
            this.cropPlantingYield_Editor1.Name = "cropPlantingYield_Editor1";
            this.cropPlantingYield_Editor1.Size = new System.Drawing.Size(1011, 112);
            this.cropPlantingYield_Editor1.TabIndex = 0;
            // 
            // toolStripButtonCancelHarvestWorkOrder
            // 
            this.toolStripButtonCancelHarvestWorkOrder.Image = global::DalbeZo.Properties.Resources.cross;
            this.toolStripButtonCancelHarvestWorkOrder.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonCancelHarvestWorkOrder.Name = "toolStripButtonCancelHarvestWorkOrder";
            this.toolStripButtonCancelHarvestWorkOrder.Size = new System.Drawing.Size(63, 22);
            this.toolStripButtonCancelHarvestWorkOrder.Text = "Cancel";
            this.toolStripButtonCancelHarvestWorkOrder.Click += new System.EventHandler(this.toolStripButtonCancelHarvestWorkOrder_Click);
            // 
            // CropPlanting_Harvest_Editor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainerTopBottom);
            this.Name = "CropPlanting_Harvest_Editor";
            this.Size = new System.Drawing.Size(1011, 589);
            this.splitContainerTopBottom.Panel1.ResumeLayout(false);
            this.splitContainerTopBottom.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerTopBottom)).EndInit();
            this.splitContainerTopBottom.ResumeLayout(false);
            this.groupBoxHarvestStatus.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.panelJobs.ResumeLayout(false);
            this.panelJobs.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.panelHarvestJobsHeading.ResumeLayout(false);
            this.panelHarvestJobsHeading.PerformLayout();
            this.panelYields.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.SplitContainer splitContainerTopBottom;
        private System.Windows.Forms.Label labelHarvestWorkOrders;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton toolStripButtonAddHarvestWorkOrder;
        private System.Windows.Forms.ToolStripButton toolStripButtonDeleteHarvestWorkOrder;
        private System.Windows.Forms.ListView listViewHarvestWorkOrders;
        private System.Windows.Forms.ColumnHeader columnHeaderCreatedBy;
        private System.Windows.Forms.ColumnHeader columnHeaderDescription;
        private System.Windows.Forms.ColumnHeader columnHeaderWindow;
        private System.Windows.Forms.ColumnHeader columnHeaderStatus;
        private System.Windows.Forms.ColumnHeader columnHeaderWorkOrderDate;
        private System.Windows.Forms.ToolStripButton toolStripButtonEditHarvestWorkOrder;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label labelCropYear;
        private System.Windows.Forms.TextBox textBoxAcres;
        private System.Windows.Forms.Label labelAcres;
        private System.Windows.Forms.Button buttonEditCrop;
        private System.Windows.Forms.ListView listViewCropVarieties;
        private System.Windows.Forms.ColumnHeader columnHeaderCrop;
        private System.Windows.Forms.ColumnHeader columnHeaderRate;
        private System.Windows.Forms.GroupBox groupBoxHarvestStatus;
        private System.Windows.Forms.Button buttonEditHarvestStatus;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label labelHarvestStatus;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ColumnHeader columnHeaderApprovedByConsultant;
        private System.Windows.Forms.ColumnHeader columnHeaderApprovedByFarmer;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButton1;
        private System.Windows.Forms.ToolStripMenuItem openToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem completedToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem cancelledToolStripMenuItem;
        private System.Windows.Forms.Panel panelJobs;
        private System.Windows.Forms.Panel panelHarvestJobsHeading;
        private System.Windows.Forms.Panel panelYields;
        private CropPlantingYield_Editor cropPlantingYield_Editor1;
        private System.Windows.Forms.ToolStripButton toolStripButtonCancelHarvestWorkOrder;
    }
}
