namespace DalbeZo.Views
{
    partial class CropPlanting_VariableRate_Editor
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.ListViewGroup listViewGroup1 = new System.Windows.Forms.ListViewGroup("Open Jobs", System.Windows.Forms.HorizontalAlignment.Left);
            System.Windows.Forms.ListViewGroup listViewGroup2 = new System.Windows.Forms.ListViewGroup("Completed", System.Windows.Forms.HorizontalAlignment.Left);
            System.Windows.Forms.ListViewGroup listViewGroup3 = new System.Windows.Forms.ListViewGroup("Cancelled", System.Windows.Forms.HorizontalAlignment.Left);
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CropPlanting_VariableRate_Editor));
            this.splitContainerTopBottom = new System.Windows.Forms.SplitContainer();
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
            this.columnHeaderWorkOrderType = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderPrescriptionFileName = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderStatus = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderCreatedBy = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderDescription = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderWindow = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderApprovedByConsultant = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderApprovedByFarmer = new System.Windows.Forms.ColumnHeader();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonAddFieldWorkOrder = new System.Windows.Forms.ToolStripDropDownButton();
            this.ToolStripMenuItemAddSeedJob = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemAddFertilizerJob = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripButtonEditFieldWorkOrder = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDeleteFieldWorkOrder = new System.Windows.Forms.ToolStripButton();
            this.toolStripDropDownButton1 = new System.Windows.Forms.ToolStripDropDownButton();
            this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.completedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cancelledToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.toolStripButtonCancelFieldWorkOrder = new System.Windows.Forms.ToolStripButton();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerTopBottom)).BeginInit();
            this.splitContainerTopBottom.Panel1.SuspendLayout();
            this.splitContainerTopBottom.Panel2.SuspendLayout();
            this.splitContainerTopBottom.SuspendLayout();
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
            // 
            // splitContainerTopBottom.Panel1
            // 
            this.splitContainerTopBottom.Panel1.Controls.Add(this.groupBox1);
            this.splitContainerTopBottom.Panel1.Controls.Add(this.labelFieldWorkOrders);
            // 
            // splitContainerTopBottom.Panel2
            // 
            this.splitContainerTopBottom.Panel2.Controls.Add(this.listViewFieldWorkOrders);
            this.splitContainerTopBottom.Panel2.Controls.Add(this.toolStrip1);
            this.splitContainerTopBottom.Size = new System.Drawing.Size(1011, 589);
            this.splitContainerTopBottom.SplitterDistance = 200;
            this.splitContainerTopBottom.TabIndex = 0;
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
            this.groupBox1.Location = new System.Drawing.Point(6, 8);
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
            this.labelFieldWorkOrders.Size = new System.Drawing.Size(110, 13);
            this.labelFieldWorkOrders.TabIndex = 0;
            this.labelFieldWorkOrders.Text = "VariableRate Jobs";
            // 
            // listViewFieldWorkOrders
            // 
            this.listViewFieldWorkOrders.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderWorkOrderDate,
            this.columnHeaderWorkOrderType,
            this.columnHeaderPrescriptionFileName,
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
            this.columnHeaderWorkOrderDate.Text = "VariableRate Job Date";
            this.columnHeaderWorkOrderDate.Width = 160;
            // 
            // columnHeaderWorkOrderType
            // 
            this.columnHeaderWorkOrderType.Text = "Job Type";
            this.columnHeaderWorkOrderType.Width = 120;
            // 
            // columnHeaderPrescriptionFileName
            // 
            this.columnHeaderPrescriptionFileName.Text = "Prescirption Filename";
            this.columnHeaderPrescriptionFileName.Width = 180;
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
            this.toolStripButtonCancelFieldWorkOrder,
            this.toolStripDropDownButton1});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(1011, 25);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripButtonAddFieldWorkOrder
            // 
            this.toolStripButtonAddFieldWorkOrder.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItemAddSeedJob,
            this.ToolStripMenuItemAddFertilizerJob});
            this.toolStripButtonAddFieldWorkOrder.Image = global::DalbeZo.Properties.Resources.plus1;
            this.toolStripButtonAddFieldWorkOrder.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonAddFieldWorkOrder.Name = "toolStripButtonAddFieldWorkOrder";
            this.toolStripButtonAddFieldWorkOrder.Size = new System.Drawing.Size(85, 22);
            this.toolStripButtonAddFieldWorkOrder.Text = "Add New";
            this.toolStripButtonAddFieldWorkOrder.Click += new System.EventHandler(this.toolStripButtonAddFieldWorkOrder_Click);
            // 
            // ToolStripMenuItemAddSeedJob
            // 
            this.ToolStripMenuItemAddSeedJob.Image = global::DalbeZo.Properties.Resources.plus1;
            this.ToolStripMenuItemAddSeedJob.Name = "ToolStripMenuItemAddSeedJob";
            this.ToolStripMenuItemAddSeedJob.Size = new System.Drawing.Size(139, 22);
            this.ToolStripMenuItemAddSeedJob.Text = "Seed Job";
            this.ToolStripMenuItemAddSeedJob.Click += new System.EventHandler(this.ToolStripMenuItemAddSeedJob_Click);
            // 
            // ToolStripMenuItemAddFertilizerJob
            // 
            this.ToolStripMenuItemAddFertilizerJob.Image = global::DalbeZo.Properties.Resources.plus1;
            this.ToolStripMenuItemAddFertilizerJob.Name = "ToolStripMenuItemAddFertilizerJob";
            this.ToolStripMenuItemAddFertilizerJob.Size = new System.Drawing.Size(139, 22);
            this.ToolStripMenuItemAddFertilizerJob.Text = "Fertilizer Job";
            this.ToolStripMenuItemAddFertilizerJob.Click += new System.EventHandler(this.ToolStripMenuItemAddFertilizerJob_Click);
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
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "EditText1.ico");
            // 
            // toolStripButtonCancelFieldWorkOrder
            // 
            this.toolStripButtonCancelFieldWorkOrder.Image = global::DalbeZo.Properties.Resources.cross;
            this.toolStripButtonCancelFieldWorkOrder.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonCancelFieldWorkOrder.Name = "toolStripButtonCancelFieldWorkOrder";
            this.toolStripButtonCancelFieldWorkOrder.Size = new System.Drawing.Size(63, 22);
            this.toolStripButtonCancelFieldWorkOrder.Text = "Cancel";
            this.toolStripButtonCancelFieldWorkOrder.Click += new System.EventHandler(this.toolStripButtonCancelFieldWorkOrder_Click);
            // 
            // CropPlanting_VariableRate_Editor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainerTopBottom);
            this.Name = "CropPlanting_VariableRate_Editor";
            this.Size = new System.Drawing.Size(1011, 589);
            this.splitContainerTopBottom.Panel1.ResumeLayout(false);
            this.splitContainerTopBottom.Panel1.PerformLayout();
            this.splitContainerTopBottom.Panel2.ResumeLayout(false);
            this.splitContainerTopBottom.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerTopBottom)).EndInit();
            this.splitContainerTopBottom.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.SplitContainer splitContainerTopBottom;
        private System.Windows.Forms.Label labelFieldWorkOrders;
        private System.Windows.Forms.ToolStrip toolStrip1;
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
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButton1;
        private System.Windows.Forms.ToolStripMenuItem openToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem completedToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem cancelledToolStripMenuItem;
        private System.Windows.Forms.ColumnHeader columnHeaderWorkOrderType;
        private System.Windows.Forms.ColumnHeader columnHeaderPrescriptionFileName;
        private System.Windows.Forms.ToolStripDropDownButton toolStripButtonAddFieldWorkOrder;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemAddSeedJob;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemAddFertilizerJob;
        private System.Windows.Forms.ToolStripButton toolStripButtonCancelFieldWorkOrder;
    }
}
