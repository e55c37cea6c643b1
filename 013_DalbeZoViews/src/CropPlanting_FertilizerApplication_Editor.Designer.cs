namespace DalbeZo.Views
{
    partial class CropPlanting_FertilizerApplication_Editor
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CropPlanting_FertilizerApplication_Editor));
            this.labelFertilizerWorkOrder = new System.Windows.Forms.Label();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.buttonEditEndDate = new System.Windows.Forms.Button();
            this.textBoxEndDate = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.buttonEditStartDate = new System.Windows.Forms.Button();
            this.textBoxAcres = new System.Windows.Forms.TextBox();
            this.labelAcres = new System.Windows.Forms.Label();
            this.textBoxNotes = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.textBoxStartDate = new System.Windows.Forms.TextBox();
            this.labelWorkOrderDate = new System.Windows.Forms.Label();
            this.textBoxCreatedBy = new System.Windows.Forms.TextBox();
            this.labelCreatedBy = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.toolStrip3 = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonAddFertilizer = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonEditFertilizer = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDeleteFertilizer = new System.Windows.Forms.ToolStripButton();
            this.listViewFertilizerWithFertilizer = new System.Windows.Forms.ListView();
            this.columnHeaderFertilizer = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderFertilizerRate = new System.Windows.Forms.ColumnHeader();
            this.label6 = new System.Windows.Forms.Label();
            this.toolStrip4 = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonBlend = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonEditBlend = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDeleteBlend = new System.Windows.Forms.ToolStripButton();
            this.listViewFertilizerBlend = new System.Windows.Forms.ListView();
            this.columnHeaderBlendFertilizer = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderBlendRate = new System.Windows.Forms.ColumnHeader();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.toolStrip3.SuspendLayout();
            this.toolStrip4.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelFertilizerWorkOrder
            // 
            this.labelFertilizerWorkOrder.AutoSize = true;
            this.labelFertilizerWorkOrder.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelFertilizerWorkOrder.Location = new System.Drawing.Point(3, 0);
            this.labelFertilizerWorkOrder.Name = "labelFertilizerWorkOrder";
            this.labelFertilizerWorkOrder.Size = new System.Drawing.Size(122, 13);
            this.labelFertilizerWorkOrder.TabIndex = 0;
            this.labelFertilizerWorkOrder.Text = "Fertilizer Application";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.labelFertilizerWorkOrder, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.label5, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.toolStrip3, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.listViewFertilizerWithFertilizer, 0, 5);
            this.tableLayoutPanel1.Controls.Add(this.label6, 0, 6);
            this.tableLayoutPanel1.Controls.Add(this.toolStrip4, 0, 7);
            this.tableLayoutPanel1.Controls.Add(this.listViewFertilizerBlend, 0, 8);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 11;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(775, 416);
            this.tableLayoutPanel1.TabIndex = 1;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.buttonEditEndDate);
            this.panel1.Controls.Add(this.textBoxEndDate);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.buttonEditStartDate);
            this.panel1.Controls.Add(this.textBoxAcres);
            this.panel1.Controls.Add(this.labelAcres);
            this.panel1.Controls.Add(this.textBoxNotes);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.textBoxStartDate);
            this.panel1.Controls.Add(this.labelWorkOrderDate);
            this.panel1.Controls.Add(this.textBoxCreatedBy);
            this.panel1.Controls.Add(this.labelCreatedBy);
            this.panel1.Location = new System.Drawing.Point(3, 23);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(765, 171);
            this.panel1.TabIndex = 2;
            this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
            // 
            // buttonEditEndDate
            // 
            this.buttonEditEndDate.Image = global::DalbeZo.Properties.Resources.calendar;
            this.buttonEditEndDate.Location = new System.Drawing.Point(678, 32);
            this.buttonEditEndDate.Name = "buttonEditEndDate";
            this.buttonEditEndDate.Size = new System.Drawing.Size(33, 28);
            this.buttonEditEndDate.TabIndex = 29;
            this.buttonEditEndDate.UseVisualStyleBackColor = true;
            this.buttonEditEndDate.Click += new System.EventHandler(this.buttonEditEndDate_Click);
            // 
            // textBoxEndDate
            // 
            this.textBoxEndDate.Location = new System.Drawing.Point(339, 35);
            this.textBoxEndDate.Name = "textBoxEndDate";
            this.textBoxEndDate.ReadOnly = true;
            this.textBoxEndDate.Size = new System.Drawing.Size(333, 20);
            this.textBoxEndDate.TabIndex = 28;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(263, 38);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(52, 13);
            this.label1.TabIndex = 27;
            this.label1.Text = "End Date";
            // 
            // buttonEditStartDate
            // 
            this.buttonEditStartDate.Image = global::DalbeZo.Properties.Resources.calendar;
            this.buttonEditStartDate.Location = new System.Drawing.Point(678, 3);
            this.buttonEditStartDate.Name = "buttonEditStartDate";
            this.buttonEditStartDate.Size = new System.Drawing.Size(33, 28);
            this.buttonEditStartDate.TabIndex = 26;
            this.buttonEditStartDate.UseVisualStyleBackColor = true;
            this.buttonEditStartDate.Click += new System.EventHandler(this.buttonEditStartDate_Click);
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
            this.labelAcres.Location = new System.Drawing.Point(6, 35);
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
            // textBoxStartDate
            // 
            this.textBoxStartDate.Location = new System.Drawing.Point(339, 6);
            this.textBoxStartDate.Name = "textBoxStartDate";
            this.textBoxStartDate.ReadOnly = true;
            this.textBoxStartDate.Size = new System.Drawing.Size(333, 20);
            this.textBoxStartDate.TabIndex = 3;
            // 
            // labelWorkOrderDate
            // 
            this.labelWorkOrderDate.AutoSize = true;
            this.labelWorkOrderDate.Location = new System.Drawing.Point(263, 9);
            this.labelWorkOrderDate.Name = "labelWorkOrderDate";
            this.labelWorkOrderDate.Size = new System.Drawing.Size(55, 13);
            this.labelWorkOrderDate.TabIndex = 2;
            this.labelWorkOrderDate.Text = "Start Date";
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
            this.label5.Location = new System.Drawing.Point(3, 197);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(50, 13);
            this.label5.TabIndex = 6;
            this.label5.Text = "Fertilizers";
            // 
            // toolStrip3
            // 
            this.toolStrip3.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip3.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonAddFertilizer,
            this.toolStripButtonEditFertilizer,
            this.toolStripButtonDeleteFertilizer});
            this.toolStrip3.Location = new System.Drawing.Point(0, 217);
            this.toolStrip3.Name = "toolStrip3";
            this.toolStrip3.Size = new System.Drawing.Size(775, 25);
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
            // listViewFertilizerWithFertilizer
            // 
            this.listViewFertilizerWithFertilizer.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderFertilizer,
            this.columnHeaderFertilizerRate});
            this.listViewFertilizerWithFertilizer.FullRowSelect = true;
            this.listViewFertilizerWithFertilizer.Location = new System.Drawing.Point(3, 245);
            this.listViewFertilizerWithFertilizer.Name = "listViewFertilizerWithFertilizer";
            this.listViewFertilizerWithFertilizer.Size = new System.Drawing.Size(765, 50);
            this.listViewFertilizerWithFertilizer.TabIndex = 8;
            this.listViewFertilizerWithFertilizer.UseCompatibleStateImageBehavior = false;
            this.listViewFertilizerWithFertilizer.View = System.Windows.Forms.View.Details;
            this.listViewFertilizerWithFertilizer.DoubleClick += new System.EventHandler(this.listViewFertilizerWithFertilizer_DoubleClick);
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
            this.label6.Location = new System.Drawing.Point(3, 298);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(39, 13);
            this.label6.TabIndex = 9;
            this.label6.Text = "Blends";
            // 
            // toolStrip4
            // 
            this.toolStrip4.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip4.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonBlend,
            this.toolStripButtonEditBlend,
            this.toolStripButtonDeleteBlend});
            this.toolStrip4.Location = new System.Drawing.Point(0, 318);
            this.toolStrip4.Name = "toolStrip4";
            this.toolStrip4.Size = new System.Drawing.Size(775, 25);
            this.toolStrip4.TabIndex = 10;
            this.toolStrip4.Text = "toolStrip4";
            // 
            // toolStripButtonBlend
            // 
            this.toolStripButtonBlend.Image = global::DalbeZo.Properties.Resources.plus1;
            this.toolStripButtonBlend.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonBlend.Name = "toolStripButtonBlend";
            this.toolStripButtonBlend.Size = new System.Drawing.Size(49, 22);
            this.toolStripButtonBlend.Text = "Add";
            this.toolStripButtonBlend.Click += new System.EventHandler(this.toolStripButtonBlend_Click);
            // 
            // toolStripButtonEditBlend
            // 
            this.toolStripButtonEditBlend.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonEditBlend.Image")));
            this.toolStripButtonEditBlend.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonEditBlend.Name = "toolStripButtonEditBlend";
            this.toolStripButtonEditBlend.Size = new System.Drawing.Size(47, 22);
            this.toolStripButtonEditBlend.Text = "Edit";
            this.toolStripButtonEditBlend.Click += new System.EventHandler(this.toolStripButtonEditBlend_Click);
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
            // listViewFertilizerBlend
            // 
            this.listViewFertilizerBlend.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderBlendFertilizer,
            this.columnHeaderBlendRate});
            this.listViewFertilizerBlend.FullRowSelect = true;
            this.listViewFertilizerBlend.Location = new System.Drawing.Point(3, 346);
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
            // CropPlanting_FertilizerApplication_Editor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.AutoSize = true;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "CropPlanting_FertilizerApplication_Editor";
            this.Size = new System.Drawing.Size(788, 422);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.toolStrip3.ResumeLayout(false);
            this.toolStrip3.PerformLayout();
            this.toolStrip4.ResumeLayout(false);
            this.toolStrip4.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label labelFertilizerWorkOrder;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TextBox textBoxCreatedBy;
        private System.Windows.Forms.Label labelCreatedBy;
        private System.Windows.Forms.TextBox textBoxStartDate;
        private System.Windows.Forms.Label labelWorkOrderDate;
        private System.Windows.Forms.TextBox textBoxNotes;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ToolStrip toolStrip3;
        private System.Windows.Forms.ToolStripButton toolStripButtonAddFertilizer;
        private System.Windows.Forms.ListView listViewFertilizerWithFertilizer;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ToolStrip toolStrip4;
        private System.Windows.Forms.ListView listViewFertilizerBlend;
        private System.Windows.Forms.ToolStripButton toolStripButtonBlend;
        private System.Windows.Forms.ColumnHeader columnHeaderBlendFertilizer;
        private System.Windows.Forms.ColumnHeader columnHeaderBlendRate;
        private System.Windows.Forms.ColumnHeader columnHeaderFertilizer;
        private System.Windows.Forms.ColumnHeader columnHeaderFertilizerRate;
        private System.Windows.Forms.ToolStripButton toolStripButtonEditBlend;
        private System.Windows.Forms.ToolStripButton toolStripButtonEditFertilizer;
        private System.Windows.Forms.ToolStripButton toolStripButtonDeleteFertilizer;
        private System.Windows.Forms.ToolStripButton toolStripButtonDeleteBlend;
        private System.Windows.Forms.TextBox textBoxAcres;
        private System.Windows.Forms.Label labelAcres;
        private System.Windows.Forms.Button buttonEditStartDate;
        private System.Windows.Forms.Button buttonEditEndDate;
        private System.Windows.Forms.TextBox textBoxEndDate;
        private System.Windows.Forms.Label label1;
    }
}
