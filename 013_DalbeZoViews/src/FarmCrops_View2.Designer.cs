namespace DalbeZo.Views
{
    partial class FarmCrops_View2
    {
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FarmCrops_View2));
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonEditFieldsAndCrops = new System.Windows.Forms.ToolStripButton();
            this.toolStripComboBoxCropYear = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripButtonPrintCrops = new System.Windows.Forms.ToolStripDropDownButton();
            this.cropPlantingReportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cropPlantingReportWithOwnershipToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripLabelAcres = new System.Windows.Forms.ToolStripLabel();
            this.listViewFieldList = new System.Windows.Forms.ListView();
            this.columnHeaderCropYear = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderFieldName = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderLandLocation = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderNominalAcres = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderGPSAcres = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderCurrentCrop = new System.Windows.Forms.ColumnHeader();
            this.panelHeader = new System.Windows.Forms.Panel();
            this.splitContainerHeaderLeftRight = new System.Windows.Forms.SplitContainer();
            this.labelCrops = new System.Windows.Forms.Label();
            this.toolStrip1.SuspendLayout();
            this.panelHeader.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerHeaderLeftRight)).BeginInit();
            this.splitContainerHeaderLeftRight.Panel1.SuspendLayout();
            this.splitContainerHeaderLeftRight.Panel2.SuspendLayout();
            this.splitContainerHeaderLeftRight.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonEditFieldsAndCrops,
            this.toolStripComboBoxCropYear,
            this.toolStripButtonPrintCrops,
            this.toolStripLabelAcres});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(984, 25);
            this.toolStrip1.TabIndex = 1;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripButtonEditFieldsAndCrops
            // 
            this.toolStripButtonEditFieldsAndCrops.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonEditFieldsAndCrops.Image")));
            this.toolStripButtonEditFieldsAndCrops.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonEditFieldsAndCrops.Name = "toolStripButtonEditFieldsAndCrops";
            this.toolStripButtonEditFieldsAndCrops.Size = new System.Drawing.Size(120, 22);
            this.toolStripButtonEditFieldsAndCrops.Text = "Edit Fields/Crops";
            this.toolStripButtonEditFieldsAndCrops.Click += new System.EventHandler(this.toolStripButtonEditFieldsAndCrops_Click);
            // 
            // toolStripComboBoxCropYear
            // 
            this.toolStripComboBoxCropYear.Name = "toolStripComboBoxCropYear";
            this.toolStripComboBoxCropYear.Size = new System.Drawing.Size(121, 25);
            this.toolStripComboBoxCropYear.TextChanged += new System.EventHandler(this.toolStripComboBoxCropYear_TextChanged);
            // 
            // toolStripButtonPrintCrops
            // 
            this.toolStripButtonPrintCrops.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cropPlantingReportToolStripMenuItem,
            this.cropPlantingReportWithOwnershipToolStripMenuItem});
            this.toolStripButtonPrintCrops.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonPrintCrops.Name = "toolStripButtonPrintCrops";
            this.toolStripButtonPrintCrops.Size = new System.Drawing.Size(60, 22);
            this.toolStripButtonPrintCrops.Text = "Reports";
            this.toolStripButtonPrintCrops.Click += new System.EventHandler(this.toolStripButtonPrintCrops_Click);
            // 
            // cropPlantingReportToolStripMenuItem
            // 
            this.cropPlantingReportToolStripMenuItem.Name = "cropPlantingReportToolStripMenuItem";
            this.cropPlantingReportToolStripMenuItem.Size = new System.Drawing.Size(273, 22);
            this.cropPlantingReportToolStripMenuItem.Text = "Crop Planting Report";
            this.cropPlantingReportToolStripMenuItem.Click += new System.EventHandler(this.cropPlantingReportToolStripMenuItem_Click);
            // 
            // cropPlantingReportWithOwnershipToolStripMenuItem
            // 
            this.cropPlantingReportWithOwnershipToolStripMenuItem.Name = "cropPlantingReportWithOwnershipToolStripMenuItem";
            this.cropPlantingReportWithOwnershipToolStripMenuItem.Size = new System.Drawing.Size(273, 22);
            this.cropPlantingReportWithOwnershipToolStripMenuItem.Text = "Crop Planting Report With Ownership";
            this.cropPlantingReportWithOwnershipToolStripMenuItem.Click += new System.EventHandler(this.cropPlantingReportWithOwnershipToolStripMenuItem_Click);
            // 
            // toolStripLabelAcres
            // 
            this.toolStripLabelAcres.Name = "toolStripLabelAcres";
            this.toolStripLabelAcres.Size = new System.Drawing.Size(86, 22);
            this.toolStripLabelAcres.Text = "toolStripLabel1";
            // 
            // listViewFieldList
            // 
            this.listViewFieldList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderCropYear,
            this.columnHeaderFieldName,
            this.columnHeaderLandLocation,
            this.columnHeaderNominalAcres,
            this.columnHeaderGPSAcres,
            this.columnHeaderCurrentCrop});
            this.listViewFieldList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewFieldList.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.listViewFieldList.FullRowSelect = true;
            this.listViewFieldList.HideSelection = false;
            this.listViewFieldList.Location = new System.Drawing.Point(0, 25);
            this.listViewFieldList.Name = "listViewFieldList";
            this.listViewFieldList.Size = new System.Drawing.Size(1138, 685);
            this.listViewFieldList.TabIndex = 0;
            this.listViewFieldList.UseCompatibleStateImageBehavior = false;
            this.listViewFieldList.View = System.Windows.Forms.View.Details;
            this.listViewFieldList.DoubleClick += new System.EventHandler(this.listViewFieldList_DoubleClick);
            // 
            // columnHeaderCropYear
            // 
            this.columnHeaderCropYear.Text = "Year";
            // 
            // columnHeaderFieldName
            // 
            this.columnHeaderFieldName.Text = "FieldName";
            this.columnHeaderFieldName.Width = 280;
            // 
            // columnHeaderLandLocation
            // 
            this.columnHeaderLandLocation.Text = "Land location";
            this.columnHeaderLandLocation.Width = 120;
            // 
            // columnHeaderNominalAcres
            // 
            this.columnHeaderNominalAcres.Text = "Acres";
            this.columnHeaderNominalAcres.Width = 80;
            // 
            // columnHeaderGPSAcres
            // 
            this.columnHeaderGPSAcres.Text = "GPS Acres";
            this.columnHeaderGPSAcres.Width = 0;
            // 
            // columnHeaderCurrentCrop
            // 
            this.columnHeaderCurrentCrop.Text = "Current Crop";
            this.columnHeaderCurrentCrop.Width = 250;
            // 
            // panelHeader
            // 
            this.panelHeader.Controls.Add(this.splitContainerHeaderLeftRight);
            this.panelHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelHeader.Location = new System.Drawing.Point(0, 0);
            this.panelHeader.Name = "panelHeader";
            this.panelHeader.Size = new System.Drawing.Size(1138, 25);
            this.panelHeader.TabIndex = 2;
            // 
            // splitContainerHeaderLeftRight
            // 
            this.splitContainerHeaderLeftRight.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerHeaderLeftRight.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainerHeaderLeftRight.IsSplitterFixed = true;
            this.splitContainerHeaderLeftRight.Location = new System.Drawing.Point(0, 0);
            this.splitContainerHeaderLeftRight.Name = "splitContainerHeaderLeftRight";
            // 
            // splitContainerHeaderLeftRight.Panel1
            // 
            this.splitContainerHeaderLeftRight.Panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(43)))), ((int)(((byte)(60)))), ((int)(((byte)(89)))));
            this.splitContainerHeaderLeftRight.Panel1.Controls.Add(this.labelCrops);
            this.splitContainerHeaderLeftRight.Panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.splitContainerHeaderLeftRight_Panel1_Paint);
            // 
            // splitContainerHeaderLeftRight.Panel2
            // 
            this.splitContainerHeaderLeftRight.Panel2.Controls.Add(this.toolStrip1);
            this.splitContainerHeaderLeftRight.Size = new System.Drawing.Size(1138, 25);
            this.splitContainerHeaderLeftRight.SplitterDistance = 150;
            this.splitContainerHeaderLeftRight.TabIndex = 0;
            // 
            // labelCrops
            // 
            this.labelCrops.AutoSize = true;
            this.labelCrops.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelCrops.ForeColor = System.Drawing.Color.White;
            this.labelCrops.Location = new System.Drawing.Point(5, 5);
            this.labelCrops.Name = "labelCrops";
            this.labelCrops.Size = new System.Drawing.Size(39, 13);
            this.labelCrops.TabIndex = 0;
            this.labelCrops.Text = "Crops";
            // 
            // FarmCrops_View2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.listViewFieldList);
            this.Controls.Add(this.panelHeader);
            this.Name = "FarmCrops_View2";
            this.Size = new System.Drawing.Size(1138, 710);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.panelHeader.ResumeLayout(false);
            this.splitContainerHeaderLeftRight.Panel1.ResumeLayout(false);
            this.splitContainerHeaderLeftRight.Panel1.PerformLayout();
            this.splitContainerHeaderLeftRight.Panel2.ResumeLayout(false);
            this.splitContainerHeaderLeftRight.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerHeaderLeftRight)).EndInit();
            this.splitContainerHeaderLeftRight.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.ListView listViewFieldList;
        private System.Windows.Forms.ColumnHeader columnHeaderFieldName;
        private System.Windows.Forms.ColumnHeader columnHeaderLandLocation;
        private System.Windows.Forms.ColumnHeader columnHeaderNominalAcres;
        private System.Windows.Forms.ColumnHeader columnHeaderGPSAcres;
        private System.Windows.Forms.ColumnHeader columnHeaderCurrentCrop;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton toolStripButtonEditFieldsAndCrops;
        private System.Windows.Forms.ToolStripComboBox toolStripComboBoxCropYear;
        private System.Windows.Forms.ColumnHeader columnHeaderCropYear;
        private System.Windows.Forms.Panel panelHeader;
        private System.Windows.Forms.SplitContainer splitContainerHeaderLeftRight;
        private System.Windows.Forms.Label labelCrops;
        private System.Windows.Forms.ToolStripDropDownButton toolStripButtonPrintCrops;
        private System.Windows.Forms.ToolStripMenuItem cropPlantingReportToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem cropPlantingReportWithOwnershipToolStripMenuItem;
        private System.Windows.Forms.ToolStripLabel toolStripLabelAcres;
    }
}
