namespace DalbeZo.Views
{
    partial class CropPlanting_FertilizerWorkOrder_Editor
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CropPlanting_FertilizerWorkOrder_Editor));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonAddOperation = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonEditApplication = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDeleteApplication = new System.Windows.Forms.ToolStripButton();
            this.label1 = new System.Windows.Forms.Label();
            this.labelFieldWorkOrder = new System.Windows.Forms.Label();
            this.listViewApplications = new System.Windows.Forms.ListView();
            this.columnHeaderApplicationDate = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderStatus = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderOperator = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderAcres = new System.Windows.Forms.ColumnHeader();
            this.panel1 = new System.Windows.Forms.Panel();
            this.buttonEditDateCreated = new System.Windows.Forms.Button();
            this.groupBoxWorkOrderStatus = new System.Windows.Forms.GroupBox();
            this.buttonEditFieldWorkOrderStatus = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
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
            this.textBoxDateCreated = new System.Windows.Forms.TextBox();
            this.labelWorkOrderDate = new System.Windows.Forms.Label();
            this.textBoxCreatedBy = new System.Windows.Forms.TextBox();
            this.labelCreatedBy = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.toolStripFertilizers = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonAddFertilizer = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonEditFertilizer = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDeleteFertilizer = new System.Windows.Forms.ToolStripButton();
            this.listViewFertilizer = new System.Windows.Forms.ListView();
            this.columnHeaderFertilizer = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderFertilizerRate = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderTotalFertilizer = new System.Windows.Forms.ColumnHeader();
            this.label6 = new System.Windows.Forms.Label();
            this.toolStripBlends = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonFertilizerBlend = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonEditFertilizerBlend = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDeleteFertilizerBlend = new System.Windows.Forms.ToolStripButton();
            this.listViewBlend = new System.Windows.Forms.ListView();
            this.columnHeaderBlendFertilizer = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderBlendRate = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderTotalRequiredBlend = new System.Windows.Forms.ColumnHeader();
            this.panelFieldWorkOrderDetails = new System.Windows.Forms.Panel();
            this.textBoxAcres = new System.Windows.Forms.TextBox();
            this.textBoxDescription = new System.Windows.Forms.TextBox();
            this.labelAcres = new System.Windows.Forms.Label();
            this.labelDescription = new System.Windows.Forms.Label();
            this.comboBoxWindowType = new CRComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.textBoxNotes = new System.Windows.Forms.TextBox();
            this.labelWindowEnd = new System.Windows.Forms.Label();
            this.comboBoxWindowDetails = new SuggestComboBox();
            this.dateTimePickerWindowEnd = new CRDateTimePicker();
            this.label4 = new System.Windows.Forms.Label();
            this.labelWindowStart = new System.Windows.Forms.Label();
            this.dateTimePickerWindowStart = new CRDateTimePicker();
            this.toolStripVariableRatePrescriptions = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonAddVariableRatePrescription = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonAddExisting = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonEditVariableRatePrescription = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDeleteVariableRatePrescription = new System.Windows.Forms.ToolStripButton();
            this.listViewVariableRatePrescriptions = new System.Windows.Forms.ListView();
            this.columnHeaderDateCreated = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderCreatedBy = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderVRStatus = new System.Windows.Forms.ColumnHeader();
            this.label10 = new System.Windows.Forms.Label();
            this.tableLayoutPanel1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.groupBoxWorkOrderStatus.SuspendLayout();
            this.panel2.SuspendLayout();
            this.groupBoxApprovals.SuspendLayout();
            this.toolStripFertilizers.SuspendLayout();
            this.toolStripBlends.SuspendLayout();
            this.panelFieldWorkOrderDetails.SuspendLayout();
            this.toolStripVariableRatePrescriptions.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.toolStrip1, 0, 14);
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 13);
            this.tableLayoutPanel1.Controls.Add(this.labelFieldWorkOrder, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.listViewApplications, 0, 15);
            this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.label5, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.toolStripFertilizers, 0, 5);
            this.tableLayoutPanel1.Controls.Add(this.listViewFertilizer, 0, 6);
            this.tableLayoutPanel1.Controls.Add(this.label6, 0, 7);
            this.tableLayoutPanel1.Controls.Add(this.toolStripBlends, 0, 8);
            this.tableLayoutPanel1.Controls.Add(this.listViewBlend, 0, 9);
            this.tableLayoutPanel1.Controls.Add(this.panelFieldWorkOrderDetails, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.toolStripVariableRatePrescriptions, 0, 11);
            this.tableLayoutPanel1.Controls.Add(this.listViewVariableRatePrescriptions, 0, 12);
            this.tableLayoutPanel1.Controls.Add(this.label10, 0, 10);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 17;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 16F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(775, 860);
            this.tableLayoutPanel1.TabIndex = 1;
            // 
            // toolStrip1
            // 
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonAddOperation,
            this.toolStripButtonEditApplication,
            this.toolStripButtonDeleteApplication});
            this.toolStrip1.Location = new System.Drawing.Point(0, 731);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(775, 25);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripButtonAddOperation
            // 
            this.toolStripButtonAddOperation.Image = global::DalbeZo.Properties.Resources.plus1;
            this.toolStripButtonAddOperation.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonAddOperation.Name = "toolStripButtonAddOperation";
            this.toolStripButtonAddOperation.Size = new System.Drawing.Size(76, 22);
            this.toolStripButtonAddOperation.Text = "Add New";
            this.toolStripButtonAddOperation.Click += new System.EventHandler(this.toolStripButtonAddOperation_Click);
            // 
            // toolStripButtonEditApplication
            // 
            this.toolStripButtonEditApplication.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonEditApplication.Image")));
            this.toolStripButtonEditApplication.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonEditApplication.Name = "toolStripButtonEditApplication";
            this.toolStripButtonEditApplication.Size = new System.Drawing.Size(47, 22);
            this.toolStripButtonEditApplication.Text = "Edit";
            this.toolStripButtonEditApplication.Click += new System.EventHandler(this.toolStripButtonEditFieldOperation_Click);
            // 
            // toolStripButtonDeleteApplication
            // 
            this.toolStripButtonDeleteApplication.Image = global::DalbeZo.Properties.Resources.cross;
            this.toolStripButtonDeleteApplication.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonDeleteApplication.Name = "toolStripButtonDeleteApplication";
            this.toolStripButtonDeleteApplication.Size = new System.Drawing.Size(60, 22);
            this.toolStripButtonDeleteApplication.Text = "Delete";
            this.toolStripButtonDeleteApplication.Click += new System.EventHandler(this.toolStripButtonDeleteApplication_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(3, 715);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(128, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Fertilizer Applications";
            // 
            // labelFieldWorkOrder
            // 
            this.labelFieldWorkOrder.AutoSize = true;
            this.labelFieldWorkOrder.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelFieldWorkOrder.Location = new System.Drawing.Point(3, 0);
            this.labelFieldWorkOrder.Name = "labelFieldWorkOrder";
            this.labelFieldWorkOrder.Size = new System.Drawing.Size(85, 13);
            this.labelFieldWorkOrder.TabIndex = 0;
            this.labelFieldWorkOrder.Text = "Fertilizing Job";
            // 
            // listViewApplications
            // 
            this.listViewApplications.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderApplicationDate,
            this.columnHeaderStatus,
            this.columnHeaderOperator,
            this.columnHeaderAcres});
            this.listViewApplications.FullRowSelect = true;
            this.listViewApplications.Location = new System.Drawing.Point(3, 759);
            this.listViewApplications.Name = "listViewApplications";
            this.listViewApplications.Size = new System.Drawing.Size(765, 78);
            this.listViewApplications.TabIndex = 1;
            this.listViewApplications.UseCompatibleStateImageBehavior = false;
            this.listViewApplications.View = System.Windows.Forms.View.Details;
            this.listViewApplications.SelectedIndexChanged += new System.EventHandler(this.listViewApplications_SelectedIndexChanged);
            this.listViewApplications.DoubleClick += new System.EventHandler(this.listViewOperations_DoubleClick);
            // 
            // columnHeaderApplicationDate
            // 
            this.columnHeaderApplicationDate.Text = "Application Date";
            this.columnHeaderApplicationDate.Width = 160;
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
            this.panel1.Controls.Add(this.buttonEditDateCreated);
            this.panel1.Controls.Add(this.groupBoxWorkOrderStatus);
            this.panel1.Controls.Add(this.groupBoxApprovals);
            this.panel1.Controls.Add(this.textBoxDateCreated);
            this.panel1.Controls.Add(this.labelWorkOrderDate);
            this.panel1.Controls.Add(this.textBoxCreatedBy);
            this.panel1.Controls.Add(this.labelCreatedBy);
            this.panel1.Location = new System.Drawing.Point(3, 23);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(765, 141);
            this.panel1.TabIndex = 2;
            this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
            // 
            // buttonEditDateCreated
            // 
            this.buttonEditDateCreated.Image = global::DalbeZo.Properties.Resources.calendar;
            this.buttonEditDateCreated.Location = new System.Drawing.Point(678, 1);
            this.buttonEditDateCreated.Name = "buttonEditDateCreated";
            this.buttonEditDateCreated.Size = new System.Drawing.Size(33, 28);
            this.buttonEditDateCreated.TabIndex = 26;
            this.buttonEditDateCreated.UseVisualStyleBackColor = true;
            this.buttonEditDateCreated.Click += new System.EventHandler(this.buttonEditDateCreated_Click);
            // 
            // groupBoxWorkOrderStatus
            // 
            this.groupBoxWorkOrderStatus.Controls.Add(this.buttonEditFieldWorkOrderStatus);
            this.groupBoxWorkOrderStatus.Controls.Add(this.panel2);
            this.groupBoxWorkOrderStatus.Location = new System.Drawing.Point(320, 32);
            this.groupBoxWorkOrderStatus.Name = "groupBoxWorkOrderStatus";
            this.groupBoxWorkOrderStatus.Size = new System.Drawing.Size(270, 99);
            this.groupBoxWorkOrderStatus.TabIndex = 13;
            this.groupBoxWorkOrderStatus.TabStop = false;
            this.groupBoxWorkOrderStatus.Text = "Fertilizer Job Status";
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
            this.buttonEditFieldWorkOrderStatus.Click += new System.EventHandler(this.buttonEditFertilizerWorkOrderStatus_Click);
            // 
            // panel2
            // 
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel2.Controls.Add(this.labelWorkOrderStatus);
            this.panel2.Location = new System.Drawing.Point(20, 29);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(155, 40);
            this.panel2.TabIndex = 4;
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
            this.groupBoxApprovals.Location = new System.Drawing.Point(68, 32);
            this.groupBoxApprovals.Name = "groupBoxApprovals";
            this.groupBoxApprovals.Size = new System.Drawing.Size(229, 99);
            this.groupBoxApprovals.TabIndex = 12;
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
            // textBoxDateCreated
            // 
            this.textBoxDateCreated.Location = new System.Drawing.Point(339, 6);
            this.textBoxDateCreated.Name = "textBoxDateCreated";
            this.textBoxDateCreated.ReadOnly = true;
            this.textBoxDateCreated.Size = new System.Drawing.Size(333, 20);
            this.textBoxDateCreated.TabIndex = 3;
            // 
            // labelWorkOrderDate
            // 
            this.labelWorkOrderDate.AutoSize = true;
            this.labelWorkOrderDate.Location = new System.Drawing.Point(263, 9);
            this.labelWorkOrderDate.Name = "labelWorkOrderDate";
            this.labelWorkOrderDate.Size = new System.Drawing.Size(70, 13);
            this.labelWorkOrderDate.TabIndex = 2;
            this.labelWorkOrderDate.Text = "Date Created";
            // 
            // textBoxCreatedBy
            // 
            this.textBoxCreatedBy.Location = new System.Drawing.Point(68, 6);
            this.textBoxCreatedBy.Name = "textBoxCreatedBy";
            this.textBoxCreatedBy.ReadOnly = true;
            this.textBoxCreatedBy.Size = new System.Drawing.Size(171, 20);
            this.textBoxCreatedBy.TabIndex = 1;
            // 
            // labelCreatedBy
            // 
            this.labelCreatedBy.AutoSize = true;
            this.labelCreatedBy.Location = new System.Drawing.Point(3, 9);
            this.labelCreatedBy.Name = "labelCreatedBy";
            this.labelCreatedBy.Size = new System.Drawing.Size(59, 13);
            this.labelCreatedBy.TabIndex = 0;
            this.labelCreatedBy.Text = "Created By";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(3, 368);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(45, 13);
            this.label5.TabIndex = 6;
            this.label5.Text = "Fertilizer";
            // 
            // toolStripFertilizers
            // 
            this.toolStripFertilizers.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripFertilizers.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonAddFertilizer,
            this.toolStripButtonEditFertilizer,
            this.toolStripButtonDeleteFertilizer});
            this.toolStripFertilizers.Location = new System.Drawing.Point(0, 388);
            this.toolStripFertilizers.Name = "toolStripFertilizers";
            this.toolStripFertilizers.Size = new System.Drawing.Size(775, 25);
            this.toolStripFertilizers.TabIndex = 7;
            this.toolStripFertilizers.Text = "toolStrip3";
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
            // listViewFertilizer
            // 
            this.listViewFertilizer.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderFertilizer,
            this.columnHeaderFertilizerRate,
            this.columnHeaderTotalFertilizer});
            this.listViewFertilizer.FullRowSelect = true;
            this.listViewFertilizer.Location = new System.Drawing.Point(3, 416);
            this.listViewFertilizer.Name = "listViewFertilizer";
            this.listViewFertilizer.Size = new System.Drawing.Size(765, 50);
            this.listViewFertilizer.TabIndex = 8;
            this.listViewFertilizer.UseCompatibleStateImageBehavior = false;
            this.listViewFertilizer.View = System.Windows.Forms.View.Details;
            this.listViewFertilizer.DoubleClick += new System.EventHandler(this.listViewFertilizer_DoubleClick);
            // 
            // columnHeaderFertilizer
            // 
            this.columnHeaderFertilizer.Text = "Fertilizer";
            this.columnHeaderFertilizer.Width = 180;
            // 
            // columnHeaderFertilizerRate
            // 
            this.columnHeaderFertilizerRate.Text = "Rate";
            this.columnHeaderFertilizerRate.Width = 180;
            // 
            // columnHeaderTotalFertilizer
            // 
            this.columnHeaderTotalFertilizer.Text = "Total Required";
            this.columnHeaderTotalFertilizer.Width = 162;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(3, 469);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(34, 13);
            this.label6.TabIndex = 9;
            this.label6.Text = "Blend";
            // 
            // toolStripBlends
            // 
            this.toolStripBlends.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripBlends.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonFertilizerBlend,
            this.toolStripButtonEditFertilizerBlend,
            this.toolStripButtonDeleteFertilizerBlend});
            this.toolStripBlends.Location = new System.Drawing.Point(0, 489);
            this.toolStripBlends.Name = "toolStripBlends";
            this.toolStripBlends.Size = new System.Drawing.Size(775, 25);
            this.toolStripBlends.TabIndex = 10;
            this.toolStripBlends.Text = "toolStrip4";
            // 
            // toolStripButtonFertilizerBlend
            // 
            this.toolStripButtonFertilizerBlend.Image = global::DalbeZo.Properties.Resources.plus1;
            this.toolStripButtonFertilizerBlend.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonFertilizerBlend.Name = "toolStripButtonFertilizerBlend";
            this.toolStripButtonFertilizerBlend.Size = new System.Drawing.Size(49, 22);
            this.toolStripButtonFertilizerBlend.Text = "Add";
            this.toolStripButtonFertilizerBlend.Click += new System.EventHandler(this.toolStripButtonFertilizerBlend_Click);
            // 
            // toolStripButtonEditFertilizerBlend
            // 
            this.toolStripButtonEditFertilizerBlend.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonEditFertilizerBlend.Image")));
            this.toolStripButtonEditFertilizerBlend.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonEditFertilizerBlend.Name = "toolStripButtonEditFertilizerBlend";
            this.toolStripButtonEditFertilizerBlend.Size = new System.Drawing.Size(47, 22);
            this.toolStripButtonEditFertilizerBlend.Text = "Edit";
            this.toolStripButtonEditFertilizerBlend.Click += new System.EventHandler(this.toolStripButtonEditFertilizerBlend_Click);
            // 
            // toolStripButtonDeleteFertilizerBlend
            // 
            this.toolStripButtonDeleteFertilizerBlend.Image = global::DalbeZo.Properties.Resources.cross;
            this.toolStripButtonDeleteFertilizerBlend.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonDeleteFertilizerBlend.Name = "toolStripButtonDeleteFertilizerBlend";
            this.toolStripButtonDeleteFertilizerBlend.Size = new System.Drawing.Size(60, 22);
            this.toolStripButtonDeleteFertilizerBlend.Text = "Delete";
            this.toolStripButtonDeleteFertilizerBlend.Click += new System.EventHandler(this.toolStripButtonDeleteFertilizerBlend_Click);
            // 
            // listViewBlend
            // 
            this.listViewBlend.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderBlendFertilizer,
            this.columnHeaderBlendRate,
            this.columnHeaderTotalRequiredBlend});
            this.listViewBlend.FullRowSelect = true;
            this.listViewBlend.Location = new System.Drawing.Point(3, 517);
            this.listViewBlend.Name = "listViewBlend";
            this.listViewBlend.Size = new System.Drawing.Size(765, 47);
            this.listViewBlend.TabIndex = 11;
            this.listViewBlend.UseCompatibleStateImageBehavior = false;
            this.listViewBlend.View = System.Windows.Forms.View.Details;
            this.listViewBlend.DoubleClick += new System.EventHandler(this.listViewBlend_DoubleClick);
            // 
            // columnHeaderBlendFertilizer
            // 
            this.columnHeaderBlendFertilizer.Text = "Fertilizer";
            this.columnHeaderBlendFertilizer.Width = 180;
            // 
            // columnHeaderBlendRate
            // 
            this.columnHeaderBlendRate.Text = "Rate";
            this.columnHeaderBlendRate.Width = 180;
            // 
            // columnHeaderTotalRequiredBlend
            // 
            this.columnHeaderTotalRequiredBlend.Text = "Total Required";
            this.columnHeaderTotalRequiredBlend.Width = 160;
            // 
            // panelFieldWorkOrderDetails
            // 
            this.panelFieldWorkOrderDetails.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelFieldWorkOrderDetails.Controls.Add(this.textBoxAcres);
            this.panelFieldWorkOrderDetails.Controls.Add(this.textBoxDescription);
            this.panelFieldWorkOrderDetails.Controls.Add(this.labelAcres);
            this.panelFieldWorkOrderDetails.Controls.Add(this.labelDescription);
            this.panelFieldWorkOrderDetails.Controls.Add(this.comboBoxWindowType);
            this.panelFieldWorkOrderDetails.Controls.Add(this.label3);
            this.panelFieldWorkOrderDetails.Controls.Add(this.label8);
            this.panelFieldWorkOrderDetails.Controls.Add(this.textBoxNotes);
            this.panelFieldWorkOrderDetails.Controls.Add(this.labelWindowEnd);
            this.panelFieldWorkOrderDetails.Controls.Add(this.comboBoxWindowDetails);
            this.panelFieldWorkOrderDetails.Controls.Add(this.dateTimePickerWindowEnd);
            this.panelFieldWorkOrderDetails.Controls.Add(this.label4);
            this.panelFieldWorkOrderDetails.Controls.Add(this.labelWindowStart);
            this.panelFieldWorkOrderDetails.Controls.Add(this.dateTimePickerWindowStart);
            this.panelFieldWorkOrderDetails.Location = new System.Drawing.Point(3, 170);
            this.panelFieldWorkOrderDetails.Name = "panelFieldWorkOrderDetails";
            this.panelFieldWorkOrderDetails.Size = new System.Drawing.Size(765, 195);
            this.panelFieldWorkOrderDetails.TabIndex = 12;
            // 
            // textBoxAcres
            // 
            this.textBoxAcres.Location = new System.Drawing.Point(383, 3);
            this.textBoxAcres.Name = "textBoxAcres";
            this.textBoxAcres.Size = new System.Drawing.Size(79, 20);
            this.textBoxAcres.TabIndex = 17;
            this.textBoxAcres.Validated += new System.EventHandler(this.textBoxAcres_Validated);
            // 
            // textBoxDescription
            // 
            this.textBoxDescription.Location = new System.Drawing.Point(68, 3);
            this.textBoxDescription.Name = "textBoxDescription";
            this.textBoxDescription.Size = new System.Drawing.Size(171, 20);
            this.textBoxDescription.TabIndex = 5;
            this.textBoxDescription.Validated += new System.EventHandler(this.textBoxDescription_Validated);
            // 
            // labelAcres
            // 
            this.labelAcres.AutoSize = true;
            this.labelAcres.Location = new System.Drawing.Point(298, 6);
            this.labelAcres.Name = "labelAcres";
            this.labelAcres.Size = new System.Drawing.Size(34, 13);
            this.labelAcres.TabIndex = 16;
            this.labelAcres.Text = "Acres";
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
            // comboBoxWindowType
            // 
            this.comboBoxWindowType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxWindowType.FormattingEnabled = true;
            this.comboBoxWindowType.Items.AddRange(new object[] {
            "Ready",
            "Date Range",
            "After Start Date",
            "Before End Date"});
            this.comboBoxWindowType.Location = new System.Drawing.Point(108, 129);
            this.comboBoxWindowType.Name = "comboBoxWindowType";
            this.comboBoxWindowType.ReadOnly = false;
            this.comboBoxWindowType.Size = new System.Drawing.Size(200, 21);
            this.comboBoxWindowType.TabIndex = 15;
            this.comboBoxWindowType.SelectedIndexChanged += new System.EventHandler(this.comboBoxWindowType_SelectedIndexChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(3, 32);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(35, 13);
            this.label3.TabIndex = 6;
            this.label3.Text = "Notes";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(3, 161);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(81, 13);
            this.label8.TabIndex = 14;
            this.label8.Text = "Window Details";
            // 
            // textBoxNotes
            // 
            this.textBoxNotes.Location = new System.Drawing.Point(68, 32);
            this.textBoxNotes.Multiline = true;
            this.textBoxNotes.Name = "textBoxNotes";
            this.textBoxNotes.Size = new System.Drawing.Size(548, 91);
            this.textBoxNotes.TabIndex = 7;
            this.textBoxNotes.Validated += new System.EventHandler(this.textBoxNotes_Validated);
            // 
            // labelWindowEnd
            // 
            this.labelWindowEnd.AutoSize = true;
            this.labelWindowEnd.Location = new System.Drawing.Point(316, 161);
            this.labelWindowEnd.Name = "labelWindowEnd";
            this.labelWindowEnd.Size = new System.Drawing.Size(28, 13);
            this.labelWindowEnd.TabIndex = 13;
            this.labelWindowEnd.Text = "Until";
            // 
            // comboBoxWindowDetails
            // 
            this.comboBoxWindowDetails.Location = new System.Drawing.Point(108, 158);
            this.comboBoxWindowDetails.Name = "comboBoxWindowDetails";
            this.comboBoxWindowDetails.Size = new System.Drawing.Size(200, 20);
            this.comboBoxWindowDetails.TabIndex = 8;
            this.comboBoxWindowDetails.Validated += new System.EventHandler(this.textBoxWindowDetails_Validated);
            // 
            // dateTimePickerWindowEnd
            // 
            this.dateTimePickerWindowEnd.Location = new System.Drawing.Point(350, 154);
            this.dateTimePickerWindowEnd.Name = "dateTimePickerWindowEnd";
            this.dateTimePickerWindowEnd.ReadOnly = false;
            this.dateTimePickerWindowEnd.Size = new System.Drawing.Size(200, 20);
            this.dateTimePickerWindowEnd.TabIndex = 12;
            this.dateTimePickerWindowEnd.Value = new System.DateTime(2014, 4, 8, 14, 38, 6, 763);
            this.dateTimePickerWindowEnd.Value2 = new System.DateTime(2014, 4, 8, 14, 38, 6, 763);
            this.dateTimePickerWindowEnd.ValueChanged += new System.EventHandler(this.dateTimePickerWindowEnd_ValueChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(3, 132);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(88, 13);
            this.label4.TabIndex = 9;
            this.label4.Text = "Seeding Window";
            // 
            // labelWindowStart
            // 
            this.labelWindowStart.AutoSize = true;
            this.labelWindowStart.Location = new System.Drawing.Point(316, 135);
            this.labelWindowStart.Name = "labelWindowStart";
            this.labelWindowStart.Size = new System.Drawing.Size(30, 13);
            this.labelWindowStart.TabIndex = 11;
            this.labelWindowStart.Text = "From";
            // 
            // dateTimePickerWindowStart
            // 
            this.dateTimePickerWindowStart.Location = new System.Drawing.Point(350, 129);
            this.dateTimePickerWindowStart.Name = "dateTimePickerWindowStart";
            this.dateTimePickerWindowStart.ReadOnly = false;
            this.dateTimePickerWindowStart.Size = new System.Drawing.Size(200, 20);
            this.dateTimePickerWindowStart.TabIndex = 10;
            this.dateTimePickerWindowStart.Value = new System.DateTime(2014, 4, 8, 14, 38, 6, 767);
            this.dateTimePickerWindowStart.Value2 = new System.DateTime(2014, 4, 8, 14, 38, 6, 767);
            this.dateTimePickerWindowStart.ValueChanged += new System.EventHandler(this.dateTimePickerWindowStart_ValueChanged);
            // 
            // toolStripVariableRatePrescriptions
            // 
            this.toolStripVariableRatePrescriptions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStripVariableRatePrescriptions.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripVariableRatePrescriptions.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonAddVariableRatePrescription,
            this.toolStripButtonAddExisting,
            this.toolStripButtonEditVariableRatePrescription,
            this.toolStripButtonDeleteVariableRatePrescription});
            this.toolStripVariableRatePrescriptions.Location = new System.Drawing.Point(0, 587);
            this.toolStripVariableRatePrescriptions.Name = "toolStripVariableRatePrescriptions";
            this.toolStripVariableRatePrescriptions.Size = new System.Drawing.Size(775, 25);
            this.toolStripVariableRatePrescriptions.TabIndex = 15;
            this.toolStripVariableRatePrescriptions.Text = "toolStrip2";
            // 
            // toolStripButtonAddVariableRatePrescription
            // 
            this.toolStripButtonAddVariableRatePrescription.Image = global::DalbeZo.Properties.Resources.plus1;
            this.toolStripButtonAddVariableRatePrescription.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonAddVariableRatePrescription.Name = "toolStripButtonAddVariableRatePrescription";
            this.toolStripButtonAddVariableRatePrescription.Size = new System.Drawing.Size(76, 22);
            this.toolStripButtonAddVariableRatePrescription.Text = "Add New";
            this.toolStripButtonAddVariableRatePrescription.Click += async (sender, e) => await this.toolStripButtonAddVariableRatePrescription_Click(sender, e);
            // 
            // toolStripButtonAddExisting
            // 
            this.toolStripButtonAddExisting.Image = global::DalbeZo.Properties.Resources.plus1;
            this.toolStripButtonAddExisting.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonAddExisting.Name = "toolStripButtonAddExisting";
            this.toolStripButtonAddExisting.Size = new System.Drawing.Size(92, 22);
            this.toolStripButtonAddExisting.Text = "Add Existing";
            this.toolStripButtonAddExisting.Click += new System.EventHandler(this.toolStripButtonAddExisting_Click);
            // 
            // toolStripButtonEditVariableRatePrescription
            // 
            this.toolStripButtonEditVariableRatePrescription.Image = global::DalbeZo.Properties.Resources.EditText1;
            this.toolStripButtonEditVariableRatePrescription.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonEditVariableRatePrescription.Name = "toolStripButtonEditVariableRatePrescription";
            this.toolStripButtonEditVariableRatePrescription.Size = new System.Drawing.Size(47, 22);
            this.toolStripButtonEditVariableRatePrescription.Text = "Edit";
            this.toolStripButtonEditVariableRatePrescription.Click += async (sender, e) => await this.toolStripButtonEditVariableRatePrescription_Click(sender, e);
            // 
            // toolStripButtonDeleteVariableRatePrescription
            // 
            this.toolStripButtonDeleteVariableRatePrescription.Image = global::DalbeZo.Properties.Resources.cross;
            this.toolStripButtonDeleteVariableRatePrescription.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonDeleteVariableRatePrescription.Name = "toolStripButtonDeleteVariableRatePrescription";
            this.toolStripButtonDeleteVariableRatePrescription.Size = new System.Drawing.Size(60, 22);
            this.toolStripButtonDeleteVariableRatePrescription.Text = "Delete";
            this.toolStripButtonDeleteVariableRatePrescription.Click += new System.EventHandler(this.toolStripButtonDeleteVariableRatePrescription_Click);
            // 
            // listViewVariableRatePrescriptions
            // 
            this.listViewVariableRatePrescriptions.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderDateCreated,
            this.columnHeaderCreatedBy,
            this.columnHeaderVRStatus});
            this.listViewVariableRatePrescriptions.FullRowSelect = true;
            this.listViewVariableRatePrescriptions.Location = new System.Drawing.Point(3, 615);
            this.listViewVariableRatePrescriptions.Name = "listViewVariableRatePrescriptions";
            this.listViewVariableRatePrescriptions.Size = new System.Drawing.Size(765, 97);
            this.listViewVariableRatePrescriptions.TabIndex = 16;
            this.listViewVariableRatePrescriptions.UseCompatibleStateImageBehavior = false;
            this.listViewVariableRatePrescriptions.View = System.Windows.Forms.View.Details;
            this.listViewVariableRatePrescriptions.DoubleClick += async (sender, e) => await this.listViewVariableRatePrescriptions_DoubleClick(sender, e);
            // 
            // columnHeaderDateCreated
            // 
            this.columnHeaderDateCreated.Text = "Date Created";
            this.columnHeaderDateCreated.Width = 120;
            // 
            // columnHeaderCreatedBy
            // 
            this.columnHeaderCreatedBy.Text = "Created By";
            this.columnHeaderCreatedBy.Width = 140;
            // 
            // columnHeaderVRStatus
            // 
            this.columnHeaderVRStatus.Text = "Status";
            this.columnHeaderVRStatus.Width = 120;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label10.Location = new System.Drawing.Point(3, 567);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(134, 13);
            this.label10.TabIndex = 17;
            this.label10.Text = "Variable Rate Prescriptions";
            // 
            // CropPlanting_FertilizerWorkOrder_Editor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.AutoSize = true;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "CropPlanting_FertilizerWorkOrder_Editor";
            this.Size = new System.Drawing.Size(781, 866);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.groupBoxWorkOrderStatus.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.groupBoxApprovals.ResumeLayout(false);
            this.groupBoxApprovals.PerformLayout();
            this.toolStripFertilizers.ResumeLayout(false);
            this.toolStripFertilizers.PerformLayout();
            this.toolStripBlends.ResumeLayout(false);
            this.toolStripBlends.PerformLayout();
            this.panelFieldWorkOrderDetails.ResumeLayout(false);
            this.panelFieldWorkOrderDetails.PerformLayout();
            this.toolStripVariableRatePrescriptions.ResumeLayout(false);
            this.toolStripVariableRatePrescriptions.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label labelFieldWorkOrder;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton toolStripButtonAddOperation;
        private System.Windows.Forms.ToolStripButton toolStripButtonDeleteApplication;
        private System.Windows.Forms.ListView listViewApplications;
        private System.Windows.Forms.ColumnHeader columnHeaderOperator;
        private System.Windows.Forms.ColumnHeader columnHeaderAcres;
        private System.Windows.Forms.ColumnHeader columnHeaderStatus;
        private System.Windows.Forms.ColumnHeader columnHeaderApplicationDate;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TextBox textBoxCreatedBy;
        private System.Windows.Forms.Label labelCreatedBy;
        private System.Windows.Forms.TextBox textBoxDateCreated;
        private System.Windows.Forms.Label labelWorkOrderDate;
        private System.Windows.Forms.TextBox textBoxDescription;
        private System.Windows.Forms.Label labelDescription;
        private System.Windows.Forms.TextBox textBoxNotes;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private SuggestComboBox comboBoxWindowDetails;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ToolStrip toolStripFertilizers;
        private System.Windows.Forms.ToolStripButton toolStripButtonAddFertilizer;
        private System.Windows.Forms.ListView listViewFertilizer;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ToolStrip toolStripBlends;
        private System.Windows.Forms.ListView listViewBlend;
        private System.Windows.Forms.ToolStripButton toolStripButtonFertilizerBlend;
        private System.Windows.Forms.ColumnHeader columnHeaderBlendFertilizer;
        private System.Windows.Forms.ColumnHeader columnHeaderBlendRate;
        private System.Windows.Forms.ColumnHeader columnHeaderFertilizer;
        private System.Windows.Forms.ColumnHeader columnHeaderFertilizerRate;
        private System.Windows.Forms.ToolStripButton toolStripButtonEditFertilizerBlend;
        private System.Windows.Forms.ToolStripButton toolStripButtonEditFertilizer;
        private System.Windows.Forms.ToolStripButton toolStripButtonDeleteFertilizer;
        private System.Windows.Forms.ToolStripButton toolStripButtonDeleteFertilizerBlend;
        private System.Windows.Forms.ToolStripButton toolStripButtonEditApplication;
        private CRComboBox comboBoxWindowType;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label labelWindowEnd;
        private CRDateTimePicker dateTimePickerWindowEnd;
        private System.Windows.Forms.Label labelWindowStart;
        private CRDateTimePicker dateTimePickerWindowStart;
        private System.Windows.Forms.TextBox textBoxAcres;
        private System.Windows.Forms.Label labelAcres;
        private System.Windows.Forms.ColumnHeader columnHeaderTotalFertilizer;
        private System.Windows.Forms.ColumnHeader columnHeaderTotalRequiredBlend;
        private System.Windows.Forms.Panel panelFieldWorkOrderDetails;
        private System.Windows.Forms.CheckBox checkBoxCancelledByFarmer;
        private System.Windows.Forms.CheckBox checkBoxCancelledByConsultant;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.CheckBox checkBoxApprovedByFarmer;
        private System.Windows.Forms.CheckBox checkBoxApprovedByConsultant;
        private System.Windows.Forms.Label labelCancelled;
        private System.Windows.Forms.Label labelApprovals;
        private System.Windows.Forms.GroupBox groupBoxApprovals;
        private System.Windows.Forms.GroupBox groupBoxWorkOrderStatus;
        private System.Windows.Forms.Button buttonEditFieldWorkOrderStatus;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label labelWorkOrderStatus;
        private System.Windows.Forms.ToolStrip toolStripVariableRatePrescriptions;
        private System.Windows.Forms.ToolStripButton toolStripButtonAddVariableRatePrescription;
        private System.Windows.Forms.ToolStripButton toolStripButtonEditVariableRatePrescription;
        private System.Windows.Forms.ToolStripButton toolStripButtonDeleteVariableRatePrescription;
        private System.Windows.Forms.ListView listViewVariableRatePrescriptions;
        private System.Windows.Forms.ColumnHeader columnHeaderDateCreated;
        private System.Windows.Forms.ColumnHeader columnHeaderCreatedBy;
        private System.Windows.Forms.ColumnHeader columnHeaderVRStatus;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.ToolStripButton toolStripButtonAddExisting;
        private System.Windows.Forms.Button buttonEditDateCreated;
    }
}
