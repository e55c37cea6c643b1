namespace DalbeZo.Views
{
    partial class CropPlanting_VariableRatePrescription_AddNew_Dialog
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelFooter = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOk = new System.Windows.Forms.Button();
            this.panelPickCropPlanting = new System.Windows.Forms.Panel();
            this.listViewCropPlantings = new System.Windows.Forms.ListView();
            this.columnHeaderCrop = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderCropPlantingDescription = new System.Windows.Forms.ColumnHeader();
            this.panelPickCropPlantingHeader = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.panelErrors = new System.Windows.Forms.Panel();
            this.listBoxErrors = new System.Windows.Forms.ListBox();
            this.panel3 = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.panelAddToExistingWorkOrder = new System.Windows.Forms.Panel();
            this.listViewExistingJobs = new System.Windows.Forms.ListView();
            this.columnHeaderWorkOrderType = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderWorkOrderDate = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderCreatedBy = new System.Windows.Forms.ColumnHeader();
            this.panel4 = new System.Windows.Forms.Panel();
            this.label4 = new System.Windows.Forms.Label();
            this.radioButtonDontAddToExisting = new System.Windows.Forms.RadioButton();
            this.radioButtonAddToExisting = new System.Windows.Forms.RadioButton();
            this.label3 = new System.Windows.Forms.Label();
            this.columnHeaderCropYear = new System.Windows.Forms.ColumnHeader();
            this.panelFooter.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panelPickCropPlanting.SuspendLayout();
            this.panelPickCropPlantingHeader.SuspendLayout();
            this.panelErrors.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panelAddToExistingWorkOrder.SuspendLayout();
            this.panel4.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelFooter
            // 
            this.panelFooter.Controls.Add(this.panel1);
            this.panelFooter.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelFooter.Location = new System.Drawing.Point(0, 392);
            this.panelFooter.Name = "panelFooter";
            this.panelFooter.Size = new System.Drawing.Size(722, 69);
            this.panelFooter.TabIndex = 0;
            // 
            // panel1
            // 
            this.panel1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.panel1.Controls.Add(this.buttonCancel);
            this.panel1.Controls.Add(this.buttonOk);
            this.panel1.Location = new System.Drawing.Point(267, 9);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(188, 48);
            this.panel1.TabIndex = 0;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonCancel.Location = new System.Drawing.Point(102, 0);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(86, 48);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonOk
            // 
            this.buttonOk.Dock = System.Windows.Forms.DockStyle.Left;
            this.buttonOk.Location = new System.Drawing.Point(0, 0);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(86, 48);
            this.buttonOk.TabIndex = 0;
            this.buttonOk.Text = "Ok";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // panelPickCropPlanting
            // 
            this.panelPickCropPlanting.Controls.Add(this.listViewCropPlantings);
            this.panelPickCropPlanting.Controls.Add(this.panelPickCropPlantingHeader);
            this.panelPickCropPlanting.Location = new System.Drawing.Point(12, 12);
            this.panelPickCropPlanting.Name = "panelPickCropPlanting";
            this.panelPickCropPlanting.Size = new System.Drawing.Size(365, 195);
            this.panelPickCropPlanting.TabIndex = 1;
            // 
            // listViewCropPlantings
            // 
            this.listViewCropPlantings.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderCropYear,
            this.columnHeaderCrop,
            this.columnHeaderCropPlantingDescription});
            this.listViewCropPlantings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewCropPlantings.FullRowSelect = true;
            this.listViewCropPlantings.Location = new System.Drawing.Point(0, 25);
            this.listViewCropPlantings.MultiSelect = false;
            this.listViewCropPlantings.Name = "listViewCropPlantings";
            this.listViewCropPlantings.Size = new System.Drawing.Size(365, 170);
            this.listViewCropPlantings.TabIndex = 1;
            this.listViewCropPlantings.UseCompatibleStateImageBehavior = false;
            this.listViewCropPlantings.View = System.Windows.Forms.View.Details;
            this.listViewCropPlantings.SelectedIndexChanged += new System.EventHandler(this.listViewCropPlantings_SelectedIndexChanged);
            this.listViewCropPlantings.DoubleClick += new System.EventHandler(this.listViewCropPlantings_DoubleClick);
            // 
            // columnHeaderCrop
            // 
            this.columnHeaderCrop.Text = "Crop";
            this.columnHeaderCrop.Width = 180;
            // 
            // columnHeaderCropPlantingDescription
            // 
            this.columnHeaderCropPlantingDescription.Text = "Description";
            this.columnHeaderCropPlantingDescription.Width = 180;
            // 
            // panelPickCropPlantingHeader
            // 
            this.panelPickCropPlantingHeader.Controls.Add(this.label1);
            this.panelPickCropPlantingHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelPickCropPlantingHeader.Location = new System.Drawing.Point(0, 0);
            this.panelPickCropPlantingHeader.Name = "panelPickCropPlantingHeader";
            this.panelPickCropPlantingHeader.Size = new System.Drawing.Size(365, 25);
            this.panelPickCropPlantingHeader.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(5, 5);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(123, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Select Crop Planting";
            // 
            // panelErrors
            // 
            this.panelErrors.Controls.Add(this.listBoxErrors);
            this.panelErrors.Controls.Add(this.panel3);
            this.panelErrors.Location = new System.Drawing.Point(442, 63);
            this.panelErrors.Name = "panelErrors";
            this.panelErrors.Size = new System.Drawing.Size(256, 180);
            this.panelErrors.TabIndex = 2;
            // 
            // listBoxErrors
            // 
            this.listBoxErrors.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listBoxErrors.FormattingEnabled = true;
            this.listBoxErrors.Location = new System.Drawing.Point(0, 23);
            this.listBoxErrors.Name = "listBoxErrors";
            this.listBoxErrors.Size = new System.Drawing.Size(256, 157);
            this.listBoxErrors.TabIndex = 1;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.label2);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(256, 23);
            this.panel3.TabIndex = 0;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(5, 5);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(40, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "Errors";
            // 
            // panelAddToExistingWorkOrder
            // 
            this.panelAddToExistingWorkOrder.Controls.Add(this.listViewExistingJobs);
            this.panelAddToExistingWorkOrder.Controls.Add(this.panel4);
            this.panelAddToExistingWorkOrder.Location = new System.Drawing.Point(36, 156);
            this.panelAddToExistingWorkOrder.Name = "panelAddToExistingWorkOrder";
            this.panelAddToExistingWorkOrder.Size = new System.Drawing.Size(353, 225);
            this.panelAddToExistingWorkOrder.TabIndex = 3;
            // 
            // listViewExistingJobs
            // 
            this.listViewExistingJobs.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderWorkOrderType,
            this.columnHeaderWorkOrderDate,
            this.columnHeaderCreatedBy});
            this.listViewExistingJobs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewExistingJobs.Enabled = false;
            this.listViewExistingJobs.FullRowSelect = true;
            this.listViewExistingJobs.HideSelection = false;
            this.listViewExistingJobs.Location = new System.Drawing.Point(0, 87);
            this.listViewExistingJobs.Name = "listViewExistingJobs";
            this.listViewExistingJobs.Size = new System.Drawing.Size(353, 138);
            this.listViewExistingJobs.TabIndex = 1;
            this.listViewExistingJobs.UseCompatibleStateImageBehavior = false;
            this.listViewExistingJobs.View = System.Windows.Forms.View.Details;
            this.listViewExistingJobs.SelectedIndexChanged += new System.EventHandler(this.listViewExistingJobs_SelectedIndexChanged);
            this.listViewExistingJobs.DoubleClick += new System.EventHandler(this.listViewExistingJobs_DoubleClick);
            // 
            // columnHeaderWorkOrderType
            // 
            this.columnHeaderWorkOrderType.Text = "Job Type";
            this.columnHeaderWorkOrderType.Width = 120;
            // 
            // columnHeaderWorkOrderDate
            // 
            this.columnHeaderWorkOrderDate.Text = "Job Date";
            this.columnHeaderWorkOrderDate.Width = 180;
            // 
            // columnHeaderCreatedBy
            // 
            this.columnHeaderCreatedBy.Text = "Created By";
            this.columnHeaderCreatedBy.Width = 180;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.label4);
            this.panel4.Controls.Add(this.radioButtonDontAddToExisting);
            this.panel4.Controls.Add(this.radioButtonAddToExisting);
            this.panel4.Controls.Add(this.label3);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel4.Location = new System.Drawing.Point(0, 0);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(353, 87);
            this.panel4.TabIndex = 0;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(5, 70);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(68, 13);
            this.label4.TabIndex = 5;
            this.label4.Text = "Existing Jobs";
            // 
            // radioButtonDontAddToExisting
            // 
            this.radioButtonDontAddToExisting.AutoSize = true;
            this.radioButtonDontAddToExisting.Checked = true;
            this.radioButtonDontAddToExisting.Location = new System.Drawing.Point(19, 21);
            this.radioButtonDontAddToExisting.Name = "radioButtonDontAddToExisting";
            this.radioButtonDontAddToExisting.Size = new System.Drawing.Size(39, 17);
            this.radioButtonDontAddToExisting.TabIndex = 4;
            this.radioButtonDontAddToExisting.TabStop = true;
            this.radioButtonDontAddToExisting.Text = "No";
            this.radioButtonDontAddToExisting.UseVisualStyleBackColor = true;
            this.radioButtonDontAddToExisting.CheckedChanged += new System.EventHandler(this.radioButton1_CheckedChanged);
            // 
            // radioButtonAddToExisting
            // 
            this.radioButtonAddToExisting.AutoSize = true;
            this.radioButtonAddToExisting.Location = new System.Drawing.Point(19, 44);
            this.radioButtonAddToExisting.Name = "radioButtonAddToExisting";
            this.radioButtonAddToExisting.Size = new System.Drawing.Size(43, 17);
            this.radioButtonAddToExisting.TabIndex = 3;
            this.radioButtonAddToExisting.Text = "Yes";
            this.radioButtonAddToExisting.UseVisualStyleBackColor = true;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(5, 5);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(127, 13);
            this.label3.TabIndex = 2;
            this.label3.Text = "Add To Existing Job?";
            // 
            // columnHeaderCropYear
            // 
            this.columnHeaderCropYear.Text = "Year";
            // 
            // CropPlanting_VariableRatePrescription_AddNew_Dialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(722, 461);
            this.Controls.Add(this.panelAddToExistingWorkOrder);
            this.Controls.Add(this.panelErrors);
            this.Controls.Add(this.panelPickCropPlanting);
            this.Controls.Add(this.panelFooter);
            this.Name = "CropPlanting_VariableRatePrescription_AddNew_Dialog";
            this.Text = "New Variable Rate Prescription";
            this.panelFooter.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panelPickCropPlanting.ResumeLayout(false);
            this.panelPickCropPlantingHeader.ResumeLayout(false);
            this.panelPickCropPlantingHeader.PerformLayout();
            this.panelErrors.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panelAddToExistingWorkOrder.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panelFooter;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonOk;
        private System.Windows.Forms.Panel panelPickCropPlanting;
        private System.Windows.Forms.ListView listViewCropPlantings;
        private System.Windows.Forms.ColumnHeader columnHeaderCrop;
        private System.Windows.Forms.ColumnHeader columnHeaderCropPlantingDescription;
        private System.Windows.Forms.Panel panelPickCropPlantingHeader;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel panelErrors;
        private System.Windows.Forms.ListBox listBoxErrors;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Panel panelAddToExistingWorkOrder;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ListView listViewExistingJobs;
        private System.Windows.Forms.ColumnHeader columnHeaderWorkOrderType;
        private System.Windows.Forms.ColumnHeader columnHeaderWorkOrderDate;
        private System.Windows.Forms.ColumnHeader columnHeaderCreatedBy;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.RadioButton radioButtonDontAddToExisting;
        private System.Windows.Forms.RadioButton radioButtonAddToExisting;
        private System.Windows.Forms.ColumnHeader columnHeaderCropYear;
    }
}
