namespace DalbeZo.Views
{
	partial class FertilizeFields_View2
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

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
		private System.Windows.Forms.Panel panelHeader;
		private System.Windows.Forms.Panel panelTopLeft;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ToolStripComboBox toolStripComboBoxView;
		private System.Windows.Forms.Integration.ElementHost elementHost1;
		private DalbeZo.Views.FarmView.WorkOrderViewer2.WorkOrderViewer_WPF workOrderViewer_WPF1;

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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FertilizeFields_View2));
			this.listViewFieldOperationFieldWorkFields = new System.Windows.Forms.ListView();
			this.columnHeaderCropYear = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderFieldName = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderCrop = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderStatus = new System.Windows.Forms.ColumnHeader();
			this.toolStrip1 = new System.Windows.Forms.ToolStrip();
			this.toolStripDropDownButtonFilter = new System.Windows.Forms.ToolStripDropDownButton();
			this.openFieldworkWorkOrdersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.allFieldsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripComboBoxCropYear = new System.Windows.Forms.ToolStripComboBox();
			this.panelHeader = new System.Windows.Forms.Panel();
			this.panelTopLeft = new System.Windows.Forms.Panel();
			this.label1 = new System.Windows.Forms.Label();
			this.toolStripComboBoxView = new System.Windows.Forms.ToolStripComboBox();
			this.elementHost1 = new System.Windows.Forms.Integration.ElementHost();
			this.workOrderViewer_WPF1 = new DalbeZo.Views.FarmView.WorkOrderViewer2.WorkOrderViewer_WPF();
			this.toolStrip1.SuspendLayout();
			this.panelHeader.SuspendLayout();
			this.panelTopLeft.SuspendLayout();
			this.SuspendLayout();
			// 
			// listViewFieldOperationFieldWorkFields
			// 
			this.listViewFieldOperationFieldWorkFields.CheckBoxes = true;
			this.listViewFieldOperationFieldWorkFields.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderCropYear,
            this.columnHeaderFieldName,
            this.columnHeaderCrop,
            this.columnHeaderStatus});
			this.listViewFieldOperationFieldWorkFields.FullRowSelect = true;
			this.listViewFieldOperationFieldWorkFields.HideSelection = false;
			this.listViewFieldOperationFieldWorkFields.Location = new System.Drawing.Point(0, 25);
			this.listViewFieldOperationFieldWorkFields.Name = "listViewFieldOperationFieldWorkFields";
			this.listViewFieldOperationFieldWorkFields.Size = new System.Drawing.Size(491, 365);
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
			// toolStrip1
			// 
			this.toolStrip1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripDropDownButtonFilter,
            this.toolStripComboBoxCropYear,
            this.toolStripComboBoxView});
			this.toolStrip1.Location = new System.Drawing.Point(150, 0);
			this.toolStrip1.Name = "toolStrip1";
			this.toolStrip1.Size = new System.Drawing.Size(801, 25);
			this.toolStrip1.TabIndex = 0;
			this.toolStrip1.Text = "toolStrip1";
			// 
			// toolStripDropDownButtonFilter
			// 
			this.toolStripDropDownButtonFilter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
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
			this.openFieldworkWorkOrdersToolStripMenuItem.Checked = true;
			this.openFieldworkWorkOrdersToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
			this.openFieldworkWorkOrdersToolStripMenuItem.Name = "openFieldworkWorkOrdersToolStripMenuItem";
			this.openFieldworkWorkOrdersToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
			this.openFieldworkWorkOrdersToolStripMenuItem.Text = "Unfertilizered Fields";
			this.openFieldworkWorkOrdersToolStripMenuItem.Click += new System.EventHandler(this.unfieldoperationfieldworkedFieldsToolStripMenuItem_Click);
			// 
			// allFieldsToolStripMenuItem
			// 
			this.allFieldsToolStripMenuItem.Name = "allFieldsToolStripMenuItem";
			this.allFieldsToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
			this.allFieldsToolStripMenuItem.Text = "All Fields";
			this.allFieldsToolStripMenuItem.Click += new System.EventHandler(this.allFieldsToolStripMenuItem_Click);
			// 
			// toolStripComboBoxCropYear
			// 
			this.toolStripComboBoxCropYear.Name = "toolStripComboBoxCropYear";
			this.toolStripComboBoxCropYear.Size = new System.Drawing.Size(121, 25);
			this.toolStripComboBoxCropYear.SelectedIndexChanged += new System.EventHandler(this.toolStripComboBoxCropYear_SelectedIndexChanged);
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
			this.label1.Size = new System.Drawing.Size(61, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "Fertilizing";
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
			this.elementHost1.Location = new System.Drawing.Point(614, 78);
			this.elementHost1.Name = "elementHost1";
			this.elementHost1.Size = new System.Drawing.Size(200, 100);
			this.elementHost1.TabIndex = 4;
			this.elementHost1.Text = "elementHost1";
			this.elementHost1.Visible = false;
			this.elementHost1.Child = this.workOrderViewer_WPF1;
			// 
			// FertilizeFields_View2
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.elementHost1);
			this.Controls.Add(this.listViewFieldOperationFieldWorkFields);
			this.Controls.Add(this.panelHeader);
			this.Name = "FertilizeFields_View2";
			this.Size = new System.Drawing.Size(951, 548);
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			this.panelHeader.ResumeLayout(false);
			this.panelHeader.PerformLayout();
			this.panelTopLeft.ResumeLayout(false);
			this.panelTopLeft.PerformLayout();
			this.ResumeLayout(false);

		}
	}
}
