/*
 * Asks for a whole-number percentage through one NumericUpDown bounded 0 to 100. Save and Cancel
 * only set DialogResult, which closes the modal dialog, and the caller reads PercentComplete after
 * OK. The harvest dialog reuses all of this under its own title.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DalbeZo.Views;

/// <summary>
/// Asks how much of a crop planting is seeded, as a percentage from 0 to 100.
/// </summary>
public class CropPlanting_SeedingStatus_Dialog : Form
{
    private NumericUpDown numericUpDownPercentComplete;
    private Label label1;
    private Button buttonSave;
    private Button buttonCancel;

    public CropPlanting_SeedingStatus_Dialog()
    {
        StartPosition = FormStartPosition.CenterParent;
        InitializeComponent();
    }

    public short PercentComplete
    {
        // The control shows no decimal places and steps by 1, so the cast to short holds the whole
        // number shown.
        get => (short)numericUpDownPercentComplete.Value;
        // NumericUpDown rejects values outside its range, so values are clamped first: 150 becomes
        // 100 and -5 becomes 0.
        set => numericUpDownPercentComplete.Value = Math.Clamp(value, (short)0, (short)100);
    }

    private void buttonSave_Click(object sender, EventArgs e)
    {
        // Setting DialogResult on a modal form closes it, so no Close call is needed.
        DialogResult = DialogResult.OK;
    }

    private void buttonCancel_Click(object sender, EventArgs e)
    {
        DialogResult = DialogResult.Cancel;
    }

    private void InitializeComponent()
    {
        numericUpDownPercentComplete = new NumericUpDown();
        label1 = new Label();
        buttonSave = new Button();
        buttonCancel = new Button();
        SuspendLayout();
        // 
        // numericUpDownPercentComplete
        // 
        numericUpDownPercentComplete.Location = new Point(128, 29);
        numericUpDownPercentComplete.Maximum = 100;
        numericUpDownPercentComplete.Name = "numericUpDownPercentComplete";
        numericUpDownPercentComplete.Size = new Size(80, 20);
        numericUpDownPercentComplete.TabIndex = 0;
        // 
        // label1
        // 
        label1.AutoSize = true;
        label1.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
        label1.Location = new Point(12, 32);
        label1.Name = "label1";
        label1.Size = new Size(110, 13);
        label1.TabIndex = 1;
        label1.Text = "Percent Complete";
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
        // CropPlanting_SeedingStatus_Dialog
        // 
        AutoScaleDimensions = new SizeF(6F, 13F);
        AutoScaleMode = AutoScaleMode.Font;
        ClientSize = new Size(290, 123);
        Controls.Add(buttonCancel);
        Controls.Add(buttonSave);
        Controls.Add(label1);
        Controls.Add(numericUpDownPercentComplete);
        Name = "CropPlanting_SeedingStatus_Dialog";
        Text = "Seeding Status";
        ResumeLayout(false);
        PerformLayout();
    }
}

/// <summary>
/// Asks how much of a crop planting is harvested, as the seeding status dialog does.
/// </summary>
public class CropPlanting_HarvestStatus_Dialog : CropPlanting_SeedingStatus_Dialog
{
    /// <summary>
    /// Only the title changes; the value, range and buttons are those of the seeding dialog.
    /// </summary>
    public CropPlanting_HarvestStatus_Dialog()
    {
        Text = "Harvest Status";
    }
}
