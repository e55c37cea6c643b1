
namespace DalbeZo.Views
{
    partial class CropPlanting_FieldOperation_Editor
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CropPlanting_FieldOperation_Editor));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.labelFieldWorkOrder = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.buttonEditDateSeededStartDate = new System.Windows.Forms.Button();
            this.textBoxAcres = new System.Windows.Forms.TextBox();
            this.labelAcres = new System.Windows.Forms.Label();
            this.textBoxNotes = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.textBoxDateSeededStartDate = new System.Windows.Forms.TextBox();
            this.labelWorkOrderDate = new System.Windows.Forms.Label();
            this.textBoxCreatedBy = new System.Windows.Forms.TextBox();
            this.labelCreatedBy = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.listViewFieldOperationSeedRates = new System.Windows.Forms.ListView();
            this.columnHeaderCropVariety = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderRate = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderRateUnit = new System.Windows.Forms.ColumnHeader();
            this.toolStrip2 = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonAddRate = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonEditRate = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDeleteRate = new System.Windows.Forms.ToolStripButton();
            this.label5 = new System.Windows.Forms.Label();
            this.toolStrip3 = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonAddFertilizer = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonEditFertilizer = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDeleteFertilizer = new System.Windows.Forms.ToolStripButton();
            this.listViewFertilizerWithSeed = new System.Windows.Forms.ListView();
            this.columnHeaderFertilizer = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderFertilizerRate = new System.Windows.Forms.ColumnHeader();
            this.label6 = new System.Windows.Forms.Label();
            this.toolStrip4 = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonFertilizerBlend = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonEditFertilizerBlend = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDeleteFertilizerBlend = new System.Windows.Forms.ToolStripButton();
            this.listViewFertilizerBlend = new System.Windows.Forms.ListView();
            this.columnHeaderBlendFertilizer = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderBlendRate = new System.Windows.Forms.ColumnHeader();
            this.notes_DetailsList1 = new Notes_DetailsList();
            this.panel3 = new System.Windows.Forms.Panel();
            this.label11 = new System.Windows.Forms.Label();
            this.textBoxDateSeededEndDate = new System.Windows.Forms.TextBox();
            this.buttonEditDateSeededEndDate = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.toolStrip2.SuspendLayout();
            this.toolStrip3.SuspendLayout();
            this.toolStrip4.SuspendLayout();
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
            this.tableLayoutPanel1.Controls.Add(this.label2, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.listViewFieldOperationSeedRates, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.toolStrip2, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.label5, 0, 5);
            this.tableLayoutPanel1.Controls.Add(this.toolStrip3, 0, 6);
            this.tableLayoutPanel1.Controls.Add(this.listViewFertilizerWithSeed, 0, 7);
            this.tableLayoutPanel1.Controls.Add(this.label6, 0, 8);
            this.tableLayoutPanel1.Controls.Add(this.toolStrip4, 0, 9);
            this.tableLayoutPanel1.Controls.Add(this.listViewFertilizerBlend, 0, 10);
            this.tableLayoutPanel1.Controls.Add(this.notes_DetailsList1, 0, 13);
            this.tableLayoutPanel1.Controls.Add(this.panel3, 0, 12);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 16;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(778, 851);
            this.tableLayoutPanel1.TabIndex = 1;
            // 
            // labelFieldWorkOrder
            // 
            this.labelFieldWorkOrder.AutoSize = true;
            this.labelFieldWorkOrder.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelFieldWorkOrder.Location = new System.Drawing.Point(3, 0);
            this.labelFieldWorkOrder.Name = "labelFieldWorkOrder";
            this.labelFieldWorkOrder.Size = new System.Drawing.Size(95, 13);
            this.labelFieldWorkOrder.TabIndex = 0;
            this.labelFieldWorkOrder.Text = "Seed Operation";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.buttonEditDateSeededEndDate);
            this.panel1.Controls.Add(this.textBoxDateSeededEndDate);
            this.panel1.Controls.Add(this.buttonEditDateSeededStartDate);
            this.panel1.Controls.Add(this.textBoxAcres);
            this.panel1.Controls.Add(this.labelAcres);
            this.panel1.Controls.Add(this.textBoxNotes);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.textBoxDateSeededStartDate);
            this.panel1.Controls.Add(this.labelWorkOrderDate);
            this.panel1.Controls.Add(this.textBoxCreatedBy);
            this.panel1.Controls.Add(this.labelCreatedBy);
            this.panel1.Location = new System.Drawing.Point(3, 23);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(765, 171);
            this.panel1.TabIndex = 2;
            this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
            // 
            // buttonEditDateSeededStartDate
            // 
            this.buttonEditDateSeededStartDate.Image = global::DalbeZo.Properties.Resources.calendar;
            this.buttonEditDateSeededStartDate.Location = new System.Drawing.Point(678, 3);
            this.buttonEditDateSeededStartDate.Name = "buttonEditDateSeededStartDate";
            this.buttonEditDateSeededStartDate.Size = new System.Drawing.Size(33, 28);
            this.buttonEditDateSeededStartDate.TabIndex = 18;
            this.buttonEditDateSeededStartDate.UseVisualStyleBackColor = true;
            this.buttonEditDateSeededStartDate.Click += new System.EventHandler(this.buttonEditDateSeededStartDate_Click);
            // 
            // textBoxAcres
            // 
            this.textBoxAcres.Location = new System.Drawing.Point(68, 32);
            this.textBoxAcres.Name = "textBoxAcres";
            this.textBoxAcres.Size = new System.Drawing.Size(79, 20);
            this.textBoxAcres.TabIndex = 17;
            this.textBoxAcres.Validated += new System.EventHandler(this.textBoxAcres_Validated);
            // 
            // labelAcres
            // 
            this.labelAcres.AutoSize = true;
            this.labelAcres.Location = new System.Drawing.Point(3, 35);
            this.labelAcres.Name = "labelAcres";
            this.labelAcres.Size = new System.Drawing.Size(34, 13);
            this.labelAcres.TabIndex = 16;
            this.labelAcres.Text = "Acres";
            // 
            // textBoxNotes
            // 
            this.textBoxNotes.Location = new System.Drawing.Point(68, 77);
            this.textBoxNotes.Multiline = true;
            this.textBoxNotes.Name = "textBoxNotes";
            this.textBoxNotes.Size = new System.Drawing.Size(604, 91);
            this.textBoxNotes.TabIndex = 7;
            this.textBoxNotes.Validated += new System.EventHandler(this.textBoxNotes_Validated);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(3, 77);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(35, 13);
            this.label3.TabIndex = 6;
            this.label3.Text = "Notes";
            // 
            // textBoxDateSeededStartDate
            // 
            this.textBoxDateSeededStartDate.Location = new System.Drawing.Point(339, 6);
            this.textBoxDateSeededStartDate.Name = "textBoxDateSeededStartDate";
            this.textBoxDateSeededStartDate.ReadOnly = true;
            this.textBoxDateSeededStartDate.Size = new System.Drawing.Size(333, 20);
            this.textBoxDateSeededStartDate.TabIndex = 3;
            // 
            // labelWorkOrderDate
            // 
            this.labelWorkOrderDate.AutoSize = true;
            this.labelWorkOrderDate.Location = new System.Drawing.Point(263, 9);
            this.labelWorkOrderDate.Name = "labelWorkOrderDate";
            this.labelWorkOrderDate.Size = new System.Drawing.Size(70, 13);
            this.labelWorkOrderDate.TabIndex = 2;
            this.labelWorkOrderDate.Text = "Date Seeded";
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
            this.label2.Location = new System.Drawing.Point(3, 197);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(35, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "Rates";
            // 
            // listViewFieldOperationSeedRates
            // 
            this.listViewFieldOperationSeedRates.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderCropVariety,
            this.columnHeaderRate,
            this.columnHeaderRateUnit});
            this.listViewFieldOperationSeedRates.FullRowSelect = true;
            this.listViewFieldOperationSeedRates.Location = new System.Drawing.Point(3, 245);
            this.listViewFieldOperationSeedRates.Name = "listViewFieldOperationSeedRates";
            this.listViewFieldOperationSeedRates.Size = new System.Drawing.Size(765, 98);
            this.listViewFieldOperationSeedRates.TabIndex = 4;
            this.listViewFieldOperationSeedRates.UseCompatibleStateImageBehavior = false;
            this.listViewFieldOperationSeedRates.View = System.Windows.Forms.View.Details;
            this.listViewFieldOperationSeedRates.DoubleClick += new System.EventHandler(this.listViewFieldOperationSeedRates_DoubleClick);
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
            // toolStrip2
            // 
            this.toolStrip2.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonAddRate,
            this.toolStripButtonEditRate,
            this.toolStripButtonDeleteRate});
            this.toolStrip2.Location = new System.Drawing.Point(0, 217);
            this.toolStrip2.Name = "toolStrip2";
            this.toolStrip2.Size = new System.Drawing.Size(778, 25);
            this.toolStrip2.TabIndex = 5;
            this.toolStrip2.Text = "toolStrip2";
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
            this.label5.Location = new System.Drawing.Point(3, 346);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(104, 13);
            this.label5.TabIndex = 6;
            this.label5.Text = "Fertilizer (With Seed)";
            // 
            // toolStrip3
            // 
            this.toolStrip3.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip3.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonAddFertilizer,
            this.toolStripButtonEditFertilizer,
            this.toolStripButtonDeleteFertilizer});
            this.toolStrip3.Location = new System.Drawing.Point(0, 366);
            this.toolStrip3.Name = "toolStrip3";
            this.toolStrip3.Size = new System.Drawing.Size(778, 25);
            this.toolStrip3.TabIndex = 7;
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
            // listViewFertilizerWithSeed
            // 
            this.listViewFertilizerWithSeed.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderFertilizer,
            this.columnHeaderFertilizerRate});
            this.listViewFertilizerWithSeed.FullRowSelect = true;
            this.listViewFertilizerWithSeed.Location = new System.Drawing.Point(3, 394);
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
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(3, 447);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(81, 13);
            this.label6.TabIndex = 9;
            this.label6.Text = "Fertilizer (Blend)";
            // 
            // toolStrip4
            // 
            this.toolStrip4.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip4.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonFertilizerBlend,
            this.toolStripButtonEditFertilizerBlend,
            this.toolStripButtonDeleteFertilizerBlend});
            this.toolStrip4.Location = new System.Drawing.Point(0, 467);
            this.toolStrip4.Name = "toolStrip4";
            this.toolStrip4.Size = new System.Drawing.Size(778, 25);
            this.toolStrip4.TabIndex = 10;
            this.toolStrip4.Text = "toolStrip4";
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
            this.columnHeaderBlendRate});
            this.listViewFertilizerBlend.FullRowSelect = true;
            this.listViewFertilizerBlend.Location = new System.Drawing.Point(3, 495);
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
            // notes_DetailsList1
            // 
            this.notes_DetailsList1.Location = new System.Drawing.Point(3, 573);
            this.notes_DetailsList1.Name = "notes_DetailsList1";
            this.notes_DetailsList1.Size = new System.Drawing.Size(765, 235);
            this.notes_DetailsList1.TabIndex = 12;
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.Navy;
            this.panel3.Controls.Add(this.label11);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Location = new System.Drawing.Point(3, 548);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(772, 19);
            this.panel3.TabIndex = 19;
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
            // textBoxDateSeededEndDate
            // 
            this.textBoxDateSeededEndDate.Location = new System.Drawing.Point(339, 42);
            this.textBoxDateSeededEndDate.Name = "textBoxDateSeededEndDate";
            this.textBoxDateSeededEndDate.ReadOnly = true;
            this.textBoxDateSeededEndDate.Size = new System.Drawing.Size(333, 20);
            this.textBoxDateSeededEndDate.TabIndex = 19;
            // 
            // buttonEditDateSeededEndDate
            // 
            this.buttonEditDateSeededEndDate.Image = global::DalbeZo.Properties.Resources.calendar;
            this.buttonEditDateSeededEndDate.Location = new System.Drawing.Point(678, 37);
            this.buttonEditDateSeededEndDate.Name = "buttonEditDateSeededEndDate";
            this.buttonEditDateSeededEndDate.Size = new System.Drawing.Size(33, 28);
            this.buttonEditDateSeededEndDate.TabIndex = 20;
            this.buttonEditDateSeededEndDate.UseVisualStyleBackColor = true;
            this.buttonEditDateSeededEndDate.Click += new System.EventHandler(this.buttonEditDateSeededEndDate_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(310, 45);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(23, 13);
            this.label1.TabIndex = 21;
            this.label1.Text = "To:";
            // 
            // CropPlanting_FieldOperation_Editor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.AutoSize = true;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "CropPlanting_FieldOperation_Editor";
            this.Size = new System.Drawing.Size(788, 908);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.toolStrip2.ResumeLayout(false);
            this.toolStrip2.PerformLayout();
            this.toolStrip3.ResumeLayout(false);
            this.toolStrip3.PerformLayout();
            this.toolStrip4.ResumeLayout(false);
            this.toolStrip4.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label labelFieldWorkOrder;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TextBox textBoxCreatedBy;
        private System.Windows.Forms.Label labelCreatedBy;
        private System.Windows.Forms.TextBox textBoxDateSeededStartDate;
        private System.Windows.Forms.Label labelWorkOrderDate;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ListView listViewFieldOperationSeedRates;
        private System.Windows.Forms.ColumnHeader columnHeaderCropVariety;
        private System.Windows.Forms.ColumnHeader columnHeaderRate;
        private System.Windows.Forms.ColumnHeader columnHeaderRateUnit;
        private System.Windows.Forms.ToolStrip toolStrip2;
        private System.Windows.Forms.ToolStripButton toolStripButtonAddRate;
        private System.Windows.Forms.TextBox textBoxNotes;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ToolStrip toolStrip3;
        private System.Windows.Forms.ToolStripButton toolStripButtonAddFertilizer;
        private System.Windows.Forms.ListView listViewFertilizerWithSeed;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ToolStrip toolStrip4;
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
        private System.Windows.Forms.TextBox textBoxAcres;
        private System.Windows.Forms.Label labelAcres;
        private Notes_DetailsList notes_DetailsList1;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Button buttonEditDateSeededStartDate;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button buttonEditDateSeededEndDate;
        private System.Windows.Forms.TextBox textBoxDateSeededEndDate;
    }
}
