using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace DalbeZo.Views
{
	partial class SprayWorkOrderRow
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
			this.textBoxCropAndVariety = new System.Windows.Forms.TextBox();
			this.textBoxFieldName = new System.Windows.Forms.TextBox();
			this.textBoxLandLocation = new System.Windows.Forms.TextBox();
			this.checkBoxSelected = new System.Windows.Forms.CheckBox();
			this.labelApplicationWindow = new System.Windows.Forms.Label();
			this.textBoxApplicationWindow = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.textBoxAcres = new System.Windows.Forms.TextBox();
			this.listBoxProducts = new System.Windows.Forms.ListBox();
			this.linkLabelEdit = new System.Windows.Forms.LinkLabel();
			this.labelPriority = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// textBoxCropAndVariety
			// 
			this.textBoxCropAndVariety.BackColor = System.Drawing.Color.White;
			this.textBoxCropAndVariety.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.textBoxCropAndVariety.Location = new System.Drawing.Point(157, 0);
			this.textBoxCropAndVariety.Multiline = true;
			this.textBoxCropAndVariety.Name = "textBoxCropAndVariety";
			this.textBoxCropAndVariety.ReadOnly = true;
			this.textBoxCropAndVariety.Size = new System.Drawing.Size(207, 38);
			this.textBoxCropAndVariety.TabIndex = 3;
			this.textBoxCropAndVariety.Text = "(Crop)";
			// 
			// textBoxFieldName
			// 
			this.textBoxFieldName.BackColor = System.Drawing.Color.White;
			this.textBoxFieldName.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.textBoxFieldName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.textBoxFieldName.Location = new System.Drawing.Point(23, 0);
			this.textBoxFieldName.Multiline = true;
			this.textBoxFieldName.Name = "textBoxFieldName";
			this.textBoxFieldName.ReadOnly = true;
			this.textBoxFieldName.Size = new System.Drawing.Size(132, 18);
			this.textBoxFieldName.TabIndex = 4;
			this.textBoxFieldName.Text = "(Field Name)";
			// 
			// textBoxLandLocation
			// 
			this.textBoxLandLocation.BackColor = System.Drawing.Color.White;
			this.textBoxLandLocation.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.textBoxLandLocation.Location = new System.Drawing.Point(23, 20);
			this.textBoxLandLocation.Multiline = true;
			this.textBoxLandLocation.Name = "textBoxLandLocation";
			this.textBoxLandLocation.ReadOnly = true;
			this.textBoxLandLocation.Size = new System.Drawing.Size(132, 18);
			this.textBoxLandLocation.TabIndex = 5;
			this.textBoxLandLocation.Text = "(Land Location)";
			// 
			// checkBoxSelected
			// 
			this.checkBoxSelected.AutoSize = true;
			this.checkBoxSelected.Location = new System.Drawing.Point(3, 0);
			this.checkBoxSelected.Name = "checkBoxSelected";
			this.checkBoxSelected.Size = new System.Drawing.Size(15, 14);
			this.checkBoxSelected.TabIndex = 6;
			this.checkBoxSelected.UseVisualStyleBackColor = true;
			this.checkBoxSelected.CheckedChanged += new System.EventHandler(this.checkBoxSelected_CheckedChanged);
			// 
			// labelApplicationWindow
			// 
			this.labelApplicationWindow.AutoSize = true;
			this.labelApplicationWindow.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelApplicationWindow.Location = new System.Drawing.Point(384, 0);
			this.labelApplicationWindow.Name = "labelApplicationWindow";
			this.labelApplicationWindow.Size = new System.Drawing.Size(127, 13);
			this.labelApplicationWindow.TabIndex = 7;
			this.labelApplicationWindow.Text = "Application Window: ";
			// 
			// textBoxApplicationWindow
			// 
			this.textBoxApplicationWindow.BackColor = System.Drawing.Color.White;
			this.textBoxApplicationWindow.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.textBoxApplicationWindow.Location = new System.Drawing.Point(522, 0);
			this.textBoxApplicationWindow.Name = "textBoxApplicationWindow";
			this.textBoxApplicationWindow.ReadOnly = true;
			this.textBoxApplicationWindow.Size = new System.Drawing.Size(241, 13);
			this.textBoxApplicationWindow.TabIndex = 8;
			this.textBoxApplicationWindow.Text = "(Application Window)";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label1.Location = new System.Drawing.Point(384, 20);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(135, 13);
			this.label1.TabIndex = 9;
			this.label1.Text = "Acres To Be Sprayed: ";
			// 
			// textBoxAcres
			// 
			this.textBoxAcres.BackColor = System.Drawing.Color.White;
			this.textBoxAcres.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.textBoxAcres.Location = new System.Drawing.Point(522, 20);
			this.textBoxAcres.Name = "textBoxAcres";
			this.textBoxAcres.ReadOnly = true;
			this.textBoxAcres.Size = new System.Drawing.Size(277, 13);
			this.textBoxAcres.TabIndex = 10;
			this.textBoxAcres.Text = "(Acres)";
			// 
			// listBoxProducts
			// 
			this.listBoxProducts.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.listBoxProducts.FormattingEnabled = true;
			this.listBoxProducts.Location = new System.Drawing.Point(387, 36);
			this.listBoxProducts.Name = "listBoxProducts";
			this.listBoxProducts.SelectionMode = System.Windows.Forms.SelectionMode.None;
			this.listBoxProducts.Size = new System.Drawing.Size(412, 13);
			this.listBoxProducts.TabIndex = 11;
			// 
			// linkLabelEdit
			// 
			this.linkLabelEdit.AutoSize = true;
			this.linkLabelEdit.Location = new System.Drawing.Point(854, 20);
			this.linkLabelEdit.Name = "linkLabelEdit";
			this.linkLabelEdit.Size = new System.Drawing.Size(25, 13);
			this.linkLabelEdit.TabIndex = 12;
			this.linkLabelEdit.TabStop = true;
			this.linkLabelEdit.Text = "Edit";
			this.linkLabelEdit.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelEdit_LinkClicked);
			// 
			// labelPriority
			// 
			this.labelPriority.AutoSize = true;
			this.labelPriority.Location = new System.Drawing.Point(779, 0);
			this.labelPriority.Name = "labelPriority";
			this.labelPriority.Size = new System.Drawing.Size(44, 13);
			this.labelPriority.TabIndex = 13;
			this.labelPriority.Text = "(Priority)";
			// 
			// SprayWorkOrderRow
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.labelPriority);
			this.Controls.Add(this.linkLabelEdit);
			this.Controls.Add(this.listBoxProducts);
			this.Controls.Add(this.textBoxAcres);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.textBoxApplicationWindow);
			this.Controls.Add(this.labelApplicationWindow);
			this.Controls.Add(this.checkBoxSelected);
			this.Controls.Add(this.textBoxLandLocation);
			this.Controls.Add(this.textBoxFieldName);
			this.Controls.Add(this.textBoxCropAndVariety);
			this.Name = "SprayWorkOrderRow";
			this.Size = new System.Drawing.Size(882, 57);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.TextBox textBoxCropAndVariety;
		private System.Windows.Forms.TextBox textBoxFieldName;
		private System.Windows.Forms.TextBox textBoxLandLocation;
		private System.Windows.Forms.CheckBox checkBoxSelected;
		private System.Windows.Forms.Label labelApplicationWindow;
		private System.Windows.Forms.TextBox textBoxApplicationWindow;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox textBoxAcres;
		private System.Windows.Forms.ListBox listBoxProducts;
		private System.Windows.Forms.LinkLabel linkLabelEdit;
		private System.Windows.Forms.Label labelPriority;
	}
}
