using System.Drawing.Printing;

namespace DalbeZo.Views
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Windows.Forms.Design;
    using DalbeZo.Helper;
    using System.Collections.Concurrent;
    using Microsoft.Extensions.DependencyInjection;

    public class AddEdit_VRFertilizerWorkOrder_Dialog : Form
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private CropRecordsApp _App = null;
        /// <summary>
        /// Gets or sets the field work order ID
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Description("Gets or sets the field work order ID")]
        public Guid FieldWorkOrderID { get; set; } = Guid.Empty;
        
        Guid _VariableRatePrescriptionID = System.Guid.Empty;
        public void SetData(CropRecordsApp App, System.Guid VariableRatePrescriptionID)
        {
            _App = App;
            this._VariableRatePrescriptionID = VariableRatePrescriptionID;
            cropPlanting_AddFertilizerWorkOrder_View1.OnCreateFertilizerWorkOrderDone += cropPlanting_AddFieldWorkOrder_View1_OnCreateFertilizerWorkOrderDone;
            cropPlanting_AddFertilizerWorkOrder_View1.SetAPP(_App, true, _VariableRatePrescriptionID);
        }

        private void cropPlanting_AddFieldWorkOrder_View1_OnCreateFertilizerWorkOrderDone(Guid FieldWorkOrderID, System.Windows.Forms.DialogResult dialogresult)
        {
            if (dialogresult == System.Windows.Forms.DialogResult.OK)
            {
                this.FieldWorkOrderID = FieldWorkOrderID;
                DialogResult = System.Windows.Forms.DialogResult.OK;
            }
            else
            {
                DialogResult = System.Windows.Forms.DialogResult.Cancel;
            }

            this.Close();
        }

        public AddEdit_VRFertilizerWorkOrder_Dialog()
        {
            this.StartPosition = FormStartPosition.CenterScreen;
            InitializeComponent();
        }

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

        private CropPlanting_AddFertilizerWorkOrder_View? cropPlanting_AddFertilizerWorkOrder_View1;

        private void cropPlanting_AddFieldWorkOrder_View1_Load(object? sender, EventArgs e)
        {
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.cropPlanting_AddFertilizerWorkOrder_View1 = new CropPlanting_AddFertilizerWorkOrder_View();
            this.SuspendLayout();
            // 
            // cropPlanting_AddFieldWorkOrder_View1
            // 
            this.cropPlanting_AddFertilizerWorkOrder_View1.AutoScroll = true;
            this.cropPlanting_AddFertilizerWorkOrder_View1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cropPlanting_AddFertilizerWorkOrder_View1.Location = new System.Drawing.Point(0, 0);
            this.cropPlanting_AddFertilizerWorkOrder_View1.Name = "cropPlanting_AddFieldWorkOrder_View1";
            this.cropPlanting_AddFertilizerWorkOrder_View1.Size = new System.Drawing.Size(813, 717);
            this.cropPlanting_AddFertilizerWorkOrder_View1.TabIndex = 1;
            this.cropPlanting_AddFertilizerWorkOrder_View1.Load += new System.EventHandler(this.cropPlanting_AddFieldWorkOrder_View1_Load);
            // 
            // AddEdit_VRFertilizerWorkOrder_Dialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(813, 717);
            this.Controls.Add(this.cropPlanting_AddFertilizerWorkOrder_View1);
            this.Name = "AddEdit_VRFertilizerWorkOrder_Dialog";
            this.Text = "Add New Fertilizer Work Order";
            this.ResumeLayout(false);
        }
    }
}
