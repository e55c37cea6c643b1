/*
 * Shows a list of result messages, one per row, in a ListBox that fills the control; the
 * work-order dialog uses it as its final screen.
 */
namespace DalbeZo.Views;
public class FertilityPlan_CreateWorkOrders_Created : System.Windows.Forms.UserControl
{
    private System.ComponentModel.IContainer components;

    // ListBox
    private System.Windows.Forms.ListBox listBox1;

    //------------------------------------
    public FertilityPlan_CreateWorkOrders_Created()
    {
        InitializeComponent();
    }

    //------------------------------------
    public void SetMessages(System.Collections.Generic.List<string> messages)
    {
        // Clearing first means each call replaces the earlier messages rather than appending to
        // them, and an empty list leaves the box blank.
        listBox1.Items.Clear();
        foreach (var message in messages)
        {
            listBox1.Items.Add(message);
        }
    }

    //------------------------------------
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    //------------------------------------
    private void InitializeComponent()
    {
        listBox1 = new System.Windows.Forms.ListBox();
        SuspendLayout();
        // 
        // listBox1
        // 
        listBox1.Dock = System.Windows.Forms.DockStyle.Fill;
        listBox1.FormattingEnabled = true;
        listBox1.Location = new System.Drawing.Point(0, 0);
        listBox1.Name = "listBox1";
        listBox1.Size = new System.Drawing.Size(724, 314);
        listBox1.TabIndex = 0;
        // 
        // FertilityPlan_CreateWorkOrders_Created
        // 
        AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        Controls.Add(listBox1);
        Name = "FertilityPlan_CreateWorkOrders_Created";
        Size = new System.Drawing.Size(724, 314);
        ResumeLayout(false);
    }

} // End_Class
