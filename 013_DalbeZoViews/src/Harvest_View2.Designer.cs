namespace DalbeZo.Views
{
    partial class Harvest_View2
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Harvest_View2));
            this.listViewFieldOperationFieldWorkFields = new System.Windows.Forms.ListView();
            this.columnHeaderCropYear = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderFieldName = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderCrop = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderStatus = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderWorkOrderStatus = new System.Windows.Forms.ColumnHeader();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripDropDownButtonFilter = new System.Windows.Forms.ToolStripDropDownButton();
            this.openFieldworkWorkOrdersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.allFieldsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripComboBoxCropYear = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripDropDownButtonActions = new System.Windows.Forms.ToolStripDropDownButton();
            this.createHarvestJobsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripDropDownButtonReports = new System.Windows.Forms.ToolStripDropDownButton();
            this.harvestingReportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.harvestingReportWithNotesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.yieldQualityReportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.panelHeader = new System.Windows.Forms.Panel();
            this.panelHeaderLeft = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.toolStripComboBoxView = new System.Windows.Forms.ToolStripComboBox();
            this.elementHost1 = new System.Windows.Forms.Integration.ElementHost();
            this.workOrderViewer_WPF1 = new DalbeZo.Views.FarmView.WorkOrderViewer2.WorkOrderViewer_WPF();
            this.toolStrip1.SuspendLayout();
            this.panelHeader.SuspendLayout();
            this.panelHeaderLeft.SuspendLayout();
            this.SuspendLayout();
            // 
            // listViewFieldOperationFieldWorkFields
            // 
            this.listViewFieldOperationFieldWorkFields.CheckBoxes = true;
            this.listViewFieldOperationFieldWorkFields.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderCropYear,
            this.columnHeaderFieldName,
            this.columnHeaderCrop,
            this.columnHeaderStatus,
            this.columnHeaderWorkOrderStatus});
            this.listViewFieldOperationFieldWorkFields.FullRowSelect = true;
            this.listViewFieldOperationFieldWorkFields.HideSelection = false;
            this.listViewFieldOperationFieldWorkFields.Location = new System.Drawing.Point(0, 25);
            this.listViewFieldOperationFieldWorkFields.Name = "listViewFieldOperationFieldWorkFields";
            this.listViewFieldOperationFieldWorkFields.Size = new System.Drawing.Size(513, 382);
            this.listViewFieldOperationFieldWorkFields.TabIndex = 1;
            this.listViewFieldOperationFieldWorkFields.UseCompatibleStateImageBehavior = false;
            this.listViewFieldOperationFieldWorkFields.View = System.Windows.Forms.View.Details;
            this.listViewFieldOperationFieldWorkFields.DoubleClick += new System.EventHandler(this.listViewFieldOperationFieldWorkFields_DoubleClick);
            // 
            // columnHeaderCropYear
            // 
            this.columnHeaderCropYear.Text = "Year";
            // 
            // columnHeaderFieldName
            // 
            this.columnHeaderFieldName.Text = "Field";
            this.columnHeaderFieldName.Width = 200;
            // 
            // columnHeaderCrop
            // 
            this.columnHeaderCrop.Text = "Crop";
            this.columnHeaderCrop.Width = 200;
            // 
            // columnHeaderStatus
            // 
            this.columnHeaderStatus.Text = "Status";
            this.columnHeaderStatus.Width = 200;
            // 
            // columnHeaderWorkOrderStatus
            // 
            this.columnHeaderWorkOrderStatus.Text = "WorkOrders";
            this.columnHeaderWorkOrderStatus.Width = 120;
            // 
            // toolStrip1
            // 
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripDropDownButtonFilter,
            this.toolStripComboBoxCropYear,
            this.toolStripDropDownButtonActions,
            this.toolStripDropDownButtonReports,
            this.toolStripComboBoxView});
            this.toolStrip1.Location = new System.Drawing.Point(150, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(801, 25);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripDropDownButtonFilter
            // 
            this.toolStripDropDownButtonFilter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripDropDownButtonFilter.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openFieldworkWorkOrdersToolStripMenuItem,
            this.allFieldsToolStripMenuItem});
            this.toolStripDropDownButtonFilter.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDropDownButtonFilter.Image")));
            this.toolStripDropDownButtonFilter.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButtonFilter.Name = "toolStripDropDownButtonFilter";
            this.toolStripDropDownButtonFilter.Size = new System.Drawing.Size(45, 22);
            this.toolStripDropDownButtonFilter.Text = "View";
            this.toolStripDropDownButtonFilter.Click += new System.EventHandler(this.toolStripDropDownButtonFilter_Click);
            // 
            // openFieldworkWorkOrdersToolStripMenuItem
            // 
            this.openFieldworkWorkOrdersToolStripMenuItem.Name = "openFieldworkWorkOrdersToolStripMenuItem";
            this.openFieldworkWorkOrdersToolStripMenuItem.Size = new System.Drawing.Size(173, 22);
            this.openFieldworkWorkOrdersToolStripMenuItem.Text = "Unharvested Fields";
            this.openFieldworkWorkOrdersToolStripMenuItem.Click += new System.EventHandler(this.unfieldoperationfieldworkedFieldsToolStripMenuItem_Click);
            // 
            // allFieldsToolStripMenuItem
            // 
            this.allFieldsToolStripMenuItem.Checked = true;
            this.allFieldsToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.allFieldsToolStripMenuItem.Name = "allFieldsToolStripMenuItem";
            this.allFieldsToolStripMenuItem.Size = new System.Drawing.Size(173, 22);
            this.allFieldsToolStripMenuItem.Text = "All Fields";
            this.allFieldsToolStripMenuItem.Click += new System.EventHandler(this.allFieldsToolStripMenuItem_Click);
            // 
            // toolStripComboBoxCropYear
            // 
            this.toolStripComboBoxCropYear.Name = "toolStripComboBoxCropYear";
            this.toolStripComboBoxCropYear.Size = new System.Drawing.Size(121, 25);
            this.toolStripComboBoxCropYear.SelectedIndexChanged += new System.EventHandler(this.toolStripComboBoxCropYear_SelectedIndexChanged);
            // 
            // toolStripDropDownButtonActions
            // 
            this.toolStripDropDownButtonActions.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripDropDownButtonActions.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.createHarvestJobsToolStripMenuItem});
            this.toolStripDropDownButtonActions.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDropDownButtonActions.Image")));
            this.toolStripDropDownButtonActions.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButtonActions.Name = "toolStripDropDownButtonActions";
            this.toolStripDropDownButtonActions.Size = new System.Drawing.Size(60, 22);
            this.toolStripDropDownButtonActions.Text = "Actions";
            // 
            // createHarvestJobsToolStripMenuItem
            // 
            this.createHarvestJobsToolStripMenuItem.Name = "createHarvestJobsToolStripMenuItem";
            this.createHarvestJobsToolStripMenuItem.Size = new System.Drawing.Size(194, 22);
            this.createHarvestJobsToolStripMenuItem.Text = "Create Harvesting Jobs";
            this.createHarvestJobsToolStripMenuItem.Click += new System.EventHandler(this.createHarvestJobsToolStripMenuItem_Click);
            // 
            // toolStripDropDownButtonReports
            // 
            this.toolStripDropDownButtonReports.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.harvestingReportToolStripMenuItem,
            this.harvestingReportWithNotesToolStripMenuItem,
            this.toolStripSeparator1,
            this.yieldQualityReportToolStripMenuItem});
            this.toolStripDropDownButtonReports.Image = global::DalbeZo.Properties.Resources.printer_dot_matrix;
            this.toolStripDropDownButtonReports.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButtonReports.Name = "toolStripDropDownButtonReports";
            this.toolStripDropDownButtonReports.Size = new System.Drawing.Size(76, 22);
            this.toolStripDropDownButtonReports.Text = "Reports";
            // 
            // harvestingReportToolStripMenuItem
            // 
            this.harvestingReportToolStripMenuItem.Image = global::DalbeZo.Properties.Resources.printer_dot_matrix;
            this.harvestingReportToolStripMenuItem.Name = "harvestingReportToolStripMenuItem";
            this.harvestingReportToolStripMenuItem.Size = new System.Drawing.Size(231, 22);
            this.harvestingReportToolStripMenuItem.Text = "Harvesting Report";
            this.harvestingReportToolStripMenuItem.Click += new System.EventHandler(this.harvestingReportToolStripMenuItem_Click);
            // 
            // harvestingReportWithNotesToolStripMenuItem
            // 
            this.harvestingReportWithNotesToolStripMenuItem.Image = global::DalbeZo.Properties.Resources.printer_dot_matrix;
            this.harvestingReportWithNotesToolStripMenuItem.Name = "harvestingReportWithNotesToolStripMenuItem";
            this.harvestingReportWithNotesToolStripMenuItem.Size = new System.Drawing.Size(231, 22);
            this.harvestingReportWithNotesToolStripMenuItem.Text = "Harvesting Report With Notes";
            this.harvestingReportWithNotesToolStripMenuItem.Click += new System.EventHandler(this.harvestingReportWithNotesToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(228, 6);
            // 
            // yieldQualityReportToolStripMenuItem
            // 
            this.yieldQualityReportToolStripMenuItem.Image = global::DalbeZo.Properties.Resources.printer_dot_matrix;
            this.yieldQualityReportToolStripMenuItem.Name = "yieldQualityReportToolStripMenuItem";
            this.yieldQualityReportToolStripMenuItem.Size = new System.Drawing.Size(231, 22);
            this.yieldQualityReportToolStripMenuItem.Text = "Yield/Quality Report";
            this.yieldQualityReportToolStripMenuItem.Click += new System.EventHandler(this.yieldQualityReportToolStripMenuItem_Click);
            // 
            // panelHeader
            // 
            this.panelHeader.Controls.Add(this.toolStrip1);
            this.panelHeader.Controls.Add(this.panelHeaderLeft);
            this.panelHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelHeader.Location = new System.Drawing.Point(0, 0);
            this.panelHeader.Name = "panelHeader";
            this.panelHeader.Size = new System.Drawing.Size(951, 25);
            this.panelHeader.TabIndex = 1;
            // 
            // panelHeaderLeft
            // 
            this.panelHeaderLeft.BackColor = System.Drawing.Color.FromArgb(43, 60, 89);
            this.panelHeaderLeft.Controls.Add(this.label1);
            this.panelHeaderLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelHeaderLeft.Location = new System.Drawing.Point(0, 0);
            this.panelHeaderLeft.Name = "panelHeaderLeft";
            this.panelHeaderLeft.Size = new System.Drawing.Size(150, 25);
            this.panelHeaderLeft.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(5, 5);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(68, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Harvesting";
            // 
            // toolStripComboBoxView
            // 
            this.toolStripComboBoxView.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.toolStripComboBoxView.Items.AddRange(new object[] {
            "View All Fields",
            "View Open Jobs",
            "View Completed Jobs"});
            this.toolStripComboBoxView.Name = "toolStripComboBoxView";
            this.toolStripComboBoxView.Size = new System.Drawing.Size(150, 25);
            this.toolStripComboBoxView.SelectedIndexChanged += new System.EventHandler(this.toolStripComboBoxView_SelectedIndexChanged);
            // 
            // elementHost1
            // 
            this.elementHost1.Location = new System.Drawing.Point(599, 166);
            this.elementHost1.Name = "elementHost1";
            this.elementHost1.Size = new System.Drawing.Size(200, 100);
            this.elementHost1.TabIndex = 4;
            this.elementHost1.Text = "elementHost1";
            this.elementHost1.Visible = false;
            this.elementHost1.Child = this.workOrderViewer_WPF1;
            // 
            // Harvest_View2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.elementHost1);
            this.Controls.Add(this.listViewFieldOperationFieldWorkFields);
            this.Controls.Add(this.panelHeader);
            this.Name = "Harvest_View2";
            this.Size = new System.Drawing.Size(951, 548);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.panelHeader.ResumeLayout(false);
            this.panelHeader.PerformLayout();
            this.panelHeaderLeft.ResumeLayout(false);
            this.panelHeaderLeft.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButtonFilter;
        private System.Windows.Forms.ToolStripMenuItem openFieldworkWorkOrdersToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem allFieldsToolStripMenuItem;
        private System.Windows.Forms.ListView listViewFieldOperationFieldWorkFields;
        private System.Windows.Forms.ColumnHeader columnHeaderFieldName;
        private System.Windows.Forms.ColumnHeader columnHeaderCrop;
        private System.Windows.Forms.ColumnHeader columnHeaderStatus;
        private System.Windows.Forms.ToolStripComboBox toolStripComboBoxCropYear;
        private System.Windows.Forms.ColumnHeader columnHeaderCropYear;
        private System.Windows.Forms.ColumnHeader columnHeaderWorkOrderStatus;
        private System.Windows.Forms.Panel panelHeader;
        private System.Windows.Forms.Panel panelHeaderLeft;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButtonActions;
        private System.Windows.Forms.ToolStripMenuItem createHarvestJobsToolStripMenuItem;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButtonReports;
        private System.Windows.Forms.ToolStripMenuItem harvestingReportToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem harvestingReportWithNotesToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem yieldQualityReportToolStripMenuItem;
        private System.Windows.Forms.ToolStripComboBox toolStripComboBoxView;
        private System.Windows.Forms.Integration.ElementHost elementHost1;
        private DalbeZo.Views.FarmView.WorkOrderViewer2.WorkOrderViewer_WPF workOrderViewer_WPF1;
    }
}
