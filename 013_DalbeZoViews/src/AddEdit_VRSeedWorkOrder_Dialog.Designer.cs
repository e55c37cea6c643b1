namespace DalbeZo.Views;

partial class AddEdit_VRSeedWorkOrder_Dialog
{
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    private CropPlanting_AddFieldWorkOrder_View cropPlanting_AddFieldWorkOrder_View1;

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
            cropPlanting_AddFieldWorkOrder_View1 = new CropPlanting_AddFieldWorkOrder_View();
            this.SuspendLayout();
            // 
            // cropPlanting_AddFieldWorkOrder_View1
            // 
            this.cropPlanting_AddFieldWorkOrder_View1.AutoScroll = true;
            this.cropPlanting_AddFieldWorkOrder_View1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cropPlanting_AddFieldWorkOrder_View1.Location = new System.Drawing.Point(0, 0);
            this.cropPlanting_AddFieldWorkOrder_View1.Name = "cropPlanting_AddFieldWorkOrder_View1";
            this.cropPlanting_AddFieldWorkOrder_View1.Size = new System.Drawing.Size(710, 582);
            this.cropPlanting_AddFieldWorkOrder_View1.TabIndex = 1;
            this.cropPlanting_AddFieldWorkOrder_View1.Load += new System.EventHandler(this.cropPlanting_AddFieldWorkOrder_View1_Load);
            // 
            // AddEdit_VRSeedWorkOrder_Dialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(710, 582);
            this.Controls.Add(cropPlanting_AddFieldWorkOrder_View1);
            this.Name = "AddEdit_VRSeedWorkOrder_Dialog";
            this.Text = "Add New Seed Work Order";
            this.ResumeLayout(false);
    }

    #endregion
}
