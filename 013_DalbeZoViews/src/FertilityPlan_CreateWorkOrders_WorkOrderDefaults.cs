/*
 * Windows Forms control that lists a fertility plan's blends and fertilizers with check boxes, so
 * the user can mark the ones applied with seeding in one pass. SetFertilityPlan fills the list and
 * stores each plan entry in its item's Tag. FertilityPlanBlendsWithSeed reads the checked items
 * back by casting those tags. InitializeComponent builds a toolbar label above a single-column
 * details list that fills the rest of the control.
 */
using CropRecordsClientDB;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel.Design;

namespace DalbeZo.Views
{
    public class FertilityPlan_CreateWorkOrders_WorkOrderDefaults : System.Windows.Forms.UserControl
    {

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private ListView listView1;
        private ColumnHeader ColumnHeaderBlend;

        /// <summary>
        /// Returns a new list on each read, in list order, holding only the checked entries. An
        /// empty list means nothing is checked or nothing was loaded.
        /// </summary>
        public List<CropRecordsClientDB.FertilityPlanBlend> FertilityPlanBlendsWithSeed
        {
            get
            {
                List<CropRecordsClientDB.FertilityPlanBlend> FertilityPlanBlendsWithSeed = new List<CropRecordsClientDB.FertilityPlanBlend>();
                foreach (ListViewItem item in listView1.Items)
                {
                    if (item.Checked)
                    {
                        FertilityPlanBlendsWithSeed.Add((CropRecordsClientDB.FertilityPlanBlend)item.Tag);
                    }
                }
                return FertilityPlanBlendsWithSeed;
            }
        }


        public FertilityPlan_CreateWorkOrders_WorkOrderDefaults()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Items are appended to whatever the list already holds. A set BlendID takes priority, so
        /// the blend description is shown even if a fertilizer is also set. Otherwise a set
        /// FertilizerID shows "fertilizer name - period display name". Entries with neither ID are
        /// left out.
        /// </summary>
        public void SetFertilityPlan(List<CropRecordsClientDB.FertilityPlanBlend> fertilityPlanBlend)
        {
            foreach (CropRecordsClientDB.FertilityPlanBlend fertilityPlanBlendItem in fertilityPlanBlend)
            {
                if (fertilityPlanBlendItem.BlendID != null && fertilityPlanBlendItem.BlendID != Guid.Empty)
                {
                    ListViewItem lvi = new ListViewItem(fertilityPlanBlendItem.Blend.Description);
                    lvi.Tag = fertilityPlanBlendItem;
                    listView1.Items.Add(lvi);
                }
                else if (fertilityPlanBlendItem.FertilizerID != null && fertilityPlanBlendItem.FertilizerID != Guid.Empty)
                {
                    ListViewItem lvi = new ListViewItem(fertilityPlanBlendItem.Fertilizer.FertilizerName + " - " + (CropRecordsPCL.SwatConstants.Periods.ToDisplayName(fertilityPlanBlendItem.ApplicationPeriod)));
                    lvi.Tag = fertilityPlanBlendItem;
                    listView1.Items.Add(lvi);
                }
            }
        }

        #region Component Designer generated code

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

        private void InitializeComponent()
        {
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.listView1 = new System.Windows.Forms.ListView();
            this.ColumnHeaderBlend = new System.Windows.Forms.ColumnHeader();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel1});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(734, 25);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(257, 22);
            this.toolStripLabel1.Text = "Select Fertilizers/Blends Applied With Seed Operation In One Pass";
            // 
            // listView1
            // 
            this.listView1.CheckBoxes = true;
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ColumnHeaderBlend});
            this.listView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listView1.FullRowSelect = true;
            this.listView1.Location = new System.Drawing.Point(0, 25);
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(734, 324);
            this.listView1.TabIndex = 1;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            // 
            // ColumnHeaderBlend
            // 
            this.ColumnHeaderBlend.Text = "Fertilizer/Blend";
            this.ColumnHeaderBlend.Width = 250;
            // 
            // FertilityPlan_CreateWorkOrders_WorkOrderDefaults
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.listView1);
            this.Controls.Add(this.toolStrip1);
            this.Name = "FertilityPlan_CreateWorkOrders_WorkOrderDefaults";
            this.Size = new System.Drawing.Size(734, 349);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

    }
}
