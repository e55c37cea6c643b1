namespace DalbeZo.Views
{
    partial class CropPlanting_SprayWorkOrder_Editor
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CropPlanting_SprayWorkOrder_Editor));
            panelSprayWorkOrderDetails = new System.Windows.Forms.Panel();
            comboBoxPriority = new System.Windows.Forms.ComboBox();
            labelPriority = new System.Windows.Forms.Label();
            label13 = new System.Windows.Forms.Label();
            label11 = new System.Windows.Forms.Label();
            textBoxAcres = new System.Windows.Forms.TextBox();
            label5 = new System.Windows.Forms.Label();
            comboBoxSprayingWindowType = new CRComboBox();
            label6 = new System.Windows.Forms.Label();
            label10 = new System.Windows.Forms.Label();
            textBoxNotes = new System.Windows.Forms.TextBox();
            labelWindowEnd = new System.Windows.Forms.Label();
            comboBoxWindowDetails = new SuggestComboBox();
            dateTimePickerWindowStart = new CRDateTimePicker();
            label12 = new System.Windows.Forms.Label();
            labelWindowStart = new System.Windows.Forms.Label();
            dateTimePickerWindowEnd = new CRDateTimePicker();
            labelAcres = new System.Windows.Forms.Label();
            label3 = new System.Windows.Forms.Label();
            label8 = new System.Windows.Forms.Label();
            label4 = new System.Windows.Forms.Label();
            listViewProducts = new System.Windows.Forms.ListView();
            columnHeaderProduct = new System.Windows.Forms.ColumnHeader();
            columnHeaderRate = new System.Windows.Forms.ColumnHeader();
            columnHeaderTotalProduct = new System.Windows.Forms.ColumnHeader();
            columnHeaderNote = new System.Windows.Forms.ColumnHeader();
            columnHeaderRainfast = new System.Windows.Forms.ColumnHeader();
            columnHeaderHerbicideGroup = new System.Windows.Forms.ColumnHeader();
            miniToolStrip = new System.Windows.Forms.ToolStrip();
            panel1 = new System.Windows.Forms.Panel();
            buttonDisplayWPF = new System.Windows.Forms.Button();
            groupBoxWorkOrderStatus = new System.Windows.Forms.GroupBox();
            buttonEditSprayWorkOrderStatus = new System.Windows.Forms.Button();
            panel2 = new System.Windows.Forms.Panel();
            labelWorkOrderStatus = new System.Windows.Forms.Label();
            groupBoxApprovals = new System.Windows.Forms.GroupBox();
            checkBoxCancelledByConsultant = new System.Windows.Forms.CheckBox();
            checkBoxCancelledByFarmer = new System.Windows.Forms.CheckBox();
            labelApprovals = new System.Windows.Forms.Label();
            labelCancelled = new System.Windows.Forms.Label();
            label9 = new System.Windows.Forms.Label();
            checkBoxApprovedByConsultant = new System.Windows.Forms.CheckBox();
            label7 = new System.Windows.Forms.Label();
            checkBoxApprovedByFarmer = new System.Windows.Forms.CheckBox();
            textBoxDateCreated = new System.Windows.Forms.TextBox();
            labelWorkOrderDate = new System.Windows.Forms.Label();
            textBoxCreatedBy = new System.Windows.Forms.TextBox();
            labelCreatedBy = new System.Windows.Forms.Label();
            listViewSprayApplications = new System.Windows.Forms.ListView();
            columnHeaderApplicationDate = new System.Windows.Forms.ColumnHeader();
            columnHeaderOperator = new System.Windows.Forms.ColumnHeader();
            columnHeaderAcres = new System.Windows.Forms.ColumnHeader();
            labelSprayWorkOrder = new System.Windows.Forms.Label();
            label1 = new System.Windows.Forms.Label();
            toolStripSprayApplications = new System.Windows.Forms.ToolStrip();
            toolStripButtonAddSprayApplication = new System.Windows.Forms.ToolStripButton();
            toolStripButtonEditSprayApplication = new System.Windows.Forms.ToolStripButton();
            toolStripButtonDeleteSprayApplication = new System.Windows.Forms.ToolStripButton();
            tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            toolStripProducts = new System.Windows.Forms.ToolStrip();
            toolStripButtonAddProduct = new System.Windows.Forms.ToolStripButton();
            toolStripButtonAddMix = new System.Windows.Forms.ToolStripDropDownButton();
            editMixesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            toolStripButtonEditProduct = new System.Windows.Forms.ToolStripButton();
            toolStripButtonDeleteProduct = new System.Windows.Forms.ToolStripButton();
            toolStripButtonMoveProductUp = new System.Windows.Forms.ToolStripButton();
            toolStripButtonMoveProductDown = new System.Windows.Forms.ToolStripButton();
            label2 = new System.Windows.Forms.Label();
            panelSprayWorkOrderDetails.SuspendLayout();
            panel1.SuspendLayout();
            groupBoxWorkOrderStatus.SuspendLayout();
            panel2.SuspendLayout();
            groupBoxApprovals.SuspendLayout();
            toolStripSprayApplications.SuspendLayout();
            tableLayoutPanel1.SuspendLayout();
            toolStripProducts.SuspendLayout();
            SuspendLayout();
            // 
            // panelSprayWorkOrderDetails
            // 
            panelSprayWorkOrderDetails.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            panelSprayWorkOrderDetails.Controls.Add(comboBoxPriority);
            panelSprayWorkOrderDetails.Controls.Add(labelPriority);
            panelSprayWorkOrderDetails.Controls.Add(label13);
            panelSprayWorkOrderDetails.Controls.Add(label11);
            panelSprayWorkOrderDetails.Controls.Add(textBoxAcres);
            panelSprayWorkOrderDetails.Controls.Add(label5);
            panelSprayWorkOrderDetails.Controls.Add(comboBoxSprayingWindowType);
            panelSprayWorkOrderDetails.Controls.Add(label6);
            panelSprayWorkOrderDetails.Controls.Add(label10);
            panelSprayWorkOrderDetails.Controls.Add(textBoxNotes);
            panelSprayWorkOrderDetails.Controls.Add(labelWindowEnd);
            panelSprayWorkOrderDetails.Controls.Add(comboBoxWindowDetails);
            panelSprayWorkOrderDetails.Controls.Add(dateTimePickerWindowStart);
            panelSprayWorkOrderDetails.Controls.Add(label12);
            panelSprayWorkOrderDetails.Controls.Add(labelWindowStart);
            panelSprayWorkOrderDetails.Controls.Add(dateTimePickerWindowEnd);
            panelSprayWorkOrderDetails.Location = new System.Drawing.Point(3, 170);
            panelSprayWorkOrderDetails.Name = "panelSprayWorkOrderDetails";
            panelSprayWorkOrderDetails.Size = new System.Drawing.Size(765, 211);
            panelSprayWorkOrderDetails.TabIndex = 12;
            // 
            // comboBoxPriority
            // 
            comboBoxPriority.FormattingEnabled = true;
            comboBoxPriority.Location = new System.Drawing.Point(124, 130);
            comboBoxPriority.Name = "comboBoxPriority";
            comboBoxPriority.Size = new System.Drawing.Size(121, 21);
            comboBoxPriority.TabIndex = 35;
            comboBoxPriority.Validated += comboBoxPriority_Validated;
            // 
            // labelPriority
            // 
            labelPriority.AutoSize = true;
            labelPriority.Location = new System.Drawing.Point(20, 133);
            labelPriority.Name = "labelPriority";
            labelPriority.Size = new System.Drawing.Size(38, 13);
            labelPriority.TabIndex = 34;
            labelPriority.Text = "Priority";
            // 
            // label13
            // 
            label13.AutoSize = true;
            label13.Location = new System.Drawing.Point(41, 71);
            label13.Name = "label13";
            label13.Size = new System.Drawing.Size(59, 13);
            label13.TabIndex = 33;
            label13.Text = "On Report)";
            // 
            // label11
            // 
            label11.AutoSize = true;
            label11.Location = new System.Drawing.Point(37, 58);
            label11.Name = "label11";
            label11.Size = new System.Drawing.Size(63, 13);
            label11.TabIndex = 32;
            label11.Text = "(Not Printed";
            // 
            // textBoxAcres
            // 
            textBoxAcres.Location = new System.Drawing.Point(124, 6);
            textBoxAcres.Name = "textBoxAcres";
            textBoxAcres.Size = new System.Drawing.Size(79, 20);
            textBoxAcres.TabIndex = 31;
            textBoxAcres.Validated += textBoxAcres_Validated;
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Location = new System.Drawing.Point(20, 9);
            label5.Name = "label5";
            label5.Size = new System.Drawing.Size(34, 13);
            label5.TabIndex = 30;
            label5.Text = "Acres";
            // 
            // comboBoxSprayingWindowType
            // 
            comboBoxSprayingWindowType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            comboBoxSprayingWindowType.FormattingEnabled = true;
            comboBoxSprayingWindowType.Items.AddRange(new object[] { "Ready", "Date Range", "After Start Date", "Before End Date" });
            comboBoxSprayingWindowType.Location = new System.Drawing.Point(124, 157);
            comboBoxSprayingWindowType.Name = "comboBoxSprayingWindowType";
            comboBoxSprayingWindowType.ReadOnly = false;
            comboBoxSprayingWindowType.Size = new System.Drawing.Size(200, 21);
            comboBoxSprayingWindowType.TabIndex = 29;
            comboBoxSprayingWindowType.SelectedIndexChanged += comboBoxSprayingWindowType_SelectedIndexChanged;
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.Location = new System.Drawing.Point(19, 32);
            label6.Name = "label6";
            label6.Size = new System.Drawing.Size(35, 13);
            label6.TabIndex = 20;
            label6.Text = "Notes";
            // 
            // label10
            // 
            label10.AutoSize = true;
            label10.Location = new System.Drawing.Point(19, 189);
            label10.Name = "label10";
            label10.Size = new System.Drawing.Size(81, 13);
            label10.TabIndex = 28;
            label10.Text = "Window Details";
            // 
            // textBoxNotes
            // 
            textBoxNotes.Location = new System.Drawing.Point(124, 32);
            textBoxNotes.Multiline = true;
            textBoxNotes.Name = "textBoxNotes";
            textBoxNotes.Size = new System.Drawing.Size(516, 91);
            textBoxNotes.TabIndex = 21;
            textBoxNotes.Validated += textBoxNotes_Validated;
            // 
            // labelWindowEnd
            // 
            labelWindowEnd.AutoSize = true;
            labelWindowEnd.Location = new System.Drawing.Point(332, 189);
            labelWindowEnd.Name = "labelWindowEnd";
            labelWindowEnd.Size = new System.Drawing.Size(28, 13);
            labelWindowEnd.TabIndex = 27;
            labelWindowEnd.Text = "Until";
            // 
            // comboBoxWindowDetails
            // 
            comboBoxWindowDetails.FilterRule = null;
            comboBoxWindowDetails.Location = new System.Drawing.Point(124, 186);
            comboBoxWindowDetails.Name = "comboBoxWindowDetails";
            comboBoxWindowDetails.PropertySelector = null;
            comboBoxWindowDetails.ReadOnly = false;
            comboBoxWindowDetails.Size = new System.Drawing.Size(200, 21);
            comboBoxWindowDetails.SuggestBoxHeight = 96;
            comboBoxWindowDetails.SuggestListOrderRule = null;
            comboBoxWindowDetails.TabIndex = 22;
            comboBoxWindowDetails.Validated += textBoxWindowDetails_Validated;
            // 
            // dateTimePickerWindowStart
            // 
            dateTimePickerWindowStart.Location = new System.Drawing.Point(368, 158);
            dateTimePickerWindowStart.Name = "dateTimePickerWindowStart";
            dateTimePickerWindowStart.ReadOnly = false;
            dateTimePickerWindowStart.Size = new System.Drawing.Size(200, 20);
            dateTimePickerWindowStart.TabIndex = 26;
            dateTimePickerWindowStart.Value = new System.DateTime(2014, 5, 12, 14, 21, 23, 829);
            dateTimePickerWindowStart.Value2 = new System.DateTime(2014, 5, 12, 14, 21, 23, 829);
            dateTimePickerWindowStart.ValueChanged += dateTimePickerWindowStart_ValueChanged;
            // 
            // label12
            // 
            label12.AutoSize = true;
            label12.Location = new System.Drawing.Point(19, 160);
            label12.Name = "label12";
            label12.Size = new System.Drawing.Size(90, 13);
            label12.TabIndex = 23;
            label12.Text = "Spraying Window";
            // 
            // labelWindowStart
            // 
            labelWindowStart.AutoSize = true;
            labelWindowStart.Location = new System.Drawing.Point(332, 163);
            labelWindowStart.Name = "labelWindowStart";
            labelWindowStart.Size = new System.Drawing.Size(30, 13);
            labelWindowStart.TabIndex = 25;
            labelWindowStart.Text = "From";
            // 
            // dateTimePickerWindowEnd
            // 
            dateTimePickerWindowEnd.Location = new System.Drawing.Point(368, 183);
            dateTimePickerWindowEnd.Name = "dateTimePickerWindowEnd";
            dateTimePickerWindowEnd.ReadOnly = false;
            dateTimePickerWindowEnd.Size = new System.Drawing.Size(200, 20);
            dateTimePickerWindowEnd.TabIndex = 24;
            dateTimePickerWindowEnd.Value = new System.DateTime(2014, 5, 12, 14, 21, 23, 834);
            dateTimePickerWindowEnd.Value2 = new System.DateTime(2014, 5, 12, 14, 21, 23, 834);
            dateTimePickerWindowEnd.ValueChanged += dateTimePickerWindowEnd_ValueChanged;
            // 
            // labelAcres
            // 
            labelAcres.AutoSize = true;
            labelAcres.Location = new System.Drawing.Point(4, 9);
            labelAcres.Name = "labelAcres";
            labelAcres.Size = new System.Drawing.Size(34, 13);
            labelAcres.TabIndex = 16;
            labelAcres.Text = "Acres";
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point(3, 32);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(35, 13);
            label3.TabIndex = 6;
            label3.Text = "Notes";
            // 
            // label8
            // 
            label8.AutoSize = true;
            label8.Location = new System.Drawing.Point(3, 161);
            label8.Name = "label8";
            label8.Size = new System.Drawing.Size(81, 13);
            label8.TabIndex = 14;
            label8.Text = "Window Details";
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Location = new System.Drawing.Point(3, 132);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(90, 13);
            label4.TabIndex = 9;
            label4.Text = "Spraying Window";
            // 
            // listViewProducts
            // 
            listViewProducts.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { columnHeaderProduct, columnHeaderRate, columnHeaderTotalProduct, columnHeaderNote, columnHeaderRainfast, columnHeaderHerbicideGroup });
            listViewProducts.FullRowSelect = true;
            listViewProducts.Location = new System.Drawing.Point(3, 432);
            listViewProducts.Name = "listViewProducts";
            listViewProducts.Size = new System.Drawing.Size(765, 50);
            listViewProducts.TabIndex = 8;
            listViewProducts.UseCompatibleStateImageBehavior = false;
            listViewProducts.View = System.Windows.Forms.View.Details;
            listViewProducts.SelectedIndexChanged += listViewProducts_SelectedIndexChanged;
            listViewProducts.DoubleClick += listViewProducts_DoubleClick;
            // 
            // columnHeaderProduct
            // 
            columnHeaderProduct.Text = "Product";
            columnHeaderProduct.Width = 180;
            // 
            // columnHeaderRate
            // 
            columnHeaderRate.Text = "Rate";
            columnHeaderRate.Width = 180;
            // 
            // columnHeaderTotalProduct
            // 
            columnHeaderTotalProduct.Text = "Total Required";
            columnHeaderTotalProduct.Width = 120;
            // 
            // columnHeaderNote
            // 
            columnHeaderNote.Text = "Note";
            columnHeaderNote.Width = 100;
            // 
            // columnHeaderRainfast
            // 
            columnHeaderRainfast.Text = "Hours Rainfast";
            columnHeaderRainfast.Width = 120;
            // 
            // columnHeaderHerbicideGroup
            // 
            columnHeaderHerbicideGroup.Text = "HerbicideGroup";
            columnHeaderHerbicideGroup.Width = 100;
            // 
            // miniToolStrip
            // 
            miniToolStrip.AutoSize = false;
            miniToolStrip.CanOverflow = false;
            miniToolStrip.Dock = System.Windows.Forms.DockStyle.None;
            miniToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            miniToolStrip.Location = new System.Drawing.Point(0, 0);
            miniToolStrip.Name = "miniToolStrip";
            miniToolStrip.Size = new System.Drawing.Size(775, 25);
            miniToolStrip.TabIndex = 7;
            // 
            // panel1
            // 
            panel1.Controls.Add(buttonDisplayWPF);
            panel1.Controls.Add(groupBoxWorkOrderStatus);
            panel1.Controls.Add(groupBoxApprovals);
            panel1.Controls.Add(textBoxDateCreated);
            panel1.Controls.Add(labelWorkOrderDate);
            panel1.Controls.Add(textBoxCreatedBy);
            panel1.Controls.Add(labelCreatedBy);
            panel1.Location = new System.Drawing.Point(3, 23);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(765, 141);
            panel1.TabIndex = 2;
            panel1.Paint += panel1_Paint;
            // 
            // buttonDisplayWPF
            // 
            buttonDisplayWPF.Location = new System.Drawing.Point(656, 78);
            buttonDisplayWPF.Name = "buttonDisplayWPF";
            buttonDisplayWPF.Size = new System.Drawing.Size(75, 23);
            buttonDisplayWPF.TabIndex = 16;
            buttonDisplayWPF.Text = "WPF";
            buttonDisplayWPF.UseVisualStyleBackColor = true;
            buttonDisplayWPF.Visible = false;
            buttonDisplayWPF.Click += buttonDisplayWPF_Click;
            // 
            // groupBoxWorkOrderStatus
            // 
            groupBoxWorkOrderStatus.Controls.Add(buttonEditSprayWorkOrderStatus);
            groupBoxWorkOrderStatus.Controls.Add(panel2);
            groupBoxWorkOrderStatus.Location = new System.Drawing.Point(320, 32);
            groupBoxWorkOrderStatus.Name = "groupBoxWorkOrderStatus";
            groupBoxWorkOrderStatus.Size = new System.Drawing.Size(270, 99);
            groupBoxWorkOrderStatus.TabIndex = 13;
            groupBoxWorkOrderStatus.TabStop = false;
            groupBoxWorkOrderStatus.Text = "Spray Job Status";
            // 
            // buttonEditSprayWorkOrderStatus
            // 
            buttonEditSprayWorkOrderStatus.ImageIndex = 0;
            buttonEditSprayWorkOrderStatus.Location = new System.Drawing.Point(181, 29);
            buttonEditSprayWorkOrderStatus.Name = "buttonEditSprayWorkOrderStatus";
            buttonEditSprayWorkOrderStatus.Size = new System.Drawing.Size(70, 40);
            buttonEditSprayWorkOrderStatus.TabIndex = 3;
            buttonEditSprayWorkOrderStatus.Text = "Edit";
            buttonEditSprayWorkOrderStatus.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            buttonEditSprayWorkOrderStatus.UseVisualStyleBackColor = true;
            buttonEditSprayWorkOrderStatus.Click += buttonEditSprayWorkOrderStatus_Click;
            // 
            // panel2
            // 
            panel2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            panel2.Controls.Add(labelWorkOrderStatus);
            panel2.Location = new System.Drawing.Point(20, 29);
            panel2.Name = "panel2";
            panel2.Size = new System.Drawing.Size(155, 40);
            panel2.TabIndex = 4;
            // 
            // labelWorkOrderStatus
            // 
            labelWorkOrderStatus.AutoSize = true;
            labelWorkOrderStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            labelWorkOrderStatus.Location = new System.Drawing.Point(13, 13);
            labelWorkOrderStatus.Name = "labelWorkOrderStatus";
            labelWorkOrderStatus.Size = new System.Drawing.Size(37, 13);
            labelWorkOrderStatus.TabIndex = 0;
            labelWorkOrderStatus.Text = "Open";
            // 
            // groupBoxApprovals
            // 
            groupBoxApprovals.Controls.Add(checkBoxCancelledByConsultant);
            groupBoxApprovals.Controls.Add(checkBoxCancelledByFarmer);
            groupBoxApprovals.Controls.Add(labelApprovals);
            groupBoxApprovals.Controls.Add(labelCancelled);
            groupBoxApprovals.Controls.Add(label9);
            groupBoxApprovals.Controls.Add(checkBoxApprovedByConsultant);
            groupBoxApprovals.Controls.Add(label7);
            groupBoxApprovals.Controls.Add(checkBoxApprovedByFarmer);
            groupBoxApprovals.Location = new System.Drawing.Point(68, 32);
            groupBoxApprovals.Name = "groupBoxApprovals";
            groupBoxApprovals.Size = new System.Drawing.Size(229, 99);
            groupBoxApprovals.TabIndex = 12;
            groupBoxApprovals.TabStop = false;
            groupBoxApprovals.Text = "Approvals";
            // 
            // checkBoxCancelledByConsultant
            // 
            checkBoxCancelledByConsultant.AutoSize = true;
            checkBoxCancelledByConsultant.Location = new System.Drawing.Point(173, 43);
            checkBoxCancelledByConsultant.Name = "checkBoxCancelledByConsultant";
            checkBoxCancelledByConsultant.Size = new System.Drawing.Size(15, 14);
            checkBoxCancelledByConsultant.TabIndex = 10;
            checkBoxCancelledByConsultant.UseVisualStyleBackColor = true;
            checkBoxCancelledByConsultant.CheckedChanged += checkBoxCancelledByConsultant_CheckedChanged;
            // 
            // checkBoxCancelledByFarmer
            // 
            checkBoxCancelledByFarmer.AutoSize = true;
            checkBoxCancelledByFarmer.Location = new System.Drawing.Point(173, 72);
            checkBoxCancelledByFarmer.Name = "checkBoxCancelledByFarmer";
            checkBoxCancelledByFarmer.Size = new System.Drawing.Size(15, 14);
            checkBoxCancelledByFarmer.TabIndex = 11;
            checkBoxCancelledByFarmer.UseVisualStyleBackColor = true;
            checkBoxCancelledByFarmer.CheckedChanged += checkBoxCancelledByFarmer_CheckedChanged;
            // 
            // labelApprovals
            // 
            labelApprovals.AutoSize = true;
            labelApprovals.Location = new System.Drawing.Point(96, 16);
            labelApprovals.Name = "labelApprovals";
            labelApprovals.Size = new System.Drawing.Size(53, 13);
            labelApprovals.TabIndex = 4;
            labelApprovals.Text = "Approved";
            // 
            // labelCancelled
            // 
            labelCancelled.AutoSize = true;
            labelCancelled.Location = new System.Drawing.Point(155, 16);
            labelCancelled.Name = "labelCancelled";
            labelCancelled.Size = new System.Drawing.Size(54, 13);
            labelCancelled.TabIndex = 5;
            labelCancelled.Text = "Cancelled";
            // 
            // label9
            // 
            label9.AutoSize = true;
            label9.Location = new System.Drawing.Point(22, 72);
            label9.Name = "label9";
            label9.Size = new System.Drawing.Size(39, 13);
            label9.TabIndex = 9;
            label9.Text = "Farmer";
            // 
            // checkBoxApprovedByConsultant
            // 
            checkBoxApprovedByConsultant.AutoSize = true;
            checkBoxApprovedByConsultant.Location = new System.Drawing.Point(115, 43);
            checkBoxApprovedByConsultant.Name = "checkBoxApprovedByConsultant";
            checkBoxApprovedByConsultant.Size = new System.Drawing.Size(15, 14);
            checkBoxApprovedByConsultant.TabIndex = 6;
            checkBoxApprovedByConsultant.UseVisualStyleBackColor = true;
            checkBoxApprovedByConsultant.CheckedChanged += checkBoxApprovedByConsultant_CheckedChanged;
            // 
            // label7
            // 
            label7.AutoSize = true;
            label7.Location = new System.Drawing.Point(18, 44);
            label7.Name = "label7";
            label7.Size = new System.Drawing.Size(57, 13);
            label7.TabIndex = 8;
            label7.Text = "Consultant";
            // 
            // checkBoxApprovedByFarmer
            // 
            checkBoxApprovedByFarmer.AutoSize = true;
            checkBoxApprovedByFarmer.Location = new System.Drawing.Point(115, 72);
            checkBoxApprovedByFarmer.Name = "checkBoxApprovedByFarmer";
            checkBoxApprovedByFarmer.Size = new System.Drawing.Size(15, 14);
            checkBoxApprovedByFarmer.TabIndex = 7;
            checkBoxApprovedByFarmer.UseVisualStyleBackColor = true;
            checkBoxApprovedByFarmer.CheckedChanged += checkBoxApprovedByFarmer_CheckedChanged;
            // 
            // textBoxDateCreated
            // 
            textBoxDateCreated.Location = new System.Drawing.Point(339, 6);
            textBoxDateCreated.Name = "textBoxDateCreated";
            textBoxDateCreated.ReadOnly = true;
            textBoxDateCreated.Size = new System.Drawing.Size(333, 20);
            textBoxDateCreated.TabIndex = 3;
            // 
            // labelWorkOrderDate
            // 
            labelWorkOrderDate.AutoSize = true;
            labelWorkOrderDate.Location = new System.Drawing.Point(263, 9);
            labelWorkOrderDate.Name = "labelWorkOrderDate";
            labelWorkOrderDate.Size = new System.Drawing.Size(70, 13);
            labelWorkOrderDate.TabIndex = 2;
            labelWorkOrderDate.Text = "Date Created";
            // 
            // textBoxCreatedBy
            // 
            textBoxCreatedBy.Location = new System.Drawing.Point(68, 6);
            textBoxCreatedBy.Name = "textBoxCreatedBy";
            textBoxCreatedBy.ReadOnly = true;
            textBoxCreatedBy.Size = new System.Drawing.Size(171, 20);
            textBoxCreatedBy.TabIndex = 1;
            // 
            // labelCreatedBy
            // 
            labelCreatedBy.AutoSize = true;
            labelCreatedBy.Location = new System.Drawing.Point(3, 9);
            labelCreatedBy.Name = "labelCreatedBy";
            labelCreatedBy.Size = new System.Drawing.Size(59, 13);
            labelCreatedBy.TabIndex = 0;
            labelCreatedBy.Text = "Created By";
            // 
            // listViewSprayApplications
            // 
            listViewSprayApplications.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { columnHeaderApplicationDate, columnHeaderOperator, columnHeaderAcres });
            listViewSprayApplications.FullRowSelect = true;
            listViewSprayApplications.Location = new System.Drawing.Point(3, 529);
            listViewSprayApplications.Name = "listViewSprayApplications";
            listViewSprayApplications.Size = new System.Drawing.Size(765, 117);
            listViewSprayApplications.TabIndex = 1;
            listViewSprayApplications.UseCompatibleStateImageBehavior = false;
            listViewSprayApplications.View = System.Windows.Forms.View.Details;
            listViewSprayApplications.SelectedIndexChanged += listViewSprayApplications_SelectedIndexChanged;
            listViewSprayApplications.DoubleClick += listViewSprayApplications_DoubleClick;
            // 
            // columnHeaderApplicationDate
            // 
            columnHeaderApplicationDate.Text = "Application Date";
            columnHeaderApplicationDate.Width = 160;
            // 
            // columnHeaderOperator
            // 
            columnHeaderOperator.Text = "Operator";
            columnHeaderOperator.Width = 120;
            // 
            // columnHeaderAcres
            // 
            columnHeaderAcres.Text = "Acres";
            columnHeaderAcres.Width = 120;
            // 
            // labelSprayWorkOrder
            // 
            labelSprayWorkOrder.AutoSize = true;
            labelSprayWorkOrder.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            labelSprayWorkOrder.Location = new System.Drawing.Point(3, 0);
            labelSprayWorkOrder.Name = "labelSprayWorkOrder";
            labelSprayWorkOrder.Size = new System.Drawing.Size(80, 13);
            labelSprayWorkOrder.TabIndex = 0;
            labelSprayWorkOrder.Text = "Spraying Job";
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            label1.Location = new System.Drawing.Point(3, 485);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(112, 13);
            label1.TabIndex = 1;
            label1.Text = "Spray Applications";
            // 
            // toolStripSprayApplications
            // 
            toolStripSprayApplications.Dock = System.Windows.Forms.DockStyle.Fill;
            toolStripSprayApplications.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            toolStripSprayApplications.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { toolStripButtonAddSprayApplication, toolStripButtonEditSprayApplication, toolStripButtonDeleteSprayApplication });
            toolStripSprayApplications.Location = new System.Drawing.Point(0, 501);
            toolStripSprayApplications.Name = "toolStripSprayApplications";
            toolStripSprayApplications.Size = new System.Drawing.Size(775, 25);
            toolStripSprayApplications.TabIndex = 0;
            toolStripSprayApplications.Text = "toolStrip1";
            // 
            // toolStripButtonAddSprayApplication
            // 
            toolStripButtonAddSprayApplication.Image = DalbeZo.Properties.Resources.plus1;
            toolStripButtonAddSprayApplication.ImageTransparentColor = System.Drawing.Color.Magenta;
            toolStripButtonAddSprayApplication.Name = "toolStripButtonAddSprayApplication";
            toolStripButtonAddSprayApplication.Size = new System.Drawing.Size(76, 22);
            toolStripButtonAddSprayApplication.Text = "Add New";
            toolStripButtonAddSprayApplication.Click += toolStripButtonAddSprayApplication_Click;
            // 
            // toolStripButtonEditSprayApplication
            // 
            toolStripButtonEditSprayApplication.ImageTransparentColor = System.Drawing.Color.Magenta;
            toolStripButtonEditSprayApplication.Name = "toolStripButtonEditSprayApplication";
            toolStripButtonEditSprayApplication.Size = new System.Drawing.Size(31, 22);
            toolStripButtonEditSprayApplication.Text = "Edit";
            toolStripButtonEditSprayApplication.Click += toolStripButtonEditSprayApplication_Click;
            // 
            // toolStripButtonDeleteSprayApplication
            // 
            toolStripButtonDeleteSprayApplication.Image = DalbeZo.Properties.Resources.cross;
            toolStripButtonDeleteSprayApplication.ImageTransparentColor = System.Drawing.Color.Magenta;
            toolStripButtonDeleteSprayApplication.Name = "toolStripButtonDeleteSprayApplication";
            toolStripButtonDeleteSprayApplication.Size = new System.Drawing.Size(60, 22);
            toolStripButtonDeleteSprayApplication.Text = "Delete";
            toolStripButtonDeleteSprayApplication.Click += toolStripButtonDeleteSprayApplication_Click;
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.AutoSize = true;
            tableLayoutPanel1.ColumnCount = 1;
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tableLayoutPanel1.Controls.Add(toolStripSprayApplications, 0, 9);
            tableLayoutPanel1.Controls.Add(label1, 0, 8);
            tableLayoutPanel1.Controls.Add(labelSprayWorkOrder, 0, 0);
            tableLayoutPanel1.Controls.Add(listViewSprayApplications, 0, 10);
            tableLayoutPanel1.Controls.Add(panel1, 0, 1);
            tableLayoutPanel1.Controls.Add(listViewProducts, 0, 6);
            tableLayoutPanel1.Controls.Add(toolStripProducts, 0, 5);
            tableLayoutPanel1.Controls.Add(label2, 0, 4);
            tableLayoutPanel1.Controls.Add(panelSprayWorkOrderDetails, 0, 2);
            tableLayoutPanel1.Location = new System.Drawing.Point(3, 3);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 11;
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 16F));
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tableLayoutPanel1.Size = new System.Drawing.Size(775, 660);
            tableLayoutPanel1.TabIndex = 1;
            // 
            // toolStripProducts
            // 
            toolStripProducts.Dock = System.Windows.Forms.DockStyle.Fill;
            toolStripProducts.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            toolStripProducts.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { toolStripButtonAddProduct, toolStripButtonAddMix, toolStripButtonEditProduct, toolStripButtonDeleteProduct, toolStripButtonMoveProductUp, toolStripButtonMoveProductDown });
            toolStripProducts.Location = new System.Drawing.Point(0, 404);
            toolStripProducts.Name = "toolStripProducts";
            toolStripProducts.Size = new System.Drawing.Size(775, 25);
            toolStripProducts.TabIndex = 13;
            toolStripProducts.Text = "toolStrip3";
            // 
            // toolStripButtonAddProduct
            // 
            toolStripButtonAddProduct.Image = DalbeZo.Properties.Resources.plus1;
            toolStripButtonAddProduct.ImageTransparentColor = System.Drawing.Color.Magenta;
            toolStripButtonAddProduct.Name = "toolStripButtonAddProduct";
            toolStripButtonAddProduct.Size = new System.Drawing.Size(94, 22);
            toolStripButtonAddProduct.Text = "Add Product";
            toolStripButtonAddProduct.Click += toolStripButtonAddProduct_Click;
            // 
            // toolStripButtonAddMix
            // 
            toolStripButtonAddMix.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { editMixesToolStripMenuItem });
            toolStripButtonAddMix.Image = DalbeZo.Properties.Resources.plus1;
            toolStripButtonAddMix.ImageTransparentColor = System.Drawing.Color.Magenta;
            toolStripButtonAddMix.Name = "toolStripButtonAddMix";
            toolStripButtonAddMix.Size = new System.Drawing.Size(80, 22);
            toolStripButtonAddMix.Text = "Add Mix";
            toolStripButtonAddMix.Click += toolStripButtonAddMix_Click;
            // 
            // editMixesToolStripMenuItem
            // 
            editMixesToolStripMenuItem.Name = "editMixesToolStripMenuItem";
            editMixesToolStripMenuItem.Size = new System.Drawing.Size(127, 22);
            editMixesToolStripMenuItem.Text = "Edit Mixes";
            editMixesToolStripMenuItem.Click += editMixesToolStripMenuItem_Click;
            // 
            // toolStripButtonEditProduct
            // 
            toolStripButtonEditProduct.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonEditProduct.Image")));
            toolStripButtonEditProduct.ImageTransparentColor = System.Drawing.Color.Magenta;
            toolStripButtonEditProduct.Name = "toolStripButtonEditProduct";
            toolStripButtonEditProduct.Size = new System.Drawing.Size(47, 22);
            toolStripButtonEditProduct.Text = "Edit";
            toolStripButtonEditProduct.Click += toolStripButtonEditProduct_Click;
            // 
            // toolStripButtonDeleteProduct
            // 
            toolStripButtonDeleteProduct.Image = DalbeZo.Properties.Resources.cross;
            toolStripButtonDeleteProduct.ImageTransparentColor = System.Drawing.Color.Magenta;
            toolStripButtonDeleteProduct.Name = "toolStripButtonDeleteProduct";
            toolStripButtonDeleteProduct.Size = new System.Drawing.Size(60, 22);
            toolStripButtonDeleteProduct.Text = "Delete";
            toolStripButtonDeleteProduct.Click += toolStripButtonDeleteProduct_Click;
            // 
            // toolStripButtonMoveProductUp
            // 
            toolStripButtonMoveProductUp.Enabled = false;
            toolStripButtonMoveProductUp.Image = DalbeZo.Properties.Resources.ArrowUp;
            toolStripButtonMoveProductUp.ImageTransparentColor = System.Drawing.Color.Magenta;
            toolStripButtonMoveProductUp.Name = "toolStripButtonMoveProductUp";
            toolStripButtonMoveProductUp.Size = new System.Drawing.Size(75, 22);
            toolStripButtonMoveProductUp.Text = "Move Up";
            toolStripButtonMoveProductUp.Click += toolStripButtonMoveProductUp_Click;
            // 
            // toolStripButtonMoveProductDown
            // 
            toolStripButtonMoveProductDown.Enabled = false;
            toolStripButtonMoveProductDown.Image = DalbeZo.Properties.Resources.ArrowDown;
            toolStripButtonMoveProductDown.ImageTransparentColor = System.Drawing.Color.Magenta;
            toolStripButtonMoveProductDown.Name = "toolStripButtonMoveProductDown";
            toolStripButtonMoveProductDown.Size = new System.Drawing.Size(91, 22);
            toolStripButtonMoveProductDown.Text = "Move Down";
            toolStripButtonMoveProductDown.Click += toolStripButtonMoveProductDown_Click;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            label2.Location = new System.Drawing.Point(3, 384);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(57, 13);
            label2.TabIndex = 14;
            label2.Text = "Products";
            // 
            // CropPlanting_SprayWorkOrder_Editor
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            AutoScroll = true;
            AutoSize = true;
            Controls.Add(tableLayoutPanel1);
            Name = "CropPlanting_SprayWorkOrder_Editor";
            Size = new System.Drawing.Size(788, 683);
            panelSprayWorkOrderDetails.ResumeLayout(false);
            panelSprayWorkOrderDetails.PerformLayout();
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            groupBoxWorkOrderStatus.ResumeLayout(false);
            panel2.ResumeLayout(false);
            panel2.PerformLayout();
            groupBoxApprovals.ResumeLayout(false);
            groupBoxApprovals.PerformLayout();
            toolStripSprayApplications.ResumeLayout(false);
            toolStripSprayApplications.PerformLayout();
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            toolStripProducts.ResumeLayout(false);
            toolStripProducts.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Panel panelSprayWorkOrderDetails;
        private System.Windows.Forms.Label labelAcres;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ListView listViewProducts;
        private System.Windows.Forms.ColumnHeader columnHeaderProduct;
        private System.Windows.Forms.ColumnHeader columnHeaderRate;
        private System.Windows.Forms.ColumnHeader columnHeaderTotalProduct;
        private System.Windows.Forms.ToolStrip miniToolStrip;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.GroupBox groupBoxWorkOrderStatus;
        private System.Windows.Forms.Button buttonEditSprayWorkOrderStatus;
        private System.Windows.Forms.Panel panel2;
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
        private System.Windows.Forms.TextBox textBoxDateCreated;
        private System.Windows.Forms.Label labelWorkOrderDate;
        private System.Windows.Forms.TextBox textBoxCreatedBy;
        private System.Windows.Forms.Label labelCreatedBy;
        private System.Windows.Forms.ListView listViewSprayApplications;
        private System.Windows.Forms.ColumnHeader columnHeaderApplicationDate;
        private System.Windows.Forms.ColumnHeader columnHeaderOperator;
        private System.Windows.Forms.ColumnHeader columnHeaderAcres;
        private System.Windows.Forms.Label labelSprayWorkOrder;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ToolStrip toolStripSprayApplications;
        private System.Windows.Forms.ToolStripButton toolStripButtonAddSprayApplication;
        private System.Windows.Forms.ToolStripButton toolStripButtonEditSprayApplication;
        private System.Windows.Forms.ToolStripButton toolStripButtonDeleteSprayApplication;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.ToolStrip toolStripProducts;
        private System.Windows.Forms.ToolStripButton toolStripButtonAddProduct;
        private System.Windows.Forms.ToolStripButton toolStripButtonEditProduct;
        private System.Windows.Forms.ToolStripButton toolStripButtonDeleteProduct;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ColumnHeader columnHeaderRainfast;
        private System.Windows.Forms.ColumnHeader columnHeaderHerbicideGroup;
        private System.Windows.Forms.TextBox textBoxAcres;
        private System.Windows.Forms.Label label5;
        private CRComboBox comboBoxSprayingWindowType;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox textBoxNotes;
        private System.Windows.Forms.Label labelWindowEnd;
        private SuggestComboBox comboBoxWindowDetails;
        private CRDateTimePicker dateTimePickerWindowStart;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label labelWindowStart;
        private CRDateTimePicker dateTimePickerWindowEnd;
        private System.Windows.Forms.ColumnHeader columnHeaderNote;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.ComboBox comboBoxPriority;
        private System.Windows.Forms.Label labelPriority;
        private System.Windows.Forms.ToolStripButton toolStripButtonMoveProductUp;
        private System.Windows.Forms.ToolStripButton toolStripButtonMoveProductDown;
        private System.Windows.Forms.ToolStripDropDownButton toolStripButtonAddMix;
        private System.Windows.Forms.ToolStripMenuItem editMixesToolStripMenuItem;
        private System.Windows.Forms.Button buttonDisplayWPF;
    }
}
