namespace DalbeZo.Views
{
    partial class CropPlanting_AddFieldOperation_View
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CropPlanting_AddFieldOperation_View));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonSave = new System.Windows.Forms.Button();
            this.labelFieldOperation = new System.Windows.Forms.Label();
            this.toolStrip4 = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonAddFertilizerBlend = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonEditFertilizerBlend = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDeleteFertilizerBlend = new System.Windows.Forms.ToolStripButton();
            this.toolStrip3 = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonAddFertilizer = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonEditFertilizer = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDeleteFertilizer = new System.Windows.Forms.ToolStripButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.textBoxNotes = new System.Windows.Forms.TextBox();
            this.labelNotes = new System.Windows.Forms.Label();
            this.textBoxAcres = new System.Windows.Forms.TextBox();
            this.labelAcres = new System.Windows.Forms.Label();
            this.labelRates = new System.Windows.Forms.Label();
            this.listViewFertilizerBlend = new System.Windows.Forms.ListView();
            this.columnHeaderBlend = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderBlendRate = new System.Windows.Forms.ColumnHeader();
            this.dataGridViewRates = new System.Windows.Forms.DataGridView();
            this.ColumnVariety = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnRate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnRateUnit = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.labelFertilizerBlend = new System.Windows.Forms.Label();
            this.labelFertilizerWithSeed = new System.Windows.Forms.Label();
            this.listViewFertilizerWithSeed = new System.Windows.Forms.ListView();
            this.columnHeaderProduct = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderRate = new System.Windows.Forms.ColumnHeader();
            this.panel3 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.textBoxDateSeededEndDate = new System.Windows.Forms.TextBox();
            this.buttonEditSeededStartDate = new System.Windows.Forms.Button();
            this.textBoxDateSeededStartDate = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.textBoxCreatedBy = new System.Windows.Forms.TextBox();
            this.labelCreatedBy = new System.Windows.Forms.Label();
            this.panel4 = new System.Windows.Forms.Panel();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.radioButtonFieldNotCompletelySeeded = new System.Windows.Forms.RadioButton();
            this.radioButtonFieldCompletelySeeded = new System.Windows.Forms.RadioButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.radioButtonSeedJobNotComplete = new System.Windows.Forms.RadioButton();
            this.radioButtonSeedJobComplete = new System.Windows.Forms.RadioButton();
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
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewRates)).BeginInit();
            this.panel3.SuspendLayout();
            this.panel4.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.panel2, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.toolStrip4, 0, 11);
            this.tableLayoutPanel1.Controls.Add(this.toolStrip3, 0, 8);
            this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.labelRates, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.listViewFertilizerBlend, 0, 12);
            this.tableLayoutPanel1.Controls.Add(this.dataGridViewRates, 0, 6);
            this.tableLayoutPanel1.Controls.Add(this.labelFertilizerBlend, 0, 10);
            this.tableLayoutPanel1.Controls.Add(this.labelFertilizerWithSeed, 0, 7);
            this.tableLayoutPanel1.Controls.Add(this.listViewFertilizerWithSeed, 0, 9);
            this.tableLayoutPanel1.Controls.Add(this.panel3, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.panel4, 0, 2);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 13;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 45F));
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
            this.tableLayoutPanel1.Size = new System.Drawing.Size(680, 802);
            this.tableLayoutPanel1.TabIndex = 18;
            this.tableLayoutPanel1.Paint += new System.Windows.Forms.PaintEventHandler(this.tableLayoutPanel1_Paint);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.buttonCancel);
            this.panel2.Controls.Add(this.buttonSave);
            this.panel2.Controls.Add(this.labelFieldOperation);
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
            // labelFieldOperation
            // 
            this.labelFieldOperation.AutoSize = true;
            this.labelFieldOperation.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelFieldOperation.Location = new System.Drawing.Point(0, 0);
            this.labelFieldOperation.Name = "labelFieldOperation";
            this.labelFieldOperation.Size = new System.Drawing.Size(124, 13);
            this.labelFieldOperation.TabIndex = 2;
            this.labelFieldOperation.Text = "New Seed Operation";
            // 
            // toolStrip4
            // 
            this.toolStrip4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStrip4.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip4.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonAddFertilizerBlend,
            this.toolStripButtonEditFertilizerBlend,
            this.toolStripButtonDeleteFertilizerBlend});
            this.toolStrip4.Location = new System.Drawing.Point(0, 742);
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
            this.toolStripButtonAddFertilizerBlend.Click += new System.EventHandler(this.toolStripButtonAddFertilizerBlend_Click);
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
            // toolStrip3
            // 
            this.toolStrip3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStrip3.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip3.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonAddFertilizer,
            this.toolStripButtonEditFertilizer,
            this.toolStripButtonDeleteFertilizer});
            this.toolStrip3.Location = new System.Drawing.Point(0, 594);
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
            this.panel1.Controls.Add(this.textBoxNotes);
            this.panel1.Controls.Add(this.labelNotes);
            this.panel1.Controls.Add(this.textBoxAcres);
            this.panel1.Controls.Add(this.labelAcres);
            this.panel1.Location = new System.Drawing.Point(3, 198);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(674, 124);
            this.panel1.TabIndex = 3;
            // 
            // textBoxNotes
            // 
            this.textBoxNotes.Location = new System.Drawing.Point(67, 27);
            this.textBoxNotes.Multiline = true;
            this.textBoxNotes.Name = "textBoxNotes";
            this.textBoxNotes.Size = new System.Drawing.Size(601, 91);
            this.textBoxNotes.TabIndex = 7;
            // 
            // labelNotes
            // 
            this.labelNotes.AutoSize = true;
            this.labelNotes.Location = new System.Drawing.Point(3, 30);
            this.labelNotes.Name = "labelNotes";
            this.labelNotes.Size = new System.Drawing.Size(35, 13);
            this.labelNotes.TabIndex = 6;
            this.labelNotes.Text = "Notes";
            // 
            // textBoxAcres
            // 
            this.textBoxAcres.Location = new System.Drawing.Point(67, 4);
            this.textBoxAcres.Name = "textBoxAcres";
            this.textBoxAcres.Size = new System.Drawing.Size(60, 20);
            this.textBoxAcres.TabIndex = 5;
            // 
            // labelAcres
            // 
            this.labelAcres.AutoSize = true;
            this.labelAcres.Location = new System.Drawing.Point(4, 4);
            this.labelAcres.Name = "labelAcres";
            this.labelAcres.Size = new System.Drawing.Size(34, 13);
            this.labelAcres.TabIndex = 4;
            this.labelAcres.Text = "Acres";
            // 
            // labelRates
            // 
            this.labelRates.AutoSize = true;
            this.labelRates.Location = new System.Drawing.Point(3, 325);
            this.labelRates.Name = "labelRates";
            this.labelRates.Size = new System.Drawing.Size(35, 13);
            this.labelRates.TabIndex = 8;
            this.labelRates.Text = "Rates";
            // 
            // listViewFertilizerBlend
            // 
            this.listViewFertilizerBlend.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderBlend,
            this.columnHeaderBlendRate});
            this.listViewFertilizerBlend.FullRowSelect = true;
            this.listViewFertilizerBlend.Location = new System.Drawing.Point(3, 770);
            this.listViewFertilizerBlend.Name = "listViewFertilizerBlend";
            this.listViewFertilizerBlend.Size = new System.Drawing.Size(668, 81);
            this.listViewFertilizerBlend.TabIndex = 15;
            this.listViewFertilizerBlend.UseCompatibleStateImageBehavior = false;
            this.listViewFertilizerBlend.View = System.Windows.Forms.View.Details;
            this.listViewFertilizerBlend.SelectedIndexChanged += new System.EventHandler(this.listView2_SelectedIndexChanged);
            this.listViewFertilizerBlend.DoubleClick += new System.EventHandler(this.listViewFertilizerBlend_DoubleClick);
            // 
            // columnHeaderBlend
            // 
            this.columnHeaderBlend.Text = "Blend";
            this.columnHeaderBlend.Width = 180;
            // 
            // columnHeaderBlendRate
            // 
            this.columnHeaderBlendRate.Text = "Rate";
            this.columnHeaderBlendRate.Width = 174;
            // 
            // dataGridViewRates
            // 
            this.dataGridViewRates.AllowUserToAddRows = false;
            this.dataGridViewRates.AllowUserToDeleteRows = false;
            this.dataGridViewRates.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewRates.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnVariety,
            this.ColumnRate,
            this.ColumnRateUnit});
            this.dataGridViewRates.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dataGridViewRates.Location = new System.Drawing.Point(3, 373);
            this.dataGridViewRates.Name = "dataGridViewRates";
            this.dataGridViewRates.Size = new System.Drawing.Size(668, 198);
            this.dataGridViewRates.TabIndex = 0;
            this.dataGridViewRates.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewRates_CellContentClick);
            // 
            // ColumnVariety
            // 
            this.ColumnVariety.DataPropertyName = "Crop";
            this.ColumnVariety.HeaderText = "Crop";
            this.ColumnVariety.Name = "ColumnVariety";
            this.ColumnVariety.ReadOnly = true;
            // 
            // ColumnRate
            // 
            this.ColumnRate.DataPropertyName = "Rate";
            this.ColumnRate.HeaderText = "Rate";
            this.ColumnRate.Name = "ColumnRate";
            // 
            // ColumnRateUnit
            // 
            this.ColumnRateUnit.DataPropertyName = "RateUnit";
            this.ColumnRateUnit.HeaderText = "Rate Unit";
            this.ColumnRateUnit.Name = "ColumnRateUnit";
            // 
            // labelFertilizerBlend
            // 
            this.labelFertilizerBlend.AutoSize = true;
            this.labelFertilizerBlend.Location = new System.Drawing.Point(3, 722);
            this.labelFertilizerBlend.Name = "labelFertilizerBlend";
            this.labelFertilizerBlend.Size = new System.Drawing.Size(81, 13);
            this.labelFertilizerBlend.TabIndex = 14;
            this.labelFertilizerBlend.Text = "Fertilizer (Blend)";
            this.labelFertilizerBlend.Click += new System.EventHandler(this.labelFertilizerBlend_Click);
            // 
            // labelFertilizerWithSeed
            // 
            this.labelFertilizerWithSeed.AutoSize = true;
            this.labelFertilizerWithSeed.Location = new System.Drawing.Point(3, 574);
            this.labelFertilizerWithSeed.Name = "labelFertilizerWithSeed";
            this.labelFertilizerWithSeed.Size = new System.Drawing.Size(104, 13);
            this.labelFertilizerWithSeed.TabIndex = 13;
            this.labelFertilizerWithSeed.Text = "Fertilizer (With Seed)";
            this.labelFertilizerWithSeed.Click += new System.EventHandler(this.labelFertilizerWithSeed_Click);
            // 
            // listViewFertilizerWithSeed
            // 
            this.listViewFertilizerWithSeed.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderProduct,
            this.columnHeaderRate});
            this.listViewFertilizerWithSeed.FullRowSelect = true;
            this.listViewFertilizerWithSeed.Location = new System.Drawing.Point(3, 622);
            this.listViewFertilizerWithSeed.Name = "listViewFertilizerWithSeed";
            this.listViewFertilizerWithSeed.Size = new System.Drawing.Size(668, 97);
            this.listViewFertilizerWithSeed.TabIndex = 12;
            this.listViewFertilizerWithSeed.UseCompatibleStateImageBehavior = false;
            this.listViewFertilizerWithSeed.View = System.Windows.Forms.View.Details;
            this.listViewFertilizerWithSeed.SelectedIndexChanged += new System.EventHandler(this.listView1_SelectedIndexChanged);
            this.listViewFertilizerWithSeed.DoubleClick += new System.EventHandler(this.listViewFertilizerWithSeed_DoubleClick);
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
            // panel3
            // 
            this.panel3.Controls.Add(this.label1);
            this.panel3.Controls.Add(this.button1);
            this.panel3.Controls.Add(this.textBoxDateSeededEndDate);
            this.panel3.Controls.Add(this.buttonEditSeededStartDate);
            this.panel3.Controls.Add(this.textBoxDateSeededStartDate);
            this.panel3.Controls.Add(this.label2);
            this.panel3.Controls.Add(this.textBoxCreatedBy);
            this.panel3.Controls.Add(this.labelCreatedBy);
            this.panel3.Location = new System.Drawing.Point(3, 48);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(668, 62);
            this.panel3.TabIndex = 20;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(259, 35);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(60, 13);
            this.label1.TabIndex = 29;
            this.label1.Text = "Seeded To";
            // 
            // button1
            // 
            this.button1.Image = global::DalbeZo.Properties.Resources.calendar;
            this.button1.Location = new System.Drawing.Point(632, 27);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(33, 28);
            this.button1.TabIndex = 28;
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // textBoxDateSeededEndDate
            // 
            this.textBoxDateSeededEndDate.Location = new System.Drawing.Point(335, 32);
            this.textBoxDateSeededEndDate.Name = "textBoxDateSeededEndDate";
            this.textBoxDateSeededEndDate.ReadOnly = true;
            this.textBoxDateSeededEndDate.Size = new System.Drawing.Size(291, 20);
            this.textBoxDateSeededEndDate.TabIndex = 27;
            // 
            // buttonEditSeededStartDate
            // 
            this.buttonEditSeededStartDate.Image = global::DalbeZo.Properties.Resources.calendar;
            this.buttonEditSeededStartDate.Location = new System.Drawing.Point(632, -2);
            this.buttonEditSeededStartDate.Name = "buttonEditSeededStartDate";
            this.buttonEditSeededStartDate.Size = new System.Drawing.Size(33, 28);
            this.buttonEditSeededStartDate.TabIndex = 26;
            this.buttonEditSeededStartDate.UseVisualStyleBackColor = true;
            this.buttonEditSeededStartDate.Click += new System.EventHandler(this.buttonEditSeededStartDate_Click);
            // 
            // textBoxDateSeededStartDate
            // 
            this.textBoxDateSeededStartDate.Location = new System.Drawing.Point(335, 3);
            this.textBoxDateSeededStartDate.Name = "textBoxDateSeededStartDate";
            this.textBoxDateSeededStartDate.ReadOnly = true;
            this.textBoxDateSeededStartDate.Size = new System.Drawing.Size(291, 20);
            this.textBoxDateSeededStartDate.TabIndex = 5;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(259, 6);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(70, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = "Seeded From";
            // 
            // textBoxCreatedBy
            // 
            this.textBoxCreatedBy.Location = new System.Drawing.Point(67, 3);
            this.textBoxCreatedBy.Name = "textBoxCreatedBy";
            this.textBoxCreatedBy.ReadOnly = true;
            this.textBoxCreatedBy.Size = new System.Drawing.Size(186, 20);
            this.textBoxCreatedBy.TabIndex = 3;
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
            // panel4
            // 
            this.panel4.Controls.Add(this.groupBox2);
            this.panel4.Controls.Add(this.groupBox1);
            this.panel4.Location = new System.Drawing.Point(3, 116);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(668, 76);
            this.panel4.TabIndex = 21;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.radioButtonFieldNotCompletelySeeded);
            this.groupBox2.Controls.Add(this.radioButtonFieldCompletelySeeded);
            this.groupBox2.Location = new System.Drawing.Point(280, 3);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(267, 70);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Field Seeding Status";
            // 
            // radioButtonFieldNotCompletelySeeded
            // 
            this.radioButtonFieldNotCompletelySeeded.AutoSize = true;
            this.radioButtonFieldNotCompletelySeeded.Checked = true;
            this.radioButtonFieldNotCompletelySeeded.Location = new System.Drawing.Point(6, 43);
            this.radioButtonFieldNotCompletelySeeded.Name = "radioButtonFieldNotCompletelySeeded";
            this.radioButtonFieldNotCompletelySeeded.Size = new System.Drawing.Size(172, 17);
            this.radioButtonFieldNotCompletelySeeded.TabIndex = 3;
            this.radioButtonFieldNotCompletelySeeded.TabStop = true;
            this.radioButtonFieldNotCompletelySeeded.Text = "Field Is Not Completely Seeded";
            this.radioButtonFieldNotCompletelySeeded.UseVisualStyleBackColor = true;
            // 
            // radioButtonFieldCompletelySeeded
            // 
            this.radioButtonFieldCompletelySeeded.AutoSize = true;
            this.radioButtonFieldCompletelySeeded.Location = new System.Drawing.Point(6, 20);
            this.radioButtonFieldCompletelySeeded.Name = "radioButtonFieldCompletelySeeded";
            this.radioButtonFieldCompletelySeeded.Size = new System.Drawing.Size(152, 17);
            this.radioButtonFieldCompletelySeeded.TabIndex = 2;
            this.radioButtonFieldCompletelySeeded.Text = "Field Is Completely Seeded";
            this.radioButtonFieldCompletelySeeded.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.radioButtonSeedJobNotComplete);
            this.groupBox1.Controls.Add(this.radioButtonSeedJobComplete);
            this.groupBox1.Location = new System.Drawing.Point(7, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(267, 70);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Seed Job Status";
            // 
            // radioButtonSeedJobNotComplete
            // 
            this.radioButtonSeedJobNotComplete.AutoSize = true;
            this.radioButtonSeedJobNotComplete.Checked = true;
            this.radioButtonSeedJobNotComplete.Location = new System.Drawing.Point(7, 43);
            this.radioButtonSeedJobNotComplete.Name = "radioButtonSeedJobNotComplete";
            this.radioButtonSeedJobNotComplete.Size = new System.Drawing.Size(151, 17);
            this.radioButtonSeedJobNotComplete.TabIndex = 1;
            this.radioButtonSeedJobNotComplete.TabStop = true;
            this.radioButtonSeedJobNotComplete.Text = "Seeding Job Not Complete";
            this.radioButtonSeedJobNotComplete.UseVisualStyleBackColor = true;
            // 
            // radioButtonSeedJobComplete
            // 
            this.radioButtonSeedJobComplete.AutoSize = true;
            this.radioButtonSeedJobComplete.Location = new System.Drawing.Point(7, 20);
            this.radioButtonSeedJobComplete.Name = "radioButtonSeedJobComplete";
            this.radioButtonSeedJobComplete.Size = new System.Drawing.Size(142, 17);
            this.radioButtonSeedJobComplete.TabIndex = 0;
            this.radioButtonSeedJobComplete.Text = "Seeding Job Is Complete";
            this.radioButtonSeedJobComplete.UseVisualStyleBackColor = true;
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
            // CropPlanting_AddFieldOperation_View
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoScroll = true;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "CropPlanting_AddFieldOperation_View";
            this.Size = new System.Drawing.Size(687, 817);
            this.Load += new System.EventHandler(this.CropPlanting_AddFieldWorkOrder_View_Load);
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
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewRates)).EndInit();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.DataGridView dataGridViewRates;
        private System.Windows.Forms.Label labelCreatedBy;
        private System.Windows.Forms.Label labelFieldOperation;
        private System.Windows.Forms.TextBox textBoxCreatedBy;
        private System.Windows.Forms.Label labelAcres;
        private System.Windows.Forms.TextBox textBoxAcres;
        private System.Windows.Forms.Label labelNotes;
        private System.Windows.Forms.TextBox textBoxNotes;
        private System.Windows.Forms.Label labelRates;
        private System.Windows.Forms.Button buttonSave;
        private System.Windows.Forms.ListView listViewFertilizerWithSeed;
        private System.Windows.Forms.ColumnHeader columnHeaderProduct;
        private System.Windows.Forms.ColumnHeader columnHeaderRate;
        private System.Windows.Forms.Label labelFertilizerWithSeed;
        private System.Windows.Forms.Label labelFertilizerBlend;
        private System.Windows.Forms.ListView listViewFertilizerBlend;
        private System.Windows.Forms.ColumnHeader columnHeaderBlend;
        private System.Windows.Forms.ColumnHeader columnHeaderBlendRate;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textBoxDateSeededStartDate;
        private System.Windows.Forms.ToolStrip toolStrip3;
        private System.Windows.Forms.ToolStripButton toolStripButtonAddFertilizer;
        private System.Windows.Forms.ToolStripButton toolStripButtonEditFertilizer;
        private System.Windows.Forms.ToolStripButton toolStripButtonDeleteFertilizer;
        private System.Windows.Forms.ToolStrip toolStrip4;
        private System.Windows.Forms.ToolStripButton toolStripButtonAddFertilizerBlend;
        private System.Windows.Forms.ToolStripButton toolStripButtonEditFertilizerBlend;
        private System.Windows.Forms.ToolStripButton toolStripButtonDeleteFertilizerBlend;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn5;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnVariety;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnRate;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnRateUnit;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.RadioButton radioButtonFieldNotCompletelySeeded;
        private System.Windows.Forms.RadioButton radioButtonFieldCompletelySeeded;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton radioButtonSeedJobNotComplete;
        private System.Windows.Forms.RadioButton radioButtonSeedJobComplete;
        private System.Windows.Forms.Button buttonEditSeededStartDate;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.TextBox textBoxDateSeededEndDate;
    }
}
