namespace DalbeZo.Views {
  partial class CropPlanting_HarvestOperation_Editor {
    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;
    private System.Windows.Forms.Label labelHarvestWorkOrder;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
    private System.Windows.Forms.Panel panel1;
    private System.Windows.Forms.TextBox textBoxCreatedBy;
    private System.Windows.Forms.Label labelCreatedBy;
    private System.Windows.Forms.TextBox textBoxStartDate;
    private System.Windows.Forms.Label labelWorkOrderDate;
    private System.Windows.Forms.TextBox textBoxNotes;
    private System.Windows.Forms.Label label3;
    private System.Windows.Forms.TextBox textBoxAcres;
    private System.Windows.Forms.Label labelAcres;
    private System.Windows.Forms.TextBox textBoxOperationType;
    private System.Windows.Forms.Label label1;
    private Notes_DetailsList notes_DetailsList1;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.TextBox textBoxEndDate;
    private System.Windows.Forms.Label label4;
    private System.Windows.Forms.Button buttonEditEndDate;
    private System.Windows.Forms.Button buttonEditStartDate;

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent() {
      tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
      labelHarvestWorkOrder = new System.Windows.Forms.Label();
      panel1 = new System.Windows.Forms.Panel();
      textBoxOperationType = new System.Windows.Forms.TextBox();
      label1 = new System.Windows.Forms.Label();
      textBoxAcres = new System.Windows.Forms.TextBox();
      labelAcres = new System.Windows.Forms.Label();
      textBoxNotes = new System.Windows.Forms.TextBox();
      label3 = new System.Windows.Forms.Label();
      textBoxStartDate = new System.Windows.Forms.TextBox();
      labelWorkOrderDate = new System.Windows.Forms.Label();
      textBoxCreatedBy = new System.Windows.Forms.TextBox();
      labelCreatedBy = new System.Windows.Forms.Label();
      notes_DetailsList1 = new Notes_DetailsList();
      label2 = new System.Windows.Forms.Label();
      textBoxEndDate = new System.Windows.Forms.TextBox();
      label4 = new System.Windows.Forms.Label();
      buttonEditEndDate = new System.Windows.Forms.Button();
      buttonEditStartDate = new System.Windows.Forms.Button();
      tableLayoutPanel1.SuspendLayout();
      panel1.SuspendLayout();
      SuspendLayout();
      // 
      // tableLayoutPanel1
      // 
      tableLayoutPanel1.AutoSize = true;
      tableLayoutPanel1.ColumnCount = 1;
      tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
      tableLayoutPanel1.Controls.Add(labelHarvestWorkOrder, 0, 0);
      tableLayoutPanel1.Controls.Add(panel1, 0, 1);
      tableLayoutPanel1.Controls.Add(notes_DetailsList1, 0, 3);
      tableLayoutPanel1.Controls.Add(label2, 0, 2);
      tableLayoutPanel1.Location = new System.Drawing.Point(3, 3);
      tableLayoutPanel1.Name = "tableLayoutPanel1";
      tableLayoutPanel1.RowCount = 4;
      tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
      tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
      tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 15F));
      tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
      tableLayoutPanel1.Size = new System.Drawing.Size(777, 437);
      tableLayoutPanel1.TabIndex = 1;
      // 
      // labelHarvestWorkOrder
      // 
      labelHarvestWorkOrder.AutoSize = true;
      labelHarvestWorkOrder.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
      labelHarvestWorkOrder.Location = new System.Drawing.Point(3, 0);
      labelHarvestWorkOrder.Name = "labelHarvestWorkOrder";
      labelHarvestWorkOrder.Size = new System.Drawing.Size(110, 13);
      labelHarvestWorkOrder.TabIndex = 0;
      labelHarvestWorkOrder.Text = "Harvest Operation";
      // 
      // panel1
      // 
      panel1.Controls.Add(buttonEditEndDate);
      panel1.Controls.Add(buttonEditStartDate);
      panel1.Controls.Add(textBoxEndDate);
      panel1.Controls.Add(label4);
      panel1.Controls.Add(textBoxOperationType);
      panel1.Controls.Add(label1);
      panel1.Controls.Add(textBoxAcres);
      panel1.Controls.Add(labelAcres);
      panel1.Controls.Add(textBoxNotes);
      panel1.Controls.Add(label3);
      panel1.Controls.Add(textBoxStartDate);
      panel1.Controls.Add(labelWorkOrderDate);
      panel1.Controls.Add(textBoxCreatedBy);
      panel1.Controls.Add(labelCreatedBy);
      panel1.Location = new System.Drawing.Point(3, 23);
      panel1.Name = "panel1";
      panel1.Size = new System.Drawing.Size(765, 202);
      panel1.TabIndex = 2;
      panel1.Paint += panel1_Paint;
      // 
      // textBoxOperationType
      // 
      textBoxOperationType.Location = new System.Drawing.Point(68, 78);
      textBoxOperationType.Name = "textBoxOperationType";
      textBoxOperationType.ReadOnly = true;
      textBoxOperationType.Size = new System.Drawing.Size(171, 20);
      textBoxOperationType.TabIndex = 19;
      // 
      // label1
      // 
      label1.AutoSize = true;
      label1.Location = new System.Drawing.Point(3, 80);
      label1.Name = "label1";
      label1.Size = new System.Drawing.Size(31, 13);
      label1.TabIndex = 18;
      label1.Text = "Type";
      // 
      // textBoxAcres
      // 
      textBoxAcres.Location = new System.Drawing.Point(339, 78);
      textBoxAcres.Name = "textBoxAcres";
      textBoxAcres.Size = new System.Drawing.Size(79, 20);
      textBoxAcres.TabIndex = 17;
      textBoxAcres.Validated += textBoxAcres_Validated;
      // 
      // labelAcres
      // 
      labelAcres.AutoSize = true;
      labelAcres.Location = new System.Drawing.Point(263, 80);
      labelAcres.Name = "labelAcres";
      labelAcres.Size = new System.Drawing.Size(34, 13);
      labelAcres.TabIndex = 16;
      labelAcres.Text = "Acres";
      // 
      // textBoxNotes
      // 
      textBoxNotes.Location = new System.Drawing.Point(68, 104);
      textBoxNotes.Multiline = true;
      textBoxNotes.Name = "textBoxNotes";
      textBoxNotes.Size = new System.Drawing.Size(604, 91);
      textBoxNotes.TabIndex = 7;
      textBoxNotes.Validated += textBoxNotes_Validated;
      // 
      // label3
      // 
      label3.AutoSize = true;
      label3.Location = new System.Drawing.Point(3, 104);
      label3.Name = "label3";
      label3.Size = new System.Drawing.Size(30, 13);
      label3.TabIndex = 6;
      label3.Text = "Note";
      // 
      // textBoxStartDate
      // 
      textBoxStartDate.Location = new System.Drawing.Point(339, 6);
      textBoxStartDate.Name = "textBoxStartDate";
      textBoxStartDate.ReadOnly = true;
      textBoxStartDate.Size = new System.Drawing.Size(333, 20);
      textBoxStartDate.TabIndex = 3;
      // 
      // labelWorkOrderDate
      // 
      labelWorkOrderDate.AutoSize = true;
      labelWorkOrderDate.Location = new System.Drawing.Point(263, 9);
      labelWorkOrderDate.Name = "labelWorkOrderDate";
      labelWorkOrderDate.Size = new System.Drawing.Size(55, 13);
      labelWorkOrderDate.TabIndex = 2;
      labelWorkOrderDate.Text = "Start Date";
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
      // notes_DetailsList1
      // 
      notes_DetailsList1.Location = new System.Drawing.Point(3, 246);
      notes_DetailsList1.Name = "notes_DetailsList1";
      notes_DetailsList1.Size = new System.Drawing.Size(765, 188);
      notes_DetailsList1.TabIndex = 3;
      // 
      // label2
      // 
      label2.AutoSize = true;
      label2.Location = new System.Drawing.Point(3, 228);
      label2.Name = "label2";
      label2.Size = new System.Drawing.Size(84, 13);
      label2.TabIndex = 4;
      label2.Text = "Additional Notes";
      // 
      // textBoxEndDate
      // 
      textBoxEndDate.Location = new System.Drawing.Point(339, 37);
      textBoxEndDate.Name = "textBoxEndDate";
      textBoxEndDate.ReadOnly = true;
      textBoxEndDate.Size = new System.Drawing.Size(333, 20);
      textBoxEndDate.TabIndex = 21;
      // 
      // label4
      // 
      label4.AutoSize = true;
      label4.Location = new System.Drawing.Point(263, 40);
      label4.Name = "label4";
      label4.Size = new System.Drawing.Size(52, 13);
      label4.TabIndex = 20;
      label4.Text = "End Date";
      // 
      // buttonEditEndDate
      // 
      buttonEditEndDate.Image = Properties.Resources.calendar;
      buttonEditEndDate.Location = new System.Drawing.Point(678, 37);
      buttonEditEndDate.Name = "buttonEditEndDate";
      buttonEditEndDate.Size = new System.Drawing.Size(33, 28);
      buttonEditEndDate.TabIndex = 23;
      buttonEditEndDate.UseVisualStyleBackColor = true;
      buttonEditEndDate.Click += buttonEditEndDate_Click;
      // 
      // buttonEditStartDate
      // 
      buttonEditStartDate.Image = Properties.Resources.calendar;
      buttonEditStartDate.Location = new System.Drawing.Point(678, 3);
      buttonEditStartDate.Name = "buttonEditStartDate";
      buttonEditStartDate.Size = new System.Drawing.Size(33, 28);
      buttonEditStartDate.TabIndex = 22;
      buttonEditStartDate.UseVisualStyleBackColor = true;
      buttonEditStartDate.Click += buttonEditStartDate_Click;
      // 
      // CropPlanting_HarvestOperation_Editor
      // 
      AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      AutoScroll = true;
      AutoSize = true;
      Controls.Add(tableLayoutPanel1);
      Name = "CropPlanting_HarvestOperation_Editor";
      Size = new System.Drawing.Size(787, 443);
      tableLayoutPanel1.ResumeLayout(false);
      tableLayoutPanel1.PerformLayout();
      panel1.ResumeLayout(false);
      panel1.PerformLayout();
      ResumeLayout(false);
      PerformLayout();
    }

    #endregion
  }
}
