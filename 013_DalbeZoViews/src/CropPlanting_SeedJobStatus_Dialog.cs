/*
 * Lets the user pick a seed job status from a fixed drop-down list and returns the choice to the
 * caller. Assigning SeedJobStatus pushes the enum into the combo box text through RefreshForm.
 * Save maps the selected text back to the enum, sets OK and closes the dialog. Cancel leaves the
 * stored value as it was. The display strings in RefreshForm, buttonSave_Click and the combo items
 * must stay identical for the two mappings to agree.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DalbeZo.Views;

/// <summary>
/// A seed work order's status as the status dialog offers it.
/// </summary>
public enum SeedJobStatus
{
    Open,
    Complete,
    CompleteWithChanges
}

public class CropPlanting_SeedJobStatus_Dialog : Form
    {
        private IContainer components;
        private ComboBox comboBoxSeedingStatus;
        private Label label1;
        private Button buttonSave;
        private Button buttonCancel;

        public CropPlanting_SeedJobStatus_Dialog()
        {
            StartPosition = FormStartPosition.CenterParent;
            // InitializeComponent must run before any SeedJobStatus assignment, because the setter
            // writes to the combo box it creates.
            InitializeComponent();
            
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [System.ComponentModel.DefaultValue(SeedJobStatus.Open)]
        public SeedJobStatus SeedJobStatus
        {
            get => _SeedJobStatus;
            set
            {
                _SeedJobStatus = value;
                RefreshForm();
            }
        }
        /// <summary>
        /// The initializer bypasses the setter, so the combo box shows no selection until the
        /// property is assigned.
        /// </summary>
        SeedJobStatus _SeedJobStatus = SeedJobStatus.Open;

        

        private void RefreshForm()
        {
            switch (_SeedJobStatus)
            {
                case SeedJobStatus.Complete:
                    comboBoxSeedingStatus.Text = "Completed";
                    break;
                case SeedJobStatus.CompleteWithChanges:
                    comboBoxSeedingStatus.Text = "Completed With Changes";
                    break;
                case SeedJobStatus.Open:
                    comboBoxSeedingStatus.Text = "Open";
                    break;
            }

        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // On a form shown with ShowDialog, setting DialogResult closes it, so no explicit
            // Close is needed.
            this.DialogResult = DialogResult.Cancel;
        }


        private void buttonSave_Click(object sender, EventArgs e)
        {
            // Text that matches no case, such as an empty Text when nothing was picked, keeps the
            // previous status while the dialog still returns OK.
            switch (comboBoxSeedingStatus.Text)
            {
                case "Open":
                    _SeedJobStatus = SeedJobStatus.Open;
                    break;
                case "Completed":
                    _SeedJobStatus = SeedJobStatus.Complete;
                    break;
                case "Completed With Changes":
                    _SeedJobStatus = SeedJobStatus.CompleteWithChanges;
                    break;
            }

            DialogResult = DialogResult.OK;
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            comboBoxSeedingStatus = new ComboBox();
            label1 = new Label();
            buttonSave = new Button();
            buttonCancel = new Button();
            SuspendLayout();
            // 
            // comboBoxSeedingStatus
            // 
            comboBoxSeedingStatus.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxSeedingStatus.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            comboBoxSeedingStatus.FormattingEnabled = true;
            comboBoxSeedingStatus.Items.AddRange(new object[] { "Open", "Completed", "Completed With Changes" });
            comboBoxSeedingStatus.Location = new Point(91, 29);
            comboBoxSeedingStatus.Name = "comboBoxSeedingStatus";
            comboBoxSeedingStatus.Size = new Size(177, 21);
            comboBoxSeedingStatus.TabIndex = 0;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            label1.Location = new Point(12, 32);
            label1.Name = "label1";
            label1.Size = new Size(43, 13);
            label1.TabIndex = 1;
            label1.Text = "Status";
            // 
            // buttonSave
            // 
            buttonSave.Image = DalbeZo.Properties.Resources.disk;
            buttonSave.Location = new Point(91, 70);
            buttonSave.Name = "buttonSave";
            buttonSave.Size = new Size(82, 37);
            buttonSave.TabIndex = 2;
            buttonSave.Text = "Save";
            buttonSave.TextImageRelation = TextImageRelation.ImageBeforeText;
            buttonSave.UseVisualStyleBackColor = true;
            buttonSave.Click += new EventHandler(buttonSave_Click);
            // 
            // buttonCancel
            // 
            buttonCancel.Image = DalbeZo.Properties.Resources.cross;
            buttonCancel.Location = new Point(186, 70);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new Size(82, 37);
            buttonCancel.TabIndex = 3;
            buttonCancel.Text = "Cancel";
            buttonCancel.TextImageRelation = TextImageRelation.ImageBeforeText;
            buttonCancel.UseVisualStyleBackColor = true;
            buttonCancel.Click += new EventHandler(buttonCancel_Click);
            // 
            // CropPlanting_SeedJobStatus_Dialog
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(290, 123);
            Controls.Add(buttonCancel);
            Controls.Add(buttonSave);
            Controls.Add(label1);
            Controls.Add(comboBoxSeedingStatus);
            Name = "CropPlanting_SeedJobStatus_Dialog";
            Text = "Seeding Status";
            ResumeLayout(false);
            PerformLayout();
        }
    }
