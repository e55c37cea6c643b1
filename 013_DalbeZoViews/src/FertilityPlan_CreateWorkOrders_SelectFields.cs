/*
 * Shows each field in a fertility plan as a checkable row with its acres, crop and one rate column
 * per plan blend, and returns the rows left checked. RefreshData rebuilds both the columns and the
 * rows from the plan and starts every row checked. The Select All and Select None buttons flip
 * every check at once. SelectedFertilityPlanCropPlantings reads the row objects back from the Tag
 * of each checked item.
 */
using System;
using System.Collections.Generic;

namespace DalbeZo.Views;
public class FertilityPlan_CreateWorkOrders_SelectFields : System.Windows.Forms.UserControl
{
    private CropRecordsClientDB.FertilityPlan _FertilityPlan;

    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.ListView listViewSelectFields;
    private System.Windows.Forms.ToolStrip toolStrip1;
    private System.Windows.Forms.ToolStripButton toolStripButtonSelectAll;
    private System.Windows.Forms.ColumnHeader columnHeaderFieldName;
    private System.Windows.Forms.ColumnHeader columnHeaderAcres;
    private System.Windows.Forms.ColumnHeader columnHeaderCrop;
    private System.Windows.Forms.ToolStripButton toolStripButtonSelectNone;

    /// <summary>
    /// Returns the fertility plan crop planting rows that the user selected
    /// </summary>
    public List<CropRecordsClientDB.FertilityPlanCropPlantingRow> SelectedFertilityPlanCropPlantings
    {
        get
        {
            // Checked rows are returned in list order, and after Select None the list is empty.
            var listFertilityPlanCropPlantings = new List<CropRecordsClientDB.FertilityPlanCropPlantingRow>();
            foreach (System.Windows.Forms.ListViewItem listitem in listViewSelectFields.Items)
            {
                if (listitem.Checked == true)
                {
                    listFertilityPlanCropPlantings.Add((CropRecordsClientDB.FertilityPlanCropPlantingRow)listitem.Tag);
                }
            }

            return listFertilityPlanCropPlantings;
        }
    }

    //------------------------------------
    public FertilityPlan_CreateWorkOrders_SelectFields()
    {
        InitializeComponent();
    }

    //------------------------------------
    public void SetFertilityPlan(CropRecordsClientDB.FertilityPlan fertilityPlan)
    {
        // The plan must be set before RefreshData runs, because RefreshData queries the plan's
        // blends and rows.
        _FertilityPlan = fertilityPlan;
        RefreshData();

    } // End_Function

    //------------------------------------
    public void RefreshData()
    {
        listViewSelectFields.Items.Clear();

        // remove any columns after index 3
        while (listViewSelectFields.Columns.Count > 3)
        {
            listViewSelectFields.Columns.RemoveAt(3);
        }

        // Build blend columns (get rid of previous ones first)
        var fertilityPlanBlends = CropRecordsClientDB.FertilityPlan_Manager.FertilityPlanBlends(_FertilityPlan);
        foreach (var fertilityPlanBlend in fertilityPlanBlends)
        {
            var columnHeader = new System.Windows.Forms.ColumnHeader();
            // Each column takes its heading from the blend's description, and its position follows
            // the order in which the manager returns the blends.
            columnHeader.Text = fertilityPlanBlend.Blend.Description;
            columnHeader.Width = 100;
            listViewSelectFields.Columns.Add(columnHeader);
        }

        // Build list
        var fertilityPlanCropPlantingRows = CropRecordsClientDB.FertilityPlan_Manager.FertilityPlanCropPlantingRows(_FertilityPlan);
        foreach (var fertilityPlanCropPlantingRow in fertilityPlanCropPlantingRows)
        {
            var listItem = new System.Windows.Forms.ListViewItem(fertilityPlanCropPlantingRow.FieldName);
            // Rows start checked, so every field is selected unless the user clears it.
            listItem.Checked = true;
            // Acres show up to two decimals with no trailing zeros. For example, 12.346 shows as
            // 12.35 and 40 shows as 40.
            listItem.SubItems.Add(new System.Windows.Forms.ListViewItem.ListViewSubItem(listItem, fertilityPlanCropPlantingRow.Acres.ToString("0.##")));
            listItem.SubItems.Add(new System.Windows.Forms.ListViewItem.ListViewSubItem(listItem, fertilityPlanCropPlantingRow.Crop));
            listItem.Tag = fertilityPlanCropPlantingRow;

            foreach (var blendStruct in fertilityPlanCropPlantingRow.BlendStructs)
            {
                // Rates are added by position after the crop, so the first blend struct lands
                // under the first blend column. Rates show up to three decimals, so 0.1254 shows
                // as 0.125.
                listItem.SubItems.Add(new System.Windows.Forms.ListViewItem.ListViewSubItem(listItem, blendStruct.Rate.ToString("0.###")));
            }

            listViewSelectFields.Items.Add(listItem);
        } // Next

    } // End_Function

    #region "Menu Click Handlers"

    //------------------------------------
    private void toolStripButtonSelectAll_Click(object sender, EventArgs e)
    {
        // SelectedFertilityPlanCropPlantings reads these check states the next time it is called.
        foreach (System.Windows.Forms.ListViewItem listviewitem in listViewSelectFields.Items)
        {
            listviewitem.Checked = true;
        }

    } // End_Function

    //------------------------------------
    private void toolStripButtonSelectNone_Click(object sender, EventArgs e)
    {
        foreach (System.Windows.Forms.ListViewItem listviewitem in listViewSelectFields.Items)
        {
            listviewitem.Checked = false;
        }

    } // End_Function

    #endregion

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
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FertilityPlan_CreateWorkOrders_SelectFields));
        listViewSelectFields = new System.Windows.Forms.ListView();
        columnHeaderFieldName = new System.Windows.Forms.ColumnHeader();
        columnHeaderAcres = new System.Windows.Forms.ColumnHeader();
        columnHeaderCrop = new System.Windows.Forms.ColumnHeader();
        toolStrip1 = new System.Windows.Forms.ToolStrip();
        toolStripButtonSelectAll = new System.Windows.Forms.ToolStripButton();
        toolStripButtonSelectNone = new System.Windows.Forms.ToolStripButton();
        toolStrip1.SuspendLayout();
        SuspendLayout();
        // 
        // listViewSelectFields
        // 
        listViewSelectFields.CheckBoxes = true;
        listViewSelectFields.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { columnHeaderFieldName, columnHeaderAcres, columnHeaderCrop });
        listViewSelectFields.Dock = System.Windows.Forms.DockStyle.Fill;
        listViewSelectFields.Location = new System.Drawing.Point(0, 25);
        listViewSelectFields.Name = "listViewSelectFields";
        listViewSelectFields.Size = new System.Drawing.Size(745, 372);
        listViewSelectFields.TabIndex = 0;
        listViewSelectFields.UseCompatibleStateImageBehavior = false;
        listViewSelectFields.View = System.Windows.Forms.View.Details;
        // 
        // columnHeaderFieldName
        // 
        columnHeaderFieldName.Text = "Field";
        columnHeaderFieldName.Width = 150;
        // 
        // columnHeaderAcres
        // 
        columnHeaderAcres.Text = "Acres";
        columnHeaderAcres.Width = 100;
        // 
        // columnHeaderCrop
        // 
        columnHeaderCrop.Text = "Crop";
        columnHeaderCrop.Width = 160;
        // 
        // toolStrip1
        // 
        toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
        toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { toolStripButtonSelectAll, toolStripButtonSelectNone });
        toolStrip1.Location = new System.Drawing.Point(0, 0);
        toolStrip1.Name = "toolStrip1";
        toolStrip1.Size = new System.Drawing.Size(745, 25);
        toolStrip1.TabIndex = 1;
        toolStrip1.Text = "toolStrip1";
        // 
        // toolStripButtonSelectAll
        // 
        toolStripButtonSelectAll.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
        toolStripButtonSelectAll.Image = (System.Drawing.Image)resources.GetObject("toolStripButtonSelectAll.Image");
        toolStripButtonSelectAll.ImageTransparentColor = System.Drawing.Color.Magenta;
        toolStripButtonSelectAll.Name = "toolStripButtonSelectAll";
        toolStripButtonSelectAll.Size = new System.Drawing.Size(59, 22);
        toolStripButtonSelectAll.Text = "Select All";
        toolStripButtonSelectAll.Click += new System.EventHandler(toolStripButtonSelectAll_Click);
        // 
        // toolStripButtonSelectNone
        // 
        toolStripButtonSelectNone.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
        toolStripButtonSelectNone.Image = (System.Drawing.Image)resources.GetObject("toolStripButtonSelectNone.Image");
        toolStripButtonSelectNone.ImageTransparentColor = System.Drawing.Color.Magenta;
        toolStripButtonSelectNone.Name = "toolStripButtonSelectNone";
        toolStripButtonSelectNone.Size = new System.Drawing.Size(74, 22);
        toolStripButtonSelectNone.Text = "Select None";
        toolStripButtonSelectNone.Click += new System.EventHandler(toolStripButtonSelectNone_Click);
        // 
        // FertilityPlan_CreateWorkOrders_SelectFields
        // 
        AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        Controls.Add(listViewSelectFields);
        Controls.Add(toolStrip1);
        Name = "FertilityPlan_CreateWorkOrders_SelectFields";
        Size = new System.Drawing.Size(745, 397);
        toolStrip1.ResumeLayout(false);
        toolStrip1.PerformLayout();
        ResumeLayout(false);
        PerformLayout();
    }

} // End_Class
