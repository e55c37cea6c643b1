/*
 * A modal Windows Forms dialog that asks whether to delete a prescription, only take it off the
 * job, or do nothing. Each of the three button handlers stores its choice in _DeletionResult, sets
 * the form's DialogResult and closes the form. A caller shows the dialog and then reads
 * DeletionResult. Delete and Remove both give DialogResult.OK, so only DeletionResult tells those
 * two apart.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
#nullable disable
namespace DalbeZo.Views;

/// <summary>
/// What to do with a prescription on a job: delete it, only take it off the job, or nothing.
/// </summary>
public enum RemoveDeleteOptions
{
    Cancel,
    Delete,
    Remove
}

public class CropPlanting_Remove_Delete_Dialog : Form
{
    /// <summary>
    /// Starts as Cancel, the enum's zero value, so closing the window without pressing any button
    /// also reports Cancel.
    /// </summary>
    private RemoveDeleteOptions _DeletionResult;

    private IContainer components;

    private Button buttonDelete;

    private Button buttonRemove;

    /// <summary>
    /// button1 is the Cancel button.
    /// </summary>
    private Button button1;

    [DefaultValue(RemoveDeleteOptions.Cancel)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    [Description("Gets or sets the deletion result option")]
    public RemoveDeleteOptions DeletionResult
    {
        get
        {
            return this._DeletionResult;
        }
        set
        {
            this._DeletionResult = value;
        }
    }

    public CropPlanting_Remove_Delete_Dialog()
    {
        this.StartPosition = FormStartPosition.CenterParent;
        this.InitializeComponent();
    }

    private void buttonDelete_Click(object sender, EventArgs e)
    {
        this._DeletionResult = RemoveDeleteOptions.Delete;
        this.DialogResult = DialogResult.OK;
        this.Close();
    }

    private void buttonRemove_Click(object sender, EventArgs e)
    {
        this._DeletionResult = RemoveDeleteOptions.Remove;
        this.DialogResult = DialogResult.OK;
        this.Close();
    }

    private void button1_Click(object sender, EventArgs e)
    {
        this._DeletionResult = RemoveDeleteOptions.Cancel;
        this.DialogResult = DialogResult.Cancel;
        this.Close();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && this.components != null)
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.buttonDelete = new Button();
        this.buttonRemove = new Button();
        this.button1 = new Button();
        this.SuspendLayout();
        // 
        // buttonDelete
        // 
        this.buttonDelete.Location = new Point(12, 12);
        this.buttonDelete.Name = "buttonDelete";
        this.buttonDelete.Size = new Size(121, 45);
        this.buttonDelete.TabIndex = 0;
        this.buttonDelete.Text = "Delete Prescription";
        this.buttonDelete.UseVisualStyleBackColor = true;
        this.buttonDelete.Click += new EventHandler(this.buttonDelete_Click);
        // 
        // buttonRemove
        // 
        this.buttonRemove.Location = new Point(149, 12);
        this.buttonRemove.Name = "buttonRemove";
        this.buttonRemove.Size = new Size(121, 45);
        this.buttonRemove.TabIndex = 1;
        this.buttonRemove.Text = "Remove Prescription From Job";
        this.buttonRemove.UseVisualStyleBackColor = true;
        this.buttonRemove.Click += new EventHandler(this.buttonRemove_Click);
        // 
        // button1
        // 
        this.button1.Location = new Point(288, 12);
        this.button1.Name = "button1";
        this.button1.Size = new Size(121, 45);
        this.button1.TabIndex = 2;
        this.button1.Text = "Cancel";
        this.button1.UseVisualStyleBackColor = true;
        this.button1.Click += new EventHandler(this.button1_Click);
        // 
        // CropPlanting_Remove_Delete_Dialog
        // 
        this.AutoScaleDimensions = new SizeF(6F, 13F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.ClientSize = new Size(423, 71);
        this.Controls.Add(this.button1);
        this.Controls.Add(this.buttonRemove);
        this.Controls.Add(this.buttonDelete);
        this.Name = "CropPlanting_Remove_Delete_Dialog";
        this.Text = "Confirm Delete";
        this.ResumeLayout(false);
    }
}
