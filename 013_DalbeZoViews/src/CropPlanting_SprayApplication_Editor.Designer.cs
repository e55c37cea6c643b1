using System;

namespace DalbeZo.Views
{
   partial class CropPlanting_SprayApplication_Editor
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CropPlanting_SprayApplication_Editor));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.labelSprayWorkOrder = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.textBoxAcres = new System.Windows.Forms.TextBox();
            this.labelAcres = new System.Windows.Forms.Label();
            this.textBoxNotes = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.textBoxSprayedFrom = new System.Windows.Forms.TextBox();
            this.labelWorkOrderDate = new System.Windows.Forms.Label();
            this.textBoxCreatedBy = new System.Windows.Forms.TextBox();
            this.labelCreatedBy = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.toolStripProducts = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonAddProduct = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonEditProduct = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDeleteProduct = new System.Windows.Forms.ToolStripButton();
            this.listProducts = new System.Windows.Forms.ListView();
            this.columnHeaderProduct = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderFertilizerRate = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderHoursRainFast = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderHerbicideGroup = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderNotes = new System.Windows.Forms.ColumnHeader();
            this.textBoxSprayedTo = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.buttonEditSprayEndDate = new System.Windows.Forms.Button();
            this.buttonEditSprayStartDate = new System.Windows.Forms.Button();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.toolStripProducts.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.labelSprayWorkOrder, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.label5, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.toolStripProducts, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.listProducts, 0, 5);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 9;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(775, 565);
            this.tableLayoutPanel1.TabIndex = 1;
            // 
            // labelSprayWorkOrder
            // 
            this.labelSprayWorkOrder.AutoSize = true;
            this.labelSprayWorkOrder.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelSprayWorkOrder.Location = new System.Drawing.Point(3, 0);
            this.labelSprayWorkOrder.Name = "labelSprayWorkOrder";
            this.labelSprayWorkOrder.Size = new System.Drawing.Size(106, 13);
            this.labelSprayWorkOrder.TabIndex = 0;
            this.labelSprayWorkOrder.Text = "Spray Application";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.buttonEditSprayEndDate);
            this.panel1.Controls.Add(this.buttonEditSprayStartDate);
            this.panel1.Controls.Add(this.textBoxSprayedTo);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.textBoxAcres);
            this.panel1.Controls.Add(this.labelAcres);
            this.panel1.Controls.Add(this.textBoxNotes);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.textBoxSprayedFrom);
            this.panel1.Controls.Add(this.labelWorkOrderDate);
            this.panel1.Controls.Add(this.textBoxCreatedBy);
            this.panel1.Controls.Add(this.labelCreatedBy);
            this.panel1.Location = new System.Drawing.Point(3, 23);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(765, 155);
            this.panel1.TabIndex = 2;
            this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
            // 
            // textBoxAcres
            // 
            this.textBoxAcres.Location = new System.Drawing.Point(68, 33);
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
            this.textBoxNotes.Location = new System.Drawing.Point(68, 59);
            this.textBoxNotes.Multiline = true;
            this.textBoxNotes.Name = "textBoxNotes";
            this.textBoxNotes.Size = new System.Drawing.Size(604, 91);
            this.textBoxNotes.TabIndex = 7;
            this.textBoxNotes.Validated += new System.EventHandler(this.textBoxNotes_Validated);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(3, 59);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(35, 13);
            this.label3.TabIndex = 6;
            this.label3.Text = "Notes";
            // 
            // textBoxSprayedFrom
            // 
            this.textBoxSprayedFrom.Location = new System.Drawing.Point(339, 6);
            this.textBoxSprayedFrom.Name = "textBoxSprayedFrom";
            this.textBoxSprayedFrom.ReadOnly = true;
            this.textBoxSprayedFrom.Size = new System.Drawing.Size(333, 20);
            this.textBoxSprayedFrom.TabIndex = 3;
            // 
            // labelWorkOrderDate
            // 
            this.labelWorkOrderDate.AutoSize = true;
            this.labelWorkOrderDate.Location = new System.Drawing.Point(263, 9);
            this.labelWorkOrderDate.Name = "labelWorkOrderDate";
            this.labelWorkOrderDate.Size = new System.Drawing.Size(72, 13);
            this.labelWorkOrderDate.TabIndex = 2;
            this.labelWorkOrderDate.Text = "Sprayed From";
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
            this.label5.Location = new System.Drawing.Point(3, 181);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(49, 13);
            this.label5.TabIndex = 6;
            this.label5.Text = "Products";
            // 
            // toolStripProducts
            // 
            this.toolStripProducts.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripProducts.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonAddProduct,
            this.toolStripButtonEditProduct,
            this.toolStripButtonDeleteProduct});
            this.toolStripProducts.Location = new System.Drawing.Point(0, 201);
            this.toolStripProducts.Name = "toolStripProducts";
            this.toolStripProducts.Size = new System.Drawing.Size(775, 25);
            this.toolStripProducts.TabIndex = 7;
            this.toolStripProducts.Text = "toolStrip3";
            // 
            // toolStripButtonAddProduct
            // 
            this.toolStripButtonAddProduct.Image = global::DalbeZo.Properties.Resources.plus1;
            this.toolStripButtonAddProduct.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonAddProduct.Name = "toolStripButtonAddProduct";
            this.toolStripButtonAddProduct.Size = new System.Drawing.Size(49, 22);
            this.toolStripButtonAddProduct.Text = "Add";
            this.toolStripButtonAddProduct.Click += new System.EventHandler(toolStripButtonAddProduct_Click);
            // 
            // toolStripButtonEditProduct
            // 
            this.toolStripButtonEditProduct.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonEditProduct.Image")));
            this.toolStripButtonEditProduct.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonEditProduct.Name = "toolStripButtonEditProduct";
            this.toolStripButtonEditProduct.Size = new System.Drawing.Size(47, 22);
            this.toolStripButtonEditProduct.Text = "Edit";
            this.toolStripButtonEditProduct.Click += new System.EventHandler(toolStripButtonEditProduct_Click);
            // 
            // toolStripButtonDeleteProduct
            // 
            this.toolStripButtonDeleteProduct.Image = global::DalbeZo.Properties.Resources.cross;
            this.toolStripButtonDeleteProduct.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonDeleteProduct.Name = "toolStripButtonDeleteProduct";
            this.toolStripButtonDeleteProduct.Size = new System.Drawing.Size(60, 22);
            this.toolStripButtonDeleteProduct.Text = "Delete";
            this.toolStripButtonDeleteProduct.Click += new System.EventHandler(toolStripButtonDeleteProduct_Click);
            // 
            // listProducts
            // 
            this.listProducts.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderProduct,
            this.columnHeaderFertilizerRate,
            this.columnHeaderHoursRainFast,
            this.columnHeaderHerbicideGroup,
            this.columnHeaderNotes});
            this.listProducts.FullRowSelect = true;
            this.listProducts.Location = new System.Drawing.Point(3, 229);
            this.listProducts.Name = "listProducts";
            this.listProducts.Size = new System.Drawing.Size(765, 50);
            this.listProducts.TabIndex = 8;
            this.listProducts.UseCompatibleStateImageBehavior = false;
            this.listProducts.View = System.Windows.Forms.View.Details;
            this.listProducts.DoubleClick += new System.EventHandler(this.listViewProducts_DoubleClick);
            // 
            // columnHeaderProduct
            // 
            this.columnHeaderProduct.Text = "Product";
            this.columnHeaderProduct.Width = 180;
            // 
            // columnHeaderFertilizerRate
            // 
            this.columnHeaderFertilizerRate.Text = "Rate";
            this.columnHeaderFertilizerRate.Width = 180;
            // 
            // columnHeaderHoursRainFast
            // 
            this.columnHeaderHoursRainFast.Text = "Hours Rainfast";
            this.columnHeaderHoursRainFast.Width = 120;
            // 
            // columnHeaderHerbicideGroup
            // 
            this.columnHeaderHerbicideGroup.Text = "Herbicide Group";
            this.columnHeaderHerbicideGroup.Width = 120;
            // 
            // columnHeaderNotes
            // 
            this.columnHeaderNotes.Text = "Notes";
            this.columnHeaderNotes.Width = 140;
            // 
            // textBoxSprayedTo
            // 
            this.textBoxSprayedTo.Location = new System.Drawing.Point(339, 33);
            this.textBoxSprayedTo.Name = "textBoxSprayedTo";
            this.textBoxSprayedTo.ReadOnly = true;
            this.textBoxSprayedTo.Size = new System.Drawing.Size(333, 20);
            this.textBoxSprayedTo.TabIndex = 19;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(263, 36);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(62, 13);
            this.label1.TabIndex = 18;
            this.label1.Text = "Sprayed To";
            // 
            // buttonEditSprayStartDate
            // 
            this.buttonEditSprayStartDate.Image = global::DalbeZo.Properties.Resources.calendar;
            this.buttonEditSprayStartDate.Location = new System.Drawing.Point(678, 1);
            this.buttonEditSprayStartDate.Name = "buttonEditSprayStartDate";
            this.buttonEditSprayStartDate.Size = new System.Drawing.Size(33, 28);
            this.buttonEditSprayStartDate.TabIndex = 27;
            this.buttonEditSprayStartDate.UseVisualStyleBackColor = true;
            this.buttonEditSprayStartDate.Click += new System.EventHandler(this.buttonEditSprayStartDate_Click);
            // 
            // buttonEditSprayEndDate
            // 
            this.buttonEditSprayEndDate.Image = global::DalbeZo.Properties.Resources.calendar;
            this.buttonEditSprayEndDate.Location = new System.Drawing.Point(678, 28);
            this.buttonEditSprayEndDate.Name = "buttonEditSprayEndDate";
            this.buttonEditSprayEndDate.Size = new System.Drawing.Size(33, 28);
            this.buttonEditSprayEndDate.TabIndex = 28;
            this.buttonEditSprayEndDate.UseVisualStyleBackColor = true;
            this.buttonEditSprayEndDate.Click += new System.EventHandler(this.buttonEditSprayEndDate_Click);
            // 
            // CropPlanting_SprayApplication_Editor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.AutoSize = true;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "CropPlanting_SprayApplication_Editor";
            this.Size = new System.Drawing.Size(788, 578);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.toolStripProducts.ResumeLayout(false);
            this.toolStripProducts.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
        private System.Windows.Forms.Label labelSprayWorkOrder;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TextBox textBoxCreatedBy;
        private System.Windows.Forms.Label labelCreatedBy;
        private System.Windows.Forms.TextBox textBoxSprayedFrom;
        private System.Windows.Forms.Label labelWorkOrderDate;
        private System.Windows.Forms.TextBox textBoxNotes;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ToolStrip toolStripProducts;
        private System.Windows.Forms.ToolStripButton toolStripButtonAddProduct;
        private System.Windows.Forms.ListView listProducts;
        private System.Windows.Forms.ColumnHeader columnHeaderProduct;
        private System.Windows.Forms.ColumnHeader columnHeaderFertilizerRate;
        private System.Windows.Forms.ToolStripButton toolStripButtonEditProduct;
        private System.Windows.Forms.ToolStripButton toolStripButtonDeleteProduct;
        private System.Windows.Forms.TextBox textBoxAcres;
        private System.Windows.Forms.Label labelAcres;
        private System.Windows.Forms.ColumnHeader columnHeaderHoursRainFast;
        private System.Windows.Forms.ColumnHeader columnHeaderHerbicideGroup;
        private System.Windows.Forms.ColumnHeader columnHeaderNotes;
        private System.Windows.Forms.TextBox textBoxSprayedTo;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button buttonEditSprayEndDate;
        private System.Windows.Forms.Button buttonEditSprayStartDate;
    }
}
