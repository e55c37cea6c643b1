namespace DalbeZo.Views
{
    partial class CropPlanting_AddFertilizerWorkOrder_View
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CropPlanting_AddFertilizerWorkOrder_View));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonSave = new System.Windows.Forms.Button();
            this.labelFertilizerWorkOrder = new System.Windows.Forms.Label();
            this.toolStrip4 = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonAddFertilizerBlend = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonEditFertilizerBlend = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDeleteBlend = new System.Windows.Forms.ToolStripButton();
            this.toolStrip3 = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonAddFertilizer = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonEditFertilizer = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDeleteFertilizer = new System.Windows.Forms.ToolStripButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.buttonEditDateCreated = new System.Windows.Forms.Button();
            this.groupBoxApprovals = new System.Windows.Forms.GroupBox();
            this.radioButtonApproveLater = new System.Windows.Forms.RadioButton();
            this.radioButtonApproveNow = new System.Windows.Forms.RadioButton();
            this.comboBoxWindowType = new System.Windows.Forms.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.labelWindowEnd = new System.Windows.Forms.Label();
            this.dateTimePickerWindowEnd = new CRDateTimePicker();
            this.labelWindowStart = new System.Windows.Forms.Label();
            this.dateTimePickerWindowStart = new CRDateTimePicker();
            this.label4 = new System.Windows.Forms.Label();
            this.comboBoxWindowDetails = new SuggestComboBox();
            this.textBoxDateCreated = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.labelCreatedBy = new System.Windows.Forms.Label();
            this.textBoxCreatedBy = new System.Windows.Forms.TextBox();
            this.textBoxNotes = new System.Windows.Forms.TextBox();
            this.labelNotes = new System.Windows.Forms.Label();
            this.labelDescription = new System.Windows.Forms.Label();
            this.textBoxDescription = new System.Windows.Forms.TextBox();
            this.textBoxAcres = new System.Windows.Forms.TextBox();
            this.labelAcres = new System.Windows.Forms.Label();
            this.listViewBlends = new System.Windows.Forms.ListView();
            this.columnHeaderBlend = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderBlendRate = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderTotalBlendsRequired = new System.Windows.Forms.ColumnHeader();
            this.labelFertilizerBlend = new System.Windows.Forms.Label();
            this.labelFertilizerWithSeed = new System.Windows.Forms.Label();
            this.listViewFertilizers = new System.Windows.Forms.ListView();
            this.columnHeaderProduct = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderRate = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderTotalFertilizerRequired = new System.Windows.Forms.ColumnHeader();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.toolStrip4.SuspendLayout();
            this.toolStrip3.SuspendLayout();
            this.panel1.SuspendLayout();
            this.groupBoxApprovals.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.panel2, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.toolStrip4, 0, 7);
            this.tableLayoutPanel1.Controls.Add(this.toolStrip3, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.listViewBlends, 0, 8);
            this.tableLayoutPanel1.Controls.Add(this.labelFertilizerBlend, 0, 6);
            this.tableLayoutPanel1.Controls.Add(this.labelFertilizerWithSeed, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.listViewFertilizers, 0, 5);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 9;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 45F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(680, 802);
            this.tableLayoutPanel1.TabIndex = 18;
            this.tableLayoutPanel1.Paint += new System.Windows.Forms.PaintEventHandler(this.tableLayoutPanel1_Paint);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.buttonCancel);
            this.panel2.Controls.Add(this.buttonSave);
            this.panel2.Controls.Add(this.labelFertilizerWorkOrder);
            this.panel2.Location = new System.Drawing.Point(3, 3);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(668, 39);
            this.panel2.TabIndex = 19;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Image = global::DalbeZo.Properties.Resources.cross;
            this.buttonCancel.Location = new System.Drawing.Point(539, 0);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(64, 40);
            this.buttonCancel.TabIndex = 16;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonSave
            // 
            this.buttonSave.Image = global::DalbeZo.Properties.Resources.disk;
            this.buttonSave.Location = new System.Drawing.Point(469, 0);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new System.Drawing.Size(64, 40);
            this.buttonSave.TabIndex = 11;
            this.buttonSave.Text = "Save";
            this.buttonSave.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonSave.UseVisualStyleBackColor = true;
            this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
            // 
            // labelFertilizerWorkOrder
            // 
            this.labelFertilizerWorkOrder.AutoSize = true;
            this.labelFertilizerWorkOrder.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelFertilizerWorkOrder.Location = new System.Drawing.Point(0, 0);
            this.labelFertilizerWorkOrder.Name = "labelFertilizerWorkOrder";
            this.labelFertilizerWorkOrder.Size = new System.Drawing.Size(108, 13);
            this.labelFertilizerWorkOrder.TabIndex = 2;
            this.labelFertilizerWorkOrder.Text = "New Fertilizer Job";
            // 
            // toolStrip4
            // 
            this.toolStrip4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStrip4.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip4.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonAddFertilizerBlend,
            this.toolStripButtonEditFertilizerBlend,
            this.toolStripButtonDeleteBlend});
            this.toolStrip4.Location = new System.Drawing.Point(0, 490);
            this.toolStrip4.Name = "toolStrip4";
            this.toolStrip4.Size = new System.Drawing.Size(680, 25);
            this.toolStrip4.TabIndex = 19;
            this.toolStrip4.Text = "toolStrip4";
            // 
            // toolStripButtonAddFertilizerBlend
            // 
            this.toolStripButtonAddFertilizerBlend.Image = global::DalbeZo.Properties.Resources.plus1;
            this.toolStripButtonAddFertilizerBlend.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonAddFertilizerBlend.Name = "toolStripButtonAddFertilizerBlend";
            this.toolStripButtonAddFertilizerBlend.Size = new System.Drawing.Size(49, 22);
            this.toolStripButtonAddFertilizerBlend.Text = "Add";
            this.toolStripButtonAddFertilizerBlend.Click += new System.EventHandler(this.toolStripButtonAddBlend_Click);
            // 
            // toolStripButtonEditFertilizerBlend
            // 
            this.toolStripButtonEditFertilizerBlend.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonEditFertilizerBlend.Image")));
            this.toolStripButtonEditFertilizerBlend.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonEditFertilizerBlend.Name = "toolStripButtonEditFertilizerBlend";
            this.toolStripButtonEditFertilizerBlend.Size = new System.Drawing.Size(47, 22);
            this.toolStripButtonEditFertilizerBlend.Text = "Edit";
            this.toolStripButtonEditFertilizerBlend.Click += new System.EventHandler(this.toolStripButtonEditBlend_Click);
            // 
            // toolStripButtonDeleteBlend
            // 
            this.toolStripButtonDeleteBlend.Image = global::DalbeZo.Properties.Resources.cross;
            this.toolStripButtonDeleteBlend.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonDeleteBlend.Name = "toolStripButtonDeleteBlend";
            this.toolStripButtonDeleteBlend.Size = new System.Drawing.Size(60, 22);
            this.toolStripButtonDeleteBlend.Text = "Delete";
            this.toolStripButtonDeleteBlend.Click += new System.EventHandler(this.toolStripButtonDeleteBlend_Click);
            // 
            // toolStrip3
            // 
            this.toolStrip3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStrip3.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip3.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonAddFertilizer,
            this.toolStripButtonEditFertilizer,
            this.toolStripButtonDeleteFertilizer});
            this.toolStrip3.Location = new System.Drawing.Point(0, 342);
            this.toolStrip3.Name = "toolStrip3";
            this.toolStrip3.Size = new System.Drawing.Size(680, 25);
            this.toolStrip3.TabIndex = 16;
            this.toolStrip3.Text = "toolStrip3";
            // 
            // toolStripButtonAddFertilizer
            // 
            this.toolStripButtonAddFertilizer.Image = global::DalbeZo.Properties.Resources.plus1;
            this.toolStripButtonAddFertilizer.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonAddFertilizer.Name = "toolStripButtonAddFertilizer";
            this.toolStripButtonAddFertilizer.Size = new System.Drawing.Size(49, 22);
            this.toolStripButtonAddFertilizer.Text = "Add";
            this.toolStripButtonAddFertilizer.Click += new System.EventHandler(this.toolStripButtonAddFertilizer_Click);
            // 
            // toolStripButtonEditFertilizer
            // 
            this.toolStripButtonEditFertilizer.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonEditFertilizer.Image")));
            this.toolStripButtonEditFertilizer.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonEditFertilizer.Name = "toolStripButtonEditFertilizer";
            this.toolStripButtonEditFertilizer.Size = new System.Drawing.Size(47, 22);
            this.toolStripButtonEditFertilizer.Text = "Edit";
            this.toolStripButtonEditFertilizer.Click += new System.EventHandler(this.toolStripButtonEditFertilizer_Click);
            // 
            // toolStripButtonDeleteFertilizer
            // 
            this.toolStripButtonDeleteFertilizer.Image = global::DalbeZo.Properties.Resources.cross;
            this.toolStripButtonDeleteFertilizer.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonDeleteFertilizer.Name = "toolStripButtonDeleteFertilizer";
            this.toolStripButtonDeleteFertilizer.Size = new System.Drawing.Size(60, 22);
            this.toolStripButtonDeleteFertilizer.Text = "Delete";
            this.toolStripButtonDeleteFertilizer.Click += new System.EventHandler(this.toolStripButtonDeleteFertilizer_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.buttonEditDateCreated);
            this.panel1.Controls.Add(this.groupBoxApprovals);
            this.panel1.Controls.Add(this.comboBoxWindowType);
            this.panel1.Controls.Add(this.label8);
            this.panel1.Controls.Add(this.labelWindowEnd);
            this.panel1.Controls.Add(this.dateTimePickerWindowEnd);
            this.panel1.Controls.Add(this.labelWindowStart);
            this.panel1.Controls.Add(this.dateTimePickerWindowStart);
            this.panel1.Controls.Add(this.label4);
            this.panel1.Controls.Add(this.comboBoxWindowDetails);
            this.panel1.Controls.Add(this.textBoxDateCreated);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.labelCreatedBy);
            this.panel1.Controls.Add(this.textBoxCreatedBy);
            this.panel1.Controls.Add(this.textBoxNotes);
            this.panel1.Controls.Add(this.labelNotes);
            this.panel1.Controls.Add(this.labelDescription);
            this.panel1.Controls.Add(this.textBoxDescription);
            this.panel1.Controls.Add(this.textBoxAcres);
            this.panel1.Controls.Add(this.labelAcres);
            this.panel1.Location = new System.Drawing.Point(3, 48);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(674, 271);
            this.panel1.TabIndex = 3;
            // 
            // buttonEditDateCreated
            // 
            this.buttonEditDateCreated.Image = global::DalbeZo.Properties.Resources.calendar;
            this.buttonEditDateCreated.Location = new System.Drawing.Point(634, -2);
            this.buttonEditDateCreated.Name = "buttonEditDateCreated";
            this.buttonEditDateCreated.Size = new System.Drawing.Size(33, 28);
            this.buttonEditDateCreated.TabIndex = 27;
            this.buttonEditDateCreated.UseVisualStyleBackColor = true;
            this.buttonEditDateCreated.Click += new System.EventHandler(this.buttonEditDateCreated_Click);
            // 
            // groupBoxApprovals
            // 
            this.groupBoxApprovals.Controls.Add(this.radioButtonApproveLater);
            this.groupBoxApprovals.Controls.Add(this.radioButtonApproveNow);
            this.groupBoxApprovals.Location = new System.Drawing.Point(6, 29);
            this.groupBoxApprovals.Name = "groupBoxApprovals";
            this.groupBoxApprovals.Size = new System.Drawing.Size(247, 47);
            this.groupBoxApprovals.TabIndex = 24;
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
            // comboBoxWindowType
            // 
            this.comboBoxWindowType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxWindowType.FormattingEnabled = true;
            this.comboBoxWindowType.Items.AddRange(new object[] {
            "Ready",
            "Date Range",
            "After Start Date",
            "Before End Date"});
            this.comboBoxWindowType.Location = new System.Drawing.Point(108, 208);
            this.comboBoxWindowType.Name = "comboBoxWindowType";
            this.comboBoxWindowType.Size = new System.Drawing.Size(200, 21);
            this.comboBoxWindowType.TabIndex = 23;
            this.comboBoxWindowType.SelectedIndexChanged += new System.EventHandler(this.comboBoxWindowType_SelectedIndexChanged);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(3, 240);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(81, 13);
            this.label8.TabIndex = 22;
            this.label8.Text = "Window Details";
            // 
            // labelWindowEnd
            // 
            this.labelWindowEnd.AutoSize = true;
            this.labelWindowEnd.Location = new System.Drawing.Point(316, 240);
            this.labelWindowEnd.Name = "labelWindowEnd";
            this.labelWindowEnd.Size = new System.Drawing.Size(28, 13);
            this.labelWindowEnd.TabIndex = 21;
            this.labelWindowEnd.Text = "Until";
            // 
            // dateTimePickerWindowEnd
            // 
            this.dateTimePickerWindowEnd.Location = new System.Drawing.Point(350, 233);
            this.dateTimePickerWindowEnd.Name = "dateTimePickerWindowEnd";
            this.dateTimePickerWindowEnd.ReadOnly = false;
            this.dateTimePickerWindowEnd.Size = new System.Drawing.Size(200, 20);
            this.dateTimePickerWindowEnd.TabIndex = 20;
            this.dateTimePickerWindowEnd.Value = new System.DateTime(2014, 4, 30, 11, 18, 3, 29);
            this.dateTimePickerWindowEnd.Value2 = new System.DateTime(2014, 4, 30, 11, 18, 3, 29);
            this.dateTimePickerWindowEnd.ValueChanged += new System.EventHandler(this.dateTimePickerWindowEnd_ValueChanged);
            // 
            // labelWindowStart
            // 
            this.labelWindowStart.AutoSize = true;
            this.labelWindowStart.Location = new System.Drawing.Point(316, 214);
            this.labelWindowStart.Name = "labelWindowStart";
            this.labelWindowStart.Size = new System.Drawing.Size(30, 13);
            this.labelWindowStart.TabIndex = 19;
            this.labelWindowStart.Text = "From";
            // 
            // dateTimePickerWindowStart
            // 
            this.dateTimePickerWindowStart.Location = new System.Drawing.Point(350, 208);
            this.dateTimePickerWindowStart.Name = "dateTimePickerWindowStart";
            this.dateTimePickerWindowStart.ReadOnly = false;
            this.dateTimePickerWindowStart.Size = new System.Drawing.Size(200, 20);
            this.dateTimePickerWindowStart.TabIndex = 18;
            this.dateTimePickerWindowStart.Value = new System.DateTime(2014, 4, 30, 11, 18, 3, 34);
            this.dateTimePickerWindowStart.Value2 = new System.DateTime(2014, 4, 30, 11, 18, 3, 34);
            this.dateTimePickerWindowStart.ValueChanged += new System.EventHandler(this.dateTimePickerWindowStart_ValueChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(3, 211);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(92, 13);
            this.label4.TabIndex = 17;
            this.label4.Text = "Fertilizing Window";
            // 
            // comboBoxWindowDetails
            // 
            this.comboBoxWindowDetails.Location = new System.Drawing.Point(108, 237);
            this.comboBoxWindowDetails.Name = "comboBoxWindowDetails";
            this.comboBoxWindowDetails.Size = new System.Drawing.Size(200, 20);
            this.comboBoxWindowDetails.TabIndex = 16;
            this.comboBoxWindowDetails.Validated += new System.EventHandler(this.textBoxWindowDetails_Validated);
            // 
            // textBoxDateCreated
            // 
            this.textBoxDateCreated.Location = new System.Drawing.Point(335, 3);
            this.textBoxDateCreated.Name = "textBoxDateCreated";
            this.textBoxDateCreated.ReadOnly = true;
            this.textBoxDateCreated.Size = new System.Drawing.Size(293, 20);
            this.textBoxDateCreated.TabIndex = 5;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(259, 6);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(70, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = "Date Created";
            // 
            // labelCreatedBy
            // 
            this.labelCreatedBy.AutoSize = true;
            this.labelCreatedBy.Location = new System.Drawing.Point(2, 6);
            this.labelCreatedBy.Name = "labelCreatedBy";
            this.labelCreatedBy.Size = new System.Drawing.Size(59, 13);
            this.labelCreatedBy.TabIndex = 1;
            this.labelCreatedBy.Text = "Created By";
            // 
            // textBoxCreatedBy
            // 
            this.textBoxCreatedBy.Location = new System.Drawing.Point(67, 3);
            this.textBoxCreatedBy.Name = "textBoxCreatedBy";
            this.textBoxCreatedBy.ReadOnly = true;
            this.textBoxCreatedBy.Size = new System.Drawing.Size(186, 20);
            this.textBoxCreatedBy.TabIndex = 3;
            // 
            // textBoxNotes
            // 
            this.textBoxNotes.Location = new System.Drawing.Point(67, 111);
            this.textBoxNotes.Multiline = true;
            this.textBoxNotes.Name = "textBoxNotes";
            this.textBoxNotes.Size = new System.Drawing.Size(601, 91);
            this.textBoxNotes.TabIndex = 7;
            // 
            // labelNotes
            // 
            this.labelNotes.AutoSize = true;
            this.labelNotes.Location = new System.Drawing.Point(3, 114);
            this.labelNotes.Name = "labelNotes";
            this.labelNotes.Size = new System.Drawing.Size(35, 13);
            this.labelNotes.TabIndex = 6;
            this.labelNotes.Text = "Notes";
            // 
            // labelDescription
            // 
            this.labelDescription.AutoSize = true;
            this.labelDescription.Location = new System.Drawing.Point(3, 88);
            this.labelDescription.Name = "labelDescription";
            this.labelDescription.Size = new System.Drawing.Size(60, 13);
            this.labelDescription.TabIndex = 9;
            this.labelDescription.Text = "Description";
            // 
            // textBoxDescription
            // 
            this.textBoxDescription.Location = new System.Drawing.Point(67, 85);
            this.textBoxDescription.Name = "textBoxDescription";
            this.textBoxDescription.Size = new System.Drawing.Size(186, 20);
            this.textBoxDescription.TabIndex = 10;
            // 
            // textBoxAcres
            // 
            this.textBoxAcres.Location = new System.Drawing.Point(335, 85);
            this.textBoxAcres.Name = "textBoxAcres";
            this.textBoxAcres.Size = new System.Drawing.Size(60, 20);
            this.textBoxAcres.TabIndex = 5;
            this.textBoxAcres.TextChanged += new System.EventHandler(this.textBox_AcresChanged);
            // 
            // labelAcres
            // 
            this.labelAcres.AutoSize = true;
            this.labelAcres.Location = new System.Drawing.Point(261, 88);
            this.labelAcres.Name = "labelAcres";
            this.labelAcres.Size = new System.Drawing.Size(34, 13);
            this.labelAcres.TabIndex = 4;
            this.labelAcres.Text = "Acres";
            // 
            // listViewBlends
            // 
            this.listViewBlends.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderBlend,
            this.columnHeaderBlendRate,
            this.columnHeaderTotalBlendsRequired});
            this.listViewBlends.FullRowSelect = true;
            this.listViewBlends.Location = new System.Drawing.Point(3, 518);
            this.listViewBlends.Name = "listViewBlends";
            this.listViewBlends.Size = new System.Drawing.Size(668, 81);
            this.listViewBlends.TabIndex = 15;
            this.listViewBlends.UseCompatibleStateImageBehavior = false;
            this.listViewBlends.View = System.Windows.Forms.View.Details;
            this.listViewBlends.SelectedIndexChanged += new System.EventHandler(this.listView2_SelectedIndexChanged);
            this.listViewBlends.DoubleClick += new System.EventHandler(this.listViewFertilizerBlend_DoubleClick);
            // 
            // columnHeaderBlend
            // 
            this.columnHeaderBlend.Text = "Blend";
            this.columnHeaderBlend.Width = 180;
            // 
            // columnHeaderBlendRate
            // 
            this.columnHeaderBlendRate.Text = "Rate";
            this.columnHeaderBlendRate.Width = 120;
            // 
            // columnHeaderTotalBlendsRequired
            // 
            this.columnHeaderTotalBlendsRequired.Text = "Total Required";
            this.columnHeaderTotalBlendsRequired.Width = 160;
            // 
            // labelFertilizerBlend
            // 
            this.labelFertilizerBlend.AutoSize = true;
            this.labelFertilizerBlend.Location = new System.Drawing.Point(3, 470);
            this.labelFertilizerBlend.Name = "labelFertilizerBlend";
            this.labelFertilizerBlend.Size = new System.Drawing.Size(39, 13);
            this.labelFertilizerBlend.TabIndex = 14;
            this.labelFertilizerBlend.Text = "Blends";
            this.labelFertilizerBlend.Click += new System.EventHandler(this.labelFertilizerBlend_Click);
            // 
            // labelFertilizerWithSeed
            // 
            this.labelFertilizerWithSeed.AutoSize = true;
            this.labelFertilizerWithSeed.Location = new System.Drawing.Point(3, 322);
            this.labelFertilizerWithSeed.Name = "labelFertilizerWithSeed";
            this.labelFertilizerWithSeed.Size = new System.Drawing.Size(45, 13);
            this.labelFertilizerWithSeed.TabIndex = 13;
            this.labelFertilizerWithSeed.Text = "Fertilizer";
            this.labelFertilizerWithSeed.Click += new System.EventHandler(this.labelFertilizerWithSeed_Click);
            // 
            // listViewFertilizers
            // 
            this.listViewFertilizers.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderProduct,
            this.columnHeaderRate,
            this.columnHeaderTotalFertilizerRequired});
            this.listViewFertilizers.FullRowSelect = true;
            this.listViewFertilizers.Location = new System.Drawing.Point(3, 370);
            this.listViewFertilizers.Name = "listViewFertilizers";
            this.listViewFertilizers.Size = new System.Drawing.Size(668, 97);
            this.listViewFertilizers.TabIndex = 12;
            this.listViewFertilizers.UseCompatibleStateImageBehavior = false;
            this.listViewFertilizers.View = System.Windows.Forms.View.Details;
            this.listViewFertilizers.SelectedIndexChanged += new System.EventHandler(this.listView1_SelectedIndexChanged);
            this.listViewFertilizers.DoubleClick += new System.EventHandler(this.listViewFertilizerWithSeed_DoubleClick);
            // 
            // columnHeaderProduct
            // 
            this.columnHeaderProduct.Text = "Fertilizer";
            this.columnHeaderProduct.Width = 180;
            // 
            // columnHeaderRate
            // 
            this.columnHeaderRate.Text = "Rate";
            this.columnHeaderRate.Width = 120;
            // 
            // columnHeaderTotalFertilizerRequired
            // 
            this.columnHeaderTotalFertilizerRequired.Text = "Total Required";
            this.columnHeaderTotalFertilizerRequired.Width = 160;
            // 
            // dataGridViewTextBoxColumn1
            // 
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
            // CropPlanting_AddFertilizerWorkOrder_View
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoScroll = true;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "CropPlanting_AddFertilizerWorkOrder_View";
            this.Size = new System.Drawing.Size(687, 817);
            this.Load += new System.EventHandler(this.CropPlanting_AddFertilizerWorkOrder_View_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.toolStrip4.ResumeLayout(false);
            this.toolStrip4.PerformLayout();
            this.toolStrip3.ResumeLayout(false);
            this.toolStrip3.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.groupBoxApprovals.ResumeLayout(false);
            this.groupBoxApprovals.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label labelCreatedBy;
        private System.Windows.Forms.Label labelFertilizerWorkOrder;
        private System.Windows.Forms.TextBox textBoxCreatedBy;
        private System.Windows.Forms.Label labelAcres;
        private System.Windows.Forms.TextBox textBoxAcres;
        private System.Windows.Forms.Label labelNotes;
        private System.Windows.Forms.TextBox textBoxNotes;
        private System.Windows.Forms.Label labelDescription;
        private System.Windows.Forms.TextBox textBoxDescription;
        private System.Windows.Forms.Button buttonSave;
        private System.Windows.Forms.ListView listViewFertilizers;
        private System.Windows.Forms.ColumnHeader columnHeaderProduct;
        private System.Windows.Forms.ColumnHeader columnHeaderRate;
        private System.Windows.Forms.Label labelFertilizerWithSeed;
        private System.Windows.Forms.Label labelFertilizerBlend;
        private System.Windows.Forms.ListView listViewBlends;
        private System.Windows.Forms.ColumnHeader columnHeaderBlend;
        private System.Windows.Forms.ColumnHeader columnHeaderBlendRate;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textBoxDateCreated;
        private System.Windows.Forms.ComboBox comboBoxWindowType;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label labelWindowEnd;
        private CRDateTimePicker dateTimePickerWindowEnd;
        private System.Windows.Forms.Label labelWindowStart;
        private CRDateTimePicker dateTimePickerWindowStart;
        private System.Windows.Forms.Label label4;
        private SuggestComboBox comboBoxWindowDetails;
        private System.Windows.Forms.ToolStrip toolStrip3;
        private System.Windows.Forms.ToolStripButton toolStripButtonAddFertilizer;
        private System.Windows.Forms.ToolStripButton toolStripButtonEditFertilizer;
        private System.Windows.Forms.ToolStripButton toolStripButtonDeleteFertilizer;
        private System.Windows.Forms.ToolStrip toolStrip4;
        private System.Windows.Forms.ToolStripButton toolStripButtonAddFertilizerBlend;
        private System.Windows.Forms.ToolStripButton toolStripButtonEditFertilizerBlend;
        private System.Windows.Forms.ToolStripButton toolStripButtonDeleteBlend;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.ColumnHeader columnHeaderTotalBlendsRequired;
        private System.Windows.Forms.ColumnHeader columnHeaderTotalFertilizerRequired;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn5;
        private System.Windows.Forms.GroupBox groupBoxApprovals;
        private System.Windows.Forms.RadioButton radioButtonApproveLater;
        private System.Windows.Forms.RadioButton radioButtonApproveNow;
        private System.Windows.Forms.Button buttonEditDateCreated;
    }
}
