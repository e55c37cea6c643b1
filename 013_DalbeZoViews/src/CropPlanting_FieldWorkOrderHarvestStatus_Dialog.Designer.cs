namespace DalbeZo.Views {
  partial class CropPlanting_FieldWorkOrderHarvestStatus_Dialog {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;
    private System.Windows.Forms.ComboBox comboBoxFieldWorkOrderHarvestStatus;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.Button buttonSave;
    private System.Windows.Forms.Button buttonCancel;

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

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent() {
      comboBoxFieldWorkOrderHarvestStatus = new System.Windows.Forms.ComboBox();
      label1 = new System.Windows.Forms.Label();
      buttonSave = new System.Windows.Forms.Button();
      buttonCancel = new System.Windows.Forms.Button();
      SuspendLayout();
      // 
      // comboBoxFieldWorkOrderHarvestStatus
      // 
      comboBoxFieldWorkOrderHarvestStatus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      comboBoxFieldWorkOrderHarvestStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
      comboBoxFieldWorkOrderHarvestStatus.FormattingEnabled = true;
      comboBoxFieldWorkOrderHarvestStatus.Items.AddRange(new object[] { "Open", "Completed", "Completed With Changes" });
      comboBoxFieldWorkOrderHarvestStatus.Location = new System.Drawing.Point(91, 29);
      comboBoxFieldWorkOrderHarvestStatus.Name = "comboBoxFieldWorkOrderHarvestStatus";
      comboBoxFieldWorkOrderHarvestStatus.Size = new System.Drawing.Size(177, 21);
      comboBoxFieldWorkOrderHarvestStatus.TabIndex = 0;
      // 
      // label1
      // 
      label1.AutoSize = true;
      label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
      label1.Location = new System.Drawing.Point(12, 32);
      label1.Name = "label1";
      label1.Size = new System.Drawing.Size(43, 13);
      label1.TabIndex = 1;
      label1.Text = "Status";
      // 
      // buttonSave
      // 
      buttonSave.Image = Properties.Resources.disk;
      buttonSave.Location = new System.Drawing.Point(91, 70);
      buttonSave.Name = "buttonSave";
      buttonSave.Size = new System.Drawing.Size(82, 37);
      buttonSave.TabIndex = 2;
      buttonSave.Text = "Save";
      buttonSave.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
      buttonSave.UseVisualStyleBackColor = true;
      buttonSave.Click += buttonSave_Click;
      // 
      // buttonCancel
      // 
      buttonCancel.Image = Properties.Resources.cross;
      buttonCancel.Location = new System.Drawing.Point(186, 70);
      buttonCancel.Name = "buttonCancel";
      buttonCancel.Size = new System.Drawing.Size(82, 37);
      buttonCancel.TabIndex = 3;
      buttonCancel.Text = "Cancel";
      buttonCancel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
      buttonCancel.UseVisualStyleBackColor = true;
      buttonCancel.Click += buttonCancel_Click;
      // 
      // CropPlanting_FieldWorkOrderHarvestStatus_Dialog
      // 
      AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      ClientSize = new System.Drawing.Size(290, 123);
      Controls.Add(buttonCancel);
      Controls.Add(buttonSave);
      Controls.Add(label1);
      Controls.Add(comboBoxFieldWorkOrderHarvestStatus);
      Name = "CropPlanting_FieldWorkOrderHarvestStatus_Dialog";
      Text = "Harvest Job Status";
      ResumeLayout(false);
      PerformLayout();
    }

    #endregion
  }
}
