namespace DalbeZo.Views
{
    partial class CropPlanting_SeedWorkOrder_Editor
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CropPlanting_SeedWorkOrder_Editor));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.labelFieldWorkOrder = new System.Windows.Forms.Label();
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
            this.label2 = new System.Windows.Forms.Label();
            this.listViewFieldWorkOrderSeedRates = new System.Windows.Forms.ListView();
            this.columnHeaderCropVariety = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderRate = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderRateUnit = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderTotalRequired = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderTotalRequiredUnit = new System.Windows.Forms.ColumnHeader();
            this.toolStripRates = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonAddRate = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonEditRate = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDeleteRate = new System.Windows.Forms.ToolStripButton();
            this.label5 = new System.Windows.Forms.Label();
            this.toolStripFertilizers = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonAddFertilizer = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonEditFertilizer = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDeleteFertilizer = new System.Windows.Forms.ToolStripButton();
            this.listViewFertilizerWithSeed = new System.Windows.Forms.ListView();
            this.columnHeaderFertilizer = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderFertilizerRate = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderTotalFertilizer = new System.Windows.Forms.ColumnHeader();
            this.label6 = new System.Windows.Forms.Label();
            this.toolStripBlends = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonFertilizerBlend = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonEditFertilizerBlend = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDeleteFertilizerBlend = new System.Windows.Forms.ToolStripButton();
            this.listViewFertilizerBlend = new System.Windows.Forms.ListView();
            this.columnHeaderBlendFertilizer = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderBlendRate = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderTotalRequiredBlend = new System.Windows.Forms.ColumnHeader();
            this.panelFieldWorkOrderDetails = new System.Windows.Forms.Panel();
            this.textBoxAcres = new System.Windows.Forms.TextBox();
            this.textBoxDescription = new System.Windows.Forms.TextBox();
            this.labelAcres = new System.Windows.Forms.Label();
            this.labelDescription = new System.Windows.Forms.Label();
            this.comboBoxSeedingWindowType = new CRComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.textBoxNotes = new System.Windows.Forms.TextBox();
            this.labelWindowEnd = new System.Windows.Forms.Label();
            this.comboBoxWindowDetails = new SuggestComboBox();
            this.dateTimePickerWindowEnd = new CRDateTimePicker();
            this.label4 = new System.Windows.Forms.Label();
            this.labelWindowStart = new System.Windows.Forms.Label();
            this.dateTimePickerWindowStart = new CRDateTimePicker();
            this.label1 = new System.Windows.Forms.Label();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonAddFieldOperation = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonEditFieldOperation = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDeleteFieldOperation = new System.Windows.Forms.ToolStripButton();
            this.label10 = new System.Windows.Forms.Label();
            this.toolStripVariableRatePrescriptions = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonAddVariableRatePrescription = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonAddExisting = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonEditVariableRatePrescription = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDeleteVariableRatePrescription = new System.Windows.Forms.ToolStripButton();
            this.listViewFieldOperations = new System.Windows.Forms.ListView();
            this.columnHeaderOperationDate = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderStatus = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderOperator = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderAcres = new System.Windows.Forms.ColumnHeader();
            this.listViewVariableRatePrescriptions = new System.Windows.Forms.ListView();
            this.columnHeaderDateCreated = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderCreatedBy = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderVRStatus = new System.Windows.Forms.ColumnHeader();
            this.notes_DetailsList1 = new Notes_DetailsList();
            this.panel3 = new System.Windows.Forms.Panel();
            this.label11 = new System.Windows.Forms.Label();
            this.buttonDisplayWPF = new System.Windows.Forms.Button();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.groupBoxWorkOrderStatus.SuspendLayout();
            this.panel2.SuspendLayout();
            this.groupBoxApprovals.SuspendLayout();
            this.toolStripRates.SuspendLayout();
            this.toolStripFertilizers.SuspendLayout();
            this.toolStripBlends.SuspendLayout();
            this.panelFieldWorkOrderDetails.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.toolStripVariableRatePrescriptions.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.labelFieldWorkOrder, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.label2, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.listViewFieldWorkOrderSeedRates, 0, 5);
            this.tableLayoutPanel1.Controls.Add(this.toolStripRates, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.label5, 0, 6);
            this.tableLayoutPanel1.Controls.Add(this.toolStripFertilizers, 0, 7);
            this.tableLayoutPanel1.Controls.Add(this.listViewFertilizerWithSeed, 0, 8);
            this.tableLayoutPanel1.Controls.Add(this.label6, 0, 9);
            this.tableLayoutPanel1.Controls.Add(this.toolStripBlends, 0, 10);
            this.tableLayoutPanel1.Controls.Add(this.listViewFertilizerBlend, 0, 11);
            this.tableLayoutPanel1.Controls.Add(this.panelFieldWorkOrderDetails, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 16);
            this.tableLayoutPanel1.Controls.Add(this.toolStrip1, 0, 17);
            this.tableLayoutPanel1.Controls.Add(this.label10, 0, 13);
            this.tableLayoutPanel1.Controls.Add(this.toolStripVariableRatePrescriptions, 0, 14);
            this.tableLayoutPanel1.Controls.Add(this.listViewFieldOperations, 0, 18);
            this.tableLayoutPanel1.Controls.Add(this.listViewVariableRatePrescriptions, 0, 15);
            this.tableLayoutPanel1.Controls.Add(this.notes_DetailsList1, 0, 20);
            this.tableLayoutPanel1.Controls.Add(this.panel3, 0, 19);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 23;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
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
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 16F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(778, 1347);
            this.tableLayoutPanel1.TabIndex = 1;
            this.tableLayoutPanel1.Paint += new System.Windows.Forms.PaintEventHandler(this.tableLayoutPanel1_Paint);
            // 
            // labelFieldWorkOrder
            // 
            this.labelFieldWorkOrder.AutoSize = true;
            this.labelFieldWorkOrder.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelFieldWorkOrder.Location = new System.Drawing.Point(3, 0);
            this.labelFieldWorkOrder.Name = "labelFieldWorkOrder";
            this.labelFieldWorkOrder.Size = new System.Drawing.Size(77, 13);
            this.labelFieldWorkOrder.TabIndex = 0;
            this.labelFieldWorkOrder.Text = "Seeding Job";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.buttonDisplayWPF);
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
            this.buttonEditDateCreated.Location = new System.Drawing.Point(678, 3);
            this.buttonEditDateCreated.Name = "buttonEditDateCreated";
            this.buttonEditDateCreated.Size = new System.Drawing.Size(33, 28);
            this.buttonEditDateCreated.TabIndex = 14;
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
            this.groupBoxWorkOrderStatus.Text = "Seed Job Status";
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
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(3, 368);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(35, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "Rates";
            // 
            // listViewFieldWorkOrderSeedRates
            // 
            this.listViewFieldWorkOrderSeedRates.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderCropVariety,
            this.columnHeaderRate,
            this.columnHeaderRateUnit,
            this.columnHeaderTotalRequired,
            this.columnHeaderTotalRequiredUnit});
            this.listViewFieldWorkOrderSeedRates.FullRowSelect = true;
            this.listViewFieldWorkOrderSeedRates.Location = new System.Drawing.Point(3, 416);
            this.listViewFieldWorkOrderSeedRates.Name = "listViewFieldWorkOrderSeedRates";
            this.listViewFieldWorkOrderSeedRates.Size = new System.Drawing.Size(765, 98);
            this.listViewFieldWorkOrderSeedRates.TabIndex = 4;
            this.listViewFieldWorkOrderSeedRates.UseCompatibleStateImageBehavior = false;
            this.listViewFieldWorkOrderSeedRates.View = System.Windows.Forms.View.Details;
            this.listViewFieldWorkOrderSeedRates.DoubleClick += new System.EventHandler(this.listViewFieldWorkOrderSeedRates_DoubleClick);
            // 
            // columnHeaderCropVariety
            // 
            this.columnHeaderCropVariety.Text = "Crop Variety";
            this.columnHeaderCropVariety.Width = 140;
            // 
            // columnHeaderRate
            // 
            this.columnHeaderRate.Text = "Rate";
            this.columnHeaderRate.Width = 80;
            // 
            // columnHeaderRateUnit
            // 
            this.columnHeaderRateUnit.Text = "Rate Unit";
            this.columnHeaderRateUnit.Width = 80;
            // 
            // columnHeaderTotalRequired
            // 
            this.columnHeaderTotalRequired.Text = "Total Required";
            this.columnHeaderTotalRequired.Width = 120;
            // 
            // columnHeaderTotalRequiredUnit
            // 
            this.columnHeaderTotalRequiredUnit.Text = "Total Required Unit";
            this.columnHeaderTotalRequiredUnit.Width = 120;
            // 
            // toolStripRates
            // 
            this.toolStripRates.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripRates.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonAddRate,
            this.toolStripButtonEditRate,
            this.toolStripButtonDeleteRate});
            this.toolStripRates.Location = new System.Drawing.Point(0, 388);
            this.toolStripRates.Name = "toolStripRates";
            this.toolStripRates.Size = new System.Drawing.Size(778, 25);
            this.toolStripRates.TabIndex = 5;
            this.toolStripRates.Text = "toolStrip2";
            // 
            // toolStripButtonAddRate
            // 
            this.toolStripButtonAddRate.Image = global::DalbeZo.Properties.Resources.plus1;
            this.toolStripButtonAddRate.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonAddRate.Name = "toolStripButtonAddRate";
            this.toolStripButtonAddRate.Size = new System.Drawing.Size(49, 22);
            this.toolStripButtonAddRate.Text = "Add";
            this.toolStripButtonAddRate.Visible = false;
            this.toolStripButtonAddRate.Click += new System.EventHandler(this.toolStripButtonAddRate_Click);
            // 
            // toolStripButtonEditRate
            // 
            this.toolStripButtonEditRate.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonEditRate.Image")));
            this.toolStripButtonEditRate.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonEditRate.Name = "toolStripButtonEditRate";
            this.toolStripButtonEditRate.Size = new System.Drawing.Size(47, 22);
            this.toolStripButtonEditRate.Text = "Edit";
            this.toolStripButtonEditRate.Click += new System.EventHandler(this.toolStripButtonEditRate_Click);
            // 
            // toolStripButtonDeleteRate
            // 
            this.toolStripButtonDeleteRate.Image = global::DalbeZo.Properties.Resources.cross;
            this.toolStripButtonDeleteRate.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonDeleteRate.Name = "toolStripButtonDeleteRate";
            this.toolStripButtonDeleteRate.Size = new System.Drawing.Size(60, 22);
            this.toolStripButtonDeleteRate.Text = "Delete";
            this.toolStripButtonDeleteRate.Click += new System.EventHandler(this.toolStripButtonDeleteRate_Click);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(3, 517);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(104, 13);
            this.label5.TabIndex = 6;
            this.label5.Text = "Fertilizer (With Seed)";
            // 
            // toolStripFertilizers
            // 
            this.toolStripFertilizers.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripFertilizers.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonAddFertilizer,
            this.toolStripButtonEditFertilizer,
            this.toolStripButtonDeleteFertilizer});
            this.toolStripFertilizers.Location = new System.Drawing.Point(0, 537);
            this.toolStripFertilizers.Name = "toolStripFertilizers";
            this.toolStripFertilizers.Size = new System.Drawing.Size(778, 25);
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
            // listViewFertilizerWithSeed
            // 
            this.listViewFertilizerWithSeed.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderFertilizer,
            this.columnHeaderFertilizerRate,
            this.columnHeaderTotalFertilizer});
            this.listViewFertilizerWithSeed.FullRowSelect = true;
            this.listViewFertilizerWithSeed.Location = new System.Drawing.Point(3, 565);
            this.listViewFertilizerWithSeed.Name = "listViewFertilizerWithSeed";
            this.listViewFertilizerWithSeed.Size = new System.Drawing.Size(765, 50);
            this.listViewFertilizerWithSeed.TabIndex = 8;
            this.listViewFertilizerWithSeed.UseCompatibleStateImageBehavior = false;
            this.listViewFertilizerWithSeed.View = System.Windows.Forms.View.Details;
            this.listViewFertilizerWithSeed.DoubleClick += new System.EventHandler(this.listViewFertilizerWithSeed_DoubleClick);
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
            this.label6.Location = new System.Drawing.Point(3, 618);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(81, 13);
            this.label6.TabIndex = 9;
            this.label6.Text = "Fertilizer (Blend)";
            // 
            // toolStripBlends
            // 
            this.toolStripBlends.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripBlends.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonFertilizerBlend,
            this.toolStripButtonEditFertilizerBlend,
            this.toolStripButtonDeleteFertilizerBlend});
            this.toolStripBlends.Location = new System.Drawing.Point(0, 638);
            this.toolStripBlends.Name = "toolStripBlends";
            this.toolStripBlends.Size = new System.Drawing.Size(778, 25);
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
            // listViewFertilizerBlend
            // 
            this.listViewFertilizerBlend.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderBlendFertilizer,
            this.columnHeaderBlendRate,
            this.columnHeaderTotalRequiredBlend});
            this.listViewFertilizerBlend.FullRowSelect = true;
            this.listViewFertilizerBlend.Location = new System.Drawing.Point(3, 666);
            this.listViewFertilizerBlend.Name = "listViewFertilizerBlend";
            this.listViewFertilizerBlend.Size = new System.Drawing.Size(765, 47);
            this.listViewFertilizerBlend.TabIndex = 11;
            this.listViewFertilizerBlend.UseCompatibleStateImageBehavior = false;
            this.listViewFertilizerBlend.View = System.Windows.Forms.View.Details;
            this.listViewFertilizerBlend.DoubleClick += new System.EventHandler(this.listViewFertilizerBlend_DoubleClick);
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
            this.panelFieldWorkOrderDetails.Controls.Add(this.comboBoxSeedingWindowType);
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
            // comboBoxSeedingWindowType
            // 
            this.comboBoxSeedingWindowType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSeedingWindowType.FormattingEnabled = true;
            this.comboBoxSeedingWindowType.Items.AddRange(new object[] {
            "Ready",
            "Date Range",
            "After Start Date",
            "Before End Date"});
            this.comboBoxSeedingWindowType.Location = new System.Drawing.Point(108, 129);
            this.comboBoxSeedingWindowType.Name = "comboBoxSeedingWindowType";
            this.comboBoxSeedingWindowType.ReadOnly = false;
            this.comboBoxSeedingWindowType.Size = new System.Drawing.Size(200, 21);
            this.comboBoxSeedingWindowType.TabIndex = 15;
            this.comboBoxSeedingWindowType.SelectedIndexChanged += new System.EventHandler(this.comboBoxSeedingWindowType_SelectedIndexChanged);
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
            this.comboBoxWindowDetails.FilterRule = null;
            this.comboBoxWindowDetails.Location = new System.Drawing.Point(108, 158);
            this.comboBoxWindowDetails.Name = "comboBoxWindowDetails";
            this.comboBoxWindowDetails.PropertySelector = null;
            this.comboBoxWindowDetails.ReadOnly = false;
            this.comboBoxWindowDetails.Size = new System.Drawing.Size(200, 21);
            this.comboBoxWindowDetails.SuggestBoxHeight = 96;
            this.comboBoxWindowDetails.SuggestListOrderRule = null;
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
            this.dateTimePickerWindowEnd.Value = new System.DateTime(2014, 3, 14, 13, 45, 29, 901);
            this.dateTimePickerWindowEnd.Value2 = new System.DateTime(2014, 3, 14, 13, 45, 29, 901);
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
            this.dateTimePickerWindowStart.Value = new System.DateTime(2014, 3, 14, 13, 45, 29, 906);
            this.dateTimePickerWindowStart.Value2 = new System.DateTime(2014, 3, 14, 13, 45, 29, 906);
            this.dateTimePickerWindowStart.ValueChanged += new System.EventHandler(this.dateTimePickerWindowStart_ValueChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(3, 880);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(101, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Seed Operations";
            // 
            // toolStrip1
            // 
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonAddFieldOperation,
            this.toolStripButtonEditFieldOperation,
            this.toolStripButtonDeleteFieldOperation});
            this.toolStrip1.Location = new System.Drawing.Point(0, 900);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(778, 20);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripButtonAddFieldOperation
            // 
            this.toolStripButtonAddFieldOperation.Image = global::DalbeZo.Properties.Resources.plus1;
            this.toolStripButtonAddFieldOperation.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonAddFieldOperation.Name = "toolStripButtonAddFieldOperation";
            this.toolStripButtonAddFieldOperation.Size = new System.Drawing.Size(76, 17);
            this.toolStripButtonAddFieldOperation.Text = "Add New";
            this.toolStripButtonAddFieldOperation.Click += new System.EventHandler(this.toolStripButtonAddFieldOperation_Click);
            // 
            // toolStripButtonEditFieldOperation
            // 
            this.toolStripButtonEditFieldOperation.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonEditFieldOperation.Image")));
            this.toolStripButtonEditFieldOperation.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonEditFieldOperation.Name = "toolStripButtonEditFieldOperation";
            this.toolStripButtonEditFieldOperation.Size = new System.Drawing.Size(47, 17);
            this.toolStripButtonEditFieldOperation.Text = "Edit";
            this.toolStripButtonEditFieldOperation.Click += new System.EventHandler(this.toolStripButtonEditFieldOperation_Click);
            // 
            // toolStripButtonDeleteFieldOperation
            // 
            this.toolStripButtonDeleteFieldOperation.Image = global::DalbeZo.Properties.Resources.cross;
            this.toolStripButtonDeleteFieldOperation.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonDeleteFieldOperation.Name = "toolStripButtonDeleteFieldOperation";
            this.toolStripButtonDeleteFieldOperation.Size = new System.Drawing.Size(60, 17);
            this.toolStripButtonDeleteFieldOperation.Text = "Delete";
            this.toolStripButtonDeleteFieldOperation.Click += new System.EventHandler(this.toolStripButtonDeleteFieldOperation_Click);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label10.Location = new System.Drawing.Point(3, 736);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(134, 13);
            this.label10.TabIndex = 13;
            this.label10.Text = "Variable Rate Prescriptions";
            // 
            // toolStripVariableRatePrescriptions
            // 
            this.toolStripVariableRatePrescriptions.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripVariableRatePrescriptions.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonAddVariableRatePrescription,
            this.toolStripButtonAddExisting,
            this.toolStripButtonEditVariableRatePrescription,
            this.toolStripButtonDeleteVariableRatePrescription});
            this.toolStripVariableRatePrescriptions.Location = new System.Drawing.Point(0, 752);
            this.toolStripVariableRatePrescriptions.Name = "toolStripVariableRatePrescriptions";
            this.toolStripVariableRatePrescriptions.Size = new System.Drawing.Size(778, 25);
            this.toolStripVariableRatePrescriptions.TabIndex = 14;
            this.toolStripVariableRatePrescriptions.Text = "toolStrip2";
            // 
            // toolStripButtonAddVariableRatePrescription
            // 
            this.toolStripButtonAddVariableRatePrescription.Image = global::DalbeZo.Properties.Resources.plus1;
            this.toolStripButtonAddVariableRatePrescription.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonAddVariableRatePrescription.Name = "toolStripButtonAddVariableRatePrescription";
            this.toolStripButtonAddVariableRatePrescription.Size = new System.Drawing.Size(76, 22);
            this.toolStripButtonAddVariableRatePrescription.Text = "Add New";
            this.toolStripButtonAddVariableRatePrescription.Click += new System.EventHandler(async (sender, e) => await this.toolStripButtonAddVariableRatePrescription_Click(sender, e));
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
            this.toolStripButtonEditVariableRatePrescription.Click += new System.EventHandler(this.toolStripButtonEditVariableRatePrescription_Click);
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
            // listViewFieldOperations
            // 
            this.listViewFieldOperations.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderOperationDate,
            this.columnHeaderStatus,
            this.columnHeaderOperator,
            this.columnHeaderAcres});
            this.listViewFieldOperations.FullRowSelect = true;
            this.listViewFieldOperations.Location = new System.Drawing.Point(3, 923);
            this.listViewFieldOperations.Name = "listViewFieldOperations";
            this.listViewFieldOperations.Size = new System.Drawing.Size(765, 64);
            this.listViewFieldOperations.TabIndex = 1;
            this.listViewFieldOperations.UseCompatibleStateImageBehavior = false;
            this.listViewFieldOperations.View = System.Windows.Forms.View.Details;
            this.listViewFieldOperations.SelectedIndexChanged += new System.EventHandler(this.listViewFieldOperations_SelectedIndexChanged);
            this.listViewFieldOperations.DoubleClick += new System.EventHandler(this.listViewFieldOperations_DoubleClick);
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
            // listViewVariableRatePrescriptions
            // 
            this.listViewVariableRatePrescriptions.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderDateCreated,
            this.columnHeaderCreatedBy,
            this.columnHeaderVRStatus});
            this.listViewVariableRatePrescriptions.FullRowSelect = true;
            this.listViewVariableRatePrescriptions.Location = new System.Drawing.Point(3, 780);
            this.listViewVariableRatePrescriptions.Name = "listViewVariableRatePrescriptions";
            this.listViewVariableRatePrescriptions.Size = new System.Drawing.Size(765, 97);
            this.listViewVariableRatePrescriptions.TabIndex = 15;
            this.listViewVariableRatePrescriptions.UseCompatibleStateImageBehavior = false;
            this.listViewVariableRatePrescriptions.View = System.Windows.Forms.View.Details;
            this.listViewVariableRatePrescriptions.DoubleClick += new System.EventHandler(async (sender, e) => await this.listViewVariableRatePrescriptions_DoubleClick(sender, e));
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
            // notes_DetailsList1
            // 
            this.notes_DetailsList1.Location = new System.Drawing.Point(3, 1018);
            this.notes_DetailsList1.Name = "notes_DetailsList1";
            this.notes_DetailsList1.Size = new System.Drawing.Size(765, 239);
            this.notes_DetailsList1.TabIndex = 17;
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.Navy;
            this.panel3.Controls.Add(this.label11);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(3, 993);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(772, 19);
            this.panel3.TabIndex = 18;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label11.ForeColor = System.Drawing.Color.White;
            this.label11.Location = new System.Drawing.Point(3, 3);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(64, 13);
            this.label11.TabIndex = 16;
            this.label11.Text = "Comments";
            // 
            // buttonDisplayWPF
            // 
            this.buttonDisplayWPF.Location = new System.Drawing.Point(662, 78);
            this.buttonDisplayWPF.Name = "buttonDisplayWPF";
            this.buttonDisplayWPF.Size = new System.Drawing.Size(75, 23);
            this.buttonDisplayWPF.TabIndex = 15;
            this.buttonDisplayWPF.Text = "WPF";
            this.buttonDisplayWPF.UseVisualStyleBackColor = true;
            this.buttonDisplayWPF.Visible = false;
            this.buttonDisplayWPF.Click += new System.EventHandler(this.buttonDisplayWPF_Click);
            // 
            // CropPlanting_SeedWorkOrder_Editor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.AutoSize = true;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "CropPlanting_SeedWorkOrder_Editor";
            this.Size = new System.Drawing.Size(784, 1353);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.groupBoxWorkOrderStatus.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.groupBoxApprovals.ResumeLayout(false);
            this.groupBoxApprovals.PerformLayout();
            this.toolStripRates.ResumeLayout(false);
            this.toolStripRates.PerformLayout();
            this.toolStripFertilizers.ResumeLayout(false);
            this.toolStripFertilizers.PerformLayout();
            this.toolStripBlends.ResumeLayout(false);
            this.toolStripBlends.PerformLayout();
            this.panelFieldWorkOrderDetails.ResumeLayout(false);
            this.panelFieldWorkOrderDetails.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.toolStripVariableRatePrescriptions.ResumeLayout(false);
            this.toolStripVariableRatePrescriptions.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.Label labelFieldWorkOrder;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton toolStripButtonAddFieldOperation;
        private System.Windows.Forms.ToolStripButton toolStripButtonDeleteFieldOperation;
        private System.Windows.Forms.ListView listViewFieldOperations;
        private System.Windows.Forms.ColumnHeader columnHeaderOperator;
        private System.Windows.Forms.ColumnHeader columnHeaderAcres;
        private System.Windows.Forms.ColumnHeader columnHeaderStatus;
        private System.Windows.Forms.ColumnHeader columnHeaderOperationDate;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TextBox textBoxCreatedBy;
        private System.Windows.Forms.Label labelCreatedBy;
        private System.Windows.Forms.TextBox textBoxDateCreated;
        private System.Windows.Forms.Label labelWorkOrderDate;
        private System.Windows.Forms.TextBox textBoxDescription;
        private System.Windows.Forms.Label labelDescription;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ListView listViewFieldWorkOrderSeedRates;
        private System.Windows.Forms.ColumnHeader columnHeaderCropVariety;
        private System.Windows.Forms.ColumnHeader columnHeaderRate;
        private System.Windows.Forms.ColumnHeader columnHeaderRateUnit;
        private System.Windows.Forms.ColumnHeader columnHeaderTotalRequired;
        private System.Windows.Forms.ColumnHeader columnHeaderTotalRequiredUnit;
        private System.Windows.Forms.ToolStrip toolStripRates;
        private System.Windows.Forms.ToolStripButton toolStripButtonAddRate;
        private System.Windows.Forms.TextBox textBoxNotes;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private SuggestComboBox comboBoxWindowDetails;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ToolStrip toolStripFertilizers;
        private System.Windows.Forms.ToolStripButton toolStripButtonAddFertilizer;        
        private System.Windows.Forms.ListView listViewFertilizerWithSeed;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ToolStrip toolStripBlends;        
        private System.Windows.Forms.ListView listViewFertilizerBlend;
        private System.Windows.Forms.ToolStripButton toolStripButtonFertilizerBlend;
        private System.Windows.Forms.ColumnHeader columnHeaderBlendFertilizer;
        private System.Windows.Forms.ColumnHeader columnHeaderBlendRate;
        private System.Windows.Forms.ColumnHeader columnHeaderFertilizer;
        private System.Windows.Forms.ColumnHeader columnHeaderFertilizerRate;
        private System.Windows.Forms.ToolStripButton toolStripButtonEditFertilizerBlend;
        private System.Windows.Forms.ToolStripButton toolStripButtonEditFertilizer;
        private System.Windows.Forms.ToolStripButton toolStripButtonDeleteFertilizer;
        private System.Windows.Forms.ToolStripButton toolStripButtonDeleteFertilizerBlend;
        private System.Windows.Forms.ToolStripButton toolStripButtonEditRate;
        private System.Windows.Forms.ToolStripButton toolStripButtonDeleteRate;
        private System.Windows.Forms.ToolStripButton toolStripButtonEditFieldOperation;
        private CRComboBox comboBoxSeedingWindowType;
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
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.ToolStrip toolStripVariableRatePrescriptions;
        private System.Windows.Forms.ToolStripButton toolStripButtonAddVariableRatePrescription;
        private System.Windows.Forms.ToolStripButton toolStripButtonEditVariableRatePrescription;
        private System.Windows.Forms.ToolStripButton toolStripButtonDeleteVariableRatePrescription;
        private System.Windows.Forms.ListView listViewVariableRatePrescriptions;
        private System.Windows.Forms.ColumnHeader columnHeaderDateCreated;
        private System.Windows.Forms.ColumnHeader columnHeaderCreatedBy;
        private System.Windows.Forms.ColumnHeader columnHeaderVRStatus;
        private System.Windows.Forms.Label label11;
        private Notes_DetailsList notes_DetailsList1;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.ToolStripButton toolStripButtonAddExisting;
        private System.Windows.Forms.Button buttonEditDateCreated;
        private System.Windows.Forms.Button buttonDisplayWPF;
    }
}
