/*
 * Shows the yield records of one crop planting as rows of a details list and lets the user add,
 * edit or remove them. SetCropPlanting must be called first, because every other method reads the
 * stored app and planting. RefreshData rebuilds every row from the database and then resets which
 * toolbar buttons are enabled. Each row keeps its yield object in Tag, so Remove and Edit act on
 * the object behind the first selected row. Add and Edit open a modal per-yield editor over the
 * main form and reload the list only when it returns OK.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CropRecordsClientDB;

namespace DalbeZo.Views
{
  public class CropPlantingYield_Editor : UserControl
  {
    /// <summary>
    /// Supplies MainForm, the owner window for the modal editor dialogs.
    /// </summary>
    CropRecordsApp _App;
    /// <summary>
    /// The planting whose yields are listed; it stays null until SetCropPlanting runs.
    /// </summary>
    private CropRecordsClientDB.CropPlanting _CropPlanting;
    private IContainer components;
    private ListView listView1;
    private ToolStrip toolStrip1;
    private ToolStripLabel toolStripLabel1;
    private ToolStripSeparator toolStripSeparator1;
    private ToolStripButton toolStripButtonAddYield;
    private ToolStripButton toolStripButtonRemoveYield;
    private ToolStripButton toolStripButtonEditYield;
    private ColumnHeader columnHeaderCrop;
    private ColumnHeader columnHeaderYield;
    private ColumnHeader columnHeaderProtein;
    private ColumnHeader columnHeaderBushelWeight;
    private ColumnHeader columnHeaderDockage;
    private ColumnHeader columnHeaderGreen;
    private ColumnHeader columnHeaderPercentFusarium;

    public CropPlantingYield_Editor()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Stores the context and fills the list straight away, so the control shows data as soon as it
    /// is bound.
    /// </summary>
    public void SetCropPlanting(CropRecordsApp app, CropRecordsClientDB.CropPlanting cropplanting)
    {
      _App = app;
      _CropPlanting = cropplanting;

      RefreshData();
    }

    /// <summary>
    /// Clearing the list also clears its selection, which is why the button state is recomputed at
    /// the end.
    /// </summary>
    void RefreshData()
    {
      listView1.Items.Clear();

      var cropplantingyields = CropRecordsClientDB.CropPlantingManager.CropPlantingYields(_CropPlanting, true);

      foreach (var cropplantingyield in cropplantingyields)
      {
        string varietyname = "";
        // A yield with an empty variety ID is treated as covering the whole planting, so its label
        // joins all planted crops after "Combined:".
        if (cropplantingyield.CropPlantingVarietyID == Guid.Empty)
        {
          varietyname = "Combined:" + _CropPlanting.CropsAndVarietiesPlantedString();
        }
        else
        {
          varietyname = cropplantingyield.CropPlantingVariety.CropAndVarietyPlantedString;
        }

        // The format keeps at most two decimals and drops trailing zeros, so 40 shows as "40",
        // 42.5 as "42.5" and 37.456 as "37.46", each followed by the unit.
        string yield = $"{cropplantingyield.Yield:0.##} {cropplantingyield.YieldUnit}";

        string bushelWeight = cropplantingyield.BushelWeight + " " + cropplantingyield.BushelWeightUnit;
        string protein = cropplantingyield.Protein;
        string dockage = cropplantingyield.Dockage;
        string percentGreen = cropplantingyield.PercentGreen;
        string percentFusarium = cropplantingyield.PercentFusarium;

        // Sub-items are added in the same order as the columns in InitializeComponent, which is
        // Yield, Bushel Weight, Protein, Dockage, % Green and % Fusarium; reordering either side
        // misaligns the values.
        ListViewItem lvi = new ListViewItem(varietyname);
        lvi.SubItems.Add(new ListViewItem.ListViewSubItem(lvi, yield));

        lvi.SubItems.Add(new ListViewItem.ListViewSubItem(lvi, bushelWeight));
        lvi.SubItems.Add(new ListViewItem.ListViewSubItem(lvi, protein));
        lvi.SubItems.Add(new ListViewItem.ListViewSubItem(lvi, dockage));
        lvi.SubItems.Add(new ListViewItem.ListViewSubItem(lvi, percentGreen));
        lvi.SubItems.Add(new ListViewItem.ListViewSubItem(lvi, percentFusarium));

        // Remove and Edit read the yield object back from here.
        lvi.Tag = cropplantingyield;

        listView1.Items.Add(lvi);
      }

      RefreshButtonsEnabledState();
    }

    void RefreshButtonsEnabledState()
    {
      //You can't add yields if the crop planting has no varieties!
      bool hasPlantingVarieties = CropPlantingManager.GetPossibleCropPlantingVarietyIDsForCropPlantingHarvests(_CropPlanting).Count > 0;
      // Add depends on the planting having candidate varieties, not on the selection.
      toolStripButtonAddYield.Enabled = hasPlantingVarieties;

      toolStripButtonEditYield.Enabled = listView1.SelectedItems.Count > 0;

      toolStripButtonRemoveYield.Enabled = listView1.SelectedItems.Count > 0;
    }

    /// <summary>
    /// The variety check is repeated here so the handler does nothing even if it runs while the
    /// button should be disabled.
    /// </summary>
    private void toolStripButtonAddYield_Click(object sender, EventArgs e)
    {
      //You can't add yields if the crop planting has no varieties!
      if (CropPlantingManager.GetPossibleCropPlantingVarietyIDsForCropPlantingHarvests(_CropPlanting).Count <= 0)
        return;

      // A new yield is tied to this planting and starts with default units; it is only listed
      // after the editor returns OK.
      var cropplantingyield = new CropPlantingYield(_CropPlanting.DBInfo) { 
        CropPlantingID = _CropPlanting.CropPlantingID,
        YieldUnit = "bushels/acre",
        BushelWeightUnit = "lbs"
      };

      CropPlantingYield_Individual_Editor editor = new CropPlantingYield_Individual_Editor();
      editor.CropPlantingYield = cropplantingyield;

      var result = editor.ShowDialog(this._App.MainForm);
      if (result == DialogResult.OK)
      {
        RefreshData();
      }
    }

    private void toolStripButtonRemoveYield_Click(object sender, EventArgs e)
    {
      if (listView1.SelectedItems.Count <= 0)
        return;

      // Only the first selected row is acted on, even when several are selected.
      var cropplantingyield = (CropPlantingYield)listView1.SelectedItems[0].Tag;
      // A yield that reports it is not in the database is skipped without a refresh.
      if (!cropplantingyield.ExistsInDatabase)
        return;

      cropplantingyield.Delete();

      RefreshData();
    }

    private void toolStripButtonEditYield_Click(object sender, EventArgs e)
    {
      EditYield();
    }

    private void listView1_SelectedIndexChanged(object sender, EventArgs e)
    {
      RefreshButtonsEnabledState();
    }

    private void listView1_DoubleClick(object sender, EventArgs e)
    {
      EditYield();
    }

    /// <summary>
    /// Shared by the Edit button and a double-click on a row.
    /// </summary>
    void EditYield()
    {
      if (listView1.SelectedItems.Count <= 0)
        return;

      CropPlantingYield cropplantingyield = (CropPlantingYield)listView1.SelectedItems[0].Tag;
      
      CropPlantingYield_Individual_Editor editor = new CropPlantingYield_Individual_Editor();
      // The tagged object is reloaded before the editor receives it, so the dialog works on its
      // reloaded state.
      cropplantingyield.Reload();
      editor.CropPlantingYield = cropplantingyield;

      var result = editor.ShowDialog(this._App.MainForm);
      if (result == DialogResult.OK)
      {
        RefreshData();
      }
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

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
      this.listView1 = new System.Windows.Forms.ListView();
      this.columnHeaderCrop = new System.Windows.Forms.ColumnHeader();
      this.columnHeaderYield = new System.Windows.Forms.ColumnHeader();
      this.columnHeaderProtein = new System.Windows.Forms.ColumnHeader();
      this.toolStrip1 = new System.Windows.Forms.ToolStrip();
      this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
      this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
      this.toolStripButtonAddYield = new System.Windows.Forms.ToolStripButton();
      this.toolStripButtonRemoveYield = new System.Windows.Forms.ToolStripButton();
      this.toolStripButtonEditYield = new System.Windows.Forms.ToolStripButton();
      this.columnHeaderBushelWeight = new System.Windows.Forms.ColumnHeader();
      this.columnHeaderDockage = new System.Windows.Forms.ColumnHeader();
      this.columnHeaderGreen = new System.Windows.Forms.ColumnHeader();
      this.columnHeaderPercentFusarium = new System.Windows.Forms.ColumnHeader();
      this.toolStrip1.SuspendLayout();
      this.SuspendLayout();
      // 
      // listView1
      // 
      this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderCrop,
            this.columnHeaderYield,
            this.columnHeaderBushelWeight,
            this.columnHeaderProtein,
            this.columnHeaderDockage,
            this.columnHeaderGreen,
            this.columnHeaderPercentFusarium});
      this.listView1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.listView1.FullRowSelect = true;
      this.listView1.Location = new System.Drawing.Point(0, 25);
      this.listView1.Name = "listView1";
      this.listView1.Size = new System.Drawing.Size(455, 63);
      this.listView1.TabIndex = 0;
      this.listView1.UseCompatibleStateImageBehavior = false;
      this.listView1.View = System.Windows.Forms.View.Details;
      this.listView1.SelectedIndexChanged += new System.EventHandler(this.listView1_SelectedIndexChanged);
      this.listView1.DoubleClick += new System.EventHandler(this.listView1_DoubleClick);
      // 
      // columnHeaderCrop
      // 
      this.columnHeaderCrop.Text = "Crop";
      this.columnHeaderCrop.Width = 120;
      // 
      // columnHeaderYield
      // 
      this.columnHeaderYield.Text = "Yield";
      this.columnHeaderYield.Width = 120;
      // 
      // columnHeaderProtein
      // 
      this.columnHeaderProtein.Text = "Protein";
      // 
      // toolStrip1
      // 
      this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
      this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel1,
            this.toolStripSeparator1,
            this.toolStripButtonAddYield,
            this.toolStripButtonRemoveYield,
            this.toolStripButtonEditYield});
      this.toolStrip1.Location = new System.Drawing.Point(0, 0);
      this.toolStrip1.Name = "toolStrip1";
      this.toolStrip1.Size = new System.Drawing.Size(455, 25);
      this.toolStrip1.TabIndex = 1;
      this.toolStrip1.Text = "toolStrip1";
      // 
      // toolStripLabel1
      // 
      this.toolStripLabel1.Name = "toolStripLabel1";
      this.toolStripLabel1.Size = new System.Drawing.Size(33, 22);
      this.toolStripLabel1.Text = "Yield";
      // 
      // toolStripSeparator1
      // 
      this.toolStripSeparator1.Name = "toolStripSeparator1";
      this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
      // 
      // toolStripButtonAddYield
      // 
      this.toolStripButtonAddYield.Image = global::DalbeZo.Properties.Resources.plus1;
      this.toolStripButtonAddYield.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.toolStripButtonAddYield.Name = "toolStripButtonAddYield";
      this.toolStripButtonAddYield.Size = new System.Drawing.Size(49, 22);
      this.toolStripButtonAddYield.Text = "Add";
      this.toolStripButtonAddYield.Click += new System.EventHandler(this.toolStripButtonAddYield_Click);
      // 
      // toolStripButtonRemoveYield
      // 
      this.toolStripButtonRemoveYield.Image = global::DalbeZo.Properties.Resources.cross;
      this.toolStripButtonRemoveYield.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.toolStripButtonRemoveYield.Name = "toolStripButtonRemoveYield";
      this.toolStripButtonRemoveYield.Size = new System.Drawing.Size(70, 22);
      this.toolStripButtonRemoveYield.Text = "Remove";
      this.toolStripButtonRemoveYield.Click += new System.EventHandler(this.toolStripButtonRemoveYield_Click);
      // 
      // toolStripButtonEditYield
      // 
      this.toolStripButtonEditYield.Image = global::DalbeZo.Properties.Resources.EditText1;
      this.toolStripButtonEditYield.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.toolStripButtonEditYield.Name = "toolStripButtonEditYield";
      this.toolStripButtonEditYield.Size = new System.Drawing.Size(47, 22);
      this.toolStripButtonEditYield.Text = "Edit";
      this.toolStripButtonEditYield.Click += new System.EventHandler(this.toolStripButtonEditYield_Click);
      // 
      // columnHeaderBushelWeight
      // 
      this.columnHeaderBushelWeight.Text = "Bushel Weight";
      this.columnHeaderBushelWeight.Width = 100;
      // 
      // columnHeaderDockage
      // 
      this.columnHeaderDockage.Text = "Dockage";
      // 
      // columnHeaderGreen
      // 
      this.columnHeaderGreen.Text = "% Green";
      // 
      // columnHeaderPercentFusarium
      // 
      this.columnHeaderPercentFusarium.Text = "% Fusarium";
      this.columnHeaderPercentFusarium.Width = 80;
      // 
      // CropPlantingYield_Editor
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.listView1);
      this.Controls.Add(this.toolStrip1);
      this.Name = "CropPlantingYield_Editor";
      this.Size = new System.Drawing.Size(455, 88);
      this.toolStrip1.ResumeLayout(false);
      this.toolStrip1.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();

    }

		#endregion
	}
}
