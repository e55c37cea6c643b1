namespace DalbeZo.Views
{

    partial class CreateBatchScoutingJobs_Dialog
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CreateBatchScoutingJobs_Dialog));
            this.buttonOk = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.toolStripMenu = new System.Windows.Forms.ToolStrip();
            this.toolStripDropDownButtonSelect = new System.Windows.Forms.ToolStripDropDownButton();
            this.selectAllToolStripMenuSelectAllItem = new System.Windows.Forms.ToolStripMenuItem();
            this.selectNoneToolStripMenuSelectNoneItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fieldsWithNoOpenJobsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.listViewCropPlantings = new System.Windows.Forms.ListView();
            this.columnHeaderField = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderCrop = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderLastScouted = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderOpenJobs = new System.Windows.Forms.ColumnHeader();
            this.panelHeader = new System.Windows.Forms.Panel();
            this.comboBoxWindowType = new System.Windows.Forms.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.labelWindowEnd = new System.Windows.Forms.Label();
            this.dateTimePickerWindowEnd = new CRDateTimePicker();
            this.labelWindowStart = new System.Windows.Forms.Label();
            this.dateTimePickerWindowStart = new CRDateTimePicker();
            this.label4 = new System.Windows.Forms.Label();
            this.comboBoxWindowDetails = new SuggestComboBox();
            this.groupBoxApprovals = new System.Windows.Forms.GroupBox();
            this.radioButtonApproveLater = new System.Windows.Forms.RadioButton();
            this.radioButtonApproveNow = new System.Windows.Forms.RadioButton();
            this.labelCreatedBy = new System.Windows.Forms.Label();
            this.textBoxCreatedBy = new System.Windows.Forms.TextBox();
            this.labelDescription = new System.Windows.Forms.Label();
            this.textBoxDescription = new System.Windows.Forms.TextBox();
            this.toolStripMenu.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panelHeader.SuspendLayout();
            this.groupBoxApprovals.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonOk
            // 
            this.buttonOk.Image = global::DalbeZo.Properties.Resources.disk;
            this.buttonOk.Location = new System.Drawing.Point(3, 2);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(82, 41);
            this.buttonOk.TabIndex = 2;
            this.buttonOk.Text = "Ok";
            this.buttonOk.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new System.EventHandler(this.buttonSave_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Image = global::DalbeZo.Properties.Resources.cross;
            this.buttonCancel.Location = new System.Drawing.Point(87, 2);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(82, 41);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // toolStripMenu
            // 
            this.toolStripMenu.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripDropDownButtonSelect});
            this.toolStripMenu.Location = new System.Drawing.Point(0, 98);
            this.toolStripMenu.Name = "toolStripMenu";
            this.toolStripMenu.Size = new System.Drawing.Size(937, 25);
            this.toolStripMenu.TabIndex = 4;
            this.toolStripMenu.Text = "toolStrip1";
            // 
            // toolStripDropDownButtonSelect
            // 
            this.toolStripDropDownButtonSelect.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripDropDownButtonSelect.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.selectAllToolStripMenuSelectAllItem,
            this.selectNoneToolStripMenuSelectNoneItem,
            this.fieldsWithNoOpenJobsToolStripMenuItem});
            this.toolStripDropDownButtonSelect.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDropDownButtonSelect.Image")));
            this.toolStripDropDownButtonSelect.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButtonSelect.Name = "toolStripDropDownButtonSelect";
            this.toolStripDropDownButtonSelect.Size = new System.Drawing.Size(51, 22);
            this.toolStripDropDownButtonSelect.Text = "Select";
            this.toolStripDropDownButtonSelect.Click += new System.EventHandler(this.toolStripDropDownButtonSelect_Click);
            // 
            // selectAllToolStripMenuSelectAllItem
            // 
            this.selectAllToolStripMenuSelectAllItem.Name = "selectAllToolStripMenuSelectAllItem";
            this.selectAllToolStripMenuSelectAllItem.Size = new System.Drawing.Size(209, 22);
            this.selectAllToolStripMenuSelectAllItem.Text = "Select All";
            this.selectAllToolStripMenuSelectAllItem.Click += new System.EventHandler(this.selectAllToolStripMenuSelectAllItem_Click);
            // 
            // selectNoneToolStripMenuSelectNoneItem
            // 
            this.selectNoneToolStripMenuSelectNoneItem.Name = "selectNoneToolStripMenuSelectNoneItem";
            this.selectNoneToolStripMenuSelectNoneItem.Size = new System.Drawing.Size(209, 22);
            this.selectNoneToolStripMenuSelectNoneItem.Text = "Select None";
            this.selectNoneToolStripMenuSelectNoneItem.Click += new System.EventHandler(this.selectNoneToolStripMenuSelectNoneItem_Click);
            // 
            // fieldsWithNoOpenJobsToolStripMenuItem
            // 
            this.fieldsWithNoOpenJobsToolStripMenuItem.Name = "fieldsWithNoOpenJobsToolStripMenuItem";
            this.fieldsWithNoOpenJobsToolStripMenuItem.Size = new System.Drawing.Size(209, 22);
            this.fieldsWithNoOpenJobsToolStripMenuItem.Text = "Fields With No Open Jobs";
            this.fieldsWithNoOpenJobsToolStripMenuItem.Click += new System.EventHandler(this.fieldsWithNoOpenJobsToolStripMenuItem_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 512);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(937, 61);
            this.panel1.TabIndex = 5;
            // 
            // panel2
            // 
            this.panel2.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.panel2.Controls.Add(this.buttonOk);
            this.panel2.Controls.Add(this.buttonCancel);
            this.panel2.Location = new System.Drawing.Point(382, 7);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(172, 46);
            this.panel2.TabIndex = 4;
            // 
            // listViewCropPlantings
            // 
            this.listViewCropPlantings.CheckBoxes = true;
            this.listViewCropPlantings.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderField,
            this.columnHeaderCrop,
            this.columnHeaderLastScouted,
            this.columnHeaderOpenJobs});
            this.listViewCropPlantings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewCropPlantings.FullRowSelect = true;
            this.listViewCropPlantings.Location = new System.Drawing.Point(0, 123);
            this.listViewCropPlantings.Name = "listViewCropPlantings";
            this.listViewCropPlantings.Size = new System.Drawing.Size(937, 389);
            this.listViewCropPlantings.TabIndex = 6;
            this.listViewCropPlantings.UseCompatibleStateImageBehavior = false;
            this.listViewCropPlantings.View = System.Windows.Forms.View.Details;
            // 
            // columnHeaderField
            // 
            this.columnHeaderField.Text = "Field Name";
            this.columnHeaderField.Width = 200;
            // 
            // columnHeaderCrop
            // 
            this.columnHeaderCrop.Text = "Crop";
            this.columnHeaderCrop.Width = 200;
            // 
            // columnHeaderLastScouted
            // 
            this.columnHeaderLastScouted.Text = "Last Scouted";
            this.columnHeaderLastScouted.Width = 120;
            // 
            // columnHeaderOpenJobs
            // 
            this.columnHeaderOpenJobs.Text = "Open Jobs";
            this.columnHeaderOpenJobs.Width = 300;
            // 
            // panelHeader
            // 
            this.panelHeader.Controls.Add(this.comboBoxWindowType);
            this.panelHeader.Controls.Add(this.label8);
            this.panelHeader.Controls.Add(this.labelWindowEnd);
            this.panelHeader.Controls.Add(this.dateTimePickerWindowEnd);
            this.panelHeader.Controls.Add(this.labelWindowStart);
            this.panelHeader.Controls.Add(this.dateTimePickerWindowStart);
            this.panelHeader.Controls.Add(this.label4);
            this.panelHeader.Controls.Add(this.comboBoxWindowDetails);
            this.panelHeader.Controls.Add(this.groupBoxApprovals);
            this.panelHeader.Controls.Add(this.labelCreatedBy);
            this.panelHeader.Controls.Add(this.textBoxCreatedBy);
            this.panelHeader.Controls.Add(this.labelDescription);
            this.panelHeader.Controls.Add(this.textBoxDescription);
            this.panelHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelHeader.Location = new System.Drawing.Point(0, 0);
            this.panelHeader.Name = "panelHeader";
            this.panelHeader.Size = new System.Drawing.Size(937, 98);
            this.panelHeader.TabIndex = 7;
            // 
            // comboBoxWindowType
            // 
            this.comboBoxWindowType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxWindowType.FormattingEnabled = true;
            this.comboBoxWindowType.Items.AddRange(new object[] {
            "Ready",
            "Date Range",
            "After Start Date",
            "Before End Date"});
            this.comboBoxWindowType.Location = new System.Drawing.Point(389, 35);
            this.comboBoxWindowType.Name = "comboBoxWindowType";
            this.comboBoxWindowType.Size = new System.Drawing.Size(200, 21);
            this.comboBoxWindowType.TabIndex = 37;
            this.comboBoxWindowType.SelectedIndexChanged += new System.EventHandler(this.comboBoxWindowType_SelectedIndexChanged);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(284, 67);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(81, 13);
            this.label8.TabIndex = 36;
            this.label8.Text = "Window Details";
            // 
            // labelWindowEnd
            // 
            this.labelWindowEnd.AutoSize = true;
            this.labelWindowEnd.Location = new System.Drawing.Point(597, 67);
            this.labelWindowEnd.Name = "labelWindowEnd";
            this.labelWindowEnd.Size = new System.Drawing.Size(28, 13);
            this.labelWindowEnd.TabIndex = 35;
            this.labelWindowEnd.Text = "Until";
            // 
            // dateTimePickerWindowEnd
            // 
            this.dateTimePickerWindowEnd.Location = new System.Drawing.Point(631, 60);
            this.dateTimePickerWindowEnd.Name = "dateTimePickerWindowEnd";
            this.dateTimePickerWindowEnd.ReadOnly = false;
            this.dateTimePickerWindowEnd.Size = new System.Drawing.Size(200, 20);
            this.dateTimePickerWindowEnd.TabIndex = 34;
            this.dateTimePickerWindowEnd.Value = new System.DateTime(2014, 4, 30, 11, 18, 3, 29);
            this.dateTimePickerWindowEnd.Value2 = new System.DateTime(2014, 4, 30, 11, 18, 3, 29);
            this.dateTimePickerWindowEnd.ValueChanged += new System.EventHandler(this.dateTimePickerWindowEnd_ValueChanged);
            // 
            // labelWindowStart
            // 
            this.labelWindowStart.AutoSize = true;
            this.labelWindowStart.Location = new System.Drawing.Point(597, 41);
            this.labelWindowStart.Name = "labelWindowStart";
            this.labelWindowStart.Size = new System.Drawing.Size(30, 13);
            this.labelWindowStart.TabIndex = 33;
            this.labelWindowStart.Text = "From";
            // 
            // dateTimePickerWindowStart
            // 
            this.dateTimePickerWindowStart.Location = new System.Drawing.Point(631, 35);
            this.dateTimePickerWindowStart.Name = "dateTimePickerWindowStart";
            this.dateTimePickerWindowStart.ReadOnly = false;
            this.dateTimePickerWindowStart.Size = new System.Drawing.Size(200, 20);
            this.dateTimePickerWindowStart.TabIndex = 32;
            this.dateTimePickerWindowStart.Value = new System.DateTime(2014, 4, 30, 11, 18, 3, 34);
            this.dateTimePickerWindowStart.Value2 = new System.DateTime(2014, 4, 30, 11, 18, 3, 34);
            this.dateTimePickerWindowStart.ValueChanged += new System.EventHandler(this.dateTimePickerWindowStart_ValueChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(284, 38);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(91, 13);
            this.label4.TabIndex = 31;
            this.label4.Text = "Scouting Window";
            // 
            // comboBoxWindowDetails
            // 
            this.comboBoxWindowDetails.FilterRule = null;
            this.comboBoxWindowDetails.Location = new System.Drawing.Point(389, 64);
            this.comboBoxWindowDetails.Name = "comboBoxWindowDetails";
            this.comboBoxWindowDetails.PropertySelector = null;
            this.comboBoxWindowDetails.ReadOnly = false;
            this.comboBoxWindowDetails.Size = new System.Drawing.Size(200, 21);
            this.comboBoxWindowDetails.SuggestBoxHeight = 96;
            this.comboBoxWindowDetails.SuggestListOrderRule = null;
            this.comboBoxWindowDetails.TabIndex = 30;
            this.comboBoxWindowDetails.Validated += new System.EventHandler(this.comboBoxWindowDetails_Validated);
            // 
            // groupBoxApprovals
            // 
            this.groupBoxApprovals.Controls.Add(this.radioButtonApproveLater);
            this.groupBoxApprovals.Controls.Add(this.radioButtonApproveNow);
            this.groupBoxApprovals.Location = new System.Drawing.Point(16, 38);
            this.groupBoxApprovals.Name = "groupBoxApprovals";
            this.groupBoxApprovals.Size = new System.Drawing.Size(247, 47);
            this.groupBoxApprovals.TabIndex = 29;
            this.groupBoxApprovals.TabStop = false;
            this.groupBoxApprovals.Text = "Approvals";
            // 
            // radioButtonApproveLater
            // 
            this.radioButtonApproveLater.AutoSize = true;
            this.radioButtonApproveLater.Location = new System.Drawing.Point(121, 19);
            this.radioButtonApproveLater.Name = "radioButtonApproveLater";
            this.radioButtonApproveLater.Size = new System.Drawing.Size(92, 17);
            this.radioButtonApproveLater.TabIndex = 1;
            this.radioButtonApproveLater.Text = "Approve Later";
            this.radioButtonApproveLater.UseVisualStyleBackColor = true;
            // 
            // radioButtonApproveNow
            // 
            this.radioButtonApproveNow.AutoSize = true;
            this.radioButtonApproveNow.Checked = true;
            this.radioButtonApproveNow.Location = new System.Drawing.Point(13, 19);
            this.radioButtonApproveNow.Name = "radioButtonApproveNow";
            this.radioButtonApproveNow.Size = new System.Drawing.Size(90, 17);
            this.radioButtonApproveNow.TabIndex = 0;
            this.radioButtonApproveNow.TabStop = true;
            this.radioButtonApproveNow.Text = "Approve Now";
            this.radioButtonApproveNow.UseVisualStyleBackColor = true;
            // 
            // labelCreatedBy
            // 
            this.labelCreatedBy.AutoSize = true;
            this.labelCreatedBy.Location = new System.Drawing.Point(12, 15);
            this.labelCreatedBy.Name = "labelCreatedBy";
            this.labelCreatedBy.Size = new System.Drawing.Size(59, 13);
            this.labelCreatedBy.TabIndex = 25;
            this.labelCreatedBy.Text = "Created By";
            // 
            // textBoxCreatedBy
            // 
            this.textBoxCreatedBy.Location = new System.Drawing.Point(77, 12);
            this.textBoxCreatedBy.Name = "textBoxCreatedBy";
            this.textBoxCreatedBy.ReadOnly = true;
            this.textBoxCreatedBy.Size = new System.Drawing.Size(186, 20);
            this.textBoxCreatedBy.TabIndex = 26;
            // 
            // labelDescription
            // 
            this.labelDescription.AutoSize = true;
            this.labelDescription.Location = new System.Drawing.Point(284, 15);
            this.labelDescription.Name = "labelDescription";
            this.labelDescription.Size = new System.Drawing.Size(60, 13);
            this.labelDescription.TabIndex = 27;
            this.labelDescription.Text = "Description";
            // 
            // textBoxDescription
            // 
            this.textBoxDescription.Location = new System.Drawing.Point(389, 9);
            this.textBoxDescription.Name = "textBoxDescription";
            this.textBoxDescription.Size = new System.Drawing.Size(442, 20);
            this.textBoxDescription.TabIndex = 28;
            // 
            // CreateBatchScoutingJobs_Dialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(937, 573);
            this.Controls.Add(this.listViewCropPlantings);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.toolStripMenu);
            this.Controls.Add(this.panelHeader);
            this.Name = "CreateBatchScoutingJobs_Dialog";
            this.Text = "Create Scouting Jobs";
            this.toolStripMenu.ResumeLayout(false);
            this.toolStripMenu.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panelHeader.ResumeLayout(false);
            this.panelHeader.PerformLayout();
            this.groupBoxApprovals.ResumeLayout(false);
            this.groupBoxApprovals.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button buttonOk;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.ToolStrip toolStripMenu;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButtonSelect;
        private System.Windows.Forms.ToolStripMenuItem selectAllToolStripMenuSelectAllItem;
        private System.Windows.Forms.ToolStripMenuItem selectNoneToolStripMenuSelectNoneItem;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.ListView listViewCropPlantings;
        private System.Windows.Forms.ColumnHeader columnHeaderField;
        private System.Windows.Forms.ColumnHeader columnHeaderCrop;
        private System.Windows.Forms.ColumnHeader columnHeaderLastScouted;
        private System.Windows.Forms.Panel panelHeader;
        private System.Windows.Forms.GroupBox groupBoxApprovals;
        private System.Windows.Forms.RadioButton radioButtonApproveLater;
        private System.Windows.Forms.RadioButton radioButtonApproveNow;
        private System.Windows.Forms.Label labelCreatedBy;
        private System.Windows.Forms.TextBox textBoxCreatedBy;
        private System.Windows.Forms.Label labelDescription;
        private System.Windows.Forms.TextBox textBoxDescription;
        private System.Windows.Forms.ComboBox comboBoxWindowType;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label labelWindowEnd;
        private CRDateTimePicker dateTimePickerWindowEnd;
        private System.Windows.Forms.Label labelWindowStart;
        private CRDateTimePicker dateTimePickerWindowStart;
        private System.Windows.Forms.Label label4;
        private SuggestComboBox comboBoxWindowDetails;
        private System.Windows.Forms.ColumnHeader columnHeaderOpenJobs;
        private System.Windows.Forms.ToolStripMenuItem fieldsWithNoOpenJobsToolStripMenuItem;
    }
}
