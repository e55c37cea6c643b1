namespace DalbeZo.Views
{
    partial class ScoutFields_View2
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ScoutFields_View2));
            this.listViewFieldWorkOrders = new System.Windows.Forms.ListView();
            this.columnHeaderCropYear = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderFieldName = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderCrop = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderStatus = new System.Windows.Forms.ColumnHeader();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripComboBoxCropYear = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripDropDownButtonTools = new System.Windows.Forms.ToolStripDropDownButton();
            this.createBatchOfJobsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripComboBoxView = new System.Windows.Forms.ToolStripComboBox();
            this.panelHeader = new System.Windows.Forms.Panel();
            this.panelTopLeft = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.elementHost1 = new System.Windows.Forms.Integration.ElementHost();
            this.workOrderViewer_WPF1 = new DalbeZo.Views.FarmView.WorkOrderViewer2.WorkOrderViewer_WPF();
            this.toolStrip1.SuspendLayout();
            this.panelHeader.SuspendLayout();
            this.panelTopLeft.SuspendLayout();
            this.SuspendLayout();
            // 
            // listViewFieldWorkOrders
            // 
            this.listViewFieldWorkOrders.CheckBoxes = true;
            this.listViewFieldWorkOrders.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderCropYear,
            this.columnHeaderFieldName,
            this.columnHeaderCrop,
            this.columnHeaderStatus});
            this.listViewFieldWorkOrders.FullRowSelect = true;
            this.listViewFieldWorkOrders.HideSelection = false;
            this.listViewFieldWorkOrders.Location = new System.Drawing.Point(0, 25);
            this.listViewFieldWorkOrders.Name = "listViewFieldWorkOrders";
            this.listViewFieldWorkOrders.Size = new System.Drawing.Size(491, 365);
            this.listViewFieldWorkOrders.TabIndex = 1;
            this.listViewFieldWorkOrders.UseCompatibleStateImageBehavior = false;
            this.listViewFieldWorkOrders.View = System.Windows.Forms.View.Details;
            this.listViewFieldWorkOrders.DoubleClick += new System.EventHandler(this.listViewFieldWorkOrders_DoubleClick);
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
            // toolStrip1
            // 
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripComboBoxCropYear,
            this.toolStripDropDownButtonTools,
            this.toolStripComboBoxView});
            this.toolStrip1.Location = new System.Drawing.Point(150, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(801, 25);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripComboBoxCropYear
            // 
            this.toolStripComboBoxCropYear.Name = "toolStripComboBoxCropYear";
            this.toolStripComboBoxCropYear.Size = new System.Drawing.Size(121, 25);
            this.toolStripComboBoxCropYear.SelectedIndexChanged += new System.EventHandler(this.toolStripComboBoxCropYear_SelectedIndexChanged);
            // 
            // toolStripDropDownButtonTools
            // 
            this.toolStripDropDownButtonTools.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripDropDownButtonTools.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.createBatchOfJobsToolStripMenuItem});
            this.toolStripDropDownButtonTools.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDropDownButtonTools.Image")));
            this.toolStripDropDownButtonTools.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButtonTools.Name = "toolStripDropDownButtonTools";
            this.toolStripDropDownButtonTools.Size = new System.Drawing.Size(55, 22);
            this.toolStripDropDownButtonTools.Text = "Tools  ";
            // 
            // createBatchOfJobsToolStripMenuItem
            // 
            this.createBatchOfJobsToolStripMenuItem.Name = "createBatchOfJobsToolStripMenuItem";
            this.createBatchOfJobsToolStripMenuItem.Size = new System.Drawing.Size(231, 22);
            this.createBatchOfJobsToolStripMenuItem.Text = "Create Batch of Scouting Jobs";
            this.createBatchOfJobsToolStripMenuItem.Click += new System.EventHandler(this.createBatchOfJobsToolStripMenuItem_Click);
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
            // panelHeader
            // 
            this.panelHeader.Controls.Add(this.toolStrip1);
            this.panelHeader.Controls.Add(this.panelTopLeft);
            this.panelHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelHeader.Location = new System.Drawing.Point(0, 0);
            this.panelHeader.Name = "panelHeader";
            this.panelHeader.Size = new System.Drawing.Size(951, 25);
            this.panelHeader.TabIndex = 1;
            // 
            // panelTopLeft
            // 
            this.panelTopLeft.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(43)))), ((int)(((byte)(60)))), ((int)(((byte)(89)))));
            this.panelTopLeft.Controls.Add(this.label1);
            this.panelTopLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelTopLeft.Location = new System.Drawing.Point(0, 0);
            this.panelTopLeft.Name = "panelTopLeft";
            this.panelTopLeft.Size = new System.Drawing.Size(150, 25);
            this.panelTopLeft.TabIndex = 2;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(5, 5);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(57, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Scouting";
            // 
            // elementHost1
            // 
            this.elementHost1.Location = new System.Drawing.Point(614, 78);
            this.elementHost1.Name = "elementHost1";
            this.elementHost1.Size = new System.Drawing.Size(200, 100);
            this.elementHost1.TabIndex = 4;
            this.elementHost1.Text = "elementHost1";
            this.elementHost1.Visible = false;
            this.elementHost1.Child = this.workOrderViewer_WPF1;
            // 
            // ScoutFields_View2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.elementHost1);
            this.Controls.Add(this.listViewFieldWorkOrders);
            this.Controls.Add(this.panelHeader);
            this.Name = "ScoutFields_View2";
            this.Size = new System.Drawing.Size(951, 548);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.panelHeader.ResumeLayout(false);
            this.panelHeader.PerformLayout();
            this.panelTopLeft.ResumeLayout(false);
            this.panelTopLeft.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ListView listViewFieldWorkOrders;
        private System.Windows.Forms.ColumnHeader columnHeaderFieldName;
        private System.Windows.Forms.ColumnHeader columnHeaderCrop;
        private System.Windows.Forms.ColumnHeader columnHeaderStatus;
        private System.Windows.Forms.ToolStripComboBox toolStripComboBoxCropYear;
        private System.Windows.Forms.ColumnHeader columnHeaderCropYear;
        private System.Windows.Forms.Panel panelHeader;
        private System.Windows.Forms.Panel panelTopLeft;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ToolStripComboBox toolStripComboBoxView;
        private System.Windows.Forms.Integration.ElementHost elementHost1;
        private DalbeZo.Views.FarmView.WorkOrderViewer2.WorkOrderViewer_WPF workOrderViewer_WPF1;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButtonTools;
        private System.Windows.Forms.ToolStripMenuItem createBatchOfJobsToolStripMenuItem;
    }
}
