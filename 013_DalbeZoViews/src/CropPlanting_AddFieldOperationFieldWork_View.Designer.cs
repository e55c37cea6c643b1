namespace DalbeZo.Views
{
    partial class CropPlanting_AddFieldOperationFieldWork_View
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
            tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            panel2 = new System.Windows.Forms.Panel();
            buttonCancel = new System.Windows.Forms.Button();
            buttonSave = new System.Windows.Forms.Button();
            labelFieldOperationFieldWork = new System.Windows.Forms.Label();
            panel1 = new System.Windows.Forms.Panel();
            panel4 = new System.Windows.Forms.Panel();
            groupBox1 = new System.Windows.Forms.GroupBox();
            radioButtonFieldOperationFieldWorkNotComplete = new System.Windows.Forms.RadioButton();
            radioButtonFieldOperationFieldWorkComplete = new System.Windows.Forms.RadioButton();
            label1 = new System.Windows.Forms.Label();
            textBoxOperationType = new System.Windows.Forms.TextBox();
            textBoxStartTimeStamp = new System.Windows.Forms.TextBox();
            label2 = new System.Windows.Forms.Label();
            labelCreatedBy = new System.Windows.Forms.Label();
            textBoxCreatedBy = new System.Windows.Forms.TextBox();
            textBoxNotes = new System.Windows.Forms.TextBox();
            labelNotes = new System.Windows.Forms.Label();
            textBoxAcres = new System.Windows.Forms.TextBox();
            labelAcres = new System.Windows.Forms.Label();
            dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            dataGridViewTextBoxColumn5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            label3 = new System.Windows.Forms.Label();
            textBoxEndTimeStamp = new System.Windows.Forms.TextBox();
            buttonEditEndDate = new System.Windows.Forms.Button();
            buttonEditStartDate = new System.Windows.Forms.Button();
            tableLayoutPanel1.SuspendLayout();
            panel2.SuspendLayout();
            panel1.SuspendLayout();
            panel4.SuspendLayout();
            groupBox1.SuspendLayout();
            SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.ColumnCount = 1;
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tableLayoutPanel1.Controls.Add(panel2, 0, 0);
            tableLayoutPanel1.Controls.Add(panel1, 0, 1);
            tableLayoutPanel1.Location = new System.Drawing.Point(3, 0);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 5;
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 45F));
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tableLayoutPanel1.Size = new System.Drawing.Size(680, 390);
            tableLayoutPanel1.TabIndex = 18;
            tableLayoutPanel1.Paint += new System.Windows.Forms.PaintEventHandler(tableLayoutPanel1_Paint);
            // 
            // panel2
            // 
            panel2.Controls.Add(buttonCancel);
            panel2.Controls.Add(buttonSave);
            panel2.Controls.Add(labelFieldOperationFieldWork);
            panel2.Location = new System.Drawing.Point(3, 3);
            panel2.Name = "panel2";
            panel2.Size = new System.Drawing.Size(668, 39);
            panel2.TabIndex = 19;
            // 
            // buttonCancel
            // 
            buttonCancel.Image = Properties.Resources.cross;
            buttonCancel.Location = new System.Drawing.Point(539, 0);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new System.Drawing.Size(64, 40);
            buttonCancel.TabIndex = 16;
            buttonCancel.Text = "Cancel";
            buttonCancel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            buttonCancel.UseVisualStyleBackColor = true;
            buttonCancel.Click += buttonCancel_Click;
            // 
            // buttonSave
            // 
            buttonSave.Image = Properties.Resources.disk;
            buttonSave.Location = new System.Drawing.Point(469, 0);
            buttonSave.Name = "buttonSave";
            buttonSave.Size = new System.Drawing.Size(64, 40);
            buttonSave.TabIndex = 11;
            buttonSave.Text = "Save";
            buttonSave.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            buttonSave.UseVisualStyleBackColor = true;
            buttonSave.Click += buttonSave_Click;
            // 
            // labelFieldOperationFieldWork
            // 
            labelFieldOperationFieldWork.AutoSize = true;
            labelFieldOperationFieldWork.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            labelFieldOperationFieldWork.Location = new System.Drawing.Point(0, 0);
            labelFieldOperationFieldWork.Name = "labelFieldOperationFieldWork";
            labelFieldOperationFieldWork.Size = new System.Drawing.Size(149, 13);
            labelFieldOperationFieldWork.TabIndex = 2;
            labelFieldOperationFieldWork.Text = "New Fieldwork Operation";
            // 
            // panel1
            // 
            panel1.Controls.Add(buttonEditEndDate);
            panel1.Controls.Add(buttonEditStartDate);
            panel1.Controls.Add(textBoxEndTimeStamp);
            panel1.Controls.Add(label3);
            panel1.Controls.Add(panel4);
            panel1.Controls.Add(label1);
            panel1.Controls.Add(textBoxOperationType);
            panel1.Controls.Add(textBoxStartTimeStamp);
            panel1.Controls.Add(label2);
            panel1.Controls.Add(labelCreatedBy);
            panel1.Controls.Add(textBoxCreatedBy);
            panel1.Controls.Add(textBoxNotes);
            panel1.Controls.Add(labelNotes);
            panel1.Controls.Add(textBoxAcres);
            panel1.Controls.Add(labelAcres);
            panel1.Location = new System.Drawing.Point(3, 48);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(674, 269);
            panel1.TabIndex = 3;
            // 
            // panel4
            // 
            panel4.Controls.Add(groupBox1);
            panel4.Location = new System.Drawing.Point(5, 65);
            panel4.Name = "panel4";
            panel4.Size = new System.Drawing.Size(668, 76);
            panel4.TabIndex = 22;
            // 
            // groupBox1
            // 
            groupBox1.Controls.Add(radioButtonFieldOperationFieldWorkNotComplete);
            groupBox1.Controls.Add(radioButtonFieldOperationFieldWorkComplete);
            groupBox1.Location = new System.Drawing.Point(7, 3);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new System.Drawing.Size(267, 70);
            groupBox1.TabIndex = 0;
            groupBox1.TabStop = false;
            groupBox1.Text = "Fieldwork Job Status";
            // 
            // radioButtonFieldOperationFieldWorkNotComplete
            // 
            radioButtonFieldOperationFieldWorkNotComplete.AutoSize = true;
            radioButtonFieldOperationFieldWorkNotComplete.Checked = true;
            radioButtonFieldOperationFieldWorkNotComplete.Location = new System.Drawing.Point(7, 43);
            radioButtonFieldOperationFieldWorkNotComplete.Name = "radioButtonFieldOperationFieldWorkNotComplete";
            radioButtonFieldOperationFieldWorkNotComplete.Size = new System.Drawing.Size(157, 17);
            radioButtonFieldOperationFieldWorkNotComplete.TabIndex = 1;
            radioButtonFieldOperationFieldWorkNotComplete.TabStop = true;
            radioButtonFieldOperationFieldWorkNotComplete.Text = "Fieldwork Job Not Complete";
            radioButtonFieldOperationFieldWorkNotComplete.UseVisualStyleBackColor = true;
            // 
            // radioButtonFieldOperationFieldWorkComplete
            // 
            radioButtonFieldOperationFieldWorkComplete.AutoSize = true;
            radioButtonFieldOperationFieldWorkComplete.Location = new System.Drawing.Point(7, 20);
            radioButtonFieldOperationFieldWorkComplete.Name = "radioButtonFieldOperationFieldWorkComplete";
            radioButtonFieldOperationFieldWorkComplete.Size = new System.Drawing.Size(148, 17);
            radioButtonFieldOperationFieldWorkComplete.TabIndex = 0;
            radioButtonFieldOperationFieldWorkComplete.Text = "Fieldwork Job Is Complete";
            radioButtonFieldOperationFieldWorkComplete.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(7, 149);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(31, 13);
            label1.TabIndex = 9;
            label1.Text = "Type";
            // 
            // textBoxOperationType
            // 
            textBoxOperationType.Location = new System.Drawing.Point(69, 147);
            textBoxOperationType.Name = "textBoxOperationType";
            textBoxOperationType.ReadOnly = true;
            textBoxOperationType.Size = new System.Drawing.Size(186, 20);
            textBoxOperationType.TabIndex = 8;
            // 
            // textBoxStartTimeStamp
            // 
            textBoxStartTimeStamp.Location = new System.Drawing.Point(335, 3);
            textBoxStartTimeStamp.Name = "textBoxStartTimeStamp";
            textBoxStartTimeStamp.ReadOnly = true;
            textBoxStartTimeStamp.Size = new System.Drawing.Size(298, 20);
            textBoxStartTimeStamp.TabIndex = 5;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(259, 6);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(55, 13);
            label2.TabIndex = 4;
            label2.Text = "Start Date";
            // 
            // labelCreatedBy
            // 
            labelCreatedBy.AutoSize = true;
            labelCreatedBy.Location = new System.Drawing.Point(2, 6);
            labelCreatedBy.Name = "labelCreatedBy";
            labelCreatedBy.Size = new System.Drawing.Size(59, 13);
            labelCreatedBy.TabIndex = 1;
            labelCreatedBy.Text = "Created By";
            // 
            // textBoxCreatedBy
            // 
            textBoxCreatedBy.Location = new System.Drawing.Point(67, 3);
            textBoxCreatedBy.Name = "textBoxCreatedBy";
            textBoxCreatedBy.ReadOnly = true;
            textBoxCreatedBy.Size = new System.Drawing.Size(186, 20);
            textBoxCreatedBy.TabIndex = 3;
            // 
            // textBoxNotes
            // 
            textBoxNotes.Location = new System.Drawing.Point(69, 173);
            textBoxNotes.Multiline = true;
            textBoxNotes.Name = "textBoxNotes";
            textBoxNotes.Size = new System.Drawing.Size(601, 91);
            textBoxNotes.TabIndex = 7;
            // 
            // labelNotes
            // 
            labelNotes.AutoSize = true;
            labelNotes.Location = new System.Drawing.Point(5, 176);
            labelNotes.Name = "labelNotes";
            labelNotes.Size = new System.Drawing.Size(35, 13);
            labelNotes.TabIndex = 6;
            labelNotes.Text = "Notes";
            // 
            // textBoxAcres
            // 
            textBoxAcres.Location = new System.Drawing.Point(337, 147);
            textBoxAcres.Name = "textBoxAcres";
            textBoxAcres.Size = new System.Drawing.Size(60, 20);
            textBoxAcres.TabIndex = 5;
            // 
            // labelAcres
            // 
            labelAcres.AutoSize = true;
            labelAcres.Location = new System.Drawing.Point(263, 150);
            labelAcres.Name = "labelAcres";
            labelAcres.Size = new System.Drawing.Size(34, 13);
            labelAcres.TabIndex = 4;
            labelAcres.Text = "Acres";
            // 
            // dataGridViewTextBoxColumn1
            // 
            dataGridViewTextBoxColumn1.DataPropertyName = "Crop";
            dataGridViewTextBoxColumn1.HeaderText = "Crop";
            dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            dataGridViewTextBoxColumn1.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn2
            // 
            dataGridViewTextBoxColumn2.DataPropertyName = "Rate";
            dataGridViewTextBoxColumn2.HeaderText = "Rate";
            dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            // 
            // dataGridViewTextBoxColumn3
            // 
            dataGridViewTextBoxColumn3.DataPropertyName = "RateUnit";
            dataGridViewTextBoxColumn3.HeaderText = "Rate Unit";
            dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            // 
            // dataGridViewTextBoxColumn4
            // 
            dataGridViewTextBoxColumn4.DataPropertyName = "TotalRequired";
            dataGridViewTextBoxColumn4.HeaderText = "Total Required";
            dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
            dataGridViewTextBoxColumn4.Width = 120;
            // 
            // dataGridViewTextBoxColumn5
            // 
            dataGridViewTextBoxColumn5.DataPropertyName = "TotalRequiredUnit";
            dataGridViewTextBoxColumn5.HeaderText = "Total Required Unit";
            dataGridViewTextBoxColumn5.Name = "dataGridViewTextBoxColumn5";
            dataGridViewTextBoxColumn5.Width = 150;
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point(259, 38);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(52, 13);
            label3.TabIndex = 23;
            label3.Text = "End Date";
            // 
            // textBoxEndTimeStamp
            // 
            textBoxEndTimeStamp.Location = new System.Drawing.Point(335, 35);
            textBoxEndTimeStamp.Name = "textBoxEndTimeStamp";
            textBoxEndTimeStamp.ReadOnly = true;
            textBoxEndTimeStamp.Size = new System.Drawing.Size(298, 20);
            textBoxEndTimeStamp.TabIndex = 24;
            // 
            // buttonEditEndDate
            // 
            buttonEditEndDate.Image = Properties.Resources.calendar;
            buttonEditEndDate.Location = new System.Drawing.Point(637, 31);
            buttonEditEndDate.Name = "buttonEditEndDate";
            buttonEditEndDate.Size = new System.Drawing.Size(33, 28);
            buttonEditEndDate.TabIndex = 30;
            buttonEditEndDate.UseVisualStyleBackColor = true;
            buttonEditEndDate.Click += buttonEditEndDate_Click;
            // 
            // buttonEditStartDate
            // 
            buttonEditStartDate.Image = Properties.Resources.calendar;
            buttonEditStartDate.Location = new System.Drawing.Point(637, 0);
            buttonEditStartDate.Name = "buttonEditStartDate";
            buttonEditStartDate.Size = new System.Drawing.Size(33, 28);
            buttonEditStartDate.TabIndex = 29;
            buttonEditStartDate.UseVisualStyleBackColor = true;
            buttonEditStartDate.Click += buttonEditStartDate_Click;
            // 
            // CropPlanting_AddFieldOperationFieldWork_View
            // 
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            AutoScroll = true;
            Controls.Add(tableLayoutPanel1);
            Name = "CropPlanting_AddFieldOperationFieldWork_View";
            Size = new System.Drawing.Size(687, 393);
            Load += new System.EventHandler(CropPlanting_AddFieldWorkOrder_View_Load);
            tableLayoutPanel1.ResumeLayout(false);
            panel2.ResumeLayout(false);
            panel2.PerformLayout();
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            panel4.ResumeLayout(false);
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            ResumeLayout(false);
        }

        #endregion
        private System.Windows.Forms.Label labelCreatedBy;
        private System.Windows.Forms.Label labelFieldOperationFieldWork;
        private System.Windows.Forms.TextBox textBoxCreatedBy;
        private System.Windows.Forms.Label labelAcres;
        private System.Windows.Forms.TextBox textBoxAcres;
        private System.Windows.Forms.Label labelNotes;
        private System.Windows.Forms.TextBox textBoxNotes;
        private System.Windows.Forms.Button buttonSave;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textBoxStartTimeStamp;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn5;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBoxOperationType;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton radioButtonFieldOperationFieldWorkNotComplete;
        private System.Windows.Forms.RadioButton radioButtonFieldOperationFieldWorkComplete;
        private System.Windows.Forms.TextBox textBoxEndTimeStamp;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button buttonEditEndDate;
        private System.Windows.Forms.Button buttonEditStartDate;
    }
}
