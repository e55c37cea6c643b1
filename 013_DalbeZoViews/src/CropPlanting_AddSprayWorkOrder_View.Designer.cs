namespace DalbeZo.Views
{
    partial class CropPlanting_AddSprayWorkOrder_View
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CropPlanting_AddSprayWorkOrder_View));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonSave = new System.Windows.Forms.Button();
            this.labelSprayWorkOrder = new System.Windows.Forms.Label();
            this.toolStripProducts = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonAddProduct = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonAddMix = new System.Windows.Forms.ToolStripDropDownButton();
            this.editMixesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripButtonEditProduct = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDeleteProduct = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonMoveUp = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonMoveDown = new System.Windows.Forms.ToolStripButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.comboBoxPriority = new System.Windows.Forms.ComboBox();
            this.labelPriority = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBoxApprovals = new System.Windows.Forms.GroupBox();
            this.radioButtonApproveLater = new System.Windows.Forms.RadioButton();
            this.radioButtonApproveNow = new System.Windows.Forms.RadioButton();
            this.comboBoxSprayingWindowType = new System.Windows.Forms.ComboBox();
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
            this.labelFertilizerWithSpray = new System.Windows.Forms.Label();
            this.listViewProducts = new System.Windows.Forms.ListView();
            this.columnHeaderProduct = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderRate = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderTotalRequired = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderNote = new System.Windows.Forms.ColumnHeader();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.toolStripProducts.SuspendLayout();
            this.panel1.SuspendLayout();
            this.groupBoxApprovals.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.panel2, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.toolStripProducts, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.labelFertilizerWithSpray, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.listViewProducts, 0, 4);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 5;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 45F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(680, 499);
            this.tableLayoutPanel1.TabIndex = 18;
            this.tableLayoutPanel1.Paint += new System.Windows.Forms.PaintEventHandler(this.tableLayoutPanel1_Paint);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.buttonCancel);
            this.panel2.Controls.Add(this.buttonSave);
            this.panel2.Controls.Add(this.labelSprayWorkOrder);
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
            // labelSprayWorkOrder
            // 
            this.labelSprayWorkOrder.AutoSize = true;
            this.labelSprayWorkOrder.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelSprayWorkOrder.Location = new System.Drawing.Point(0, 0);
            this.labelSprayWorkOrder.Name = "labelSprayWorkOrder";
            this.labelSprayWorkOrder.Size = new System.Drawing.Size(92, 13);
            this.labelSprayWorkOrder.TabIndex = 2;
            this.labelSprayWorkOrder.Text = "New Spray Job";
            // 
            // toolStripProducts
            // 
            this.toolStripProducts.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStripProducts.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripProducts.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonAddProduct,
            this.toolStripButtonAddMix,
            this.toolStripButtonEditProduct,
            this.toolStripButtonDeleteProduct,
            this.toolStripButtonMoveUp,
            this.toolStripButtonMoveDown});
            this.toolStripProducts.Location = new System.Drawing.Point(0, 374);
            this.toolStripProducts.Name = "toolStripProducts";
            this.toolStripProducts.Size = new System.Drawing.Size(680, 25);
            this.toolStripProducts.TabIndex = 16;
            this.toolStripProducts.Text = "toolStrip3";
            // 
            // toolStripButtonAddProduct
            // 
            this.toolStripButtonAddProduct.Image = global::DalbeZo.Properties.Resources.plus1;
            this.toolStripButtonAddProduct.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonAddProduct.Name = "toolStripButtonAddProduct";
            this.toolStripButtonAddProduct.Size = new System.Drawing.Size(99, 22);
            this.toolStripButtonAddProduct.Text = "Add Products";
            this.toolStripButtonAddProduct.Click += new System.EventHandler(this.toolStripButtonAddFertilizer_Click);
            // 
            // toolStripButtonAddMix
            // 
            this.toolStripButtonAddMix.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.editMixesToolStripMenuItem});
            this.toolStripButtonAddMix.Image = global::DalbeZo.Properties.Resources.plus1;
            this.toolStripButtonAddMix.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonAddMix.Name = "toolStripButtonAddMix";
            this.toolStripButtonAddMix.Size = new System.Drawing.Size(80, 22);
            this.toolStripButtonAddMix.Text = "Add Mix";
            this.toolStripButtonAddMix.Click += new System.EventHandler(this.toolStripButtonAddMix_Click);
            // 
            // editMixesToolStripMenuItem
            // 
            this.editMixesToolStripMenuItem.Name = "editMixesToolStripMenuItem";
            this.editMixesToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.editMixesToolStripMenuItem.Text = "Edit Mixes";
            this.editMixesToolStripMenuItem.Click += new System.EventHandler(this.editMixesToolStripMenuItem_Click);
            // 
            // toolStripButtonEditProduct
            // 
            this.toolStripButtonEditProduct.Enabled = false;
            this.toolStripButtonEditProduct.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonEditProduct.Image")));
            this.toolStripButtonEditProduct.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonEditProduct.Name = "toolStripButtonEditProduct";
            this.toolStripButtonEditProduct.Size = new System.Drawing.Size(47, 22);
            this.toolStripButtonEditProduct.Text = "Edit";
            this.toolStripButtonEditProduct.Click += new System.EventHandler(this.toolStripButtonEditProduct_Click);
            // 
            // toolStripButtonDeleteProduct
            // 
            this.toolStripButtonDeleteProduct.Enabled = false;
            this.toolStripButtonDeleteProduct.Image = global::DalbeZo.Properties.Resources.cross;
            this.toolStripButtonDeleteProduct.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonDeleteProduct.Name = "toolStripButtonDeleteProduct";
            this.toolStripButtonDeleteProduct.Size = new System.Drawing.Size(60, 22);
            this.toolStripButtonDeleteProduct.Text = "Delete";
            this.toolStripButtonDeleteProduct.Click += new System.EventHandler(this.toolStripButtonDeleteProduct_Click);
            // 
            // toolStripButtonMoveUp
            // 
            this.toolStripButtonMoveUp.Enabled = false;
            this.toolStripButtonMoveUp.Image = global::DalbeZo.Properties.Resources.ArrowUp;
            this.toolStripButtonMoveUp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonMoveUp.Name = "toolStripButtonMoveUp";
            this.toolStripButtonMoveUp.Size = new System.Drawing.Size(75, 22);
            this.toolStripButtonMoveUp.Text = "Move Up";
            this.toolStripButtonMoveUp.Click += new System.EventHandler(this.toolStripButtonMoveUp_Click);
            // 
            // toolStripButtonMoveDown
            // 
            this.toolStripButtonMoveDown.Enabled = false;
            this.toolStripButtonMoveDown.Image = global::DalbeZo.Properties.Resources.ArrowDown;
            this.toolStripButtonMoveDown.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonMoveDown.Name = "toolStripButtonMoveDown";
            this.toolStripButtonMoveDown.Size = new System.Drawing.Size(91, 22);
            this.toolStripButtonMoveDown.Text = "Move Down";
            this.toolStripButtonMoveDown.Click += new System.EventHandler(this.toolStripButtonMoveDown_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.comboBoxPriority);
            this.panel1.Controls.Add(this.labelPriority);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.groupBoxApprovals);
            this.panel1.Controls.Add(this.comboBoxSprayingWindowType);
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
            this.panel1.Size = new System.Drawing.Size(674, 303);
            this.panel1.TabIndex = 3;
            // 
            // comboBoxPriority
            // 
            this.comboBoxPriority.FormattingEnabled = true;
            this.comboBoxPriority.Location = new System.Drawing.Point(109, 214);
            this.comboBoxPriority.Name = "comboBoxPriority";
            this.comboBoxPriority.Size = new System.Drawing.Size(121, 21);
            this.comboBoxPriority.TabIndex = 28;
            this.comboBoxPriority.SelectedIndexChanged += new System.EventHandler(this.comboBoxPriority_SelectedIndexChanged);
            // 
            // labelPriority
            // 
            this.labelPriority.AutoSize = true;
            this.labelPriority.Location = new System.Drawing.Point(4, 217);
            this.labelPriority.Name = "labelPriority";
            this.labelPriority.Size = new System.Drawing.Size(38, 13);
            this.labelPriority.TabIndex = 27;
            this.labelPriority.Text = "Priority";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(4, 149);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(59, 13);
            this.label3.TabIndex = 26;
            this.label3.Text = "On Report)";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(4, 136);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(63, 13);
            this.label1.TabIndex = 25;
            this.label1.Text = "(Not Printed";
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
            // comboBoxSprayingWindowType
            // 
            this.comboBoxSprayingWindowType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSprayingWindowType.FormattingEnabled = true;
            this.comboBoxSprayingWindowType.Items.AddRange(new object[] {
            "Ready",
            "Date Range",
            "After Start Date",
            "Before End Date"});
            this.comboBoxSprayingWindowType.Location = new System.Drawing.Point(109, 241);
            this.comboBoxSprayingWindowType.Name = "comboBoxSprayingWindowType";
            this.comboBoxSprayingWindowType.Size = new System.Drawing.Size(200, 21);
            this.comboBoxSprayingWindowType.TabIndex = 23;
            this.comboBoxSprayingWindowType.SelectedIndexChanged += new System.EventHandler(this.comboBoxSprayingWindowType_SelectedIndexChanged);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(4, 273);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(81, 13);
            this.label8.TabIndex = 22;
            this.label8.Text = "Window Details";
            // 
            // labelWindowEnd
            // 
            this.labelWindowEnd.AutoSize = true;
            this.labelWindowEnd.Location = new System.Drawing.Point(317, 273);
            this.labelWindowEnd.Name = "labelWindowEnd";
            this.labelWindowEnd.Size = new System.Drawing.Size(28, 13);
            this.labelWindowEnd.TabIndex = 21;
            this.labelWindowEnd.Text = "Until";
            // 
            // dateTimePickerWindowEnd
            // 
            this.dateTimePickerWindowEnd.Location = new System.Drawing.Point(351, 266);
            this.dateTimePickerWindowEnd.Name = "dateTimePickerWindowEnd";
            this.dateTimePickerWindowEnd.ReadOnly = false;
            this.dateTimePickerWindowEnd.Size = new System.Drawing.Size(200, 20);
            this.dateTimePickerWindowEnd.TabIndex = 20;
            this.dateTimePickerWindowEnd.Value = new System.DateTime(2014, 4, 3, 13, 48, 37, 526);
            this.dateTimePickerWindowEnd.Value2 = new System.DateTime(2014, 4, 3, 13, 48, 37, 526);
            this.dateTimePickerWindowEnd.ValueChanged += new System.EventHandler(this.dateTimePickerWindowEnd_ValueChanged);
            // 
            // labelWindowStart
            // 
            this.labelWindowStart.AutoSize = true;
            this.labelWindowStart.Location = new System.Drawing.Point(317, 247);
            this.labelWindowStart.Name = "labelWindowStart";
            this.labelWindowStart.Size = new System.Drawing.Size(30, 13);
            this.labelWindowStart.TabIndex = 19;
            this.labelWindowStart.Text = "From";
            // 
            // dateTimePickerWindowStart
            // 
            this.dateTimePickerWindowStart.Location = new System.Drawing.Point(351, 241);
            this.dateTimePickerWindowStart.Name = "dateTimePickerWindowStart";
            this.dateTimePickerWindowStart.ReadOnly = false;
            this.dateTimePickerWindowStart.Size = new System.Drawing.Size(200, 20);
            this.dateTimePickerWindowStart.TabIndex = 18;
            this.dateTimePickerWindowStart.Value = new System.DateTime(2014, 4, 3, 13, 48, 37, 530);
            this.dateTimePickerWindowStart.Value2 = new System.DateTime(2014, 4, 3, 13, 48, 37, 530);
            this.dateTimePickerWindowStart.ValueChanged += new System.EventHandler(this.dateTimePickerWindowStart_ValueChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(4, 244);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(90, 13);
            this.label4.TabIndex = 17;
            this.label4.Text = "Spraying Window";
            // 
            // comboBoxWindowDetails
            // 
            this.comboBoxWindowDetails.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.comboBoxWindowDetails.FilterRule = null;
            this.comboBoxWindowDetails.Location = new System.Drawing.Point(109, 270);
            this.comboBoxWindowDetails.Name = "comboBoxWindowDetails";
            this.comboBoxWindowDetails.PropertySelector = null;
            this.comboBoxWindowDetails.ReadOnly = false;
            this.comboBoxWindowDetails.Size = new System.Drawing.Size(200, 21);
            this.comboBoxWindowDetails.SuggestBoxHeight = 96;
            this.comboBoxWindowDetails.SuggestListOrderRule = null;
            this.comboBoxWindowDetails.TabIndex = 16;
            this.comboBoxWindowDetails.KeyDown += new System.Windows.Forms.KeyEventHandler(this.comboBoxWindowDetails_KeyDown);
            this.comboBoxWindowDetails.Validated += new System.EventHandler(this.textBoxWindowDetails_Validated);
            // 
            // textBoxDateCreated
            // 
            this.textBoxDateCreated.Location = new System.Drawing.Point(335, 3);
            this.textBoxDateCreated.Name = "textBoxDateCreated";
            this.textBoxDateCreated.ReadOnly = true;
            this.textBoxDateCreated.Size = new System.Drawing.Size(333, 20);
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
            this.labelDescription.Location = new System.Drawing.Point(198, 88);
            this.labelDescription.Name = "labelDescription";
            this.labelDescription.Size = new System.Drawing.Size(60, 13);
            this.labelDescription.TabIndex = 9;
            this.labelDescription.Text = "Description";
            this.labelDescription.Visible = false;
            // 
            // textBoxDescription
            // 
            this.textBoxDescription.Location = new System.Drawing.Point(262, 85);
            this.textBoxDescription.Name = "textBoxDescription";
            this.textBoxDescription.Size = new System.Drawing.Size(406, 20);
            this.textBoxDescription.TabIndex = 10;
            this.textBoxDescription.Visible = false;
            // 
            // textBoxAcres
            // 
            this.textBoxAcres.Location = new System.Drawing.Point(67, 85);
            this.textBoxAcres.Name = "textBoxAcres";
            this.textBoxAcres.Size = new System.Drawing.Size(60, 20);
            this.textBoxAcres.TabIndex = 5;
            // 
            // labelAcres
            // 
            this.labelAcres.AutoSize = true;
            this.labelAcres.Location = new System.Drawing.Point(4, 88);
            this.labelAcres.Name = "labelAcres";
            this.labelAcres.Size = new System.Drawing.Size(34, 13);
            this.labelAcres.TabIndex = 4;
            this.labelAcres.Text = "Acres";
            // 
            // labelFertilizerWithSpray
            // 
            this.labelFertilizerWithSpray.AutoSize = true;
            this.labelFertilizerWithSpray.Location = new System.Drawing.Point(3, 354);
            this.labelFertilizerWithSpray.Name = "labelFertilizerWithSpray";
            this.labelFertilizerWithSpray.Size = new System.Drawing.Size(49, 13);
            this.labelFertilizerWithSpray.TabIndex = 13;
            this.labelFertilizerWithSpray.Text = "Products";
            // 
            // listViewProducts
            // 
            this.listViewProducts.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderProduct,
            this.columnHeaderRate,
            this.columnHeaderTotalRequired,
            this.columnHeaderNote});
            this.listViewProducts.FullRowSelect = true;
            this.listViewProducts.Location = new System.Drawing.Point(3, 402);
            this.listViewProducts.Name = "listViewProducts";
            this.listViewProducts.Size = new System.Drawing.Size(668, 97);
            this.listViewProducts.TabIndex = 12;
            this.listViewProducts.UseCompatibleStateImageBehavior = false;
            this.listViewProducts.View = System.Windows.Forms.View.Details;
            this.listViewProducts.SelectedIndexChanged += new System.EventHandler(this.listViewProducts_SelectedIndexChanged);
            this.listViewProducts.DoubleClick += new System.EventHandler(this.listViewProduct_DoubleClick);
            // 
            // columnHeaderProduct
            // 
            this.columnHeaderProduct.Text = "Product";
            this.columnHeaderProduct.Width = 180;
            // 
            // columnHeaderRate
            // 
            this.columnHeaderRate.Text = "Rate";
            this.columnHeaderRate.Width = 140;
            // 
            // columnHeaderTotalRequired
            // 
            this.columnHeaderTotalRequired.Text = "Total Required";
            this.columnHeaderTotalRequired.Width = 160;
            // 
            // columnHeaderNote
            // 
            this.columnHeaderNote.Text = "Note";
            this.columnHeaderNote.Width = 200;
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
            // CropPlanting_AddSprayWorkOrder_View
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoScroll = true;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "CropPlanting_AddSprayWorkOrder_View";
            this.Size = new System.Drawing.Size(687, 503);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.toolStripProducts.ResumeLayout(false);
            this.toolStripProducts.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.groupBoxApprovals.ResumeLayout(false);
            this.groupBoxApprovals.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label labelCreatedBy;
        private System.Windows.Forms.Label labelSprayWorkOrder;
        private System.Windows.Forms.TextBox textBoxCreatedBy;
        private System.Windows.Forms.Label labelAcres;
        private System.Windows.Forms.TextBox textBoxAcres;
        private System.Windows.Forms.Label labelNotes;
        private System.Windows.Forms.TextBox textBoxNotes;
        private System.Windows.Forms.Label labelDescription;
        private System.Windows.Forms.TextBox textBoxDescription;
        private System.Windows.Forms.Button buttonSave;
        private System.Windows.Forms.ListView listViewProducts;
        private System.Windows.Forms.ColumnHeader columnHeaderProduct;
        private System.Windows.Forms.ColumnHeader columnHeaderRate;
        private System.Windows.Forms.Label labelFertilizerWithSpray;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textBoxDateCreated;
        private System.Windows.Forms.ComboBox comboBoxSprayingWindowType;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label labelWindowEnd;
        private CRDateTimePicker dateTimePickerWindowEnd;
        private System.Windows.Forms.Label labelWindowStart;
        private CRDateTimePicker dateTimePickerWindowStart;
        private System.Windows.Forms.Label label4;
        private SuggestComboBox comboBoxWindowDetails;
        private System.Windows.Forms.ToolStrip toolStripProducts;
        private System.Windows.Forms.ToolStripButton toolStripButtonAddProduct;
        private System.Windows.Forms.ToolStripButton toolStripButtonEditProduct;
        private System.Windows.Forms.ToolStripButton toolStripButtonDeleteProduct;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.ColumnHeader columnHeaderTotalRequired;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn5;
        private System.Windows.Forms.GroupBox groupBoxApprovals;
        private System.Windows.Forms.RadioButton radioButtonApproveLater;
        private System.Windows.Forms.RadioButton radioButtonApproveNow;
        private System.Windows.Forms.ColumnHeader columnHeaderNote;
        private System.Windows.Forms.ToolStripButton toolStripButtonMoveUp;
        private System.Windows.Forms.ToolStripButton toolStripButtonMoveDown;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox comboBoxPriority;
        private System.Windows.Forms.Label labelPriority;
        private System.Windows.Forms.ToolStripDropDownButton toolStripButtonAddMix;
        private System.Windows.Forms.ToolStripMenuItem editMixesToolStripMenuItem;

    }
}
