namespace DalbeZo.Views
{
    partial class CropPlanting_AddEditNew_FertilizerWorkOrder_Fertilizer_Dialog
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

        private void InitializeComponent()
        {
            splitContainerTopBottom = new System.Windows.Forms.SplitContainer();
            comboBoxTotalQuantityUnit = new System.Windows.Forms.ComboBox();
            label2 = new System.Windows.Forms.Label();
            textBoxTotalRequired = new System.Windows.Forms.TextBox();
            labelTotalRequired = new System.Windows.Forms.Label();
            label1 = new System.Windows.Forms.Label();
            textBoxRate = new System.Windows.Forms.TextBox();
            labelRate = new System.Windows.Forms.Label();
            buttonUpdate = new System.Windows.Forms.Button();
            labelPickCrop = new System.Windows.Forms.Label();
            textBoxFertilizer = new System.Windows.Forms.TextBox();
            buttonCancel = new System.Windows.Forms.Button();
            buttonAdd = new System.Windows.Forms.Button();
            listViewPickFertilizer = new System.Windows.Forms.ListView();
            comboBoxRateUnit = new System.Windows.Forms.ComboBox();
            ((System.ComponentModel.ISupportInitialize)splitContainerTopBottom).BeginInit();
            splitContainerTopBottom.Panel1.SuspendLayout();
            splitContainerTopBottom.Panel2.SuspendLayout();
            splitContainerTopBottom.SuspendLayout();
            SuspendLayout();
            // 
            // splitContainerTopBottom
            // 
            splitContainerTopBottom.Dock = System.Windows.Forms.DockStyle.Fill;
            splitContainerTopBottom.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            splitContainerTopBottom.IsSplitterFixed = true;
            splitContainerTopBottom.Location = new System.Drawing.Point(0, 0);
            splitContainerTopBottom.Name = "splitContainerTopBottom";
            splitContainerTopBottom.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainerTopBottom.Panel1
            // 
            splitContainerTopBottom.Panel1.Controls.Add(comboBoxRateUnit);
            splitContainerTopBottom.Panel1.Controls.Add(comboBoxTotalQuantityUnit);
            splitContainerTopBottom.Panel1.Controls.Add(label2);
            splitContainerTopBottom.Panel1.Controls.Add(textBoxTotalRequired);
            splitContainerTopBottom.Panel1.Controls.Add(labelTotalRequired);
            splitContainerTopBottom.Panel1.Controls.Add(label1);
            splitContainerTopBottom.Panel1.Controls.Add(textBoxRate);
            splitContainerTopBottom.Panel1.Controls.Add(labelRate);
            splitContainerTopBottom.Panel1.Controls.Add(buttonUpdate);
            splitContainerTopBottom.Panel1.Controls.Add(labelPickCrop);
            splitContainerTopBottom.Panel1.Controls.Add(textBoxFertilizer);
            splitContainerTopBottom.Panel1.Controls.Add(buttonCancel);
            splitContainerTopBottom.Panel1.Controls.Add(buttonAdd);
            // 
            // splitContainerTopBottom.Panel2
            // 
            splitContainerTopBottom.Panel2.Controls.Add(listViewPickFertilizer);
            splitContainerTopBottom.Size = new System.Drawing.Size(779, 400);
            splitContainerTopBottom.SplitterDistance = 110;
            splitContainerTopBottom.TabIndex = 0;
            // 
            // comboBoxTotalQuantityUnit
            // 
            comboBoxTotalQuantityUnit.Location = new System.Drawing.Point(304, 68);
            comboBoxTotalQuantityUnit.Name = "comboBoxTotalQuantityUnit";
            comboBoxTotalQuantityUnit.Size = new System.Drawing.Size(100, 20);
            comboBoxTotalQuantityUnit.TabIndex = 12;
            comboBoxTotalQuantityUnit.SelectedIndexChanged += TotalQuantityUnitChanged;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(203, 71);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(99, 13);
            label2.TabIndex = 11;
            label2.Text = "Total Required Unit";
            // 
            // textBoxTotalRequired
            // 
            textBoxTotalRequired.Location = new System.Drawing.Point(99, 68);
            textBoxTotalRequired.Name = "textBoxTotalRequired";
            textBoxTotalRequired.Size = new System.Drawing.Size(100, 20);
            textBoxTotalRequired.TabIndex = 10;
            // 
            // labelTotalRequired
            // 
            labelTotalRequired.AutoSize = true;
            labelTotalRequired.Location = new System.Drawing.Point(21, 71);
            labelTotalRequired.Name = "labelTotalRequired";
            labelTotalRequired.Size = new System.Drawing.Size(77, 13);
            labelTotalRequired.TabIndex = 9;
            labelTotalRequired.Text = "Total Required";
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(205, 45);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(52, 13);
            label1.TabIndex = 7;
            label1.Text = "Rate Unit";
            // 
            // textBoxRate
            // 
            textBoxRate.Location = new System.Drawing.Point(99, 42);
            textBoxRate.Name = "textBoxRate";
            textBoxRate.Size = new System.Drawing.Size(100, 20);
            textBoxRate.TabIndex = 6;
            textBoxRate.TextChanged += TextBoxRateChanged;
            // 
            // labelRate
            // 
            labelRate.AutoSize = true;
            labelRate.Location = new System.Drawing.Point(21, 45);
            labelRate.Name = "labelRate";
            labelRate.Size = new System.Drawing.Size(71, 13);
            labelRate.TabIndex = 5;
            labelRate.Text = "Fertilizer Rate";
            // 
            // buttonUpdate
            // 
            buttonUpdate.Image = Properties.Resources.disk;
            buttonUpdate.Location = new System.Drawing.Point(461, 13);
            buttonUpdate.Name = "buttonUpdate";
            buttonUpdate.Size = new System.Drawing.Size(75, 34);
            buttonUpdate.TabIndex = 4;
            buttonUpdate.Text = "Update";
            buttonUpdate.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            buttonUpdate.UseVisualStyleBackColor = true;
            buttonUpdate.Click += buttonUpdate_Click;
            // 
            // labelPickCrop
            // 
            labelPickCrop.AutoSize = true;
            labelPickCrop.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            labelPickCrop.Location = new System.Drawing.Point(3, 97);
            labelPickCrop.Name = "labelPickCrop";
            labelPickCrop.Size = new System.Drawing.Size(84, 13);
            labelPickCrop.TabIndex = 3;
            labelPickCrop.Text = "Pick Fertilizer";
            // 
            // textBoxFertilizer
            // 
            textBoxFertilizer.Location = new System.Drawing.Point(24, 13);
            textBoxFertilizer.Name = "textBoxFertilizer";
            textBoxFertilizer.ReadOnly = true;
            textBoxFertilizer.Size = new System.Drawing.Size(357, 20);
            textBoxFertilizer.TabIndex = 2;
            // 
            // buttonCancel
            // 
            buttonCancel.Image = Properties.Resources.cross;
            buttonCancel.Location = new System.Drawing.Point(542, 13);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new System.Drawing.Size(75, 34);
            buttonCancel.TabIndex = 1;
            buttonCancel.Text = "Cancel";
            buttonCancel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            buttonCancel.UseVisualStyleBackColor = true;
            buttonCancel.Click += buttonCancel_Click;
            // 
            // buttonAdd
            // 
            buttonAdd.Image = Properties.Resources.plus1;
            buttonAdd.Location = new System.Drawing.Point(461, 13);
            buttonAdd.Name = "buttonAdd";
            buttonAdd.Size = new System.Drawing.Size(75, 34);
            buttonAdd.TabIndex = 0;
            buttonAdd.Text = "Add";
            buttonAdd.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            buttonAdd.UseVisualStyleBackColor = true;
            buttonAdd.Click += buttonAdd_Click;
            // 
            // listViewPickFertilizer
            // 
            listViewPickFertilizer.Dock = System.Windows.Forms.DockStyle.Fill;
            listViewPickFertilizer.Location = new System.Drawing.Point(0, 0);
            listViewPickFertilizer.Name = "listViewPickFertilizer";
            listViewPickFertilizer.Size = new System.Drawing.Size(779, 286);
            listViewPickFertilizer.TabIndex = 0;
            listViewPickFertilizer.UseCompatibleStateImageBehavior = false;
            listViewPickFertilizer.View = System.Windows.Forms.View.List;
            listViewPickFertilizer.SelectedIndexChanged += listView1_SelectedIndexChanged;
            // 
            // comboBoxRateUnit
            // 
            comboBoxRateUnit.FormattingEnabled = true;
            comboBoxRateUnit.Location = new System.Drawing.Point(304, 42);
            comboBoxRateUnit.Name = "comboBoxRateUnit";
            comboBoxRateUnit.Size = new System.Drawing.Size(100, 21);
            comboBoxRateUnit.TabIndex = 13;
            comboBoxRateUnit.SelectedIndexChanged += RateUnitChanged;
            // 
            // CropPlanting_AddEditNew_FertilizerWorkOrder_Fertilizer_Dialog
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(779, 400);
            Controls.Add(splitContainerTopBottom);
            Name = "CropPlanting_AddEditNew_FertilizerWorkOrder_Fertilizer_Dialog";
            Text = "Fertilizer";
            splitContainerTopBottom.Panel1.ResumeLayout(false);
            splitContainerTopBottom.Panel1.PerformLayout();
            splitContainerTopBottom.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)splitContainerTopBottom).EndInit();
            splitContainerTopBottom.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.SplitContainer splitContainerTopBottom;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonAdd;
        private System.Windows.Forms.TextBox textBoxFertilizer;
        private System.Windows.Forms.ListView listViewPickFertilizer;
        private System.Windows.Forms.Label labelPickCrop;
        private System.Windows.Forms.Button buttonUpdate;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBoxRate;
        private System.Windows.Forms.Label labelRate;
        private System.Windows.Forms.ComboBox comboBoxTotalQuantityUnit;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textBoxTotalRequired;
        private System.Windows.Forms.Label labelTotalRequired;
        private System.Windows.Forms.ComboBox comboBoxRateUnit;
    }
}
