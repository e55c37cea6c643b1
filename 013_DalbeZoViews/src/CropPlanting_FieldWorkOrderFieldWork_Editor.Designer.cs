namespace DalbeZo.Views
{
	partial class CropPlanting_FieldWorkOrderFieldWork_Editor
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
		/// Required method for Designer support.
		/// </summary>
		private void InitializeComponent()
		{
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.toolStrip1 = new System.Windows.Forms.ToolStrip();
			this.toolStripButtonAddFieldOperationFieldWork = new System.Windows.Forms.ToolStripButton();
			this.toolStripButtonEditFieldOperationFieldWork = new System.Windows.Forms.ToolStripButton();
			this.toolStripButtonDeleteFieldOperationFieldWork = new System.Windows.Forms.ToolStripButton();
			this.label1 = new System.Windows.Forms.Label();
			this.labelFieldWorkOrderFieldWork = new System.Windows.Forms.Label();
			this.listViewFieldOperationFieldWorks = new System.Windows.Forms.ListView();
			this.columnHeaderOperationDate = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderStatus = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderOperator = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderAcres = new System.Windows.Forms.ColumnHeader();
			this.panel1 = new System.Windows.Forms.Panel();
			this.label2 = new System.Windows.Forms.Label();
			this.comboBoxOperationType = new CRComboBox();
			this.textBoxAcres = new System.Windows.Forms.TextBox();
			this.labelAcres = new System.Windows.Forms.Label();
			this.comboBoxFieldOperationFieldWorkingWindowType = new CRComboBox();
			this.label8 = new System.Windows.Forms.Label();
			this.labelWindowEnd = new System.Windows.Forms.Label();
			this.dateTimePickerWindowEnd = new CRDateTimePicker();
			this.labelWindowStart = new System.Windows.Forms.Label();
			this.dateTimePickerWindowStart = new CRDateTimePicker();
			this.label4 = new System.Windows.Forms.Label();
			this.comboBoxWindowDetails = new SuggestComboBox();
			this.textBoxNotes = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.textBoxDescription = new System.Windows.Forms.TextBox();
			this.labelDescription = new System.Windows.Forms.Label();
			this.panel2 = new System.Windows.Forms.Panel();
			this.groupBoxWorkOrderStatus = new System.Windows.Forms.GroupBox();
			this.buttonEditFieldWorkOrderStatus = new System.Windows.Forms.Button();
			this.panel3 = new System.Windows.Forms.Panel();
			this.labelWorkOrderStatus = new System.Windows.Forms.Label();
			this.groupBoxApprovals = new System.Windows.Forms.GroupBox();
			this.checkBoxCancelledByConsultant = new System.Windows.Forms.CheckBox();
			this.checkBoxCancelledByFarmer = new System.Windows.Forms.CheckBox();
			this.labelApprovals = new System.Windows.Forms.Label();
			this.labelCancelled = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.checkBoxApprovedByConsultant = new System.Windows.Forms.CheckBox();
			this.label7 = new System.Windows.Forms.Label();
			this.checkBoxApprovedByFarmer = new System.Windows.Forms.CheckBox();
			this.textBoxStartDate = new System.Windows.Forms.TextBox();
			this.labelCreatedBy = new System.Windows.Forms.Label();
			this.textBoxCreatedBy = new System.Windows.Forms.TextBox();
			this.labelWorkOrderDate = new System.Windows.Forms.Label();
			this.buttonDisplayWPF = new System.Windows.Forms.Button();
			this.tableLayoutPanel1.SuspendLayout();
			this.toolStrip1.SuspendLayout();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.groupBoxWorkOrderStatus.SuspendLayout();
			this.panel3.SuspendLayout();
			this.groupBoxApprovals.SuspendLayout();
			this.SuspendLayout();
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.AutoSize = true;
			this.tableLayoutPanel1.ColumnCount = 1;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel1.Controls.Add(this.toolStrip1, 0, 7);
			this.tableLayoutPanel1.Controls.Add(this.label1, 0, 6);
			this.tableLayoutPanel1.Controls.Add(this.labelFieldWorkOrderFieldWork, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.listViewFieldOperationFieldWorks, 0, 8);
			this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 2);
			this.tableLayoutPanel1.Controls.Add(this.panel2, 0, 1);
			this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 3);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 10;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 16F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tableLayoutPanel1.Size = new System.Drawing.Size(775, 836);
			this.tableLayoutPanel1.TabIndex = 1;
			// 
			// toolStrip1
			// 
			this.toolStrip1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.toolStripButtonAddFieldOperationFieldWork,
			this.toolStripButtonEditFieldOperationFieldWork,
			this.toolStripButtonDeleteFieldOperationFieldWork});
			this.toolStrip1.Location = new System.Drawing.Point(0, 397);
			this.toolStrip1.Name = "toolStrip1";
			this.toolStrip1.Size = new System.Drawing.Size(775, 25);
			this.toolStrip1.TabIndex = 0;
			this.toolStrip1.Text = "toolStrip1";
			// 
			// toolStripButtonAddFieldOperationFieldWork
			// 
			this.toolStripButtonAddFieldOperationFieldWork.Image = global::DalbeZo.Properties.Resources.plus1;
			this.toolStripButtonAddFieldOperationFieldWork.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonAddFieldOperationFieldWork.Name = "toolStripButtonAddFieldOperationFieldWork";
			this.toolStripButtonAddFieldOperationFieldWork.Size = new System.Drawing.Size(76, 22);
			this.toolStripButtonAddFieldOperationFieldWork.Text = "Add New";
			this.toolStripButtonAddFieldOperationFieldWork.Click += new System.EventHandler(this.toolStripButtonAddFieldOperationFieldWork_Click);
			// 
			// toolStripButtonEditFieldOperationFieldWork
			// 
			this.toolStripButtonEditFieldOperationFieldWork.Image = global::DalbeZo.Properties.Resources.EditText1;
			this.toolStripButtonEditFieldOperationFieldWork.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonEditFieldOperationFieldWork.Name = "toolStripButtonEditFieldOperationFieldWork";
			this.toolStripButtonEditFieldOperationFieldWork.Size = new System.Drawing.Size(47, 22);
			this.toolStripButtonEditFieldOperationFieldWork.Text = "Edit";
			this.toolStripButtonEditFieldOperationFieldWork.Click += new System.EventHandler(this.toolStripButtonEditFieldOperationFieldWork_Click);
			// 
			// toolStripButtonDeleteFieldOperationFieldWork
			// 
			this.toolStripButtonDeleteFieldOperationFieldWork.Image = global::DalbeZo.Properties.Resources.cross;
			this.toolStripButtonDeleteFieldOperationFieldWork.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonDeleteFieldOperationFieldWork.Name = "toolStripButtonDeleteFieldOperationFieldWork";
			this.toolStripButtonDeleteFieldOperationFieldWork.Size = new System.Drawing.Size(60, 22);
			this.toolStripButtonDeleteFieldOperationFieldWork.Text = "Delete";
			this.toolStripButtonDeleteFieldOperationFieldWork.Click += new System.EventHandler(this.toolStripButtonDeleteFieldOperationFieldWork_Click);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label1.Location = new System.Drawing.Point(3, 381);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(126, 13);
			this.label1.TabIndex = 1;
			this.label1.Text = "Fieldwork Operations";
			// 
			// labelFieldWorkOrderFieldWork
			// 
			this.labelFieldWorkOrderFieldWork.AutoSize = true;
			this.labelFieldWorkOrderFieldWork.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelFieldWorkOrderFieldWork.Location = new System.Drawing.Point(3, 0);
			this.labelFieldWorkOrderFieldWork.Name = "labelFieldWorkOrderFieldWork";
			this.labelFieldWorkOrderFieldWork.Size = new System.Drawing.Size(85, 13);
			this.labelFieldWorkOrderFieldWork.TabIndex = 0;
			this.labelFieldWorkOrderFieldWork.Text = "Fieldwork Job";
			// 
			// listViewFieldOperationFieldWorks
			// 
			this.listViewFieldOperationFieldWorks.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.columnHeaderOperationDate,
			this.columnHeaderStatus,
			this.columnHeaderOperator,
			this.columnHeaderAcres});
			this.listViewFieldOperationFieldWorks.FullRowSelect = true;
			this.listViewFieldOperationFieldWorks.HideSelection = false;
			this.listViewFieldOperationFieldWorks.Location = new System.Drawing.Point(3, 425);
			this.listViewFieldOperationFieldWorks.Name = "listViewFieldOperationFieldWorks";
			this.listViewFieldOperationFieldWorks.Size = new System.Drawing.Size(765, 360);
			this.listViewFieldOperationFieldWorks.TabIndex = 1;
			this.listViewFieldOperationFieldWorks.UseCompatibleStateImageBehavior = false;
			this.listViewFieldOperationFieldWorks.View = System.Windows.Forms.View.Details;
			this.listViewFieldOperationFieldWorks.SelectedIndexChanged += new System.EventHandler(this.listViewFieldOperationFieldWorks_SelectedIndexChanged);
			this.listViewFieldOperationFieldWorks.DoubleClick += new System.EventHandler(this.listViewFieldOperationFieldWorkOperations_DoubleClick);
			// 
			// columnHeaderOperationDate
			// 
			this.columnHeaderOperationDate.Text = "Operation Date";
			this.columnHeaderOperationDate.Width = 160;
			// 
			// columnHeaderStatus
			// 
			this.columnHeaderStatus.Text = "Status";
			this.columnHeaderStatus.Width = 120;
			// 
			// columnHeaderOperator
			// 
			this.columnHeaderOperator.Text = "Operator";
			this.columnHeaderOperator.Width = 120;
			// 
			// columnHeaderAcres
			// 
			this.columnHeaderAcres.Text = "Acres";
			this.columnHeaderAcres.Width = 120;
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.label2);
			this.panel1.Controls.Add(this.comboBoxOperationType);
			this.panel1.Controls.Add(this.textBoxAcres);
			this.panel1.Controls.Add(this.labelAcres);
			this.panel1.Controls.Add(this.comboBoxFieldOperationFieldWorkingWindowType);
			this.panel1.Controls.Add(this.label8);
			this.panel1.Controls.Add(this.labelWindowEnd);
			this.panel1.Controls.Add(this.dateTimePickerWindowEnd);
			this.panel1.Controls.Add(this.labelWindowStart);
			this.panel1.Controls.Add(this.dateTimePickerWindowStart);
			this.panel1.Controls.Add(this.label4);
			this.panel1.Controls.Add(this.comboBoxWindowDetails);
			this.panel1.Controls.Add(this.textBoxNotes);
			this.panel1.Controls.Add(this.label3);
			this.panel1.Controls.Add(this.textBoxDescription);
			this.panel1.Controls.Add(this.labelDescription);
			this.panel1.Location = new System.Drawing.Point(3, 164);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(765, 214);
			this.panel1.TabIndex = 2;
			this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(3, 33);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(31, 13);
			this.label2.TabIndex = 19;
			this.label2.Text = "Type";
			// 
			// comboBoxOperationType
			// 
			this.comboBoxOperationType.FormattingEnabled = true;
			this.comboBoxOperationType.Location = new System.Drawing.Point(68, 30);
			this.comboBoxOperationType.Name = "comboBoxOperationType";
			this.comboBoxOperationType.ReadOnly = false;
			this.comboBoxOperationType.Size = new System.Drawing.Size(171, 21);
			this.comboBoxOperationType.TabIndex = 18;
			this.comboBoxOperationType.Validated += new System.EventHandler(this.comboBoxOperationType_Validated);
			// 
			// textBoxAcres
			// 
			this.textBoxAcres.Location = new System.Drawing.Point(339, 4);
			this.textBoxAcres.Name = "textBoxAcres";
			this.textBoxAcres.Size = new System.Drawing.Size(79, 20);
			this.textBoxAcres.TabIndex = 17;
			this.textBoxAcres.Validated += new System.EventHandler(this.textBoxAcres_Validated);
			// 
			// labelAcres
			// 
			this.labelAcres.AutoSize = true;
			this.labelAcres.Location = new System.Drawing.Point(263, 6);
			this.labelAcres.Name = "labelAcres";
			this.labelAcres.Size = new System.Drawing.Size(34, 13);
			this.labelAcres.TabIndex = 16;
			this.labelAcres.Text = "Acres";
			// 
			// comboBoxFieldOperationFieldWorkingWindowType
			// 
			this.comboBoxFieldOperationFieldWorkingWindowType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxFieldOperationFieldWorkingWindowType.FormattingEnabled = true;
			this.comboBoxFieldOperationFieldWorkingWindowType.Items.AddRange(new object[] {
			"Ready",
			"Date Range",
			"After Start Date",
			"Before End Date"});
			this.comboBoxFieldOperationFieldWorkingWindowType.Location = new System.Drawing.Point(108, 155);
			this.comboBoxFieldOperationFieldWorkingWindowType.Name = "comboBoxFieldOperationFieldWorkingWindowType";
			this.comboBoxFieldOperationFieldWorkingWindowType.ReadOnly = false;
			this.comboBoxFieldOperationFieldWorkingWindowType.Size = new System.Drawing.Size(200, 21);
			this.comboBoxFieldOperationFieldWorkingWindowType.TabIndex = 15;
			this.comboBoxFieldOperationFieldWorkingWindowType.SelectedIndexChanged += new System.EventHandler(this.comboBoxFieldOperationFieldWorkingWindowType_SelectedIndexChanged);
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(3, 187);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(81, 13);
			this.label8.TabIndex = 14;
			this.label8.Text = "Window Details";
			// 
			// labelWindowEnd
			// 
			this.labelWindowEnd.AutoSize = true;
			this.labelWindowEnd.Location = new System.Drawing.Point(316, 187);
			this.labelWindowEnd.Name = "labelWindowEnd";
			this.labelWindowEnd.Size = new System.Drawing.Size(28, 13);
			this.labelWindowEnd.TabIndex = 13;
			this.labelWindowEnd.Text = "Until";
			// 
			// dateTimePickerWindowEnd
			// 
			this.dateTimePickerWindowEnd.Location = new System.Drawing.Point(350, 180);
			this.dateTimePickerWindowEnd.Name = "dateTimePickerWindowEnd";
			this.dateTimePickerWindowEnd.ReadOnly = false;
			this.dateTimePickerWindowEnd.Size = new System.Drawing.Size(200, 20);
			this.dateTimePickerWindowEnd.TabIndex = 12;
			this.dateTimePickerWindowEnd.Value = new System.DateTime(2014, 6, 10, 14, 7, 20, 870);
			this.dateTimePickerWindowEnd.Value2 = new System.DateTime(2014, 6, 10, 14, 7, 20, 870);
			this.dateTimePickerWindowEnd.ValueChanged += new System.EventHandler(this.dateTimePickerWindowEnd_ValueChanged);
			// 
			// labelWindowStart
			// 
			this.labelWindowStart.AutoSize = true;
			this.labelWindowStart.Location = new System.Drawing.Point(316, 161);
			this.labelWindowStart.Name = "labelWindowStart";
			this.labelWindowStart.Size = new System.Drawing.Size(30, 13);
			this.labelWindowStart.TabIndex = 11;
			this.labelWindowStart.Text = "From";
			// 
			// dateTimePickerWindowStart
			// 
			this.dateTimePickerWindowStart.Location = new System.Drawing.Point(350, 155);
			this.dateTimePickerWindowStart.Name = "dateTimePickerWindowStart";
			this.dateTimePickerWindowStart.ReadOnly = false;
			this.dateTimePickerWindowStart.Size = new System.Drawing.Size(200, 20);
			this.dateTimePickerWindowStart.TabIndex = 10;
			this.dateTimePickerWindowStart.Value = new System.DateTime(2014, 6, 10, 14, 7, 20, 875);
			this.dateTimePickerWindowStart.Value2 = new System.DateTime(2014, 6, 10, 14, 7, 20, 875);
			this.dateTimePickerWindowStart.ValueChanged += new System.EventHandler(this.dateTimePickerWindowStart_ValueChanged);
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(3, 158);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(46, 13);
			this.label4.TabIndex = 9;
			this.label4.Text = "Window";
			// 
			// comboBoxWindowDetails
			// 
			this.comboBoxWindowDetails.FilterRule = null;
			this.comboBoxWindowDetails.Location = new System.Drawing.Point(108, 184);
			this.comboBoxWindowDetails.Name = "comboBoxWindowDetails";
			this.comboBoxWindowDetails.PropertySelector = null;
			this.comboBoxWindowDetails.ReadOnly = false;
			this.comboBoxWindowDetails.Size = new System.Drawing.Size(200, 21);
			this.comboBoxWindowDetails.SuggestBoxHeight = 96;
			this.comboBoxWindowDetails.SuggestListOrderRule = null;
			this.comboBoxWindowDetails.TabIndex = 8;
			this.comboBoxWindowDetails.Validated += new System.EventHandler(this.textBoxWindowDetails_Validated);
			// 
			// textBoxNotes
			// 
			this.textBoxNotes.Location = new System.Drawing.Point(68, 57);
			this.textBoxNotes.Multiline = true;
			this.textBoxNotes.Name = "textBoxNotes";
			this.textBoxNotes.Size = new System.Drawing.Size(604, 91);
			this.textBoxNotes.TabIndex = 7;
			this.textBoxNotes.Validated += new System.EventHandler(this.textBoxNotes_Validated);
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(3, 57);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(35, 13);
			this.label3.TabIndex = 6;
			this.label3.Text = "Notes";
			// 
			// textBoxDescription
			// 
			this.textBoxDescription.Location = new System.Drawing.Point(68, 3);
			this.textBoxDescription.Name = "textBoxDescription";
			this.textBoxDescription.Size = new System.Drawing.Size(171, 20);
			this.textBoxDescription.TabIndex = 5;
			this.textBoxDescription.Validated += new System.EventHandler(this.textBoxDescription_Validated);
			// 
			// labelDescription
			// 
			this.labelDescription.AutoSize = true;
			this.labelDescription.Location = new System.Drawing.Point(3, 6);
			this.labelDescription.Name = "labelDescription";
			this.labelDescription.Size = new System.Drawing.Size(60, 13);
			this.labelDescription.TabIndex = 4;
			this.labelDescription.Text = "Description";
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.buttonDisplayWPF);
			this.panel2.Controls.Add(this.groupBoxWorkOrderStatus);
			this.panel2.Controls.Add(this.groupBoxApprovals);
			this.panel2.Controls.Add(this.textBoxStartDate);
			this.panel2.Controls.Add(this.labelCreatedBy);
			this.panel2.Controls.Add(this.textBoxCreatedBy);
			this.panel2.Controls.Add(this.labelWorkOrderDate);
			this.panel2.Location = new System.Drawing.Point(3, 23);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(765, 135);
			this.panel2.TabIndex = 3;
			// 
			// groupBoxWorkOrderStatus
			// 
			this.groupBoxWorkOrderStatus.Controls.Add(this.buttonEditFieldWorkOrderStatus);
			this.groupBoxWorkOrderStatus.Controls.Add(this.panel3);
			this.groupBoxWorkOrderStatus.Location = new System.Drawing.Point(320, 29);
			this.groupBoxWorkOrderStatus.Name = "groupBoxWorkOrderStatus";
			this.groupBoxWorkOrderStatus.Size = new System.Drawing.Size(270, 99);
			this.groupBoxWorkOrderStatus.TabIndex = 15;
			this.groupBoxWorkOrderStatus.TabStop = false;
			this.groupBoxWorkOrderStatus.Text = "Field Job Status";
			// 
			// buttonEditFieldWorkOrderStatus
			// 
			this.buttonEditFieldWorkOrderStatus.ImageIndex = 0;
			this.buttonEditFieldWorkOrderStatus.Location = new System.Drawing.Point(181, 29);
			this.buttonEditFieldWorkOrderStatus.Name = "buttonEditFieldWorkOrderStatus";
			this.buttonEditFieldWorkOrderStatus.Size = new System.Drawing.Size(70, 40);
			this.buttonEditFieldWorkOrderStatus.TabIndex = 3;
			this.buttonEditFieldWorkOrderStatus.Text = "Edit";
			this.buttonEditFieldWorkOrderStatus.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.buttonEditFieldWorkOrderStatus.UseVisualStyleBackColor = true;
			this.buttonEditFieldWorkOrderStatus.Click += new System.EventHandler(this.buttonEditFieldWorkOrderStatus_Click);
			// 
			// panel3
			// 
			this.panel3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panel3.Controls.Add(this.labelWorkOrderStatus);
			this.panel3.Location = new System.Drawing.Point(20, 29);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(155, 40);
			this.panel3.TabIndex = 4;
			// 
			// labelWorkOrderStatus
			// 
			this.labelWorkOrderStatus.AutoSize = true;
			this.labelWorkOrderStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelWorkOrderStatus.Location = new System.Drawing.Point(13, 13);
			this.labelWorkOrderStatus.Name = "labelWorkOrderStatus";
			this.labelWorkOrderStatus.Size = new System.Drawing.Size(37, 13);
			this.labelWorkOrderStatus.TabIndex = 0;
			this.labelWorkOrderStatus.Text = "Open";
			// 
			// groupBoxApprovals
			// 
			this.groupBoxApprovals.Controls.Add(this.checkBoxCancelledByConsultant);
			this.groupBoxApprovals.Controls.Add(this.checkBoxCancelledByFarmer);
			this.groupBoxApprovals.Controls.Add(this.labelApprovals);
			this.groupBoxApprovals.Controls.Add(this.labelCancelled);
			this.groupBoxApprovals.Controls.Add(this.label9);
			this.groupBoxApprovals.Controls.Add(this.checkBoxApprovedByConsultant);
			this.groupBoxApprovals.Controls.Add(this.label7);
			this.groupBoxApprovals.Controls.Add(this.checkBoxApprovedByFarmer);
			this.groupBoxApprovals.Location = new System.Drawing.Point(68, 29);
			this.groupBoxApprovals.Name = "groupBoxApprovals";
			this.groupBoxApprovals.Size = new System.Drawing.Size(229, 99);
			this.groupBoxApprovals.TabIndex = 14;
			this.groupBoxApprovals.TabStop = false;
			this.groupBoxApprovals.Text = "Approvals";
			// 
			// checkBoxCancelledByConsultant
			// 
			this.checkBoxCancelledByConsultant.AutoSize = true;
			this.checkBoxCancelledByConsultant.Location = new System.Drawing.Point(173, 43);
			this.checkBoxCancelledByConsultant.Name = "checkBoxCancelledByConsultant";
			this.checkBoxCancelledByConsultant.Size = new System.Drawing.Size(15, 14);
			this.checkBoxCancelledByConsultant.TabIndex = 10;
			this.checkBoxCancelledByConsultant.UseVisualStyleBackColor = true;
			this.checkBoxCancelledByConsultant.CheckedChanged += new System.EventHandler(this.checkBoxCancelledByConsultant_CheckedChanged);
			// 
			// checkBoxCancelledByFarmer
			// 
			this.checkBoxCancelledByFarmer.AutoSize = true;
			this.checkBoxCancelledByFarmer.Location = new System.Drawing.Point(173, 72);
			this.checkBoxCancelledByFarmer.Name = "checkBoxCancelledByFarmer";
			this.checkBoxCancelledByFarmer.Size = new System.Drawing.Size(15, 14);
			this.checkBoxCancelledByFarmer.TabIndex = 11;
			this.checkBoxCancelledByFarmer.UseVisualStyleBackColor = true;
			this.checkBoxCancelledByFarmer.CheckedChanged += new System.EventHandler(this.checkBoxCancelledByFarmer_CheckedChanged);
			// 
			// labelApprovals
			// 
			this.labelApprovals.AutoSize = true;
			this.labelApprovals.Location = new System.Drawing.Point(96, 16);
			this.labelApprovals.Name = "labelApprovals";
			this.labelApprovals.Size = new System.Drawing.Size(53, 13);
			this.labelApprovals.TabIndex = 4;
			this.labelApprovals.Text = "Approved";
			// 
			// labelCancelled
			// 
			this.labelCancelled.AutoSize = true;
			this.labelCancelled.Location = new System.Drawing.Point(155, 16);
			this.labelCancelled.Name = "labelCancelled";
			this.labelCancelled.Size = new System.Drawing.Size(54, 13);
			this.labelCancelled.TabIndex = 5;
			this.labelCancelled.Text = "Cancelled";
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point(22, 72);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(39, 13);
			this.label9.TabIndex = 9;
			this.label9.Text = "Farmer";
			// 
			// checkBoxApprovedByConsultant
			// 
			this.checkBoxApprovedByConsultant.AutoSize = true;
			this.checkBoxApprovedByConsultant.Location = new System.Drawing.Point(115, 43);
			this.checkBoxApprovedByConsultant.Name = "checkBoxApprovedByConsultant";
			this.checkBoxApprovedByConsultant.Size = new System.Drawing.Size(15, 14);
			this.checkBoxApprovedByConsultant.TabIndex = 6;
			this.checkBoxApprovedByConsultant.UseVisualStyleBackColor = true;
			this.checkBoxApprovedByConsultant.CheckedChanged += new System.EventHandler(this.checkBoxApprovedByConsultant_CheckedChanged);
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(18, 44);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(57, 13);
			this.label7.TabIndex = 8;
			this.label7.Text = "Consultant";
			// 
			// checkBoxApprovedByFarmer
			// 
			this.checkBoxApprovedByFarmer.AutoSize = true;
			this.checkBoxApprovedByFarmer.Location = new System.Drawing.Point(115, 72);
			this.checkBoxApprovedByFarmer.Name = "checkBoxApprovedByFarmer";
			this.checkBoxApprovedByFarmer.Size = new System.Drawing.Size(15, 14);
			this.checkBoxApprovedByFarmer.TabIndex = 7;
			this.checkBoxApprovedByFarmer.UseVisualStyleBackColor = true;
			this.checkBoxApprovedByFarmer.CheckedChanged += new System.EventHandler(this.checkBoxApprovedByFarmer_CheckedChanged);
			// 
			// textBoxStartDate
			// 
			this.textBoxStartDate.Location = new System.Drawing.Point(339, 3);
			this.textBoxStartDate.Name = "textBoxStartDate";
			this.textBoxStartDate.ReadOnly = true;
			this.textBoxStartDate.Size = new System.Drawing.Size(333, 20);
			this.textBoxStartDate.TabIndex = 3;
			// 
			// labelCreatedBy
			// 
			this.labelCreatedBy.AutoSize = true;
			this.labelCreatedBy.Location = new System.Drawing.Point(3, 6);
			this.labelCreatedBy.Name = "labelCreatedBy";
			this.labelCreatedBy.Size = new System.Drawing.Size(59, 13);
			this.labelCreatedBy.TabIndex = 0;
			this.labelCreatedBy.Text = "Created By";
			// 
			// textBoxCreatedBy
			// 
			this.textBoxCreatedBy.Location = new System.Drawing.Point(68, 3);
			this.textBoxCreatedBy.Name = "textBoxCreatedBy";
			this.textBoxCreatedBy.ReadOnly = true;
			this.textBoxCreatedBy.Size = new System.Drawing.Size(171, 20);
			this.textBoxCreatedBy.TabIndex = 1;
			// 
			// labelWorkOrderDate
			// 
			this.labelWorkOrderDate.AutoSize = true;
			this.labelWorkOrderDate.Location = new System.Drawing.Point(263, 6);
			this.labelWorkOrderDate.Name = "labelWorkOrderDate";
			this.labelWorkOrderDate.Size = new System.Drawing.Size(55, 13);
			this.labelWorkOrderDate.TabIndex = 2;
			this.labelWorkOrderDate.Text = "Start Date";
			// 
			// buttonDisplayWPF
			// 
			this.buttonDisplayWPF.Location = new System.Drawing.Point(643, 58);
			this.buttonDisplayWPF.Name = "buttonDisplayWPF";
			this.buttonDisplayWPF.Size = new System.Drawing.Size(75, 23);
			this.buttonDisplayWPF.TabIndex = 16;
			this.buttonDisplayWPF.Text = "WPF";
			this.buttonDisplayWPF.UseVisualStyleBackColor = true;
			this.buttonDisplayWPF.Visible = false;
			this.buttonDisplayWPF.Click += new System.EventHandler(this.buttonDisplayWPF_Click);
			// 
			// CropPlanting_FieldWorkOrderFieldWork_Editor
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoScroll = true;
			this.AutoSize = true;
			this.Controls.Add(this.tableLayoutPanel1);
			this.Name = "CropPlanting_FieldWorkOrderFieldWork_Editor";
			this.Size = new System.Drawing.Size(788, 842);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.panel2.ResumeLayout(false);
			this.panel2.PerformLayout();
			this.groupBoxWorkOrderStatus.ResumeLayout(false);
			this.panel3.ResumeLayout(false);
			this.panel3.PerformLayout();
			this.groupBoxApprovals.ResumeLayout(false);
			this.groupBoxApprovals.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.Label labelFieldWorkOrderFieldWork;
		private System.Windows.Forms.ToolStrip toolStrip1;
		private System.Windows.Forms.ToolStripButton toolStripButtonAddFieldOperationFieldWork;
		private System.Windows.Forms.ToolStripButton toolStripButtonDeleteFieldOperationFieldWork;
		private System.Windows.Forms.ListView listViewFieldOperationFieldWorks;
		private System.Windows.Forms.ColumnHeader columnHeaderOperator;
		private System.Windows.Forms.ColumnHeader columnHeaderAcres;
		private System.Windows.Forms.ColumnHeader columnHeaderStatus;
		private System.Windows.Forms.ColumnHeader columnHeaderOperationDate;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.TextBox textBoxCreatedBy;
		private System.Windows.Forms.Label labelCreatedBy;
		private System.Windows.Forms.TextBox textBoxStartDate;
		private System.Windows.Forms.Label labelWorkOrderDate;
		private System.Windows.Forms.TextBox textBoxDescription;
		private System.Windows.Forms.Label labelDescription;
		private System.Windows.Forms.TextBox textBoxNotes;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private SuggestComboBox comboBoxWindowDetails;
		private System.Windows.Forms.ToolStripButton toolStripButtonEditFieldOperationFieldWork;
		private CRComboBox comboBoxFieldOperationFieldWorkingWindowType;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label labelWindowEnd;
		private CRDateTimePicker dateTimePickerWindowEnd;
		private System.Windows.Forms.Label labelWindowStart;
		private CRDateTimePicker dateTimePickerWindowStart;
		private System.Windows.Forms.TextBox textBoxAcres;
		private System.Windows.Forms.Label labelAcres;
		private System.Windows.Forms.Label label2;
		private CRComboBox comboBoxOperationType;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.GroupBox groupBoxWorkOrderStatus;
		private System.Windows.Forms.Button buttonEditFieldWorkOrderStatus;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.Label labelWorkOrderStatus;
		private System.Windows.Forms.GroupBox groupBoxApprovals;
		private System.Windows.Forms.CheckBox checkBoxCancelledByConsultant;
		private System.Windows.Forms.CheckBox checkBoxCancelledByFarmer;
		private System.Windows.Forms.Label labelApprovals;
		private System.Windows.Forms.Label labelCancelled;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.CheckBox checkBoxApprovedByConsultant;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.CheckBox checkBoxApprovedByFarmer;
		private System.Windows.Forms.Button buttonDisplayWPF;
	}
}
