namespace DalbeZo.Views
{
    partial class CropPlanting_AddEditNew_SprayWorkOrder_Product_Dialog
    {
        /// <summary>
        ///  Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        ///  Clean up any resources being used.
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
        ///  Required method for Designer support - do not modify
        ///  the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CropPlanting_AddEditNew_SprayWorkOrder_Product_Dialog));
            this.textBoxTotalQuantityUnit = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.textBoxTotalRequired = new System.Windows.Forms.TextBox();
            this.labelTotalRequired = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.labelRate = new System.Windows.Forms.Label();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonAccept = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.textBoxHerbicideGroup = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.textBoxHoursRainFast = new System.Windows.Forms.TextBox();
            this.comboBoxRateUnit = new System.Windows.Forms.ComboBox();
            this.textBoxNote = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.buttonCalculateTotals = new System.Windows.Forms.Button();
            this.labelCrop = new System.Windows.Forms.Label();
            this.textBoxCrop = new System.Windows.Forms.TextBox();
            this.textBoxAcres = new System.Windows.Forms.TextBox();
            this.labelAcres = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.textBoxRate = new System.Windows.Forms.TextBox();
            this.buttonPickRate = new System.Windows.Forms.Button();
            this.buttonSelectProduct = new System.Windows.Forms.Button();
            this.textBoxProduct = new System.Windows.Forms.TextBox();
            this.product_Selector1 = new DalbeZo.Views.Product_Selector();
            this.rate_Selector1 = new DalbeZo.Views.Rate_Selector();
            this.recommendedHerbicideTotalsCalculator1 = new DalbeZo.Views.RecommendedHerbicideTotalsCalculator();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // textBoxTotalQuantityUnit
            // 
            this.textBoxTotalQuantityUnit.Location = new System.Drawing.Point(121, 170);
            this.textBoxTotalQuantityUnit.Name = "textBoxTotalQuantityUnit";
            this.textBoxTotalQuantityUnit.Size = new System.Drawing.Size(162, 20);
            this.textBoxTotalQuantityUnit.TabIndex = 12;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 173);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(99, 13);
            this.label2.TabIndex = 11;
            this.label2.Text = "Total Required Unit";
            // 
            // textBoxTotalRequired
            // 
            this.textBoxTotalRequired.Location = new System.Drawing.Point(121, 138);
            this.textBoxTotalRequired.Name = "textBoxTotalRequired";
            this.textBoxTotalRequired.Size = new System.Drawing.Size(162, 20);
            this.textBoxTotalRequired.TabIndex = 10;
            // 
            // labelTotalRequired
            // 
            this.labelTotalRequired.AutoSize = true;
            this.labelTotalRequired.Location = new System.Drawing.Point(12, 145);
            this.labelTotalRequired.Name = "labelTotalRequired";
            this.labelTotalRequired.Size = new System.Drawing.Size(77, 13);
            this.labelTotalRequired.TabIndex = 9;
            this.labelTotalRequired.Text = "Total Required";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(13, 109);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(52, 13);
            this.label1.TabIndex = 7;
            this.label1.Text = "Rate Unit";
            // 
            // labelRate
            // 
            this.labelRate.AutoSize = true;
            this.labelRate.Location = new System.Drawing.Point(13, 77);
            this.labelRate.Name = "labelRate";
            this.labelRate.Size = new System.Drawing.Size(30, 13);
            this.labelRate.TabIndex = 5;
            this.labelRate.Text = "Rate";
            // 
            // buttonCancel
            // 
            this.buttonCancel.Image = global::DalbeZo.Properties.Resources.cross;
            this.buttonCancel.Location = new System.Drawing.Point(587, 273);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 34);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonAccept
            // 
            this.buttonAccept.Image = global::DalbeZo.Properties.Resources.plus1;
            this.buttonAccept.Location = new System.Drawing.Point(506, 273);
            this.buttonAccept.Name = "buttonAccept";
            this.buttonAccept.Size = new System.Drawing.Size(75, 34);
            this.buttonAccept.TabIndex = 0;
            this.buttonAccept.Text = "Accept";
            this.buttonAccept.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonAccept.UseVisualStyleBackColor = true;
            this.buttonAccept.Click += new System.EventHandler(this.buttonAccept_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(13, 48);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(44, 13);
            this.label3.TabIndex = 14;
            this.label3.Text = "Product";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label11.Location = new System.Drawing.Point(337, 81);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(84, 13);
            this.label11.TabIndex = 47;
            this.label11.Text = "Herbicide Group";
            // 
            // textBoxHerbicideGroup
            // 
            this.textBoxHerbicideGroup.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxHerbicideGroup.Location = new System.Drawing.Point(429, 78);
            this.textBoxHerbicideGroup.Name = "textBoxHerbicideGroup";
            this.textBoxHerbicideGroup.Size = new System.Drawing.Size(114, 20);
            this.textBoxHerbicideGroup.TabIndex = 46;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label10.Location = new System.Drawing.Point(337, 48);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(80, 13);
            this.label10.TabIndex = 45;
            this.label10.Text = "Hours RainFast";
            // 
            // textBoxHoursRainFast
            // 
            this.textBoxHoursRainFast.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxHoursRainFast.Location = new System.Drawing.Point(429, 45);
            this.textBoxHoursRainFast.Name = "textBoxHoursRainFast";
            this.textBoxHoursRainFast.Size = new System.Drawing.Size(114, 20);
            this.textBoxHoursRainFast.TabIndex = 44;
            // 
            // comboBoxRateUnit
            // 
            this.comboBoxRateUnit.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBoxRateUnit.FormattingEnabled = true;
            this.comboBoxRateUnit.Location = new System.Drawing.Point(121, 109);
            this.comboBoxRateUnit.MaxDropDownItems = 16;
            this.comboBoxRateUnit.Name = "comboBoxRateUnit";
            this.comboBoxRateUnit.Size = new System.Drawing.Size(162, 21);
            this.comboBoxRateUnit.TabIndex = 48;
            // 
            // textBoxNote
            // 
            this.textBoxNote.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxNote.Location = new System.Drawing.Point(121, 207);
            this.textBoxNote.MaxLength = 50;
            this.textBoxNote.Name = "textBoxNote";
            this.textBoxNote.Size = new System.Drawing.Size(162, 20);
            this.textBoxNote.TabIndex = 50;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(14, 210);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(33, 13);
            this.label5.TabIndex = 49;
            this.label5.Text = "Note:";
            // 
            // buttonCalculateTotals
            // 
            this.buttonCalculateTotals.Image = ((System.Drawing.Image)(resources.GetObject("buttonCalculateTotals.Image")));
            this.buttonCalculateTotals.Location = new System.Drawing.Point(285, 131);
            this.buttonCalculateTotals.Name = "buttonCalculateTotals";
            this.buttonCalculateTotals.Size = new System.Drawing.Size(32, 32);
            this.buttonCalculateTotals.TabIndex = 51;
            this.buttonCalculateTotals.UseVisualStyleBackColor = true;
            this.buttonCalculateTotals.Click += new System.EventHandler(this.buttonCalculateTotals_Click);
            // 
            // labelCrop
            // 
            this.labelCrop.AutoSize = true;
            this.labelCrop.Location = new System.Drawing.Point(13, 12);
            this.labelCrop.Name = "labelCrop";
            this.labelCrop.Size = new System.Drawing.Size(29, 13);
            this.labelCrop.TabIndex = 52;
            this.labelCrop.Text = "Crop";
            // 
            // textBoxCrop
            // 
            this.textBoxCrop.Location = new System.Drawing.Point(121, 9);
            this.textBoxCrop.Name = "textBoxCrop";
            this.textBoxCrop.ReadOnly = true;
            this.textBoxCrop.Size = new System.Drawing.Size(162, 20);
            this.textBoxCrop.TabIndex = 53;
            // 
            // textBoxAcres
            // 
            this.textBoxAcres.Location = new System.Drawing.Point(429, 9);
            this.textBoxAcres.Name = "textBoxAcres";
            this.textBoxAcres.ReadOnly = true;
            this.textBoxAcres.Size = new System.Drawing.Size(114, 20);
            this.textBoxAcres.TabIndex = 55;
            // 
            // labelAcres
            // 
            this.labelAcres.AutoSize = true;
            this.labelAcres.Location = new System.Drawing.Point(337, 12);
            this.labelAcres.Name = "labelAcres";
            this.labelAcres.Size = new System.Drawing.Size(34, 13);
            this.labelAcres.TabIndex = 54;
            this.labelAcres.Text = "Acres";
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel1.Controls.Add(this.textBoxRate);
            this.panel1.Controls.Add(this.buttonPickRate);
            this.panel1.Controls.Add(this.buttonSelectProduct);
            this.panel1.Controls.Add(this.textBoxProduct);
            this.panel1.Controls.Add(this.textBoxAcres);
            this.panel1.Controls.Add(this.labelRate);
            this.panel1.Controls.Add(this.labelAcres);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.textBoxCrop);
            this.panel1.Controls.Add(this.labelTotalRequired);
            this.panel1.Controls.Add(this.labelCrop);
            this.panel1.Controls.Add(this.textBoxTotalRequired);
            this.panel1.Controls.Add(this.buttonCalculateTotals);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.textBoxNote);
            this.panel1.Controls.Add(this.textBoxTotalQuantityUnit);
            this.panel1.Controls.Add(this.label5);
            this.panel1.Controls.Add(this.comboBoxRateUnit);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.label11);
            this.panel1.Controls.Add(this.textBoxHerbicideGroup);
            this.panel1.Controls.Add(this.textBoxHoursRainFast);
            this.panel1.Controls.Add(this.label10);
            this.panel1.Location = new System.Drawing.Point(12, 12);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(684, 243);
            this.panel1.TabIndex = 56;
            // 
            // textBoxRate
            // 
            this.textBoxRate.Location = new System.Drawing.Point(121, 78);
            this.textBoxRate.Name = "textBoxRate";
            this.textBoxRate.Size = new System.Drawing.Size(162, 20);
            this.textBoxRate.TabIndex = 59;
            // 
            // buttonPickRate
            // 
            this.buttonPickRate.Image = global::DalbeZo.Properties.Resources.application_view_list;
            this.buttonPickRate.Location = new System.Drawing.Point(285, 73);
            this.buttonPickRate.Name = "buttonPickRate";
            this.buttonPickRate.Size = new System.Drawing.Size(32, 32);
            this.buttonPickRate.TabIndex = 58;
            this.buttonPickRate.UseVisualStyleBackColor = true;
            this.buttonPickRate.Click += new System.EventHandler(this.buttonPickRate_Click);
            // 
            // buttonSelectProduct
            // 
            this.buttonSelectProduct.Image = global::DalbeZo.Properties.Resources.application_view_list;
            this.buttonSelectProduct.Location = new System.Drawing.Point(285, 35);
            this.buttonSelectProduct.Name = "buttonSelectProduct";
            this.buttonSelectProduct.Size = new System.Drawing.Size(32, 32);
            this.buttonSelectProduct.TabIndex = 57;
            this.buttonSelectProduct.UseVisualStyleBackColor = true;
            this.buttonSelectProduct.Click += new System.EventHandler(this.buttonSelectProduct_Click);
            // 
            // textBoxProduct
            // 
            this.textBoxProduct.Location = new System.Drawing.Point(121, 41);
            this.textBoxProduct.Name = "textBoxProduct";
            this.textBoxProduct.Size = new System.Drawing.Size(162, 20);
            this.textBoxProduct.TabIndex = 56;
            this.textBoxProduct.Validated += new System.EventHandler(this.textBoxProduct_Validated);
            // 
            // product_Selector1
            // 
            this.product_Selector1.HerbicideID = new System.Guid("00000000-0000-0000-0000-000000000000");
            this.product_Selector1.Location = new System.Drawing.Point(13, 261);
            this.product_Selector1.Name = "product_Selector1";
            this.product_Selector1.Size = new System.Drawing.Size(219, 117);
            this.product_Selector1.TabIndex = 58;
            this.product_Selector1.Visible = false;
            // 
            // rate_Selector1
            // 
            this.rate_Selector1.HerbicideID = new System.Guid("00000000-0000-0000-0000-000000000000");
            this.rate_Selector1.HerbicideRateID = new System.Guid("00000000-0000-0000-0000-000000000000");
            this.rate_Selector1.Location = new System.Drawing.Point(13, 261);
            this.rate_Selector1.Name = "rate_Selector1";
            this.rate_Selector1.Size = new System.Drawing.Size(491, 399);
            this.rate_Selector1.TabIndex = 59;
            this.rate_Selector1.Visible = false;
            // 
            // recommendedHerbicideTotalsCalculator1
            // 
            this.recommendedHerbicideTotalsCalculator1.BackColor = System.Drawing.Color.White;
            this.recommendedHerbicideTotalsCalculator1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.recommendedHerbicideTotalsCalculator1.Location = new System.Drawing.Point(12, 273);
            this.recommendedHerbicideTotalsCalculator1.Name = "recommendedHerbicideTotalsCalculator1";
            this.recommendedHerbicideTotalsCalculator1.Size = new System.Drawing.Size(681, 225);
            this.recommendedHerbicideTotalsCalculator1.TabIndex = 60;
            this.recommendedHerbicideTotalsCalculator1.Visible = false;
            // 
            // CropPlanting_AddEditNew_SprayWorkOrder_Product_Dialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(708, 321);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.buttonAccept);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.product_Selector1);
            this.Controls.Add(this.rate_Selector1);
            this.Controls.Add(this.recommendedHerbicideTotalsCalculator1);
            this.Name = "CropPlanting_AddEditNew_SprayWorkOrder_Product_Dialog";
            this.Text = "Product";
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonAccept;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label labelRate;
        private System.Windows.Forms.TextBox textBoxTotalQuantityUnit;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textBoxTotalRequired;
        private System.Windows.Forms.Label labelTotalRequired;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TextBox textBoxHerbicideGroup;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox textBoxHoursRainFast;
        private System.Windows.Forms.ComboBox comboBoxRateUnit;
        private System.Windows.Forms.TextBox textBoxNote;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Button buttonCalculateTotals;
        private System.Windows.Forms.Label labelCrop;
        private System.Windows.Forms.TextBox textBoxCrop;
        private System.Windows.Forms.TextBox textBoxAcres;
        private System.Windows.Forms.Label labelAcres;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button buttonSelectProduct;
        private System.Windows.Forms.TextBox textBoxProduct;
        private DalbeZo.Views.Product_Selector product_Selector1;
        private System.Windows.Forms.Button buttonPickRate;
        private DalbeZo.Views.Rate_Selector rate_Selector1;
        private System.Windows.Forms.TextBox textBoxRate;
        private DalbeZo.Views.RecommendedHerbicideTotalsCalculator recommendedHerbicideTotalsCalculator1;
    }
}
