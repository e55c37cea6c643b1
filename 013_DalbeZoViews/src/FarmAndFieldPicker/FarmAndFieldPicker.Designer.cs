using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
namespace DalbeZo.Views.FarmAndFieldPicker
{
	public partial class FarmAndFieldPicker : System.Windows.Forms.UserControl
	{

		//UserControl overrides dispose to clean up the component list.
		[System.Diagnostics.DebuggerNonUserCode()]
		protected override void Dispose(bool disposing)
		{
			if (disposing && components is object)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}



		//Required by the Windows Form Designer
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ComboBox comboBoxFarmName;
		private System.Windows.Forms.Label labelField;
		private System.Windows.Forms.Label labelFarm;
		private FieldSelectorComboBox comboBoxPickField;
		private CropPlantingSelectorComboBox comboBoxPickCropPlanting;
		private PictureBox pictureBox1;
		private System.Windows.Forms.Label labelUTMZone;

		//NOTE: The following procedure is required by the Windows Form Designer
		//It can be modified using the Windows Form Designer.  
		//Do not modify it using the code editor.
		[System.Diagnostics.DebuggerStepThrough()]
		private void InitializeComponent()
		{
			this.comboBoxFarmName = new System.Windows.Forms.ComboBox();
			this.labelField = new System.Windows.Forms.Label();
			this.labelFarm = new System.Windows.Forms.Label();
			this.comboBoxPickCropPlanting = new CropPlantingSelectorComboBox();
			this.comboBoxPickField = new FieldSelectorComboBox();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.labelUTMZone = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)this.pictureBox1).BeginInit();
			this.SuspendLayout();
			// 
			// comboBoxFarmName
			// 
			this.comboBoxFarmName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)0);
			this.comboBoxFarmName.FormattingEnabled = true;
			this.comboBoxFarmName.Location = new System.Drawing.Point(34, 5);
			this.comboBoxFarmName.MaxDropDownItems = 25;
			this.comboBoxFarmName.Name = "comboBoxFarmName";
			this.comboBoxFarmName.Size = new System.Drawing.Size(183, 21);
			this.comboBoxFarmName.TabIndex = 61;
			this.comboBoxFarmName.SelectedIndexChanged += new System.EventHandler(this.comboBoxFarmName_SelectedIndexChanged);
			// 
			// labelField
			// 
			this.labelField.AutoSize = true;
			this.labelField.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)0);
			this.labelField.Location = new System.Drawing.Point(219, 8);
			this.labelField.Name = "labelField";
			this.labelField.Size = new System.Drawing.Size(34, 13);
			this.labelField.TabIndex = 60;
			this.labelField.Text = "Field";
			// 
			// labelFarm
			// 
			this.labelFarm.AutoSize = true;
			this.labelFarm.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)0);
			this.labelFarm.Location = new System.Drawing.Point(0, 8);
			this.labelFarm.Name = "labelFarm";
			this.labelFarm.Size = new System.Drawing.Size(34, 13);
			this.labelFarm.TabIndex = 59;
			this.labelFarm.Text = "Farm";
			// 
			// comboBoxPickCropPlanting
			// 
			this.comboBoxPickCropPlanting.CropPlantingID = new System.Guid("00000000-0000-0000-0000-000000000000");
			this.comboBoxPickCropPlanting.CropYear = 2011;
			this.comboBoxPickCropPlanting.dbinfo = null;
			this.comboBoxPickCropPlanting.DropDownHeight = 450;
			this.comboBoxPickCropPlanting.DropDownWidth = 500;
			this.comboBoxPickCropPlanting.FarmID = new System.Guid("00000000-0000-0000-0000-000000000000");
			this.comboBoxPickCropPlanting.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8f, System.Drawing.FontStyle.Bold);
			this.comboBoxPickCropPlanting.FormattingEnabled = true;
			this.comboBoxPickCropPlanting.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.comboBoxPickCropPlanting.IntegralHeight = false;
			this.comboBoxPickCropPlanting.Location = new System.Drawing.Point(256, 5);
			this.comboBoxPickCropPlanting.Margin = new System.Windows.Forms.Padding(2);
			this.comboBoxPickCropPlanting.Name = "comboBoxPickCropPlanting";
			this.comboBoxPickCropPlanting.Size = new System.Drawing.Size(208, 21);
			this.comboBoxPickCropPlanting.TabIndex = 64;
			// 
			// comboBoxPickField
			// 
			this.comboBoxPickField.CropYear = -1;
			this.comboBoxPickField.dbinfo = null;
			this.comboBoxPickField.DropDownHeight = 450;
			this.comboBoxPickField.DropDownWidth = 250;
			this.comboBoxPickField.FarmID = new System.Guid("00000000-0000-0000-0000-000000000000");
			this.comboBoxPickField.FieldID = new System.Guid("00000000-0000-0000-0000-000000000000");
			this.comboBoxPickField.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8f, System.Drawing.FontStyle.Bold);
			this.comboBoxPickField.FormattingEnabled = true;
			this.comboBoxPickField.IntegralHeight = false;
			this.comboBoxPickField.Location = new System.Drawing.Point(256, 3);
			this.comboBoxPickField.Margin = new System.Windows.Forms.Padding(2);
			this.comboBoxPickField.Name = "comboBoxPickField";
			this.comboBoxPickField.Size = new System.Drawing.Size(208, 21);
			this.comboBoxPickField.TabIndex = 63;
			// 
			// pictureBox1
			// 
			this.pictureBox1.Location = new System.Drawing.Point(3, 3);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(100, 24);
			this.pictureBox1.TabIndex = 65;
			this.pictureBox1.TabStop = false;
			// 
			// labelUTMZone
			// 
			this.labelUTMZone.AutoSize = true;
			this.labelUTMZone.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)0);
			this.labelUTMZone.Location = new System.Drawing.Point(478, 8);
			this.labelUTMZone.Name = "labelUTMZone";
			this.labelUTMZone.Size = new System.Drawing.Size(58, 13);
			this.labelUTMZone.TabIndex = 66;
			this.labelUTMZone.Text = "utm zone";
			this.labelUTMZone.Visible = false;
			// 
			// FarmAndFieldPicker
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.SystemColors.MenuBar;
			this.Controls.Add(this.labelUTMZone);
			this.Controls.Add(this.comboBoxPickCropPlanting);
			this.Controls.Add(this.comboBoxPickField);
			this.Controls.Add(this.comboBoxFarmName);
			this.Controls.Add(this.labelField);
			this.Controls.Add(this.labelFarm);
			this.Controls.Add(this.pictureBox1);
			this.Name = "FarmAndFieldPicker";
			this.Size = new System.Drawing.Size(599, 30);
			((System.ComponentModel.ISupportInitialize)this.pictureBox1).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
