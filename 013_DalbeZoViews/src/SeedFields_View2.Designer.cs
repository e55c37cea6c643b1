namespace DalbeZo.Views
{
    partial class SeedFields_View2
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SeedFields_View2));
            listViewSeedFields = new System.Windows.Forms.ListView();
            columnHeaderCropYear = new System.Windows.Forms.ColumnHeader();
            columnHeaderFieldName = new System.Windows.Forms.ColumnHeader();
            columnHeaderCrop = new System.Windows.Forms.ColumnHeader();
            columnHeaderStatus = new System.Windows.Forms.ColumnHeader();
            columnHeaderWorkOrders = new System.Windows.Forms.ColumnHeader();
            toolStrip1 = new System.Windows.Forms.ToolStrip();
            toolStripDropDownButtonFilter = new System.Windows.Forms.ToolStripDropDownButton();
            unseededFieldsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            allFieldsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            toolStripComboBoxCropYear = new System.Windows.Forms.ToolStripComboBox();
            toolStripDropDownButton1 = new System.Windows.Forms.ToolStripDropDownButton();
            seedingReportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            seedingReportWithNotesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            toolStripDropDownButtonActions = new System.Windows.Forms.ToolStripDropDownButton();
            setToSeededToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            createSeedJobsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            toolStripComboBoxView = new System.Windows.Forms.ToolStripComboBox();
            toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            panelHeader = new System.Windows.Forms.Panel();
            splitContainerHeaderLeftRight = new System.Windows.Forms.SplitContainer();
            labelSeedFields = new System.Windows.Forms.Label();
            workOrderViewer1 = new WorkOrderViewer();
            elementHost1 = new System.Windows.Forms.Integration.ElementHost();
            workOrderViewer_WPF1 = new Views.FarmView.WorkOrderViewer2.WorkOrderViewer_WPF();
            toolStrip1.SuspendLayout();
            panelHeader.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)splitContainerHeaderLeftRight).BeginInit();
            splitContainerHeaderLeftRight.Panel1.SuspendLayout();
            splitContainerHeaderLeftRight.Panel2.SuspendLayout();
            splitContainerHeaderLeftRight.SuspendLayout();
            SuspendLayout();
            // 
            // listViewSeedFields
            // 
            listViewSeedFields.CheckBoxes = true;
            listViewSeedFields.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { columnHeaderCropYear, columnHeaderFieldName, columnHeaderCrop, columnHeaderStatus, columnHeaderWorkOrders });
            listViewSeedFields.FullRowSelect = true;
            listViewSeedFields.HideSelection = false;
            listViewSeedFields.Location = new System.Drawing.Point(0, 25);
            listViewSeedFields.Name = "listViewSeedFields";
            listViewSeedFields.Size = new System.Drawing.Size(616, 361);
            listViewSeedFields.TabIndex = 1;
            listViewSeedFields.UseCompatibleStateImageBehavior = false;
            listViewSeedFields.View = System.Windows.Forms.View.Details;
            listViewSeedFields.DoubleClick += listViewSeedFields_DoubleClick;
            // 
            // columnHeaderCropYear
            // 
            columnHeaderCropYear.Text = "Year";
            // 
            // columnHeaderFieldName
            // 
            columnHeaderFieldName.Text = "Field";
            columnHeaderFieldName.Width = 200;
            // 
            // columnHeaderCrop
            // 
            columnHeaderCrop.Text = "Crop";
            columnHeaderCrop.Width = 200;
            // 
            // columnHeaderStatus
            // 
            columnHeaderStatus.Text = "Status";
            columnHeaderStatus.Width = 150;
            // 
            // columnHeaderWorkOrders
            // 
            columnHeaderWorkOrders.Text = "Jobs";
            columnHeaderWorkOrders.Width = 160;
            // 
            // toolStrip1
            // 
            toolStrip1.Dock = System.Windows.Forms.DockStyle.Fill;
            toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { toolStripDropDownButtonFilter, toolStripComboBoxCropYear, toolStripDropDownButton1, toolStripSeparator1, toolStripDropDownButtonActions, toolStripComboBoxView, toolStripSeparator2 });
            toolStrip1.Location = new System.Drawing.Point(0, 0);
            toolStrip1.Name = "toolStrip1";
            toolStrip1.Size = new System.Drawing.Size(1196, 25);
            toolStrip1.TabIndex = 0;
            toolStrip1.Text = "toolStrip1";
            // 
            // toolStripDropDownButtonFilter
            // 
            toolStripDropDownButtonFilter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            toolStripDropDownButtonFilter.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { unseededFieldsToolStripMenuItem, allFieldsToolStripMenuItem });
            toolStripDropDownButtonFilter.Image = (System.Drawing.Image)resources.GetObject("toolStripDropDownButtonFilter.Image");
            toolStripDropDownButtonFilter.ImageTransparentColor = System.Drawing.Color.Magenta;
            toolStripDropDownButtonFilter.Name = "toolStripDropDownButtonFilter";
            toolStripDropDownButtonFilter.Size = new System.Drawing.Size(57, 22);
            toolStripDropDownButtonFilter.Text = "  View  ";
            toolStripDropDownButtonFilter.Click += toolStripDropDownButtonFilter_Click;
            // 
            // unseededFieldsToolStripMenuItem
            // 
            unseededFieldsToolStripMenuItem.Name = "unseededFieldsToolStripMenuItem";
            unseededFieldsToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            unseededFieldsToolStripMenuItem.Text = "Unseeded";
            unseededFieldsToolStripMenuItem.Click += unseededFieldsToolStripMenuItem_Click;
            // 
            // allFieldsToolStripMenuItem
            // 
            allFieldsToolStripMenuItem.Checked = true;
            allFieldsToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            allFieldsToolStripMenuItem.Name = "allFieldsToolStripMenuItem";
            allFieldsToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            allFieldsToolStripMenuItem.Text = "All Fields";
            allFieldsToolStripMenuItem.Click += allFieldsToolStripMenuItem_Click;
            // 
            // toolStripComboBoxCropYear
            // 
            toolStripComboBoxCropYear.Name = "toolStripComboBoxCropYear";
            toolStripComboBoxCropYear.Size = new System.Drawing.Size(121, 25);
            toolStripComboBoxCropYear.SelectedIndexChanged += toolStripComboBoxCropYear_SelectedIndexChanged;
            // 
            // toolStripDropDownButton1
            // 
            toolStripDropDownButton1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { seedingReportToolStripMenuItem, seedingReportWithNotesToolStripMenuItem });
            toolStripDropDownButton1.Image = Properties.Resources.printer_dot_matrix;
            toolStripDropDownButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            toolStripDropDownButton1.Name = "toolStripDropDownButton1";
            toolStripDropDownButton1.Size = new System.Drawing.Size(76, 22);
            toolStripDropDownButton1.Text = "Reports";
            toolStripDropDownButton1.Click += toolStripDropDownButton1_Click;
            // 
            // seedingReportToolStripMenuItem
            // 
            seedingReportToolStripMenuItem.Image = Properties.Resources.printer_dot_matrix;
            seedingReportToolStripMenuItem.Name = "seedingReportToolStripMenuItem";
            seedingReportToolStripMenuItem.Size = new System.Drawing.Size(216, 22);
            seedingReportToolStripMenuItem.Text = "Seeding Report";
            seedingReportToolStripMenuItem.Click += seedingReportToolStripMenuItem_Click;
            // 
            // seedingReportWithNotesToolStripMenuItem
            // 
            seedingReportWithNotesToolStripMenuItem.Image = Properties.Resources.printer_dot_matrix;
            seedingReportWithNotesToolStripMenuItem.Name = "seedingReportWithNotesToolStripMenuItem";
            seedingReportWithNotesToolStripMenuItem.Size = new System.Drawing.Size(216, 22);
            seedingReportWithNotesToolStripMenuItem.Text = "Seeding Report With Notes";
            seedingReportWithNotesToolStripMenuItem.Click += seedingReportWithNotesToolStripMenuItem_Click;
            // 
            // toolStripSeparator1
            // 
            toolStripSeparator1.Name = "toolStripSeparator1";
            toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripDropDownButtonActions
            // 
            toolStripDropDownButtonActions.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { setToSeededToolStripMenuItem, createSeedJobsToolStripMenuItem });
            toolStripDropDownButtonActions.Image = Properties.Resources.Tools;
            toolStripDropDownButtonActions.ImageTransparentColor = System.Drawing.Color.Magenta;
            toolStripDropDownButtonActions.Name = "toolStripDropDownButtonActions";
            toolStripDropDownButtonActions.Size = new System.Drawing.Size(76, 22);
            toolStripDropDownButtonActions.Text = "Actions";
            toolStripDropDownButtonActions.Visible = false;
            // 
            // setToSeededToolStripMenuItem
            // 
            setToSeededToolStripMenuItem.Name = "setToSeededToolStripMenuItem";
            setToSeededToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            setToSeededToolStripMenuItem.Text = "Seeded";
            // 
            // createSeedJobsToolStripMenuItem
            // 
            createSeedJobsToolStripMenuItem.Name = "createSeedJobsToolStripMenuItem";
            createSeedJobsToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            createSeedJobsToolStripMenuItem.Text = "Create Seed Jobs";
            // 
            // toolStripComboBoxView
            // 
            toolStripComboBoxView.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            toolStripComboBoxView.Items.AddRange(new object[] { "View All Fields", "View Open Jobs", "View Completed Jobs" });
            toolStripComboBoxView.Name = "toolStripComboBoxView";
            toolStripComboBoxView.Size = new System.Drawing.Size(150, 25);
            toolStripComboBoxView.SelectedIndexChanged += toolStripComboBoxView_SelectedIndexChanged;
            toolStripComboBoxView.Click += toolStripComboBoxView_Click;
            // 
            // toolStripSeparator2
            // 
            toolStripSeparator2.Name = "toolStripSeparator2";
            toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // panelHeader
            // 
            panelHeader.Controls.Add(splitContainerHeaderLeftRight);
            panelHeader.Dock = System.Windows.Forms.DockStyle.Top;
            panelHeader.Location = new System.Drawing.Point(0, 0);
            panelHeader.Name = "panelHeader";
            panelHeader.Size = new System.Drawing.Size(1350, 25);
            panelHeader.TabIndex = 2;
            // 
            // splitContainerHeaderLeftRight
            // 
            splitContainerHeaderLeftRight.Dock = System.Windows.Forms.DockStyle.Fill;
            splitContainerHeaderLeftRight.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            splitContainerHeaderLeftRight.IsSplitterFixed = true;
            splitContainerHeaderLeftRight.Location = new System.Drawing.Point(0, 0);
            splitContainerHeaderLeftRight.Name = "splitContainerHeaderLeftRight";
            // 
            // splitContainerHeaderLeftRight.Panel1
            // 
            splitContainerHeaderLeftRight.Panel1.BackColor = System.Drawing.Color.FromArgb(43, 60, 89);
            splitContainerHeaderLeftRight.Panel1.Controls.Add(labelSeedFields);
            // 
            // splitContainerHeaderLeftRight.Panel2
            // 
            splitContainerHeaderLeftRight.Panel2.Controls.Add(toolStrip1);
            splitContainerHeaderLeftRight.Size = new System.Drawing.Size(1350, 25);
            splitContainerHeaderLeftRight.SplitterDistance = 150;
            splitContainerHeaderLeftRight.TabIndex = 0;
            // 
            // labelSeedFields
            // 
            labelSeedFields.AutoSize = true;
            labelSeedFields.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            labelSeedFields.ForeColor = System.Drawing.Color.White;
            labelSeedFields.Location = new System.Drawing.Point(5, 5);
            labelSeedFields.Name = "labelSeedFields";
            labelSeedFields.Size = new System.Drawing.Size(53, 13);
            labelSeedFields.TabIndex = 0;
            labelSeedFields.Text = "Seeding";
            // 
            // workOrderViewer1
            // 
            workOrderViewer1.Location = new System.Drawing.Point(0, 0);
            workOrderViewer1.Name = "workOrderViewer1";
            workOrderViewer1.Size = new System.Drawing.Size(1107, 721);
            workOrderViewer1.TabIndex = 0;
            // 
            // elementHost1
            // 
            elementHost1.Location = new System.Drawing.Point(736, 286);
            elementHost1.Name = "elementHost1";
            elementHost1.Size = new System.Drawing.Size(200, 100);
            elementHost1.TabIndex = 4;
            elementHost1.Text = "elementHost1";
            elementHost1.Visible = false;
            elementHost1.Child = workOrderViewer_WPF1;
            // 
            // SeedFields_View2
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(elementHost1);
            Controls.Add(listViewSeedFields);
            Controls.Add(panelHeader);
            Name = "SeedFields_View2";
            Size = new System.Drawing.Size(1350, 727);
            toolStrip1.ResumeLayout(false);
            toolStrip1.PerformLayout();
            panelHeader.ResumeLayout(false);
            splitContainerHeaderLeftRight.Panel1.ResumeLayout(false);
            splitContainerHeaderLeftRight.Panel1.PerformLayout();
            splitContainerHeaderLeftRight.Panel2.ResumeLayout(false);
            splitContainerHeaderLeftRight.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)splitContainerHeaderLeftRight).EndInit();
            splitContainerHeaderLeftRight.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButtonFilter;
        private System.Windows.Forms.ToolStripMenuItem unseededFieldsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem allFieldsToolStripMenuItem;
        private System.Windows.Forms.ListView listViewSeedFields;
        private System.Windows.Forms.ColumnHeader columnHeaderFieldName;
        private System.Windows.Forms.ColumnHeader columnHeaderCrop;
        private System.Windows.Forms.ColumnHeader columnHeaderStatus;
        private System.Windows.Forms.ToolStripComboBox toolStripComboBoxCropYear;
        private System.Windows.Forms.ColumnHeader columnHeaderCropYear;
        private System.Windows.Forms.Panel panelHeader;
        private System.Windows.Forms.SplitContainer splitContainerHeaderLeftRight;
        private System.Windows.Forms.Label labelSeedFields;
        private System.Windows.Forms.ColumnHeader columnHeaderWorkOrders;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButton1;
        private System.Windows.Forms.ToolStripMenuItem seedingReportToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem seedingReportWithNotesToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButtonActions;
        private System.Windows.Forms.ToolStripMenuItem setToSeededToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem createSeedJobsToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripComboBox toolStripComboBoxView;
        private WorkOrderViewer workOrderViewer1;
        private System.Windows.Forms.Integration.ElementHost elementHost1;
        private Views.FarmView.WorkOrderViewer2.WorkOrderViewer_WPF workOrderViewer_WPF1;
    }
}
