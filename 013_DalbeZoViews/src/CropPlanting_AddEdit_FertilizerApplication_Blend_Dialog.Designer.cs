namespace DalbeZo.Views
{
    partial class CropPlanting_AddEdit_FertilizerApplication_Blend_Dialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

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
            this.splitContainerTopBottom = new System.Windows.Forms.SplitContainer();
            this.label1 = new System.Windows.Forms.Label();
            this.textBoxRate = new System.Windows.Forms.TextBox();
            this.labelRate = new System.Windows.Forms.Label();
            this.buttonUpdate = new System.Windows.Forms.Button();
            this.labelPickBlend = new System.Windows.Forms.Label();
            this.textBoxBlend = new System.Windows.Forms.TextBox();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonAdd = new System.Windows.Forms.Button();
            this.listViewPickFertilizer = new System.Windows.Forms.ListView();
            this.comboBoxRateUnit = new System.Windows.Forms.ComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerTopBottom)).BeginInit();
            this.splitContainerTopBottom.Panel1.SuspendLayout();
            this.splitContainerTopBottom.Panel2.SuspendLayout();
            this.splitContainerTopBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainerTopBottom
            // 
            this.splitContainerTopBottom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerTopBottom.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainerTopBottom.IsSplitterFixed = true;
            this.splitContainerTopBottom.Location = new System.Drawing.Point(0, 0);
            this.splitContainerTopBottom.Name = "splitContainerTopBottom";
            this.splitContainerTopBottom.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainerTopBottom.Panel1
            // 
            this.splitContainerTopBottom.Panel1.Controls.Add(this.comboBoxRateUnit);
            this.splitContainerTopBottom.Panel1.Controls.Add(this.label1);
            this.splitContainerTopBottom.Panel1.Controls.Add(this.textBoxRate);
            this.splitContainerTopBottom.Panel1.Controls.Add(this.labelRate);
            this.splitContainerTopBottom.Panel1.Controls.Add(this.buttonUpdate);
            this.splitContainerTopBottom.Panel1.Controls.Add(this.labelPickBlend);
            this.splitContainerTopBottom.Panel1.Controls.Add(this.textBoxBlend);
            this.splitContainerTopBottom.Panel1.Controls.Add(this.buttonCancel);
            this.splitContainerTopBottom.Panel1.Controls.Add(this.buttonAdd);
            // 
            // splitContainerTopBottom.Panel2
            // 
            this.splitContainerTopBottom.Panel2.Controls.Add(this.listViewPickFertilizer);
            this.splitContainerTopBottom.Size = new System.Drawing.Size(779, 400);
            this.splitContainerTopBottom.SplitterDistance = 110;
            this.splitContainerTopBottom.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(205, 45);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(52, 13);
            this.label1.TabIndex = 7;
            this.label1.Text = "Rate Unit";
            // 
            // textBoxRate
            // 
            this.textBoxRate.Location = new System.Drawing.Point(99, 42);
            this.textBoxRate.Name = "textBoxRate";
            this.textBoxRate.Size = new System.Drawing.Size(100, 20);
            this.textBoxRate.TabIndex = 6;
            // 
            // labelRate
            // 
            this.labelRate.AutoSize = true;
            this.labelRate.Location = new System.Drawing.Point(21, 45);
            this.labelRate.Name = "labelRate";
            this.labelRate.Size = new System.Drawing.Size(60, 13);
            this.labelRate.TabIndex = 5;
            this.labelRate.Text = "Blend Rate";
            // 
            // buttonUpdate
            // 
            this.buttonUpdate.Image = global::DalbeZo.Properties.Resources.disk;
            this.buttonUpdate.Location = new System.Drawing.Point(461, 13);
            this.buttonUpdate.Name = "buttonUpdate";
            this.buttonUpdate.Size = new System.Drawing.Size(75, 34);
            this.buttonUpdate.TabIndex = 4;
            this.buttonUpdate.Text = "Update";
            this.buttonUpdate.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonUpdate.UseVisualStyleBackColor = true;
            this.buttonUpdate.Click += new System.EventHandler(this.buttonUpdate_Click);
            // 
            // labelPickBlend
            // 
            this.labelPickBlend.AutoSize = true;
            this.labelPickBlend.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelPickBlend.Location = new System.Drawing.Point(3, 97);
            this.labelPickBlend.Name = "labelPickBlend";
            this.labelPickBlend.Size = new System.Drawing.Size(68, 13);
            this.labelPickBlend.TabIndex = 3;
            this.labelPickBlend.Text = "Pick Blend";
            // 
            // textBoxBlend
            // 
            this.textBoxBlend.Location = new System.Drawing.Point(24, 13);
            this.textBoxBlend.Name = "textBoxBlend";
            this.textBoxBlend.ReadOnly = true;
            this.textBoxBlend.Size = new System.Drawing.Size(357, 20);
            this.textBoxBlend.TabIndex = 2;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Image = global::DalbeZo.Properties.Resources.cross;
            this.buttonCancel.Location = new System.Drawing.Point(542, 13);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 34);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonAdd
            // 
            this.buttonAdd.Image = global::DalbeZo.Properties.Resources.plus1;
            this.buttonAdd.Location = new System.Drawing.Point(461, 13);
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Size = new System.Drawing.Size(75, 34);
            this.buttonAdd.TabIndex = 0;
            this.buttonAdd.Text = "Add";
            this.buttonAdd.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonAdd.UseVisualStyleBackColor = true;
            this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
            // 
            // listViewPickFertilizer
            // 
            this.listViewPickFertilizer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewPickFertilizer.Location = new System.Drawing.Point(0, 0);
            this.listViewPickFertilizer.Name = "listViewPickFertilizer";
            this.listViewPickFertilizer.Size = new System.Drawing.Size(779, 286);
            this.listViewPickFertilizer.TabIndex = 0;
            this.listViewPickFertilizer.UseCompatibleStateImageBehavior = false;
            this.listViewPickFertilizer.View = System.Windows.Forms.View.List;
            this.listViewPickFertilizer.SelectedIndexChanged += new System.EventHandler(this.listView1_SelectedIndexChanged);
            // 
            // comboBoxRateUnit
            // 
            this.comboBoxRateUnit.FormattingEnabled = true;
            this.comboBoxRateUnit.Location = new System.Drawing.Point(282, 41);
            this.comboBoxRateUnit.Name = "comboBoxRateUnit";
            this.comboBoxRateUnit.Size = new System.Drawing.Size(121, 21);
            this.comboBoxRateUnit.TabIndex = 9;
            // 
            // CropPlanting_AddEdit_FertilizerApplication_Blend_Dialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(779, 400);
            this.Controls.Add(this.splitContainerTopBottom);
            this.Name = "CropPlanting_AddEdit_FertilizerApplication_Blend_Dialog";
            this.Text = "Blend Applied";
            this.splitContainerTopBottom.Panel1.ResumeLayout(false);
            this.splitContainerTopBottom.Panel1.PerformLayout();
            this.splitContainerTopBottom.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerTopBottom)).EndInit();
            this.splitContainerTopBottom.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Guid _CropID = System.Guid.Empty;
        private System.Guid _FieldOperationID = System.Guid.Empty;
        private System.Guid _FieldOperationBlendID = System.Guid.Empty;
        private System.Guid _BlendID = System.Guid.Empty;
        private System.Guid _FarmContactID = System.Guid.Empty;
        private System.Collections.Generic.List<System.Guid> BlendIDs = new System.Collections.Generic.List<System.Guid>();

        private System.Windows.Forms.SplitContainer splitContainerTopBottom;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonAdd;
        private System.Windows.Forms.TextBox textBoxBlend;
        private System.Windows.Forms.ListView listViewPickFertilizer;
        private System.Windows.Forms.Label labelPickBlend;
        private System.Windows.Forms.Button buttonUpdate;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBoxRate;
        private System.Windows.Forms.Label labelRate;
        private System.Windows.Forms.ComboBox comboBoxRateUnit;
    }
}
