/*
 * Lists a fertility plan's blends and single fertilizers as checkable rows and returns the ones
 * that are checked. SetFertilityPlan rebuilds the rows from the plan and tags each row with its
 * plan blend object. FertilityPlanBlendsOnReport later collects the tags of the checked rows in
 * list order.
 */
using System.Collections.Generic;

namespace DalbeZo.Views;
public class FertilityPlan_CreateWorkOrders_PickBlends : System.Windows.Forms.UserControl
{
    private CropRecordsClientDB.FertilityPlan _FertilityPlan;

    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.ToolStrip toolStrip1;
    private System.Windows.Forms.ToolStripLabel toolStripLabel1;
    private System.Windows.Forms.ListView listView1;
    private System.Windows.Forms.ColumnHeader ColumnHeaderBlend;

    /// <summary>
    /// Retrieves the fertility plan blends on the report
    /// (the user can uncheck any fertilizers that they don't want associated with the created work orders
    /// </summary>
    public List<CropRecordsClientDB.FertilityPlanBlend> FertilityPlanBlendsOnReport
    {
        get
        {
            // Rows are created unchecked, so this returns an empty list until the user checks
            // some.
            var fertilityPlanBlendSelected = new List<CropRecordsClientDB.FertilityPlanBlend>();
            foreach (System.Windows.Forms.ListViewItem listitem in listView1.Items)
            {
                if (listitem.Checked == true)
                {
                    // The Tag holds the plan blend stored when the row was built, so the cast
                    // returns that same object.
                    fertilityPlanBlendSelected.Add((CropRecordsClientDB.FertilityPlanBlend)listitem.Tag);
                }
            }

            return fertilityPlanBlendSelected;
        }
    }

    //------------------------------------
    public FertilityPlan_CreateWorkOrders_PickBlends()
    {
        InitializeComponent();
    }

    //------------------------------------
    public void SetFertilityPlan(CropRecordsClientDB.FertilityPlan fertilityPlan)
    {
        _FertilityPlan = fertilityPlan;
        // Clearing first means each call starts fresh and drops any earlier checks.
        listView1.Items.Clear();

        // build blends list
        var fertilityPlanBlends = CropRecordsClientDB.FertilityPlan_Manager.FertilityPlanBlends(_FertilityPlan);
        foreach (var fertilityPlanBlend in fertilityPlanBlends)
        {
            // When BlendID is set, the row shows the blend's description and the blend's own
            // application period. Otherwise, when FertilizerID is set, it shows the fertilizer
            // name and the plan entry's application period. An entry with neither ID set gets no
            // row and can never be returned.
            if (fertilityPlanBlend.BlendID != System.Guid.Empty)
            {
                var listItem = new System.Windows.Forms.ListViewItem($"{fertilityPlanBlend.Blend.Description} - {CropRecordsPCL.SwatConstants.Periods.ToDisplayName(fertilityPlanBlend.Blend.ApplicationPeriod)}");
                listItem.Tag = fertilityPlanBlend;
                listView1.Items.Add(listItem);
            }
            else if (fertilityPlanBlend.FertilizerID != System.Guid.Empty)
            {
                var listItem = new System.Windows.Forms.ListViewItem($"{fertilityPlanBlend.Fertilizer.FertilizerName} - {CropRecordsPCL.SwatConstants.Periods.ToDisplayName(fertilityPlanBlend.ApplicationPeriod)}");
                listItem.Tag = fertilityPlanBlend;
                listView1.Items.Add(listItem);
            }
        } // Next

    } // End_Function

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
        toolStrip1 = new System.Windows.Forms.ToolStrip();
        toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
        listView1 = new System.Windows.Forms.ListView();
        ColumnHeaderBlend = new System.Windows.Forms.ColumnHeader();
        toolStrip1.SuspendLayout();
        SuspendLayout();
        // 
        // toolStrip1
        // 
        toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
        toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { toolStripLabel1 });
        toolStrip1.Location = new System.Drawing.Point(0, 0);
        toolStrip1.Name = "toolStrip1";
        toolStrip1.Size = new System.Drawing.Size(734, 25);
        toolStrip1.TabIndex = 0;
        toolStrip1.Text = "toolStrip1";
        // 
        // toolStripLabel1
        // 
        toolStripLabel1.Name = "toolStripLabel1";
        toolStripLabel1.Size = new System.Drawing.Size(269, 22);
        toolStripLabel1.Text = "Select Fertilizers/Blends To Create WorkOrders For";
        // 
        // listView1
        // 
        listView1.CheckBoxes = true;
        listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { ColumnHeaderBlend });
        listView1.Dock = System.Windows.Forms.DockStyle.Fill;
        listView1.FullRowSelect = true;
        listView1.Location = new System.Drawing.Point(0, 25);
        listView1.Name = "listView1";
        listView1.Size = new System.Drawing.Size(734, 324);
        listView1.TabIndex = 1;
        listView1.UseCompatibleStateImageBehavior = false;
        listView1.View = System.Windows.Forms.View.Details;
        // 
        // ColumnHeaderBlend
        // 
        ColumnHeaderBlend.Text = "Fertilizer/Blend";
        ColumnHeaderBlend.Width = 352;
        // 
        // FertilityPlan_CreateWorkOrders_PickBlends
        // 
        AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        Controls.Add(listView1);
        Controls.Add(toolStrip1);
        Name = "FertilityPlan_CreateWorkOrders_PickBlends";
        Size = new System.Drawing.Size(734, 349);
        toolStrip1.ResumeLayout(false);
        toolStrip1.PerformLayout();
        ResumeLayout(false);
        PerformLayout();
    }

} // End_Class
