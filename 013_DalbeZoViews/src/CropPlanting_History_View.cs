/*
 * For the crop planting named in the app's navigation state, shows a chain of every planting on
 * the same field and a dated history list for whichever planting is selected in that chain. SetAPP
 * must be called first, because RefreshData reads the database info and planting ID from the app.
 * RefreshData loads the planting, GetCropPlantingForField fills the chain and preselects that
 * planting, and SetCropPlantingForHistory fills the history list. Clicking another chain link
 * reruns only that last step. Double-clicking a history row writes IDs into the navigation state
 * and asks the app to open the matching edit screen.
 */
using DalbeZo.CropRecordsChainedListView;
using CropRecordsClientDB;
using System.Windows.Forms;

namespace DalbeZo.Views;

public class CropPlanting_History_View : CropPlanting_UserControl
{
    /// <summary>
    /// Kept in a field so the same delegate instance can be detached and reattached in
    /// GetCropPlantingForField; the constructor only creates it and does not subscribe it.
    /// </summary>
    private ChainedListView.SubItemClickedHandler chainedlistviewsubitemclickedhandler;

    /// <summary>
    /// Planting named by the navigation state, rebuilt on every RefreshData.
    /// </summary>
    private CropPlanting _CropPlanting;
    /// <summary>
    /// Planting whose history is currently listed; it starts as _CropPlanting and changes when
    /// another chain link is clicked.
    /// </summary>
    private CropPlanting _CropPlantingForHistory;
    private CropRecordsApp _App;
    public CropPlanting_History_View()
    {
        InitializeComponent();
        chainedlistviewsubitemclickedhandler = chainedListViewCropPlantings_SubItemClicked;
    }

    /// <summary>
    /// Stores the app, then loads data at once; RefreshData dereferences _App, so it cannot run
    /// before this has been called.
    /// </summary>
    public override void SetAPP(CropRecordsApp App)
    {
        _App = App;
        RefreshData();
    }

    /// <summary>
    /// Saves the navigation state, then asks for the planting view with no sub-screen; returning
    /// true reports the press as handled, where the base class returns false.
    /// </summary>
    public override bool UpButtonPressed()
    {
        _App.SaveNavigationState();
        _App.Display_CropPlanting_View(CropPlanting_View_SubScreenType.None.ToString());
        return true;
    }

    /// <summary>
    /// Clears the old history rows, then rebuilds _CropPlanting from the navigation state's
    /// database info and planting ID, and rebuilds the chain and history from it.
    /// </summary>
    public override void RefreshData()
    {
        listView1.Items.Clear();

        DBInfo dbinfo = _App.NavigationState.dbinfo;
        Guid cropplantingid = _App.NavigationState.CropPlantingID;

        _CropPlanting = new CropPlanting(dbinfo, cropplantingid);

        GetCropPlantingForField();
    }

    private void GetCropPlantingForField()
    {
        // Removing before adding leaves exactly one subscription however often RefreshData runs;
        // without the removal, each refresh would add another and one click would run the handler
        // several times.
        chainedListViewCropPlantings.SubItemClicked -= chainedlistviewsubitemclickedhandler;
        chainedListViewCropPlantings.SubItemClicked += chainedlistviewsubitemclickedhandler;

        chainedListViewCropPlantings.Items.Clear();

        // If the planting is not in the database, the chain stays empty, but its history is still
        // requested below.
        if (_CropPlanting.ExistsInDatabase)
        {
            List<CropPlanting> cropplantings = FieldManager.CropPlantings(_CropPlanting.Field);

            foreach (CropPlanting item in cropplantings)
            {
                // Each planting on the field becomes one chain item whose first subitem shows the
                // crop year, with the planting object passed along as the item's data.
                ChainedListViewItem chainedListViewItem = new ChainedListViewItem([$"{item.CropYear}", item.CropsAndVarietiesPlantedString()], true, item);

                // Matching by ID, this highlights the navigation-state planting when the chain
                // first appears.
                if (_CropPlanting.CropPlantingID == item.CropPlantingID)
                {
                    chainedListViewItem.SubItems[0].Selected = true;
                }

                chainedListViewCropPlantings.Items.Add(chainedListViewItem);
            }
        }

        // History always starts on the navigation-state planting, even when the chain is empty.
        SetCropPlantingForHistory(_CropPlanting);

    }

    /// <summary>
    /// Replaces every history row with the entries returned for the given planting, in the order
    /// set by the struct's own comparison.
    /// </summary>
    private void SetCropPlantingForHistory(CropPlanting historycropplanting)
    {
        _CropPlantingForHistory = historycropplanting;

        listView1.Items.Clear();

        List<CropPlantingHistoryStruct> history = CropPlantingManager.History(_CropPlantingForHistory);
        history.Sort();


        foreach (CropPlantingHistoryStruct crophistory in history)
        {
            // The date column shows the operation date converted to local time; the whole struct
            // goes in Tag for the double-click handler.
            ListViewItem lvi = new ListViewItem(crophistory.OperationDate.ToLocalTime().ToLongDateString());
            lvi.Tag = crophistory;

            // Any type without a case below is labelled "Unknown". Field types read as seed work,
            // so FieldWorkOrder shows "Seed Job". The two fieldwork types append the entry's
            // Description, giving for example "Fieldwork Job - " followed by that text.
            string thisOne = "Unknown";

            switch (crophistory.OperationType)
            {
                case CropPlantingHistoryType.HarvestOperation:
                    thisOne = "Harvest Operation";
                    break;
                case CropPlantingHistoryType.HarvestWorkOrder:
                    thisOne = "Harvest Job";
                    break;
                case CropPlantingHistoryType.FieldOperation:
                    thisOne = "Seed Operation";
                    break;
                case CropPlantingHistoryType.FieldWorkOrder:
                    thisOne = "Seed Job";
                    break;
                case CropPlantingHistoryType.SprayApplication:
                    thisOne = "Spray Operation";
                    break;
                case CropPlantingHistoryType.WeedObservation:
                    thisOne = "Weed Observation";
                    break;
                case CropPlantingHistoryType.FieldWorkOrderFieldWork:
                    thisOne = "Fieldwork Job - " + crophistory.Description;
                    break;
                case CropPlantingHistoryType.FieldOperationFieldWork:
                    thisOne = "Fieldwork Operation - " + crophistory.Description;
                    break;
                case CropPlantingHistoryType.SprayWorkOrder:
                    thisOne = "Spray Job";
                    break;
            }

            // After the date come the type label and then the operator, matching the three
            // designer columns.
            lvi.SubItems.Add(new ListViewItem.ListViewSubItem(lvi, thisOne));
            lvi.SubItems.Add(new ListViewItem.ListViewSubItem(lvi, crophistory.Operator));
            listView1.Items.Add(lvi);
        }
    }

    /// <summary>
    /// A click on the link that is already selected does nothing. Otherwise the handler clears the
    /// selection on every subitem of every item, selects the clicked one and reloads the history
    /// for its planting.
    /// </summary>
    private void chainedListViewCropPlantings_SubItemClicked(ChainedListViewSubItem subItem)
    {
        if (subItem.Selected)
        {
            return;
        }

        foreach (ChainedListViewItem item in chainedListViewCropPlantings.Items)
        {
            foreach (ChainedListViewSubItem subitem2 in item.SubItems)
            {
                subitem2.Selected = false;
            }
        }

        subItem.Selected = true;

        // If the Tag is not a CropPlanting, the cast throws and the exception is swallowed. The
        // new link still shows as selected, while the history keeps its previous rows.
        try
        {
            CropPlanting cp = (CropPlanting)subItem.Tag;
            SetCropPlantingForHistory(cp);
        }
        catch
        {
        }
        // Repaints the chain so the changed selection becomes visible.
        chainedListViewCropPlantings.Refresh();
    }

    /// <summary>
    /// Uses only the first selected row. Every branch saves the navigation state before changing
    /// any IDs in it, then opens an edit screen by its sub-screen name. A type with no case does
    /// nothing.
    /// </summary>
    private void listView1_DoubleClick(object sender, EventArgs e)
    {
        if (listView1.SelectedItems.Count > 0)
        {
            CropPlantingHistoryStruct cphs = (CropPlantingHistoryStruct)listView1.SelectedItems[0].Tag;

            switch (cphs.OperationType)
            {
                // Opens the weed observation screen without setting any ID.
                case CropPlantingHistoryType.WeedObservation:
                    {
                        _App.SaveNavigationState();
                        _App.Display_CropPlanting_View(CropPlanting_View_SubScreenType.WeedObservationsView.ToString());
                    }
                    break;
                case CropPlantingHistoryType.FieldOperation:
                    {
                        _App.SaveNavigationState();
                        _App.NavigationState.FieldOperationID = cphs.OperationID;
                        // The operation record is loaded only to copy its parent work order ID
                        // into the navigation state beside the operation ID; the spray and harvest
                        // operation branches do the same.
                        FieldOperation fo = new(_App.NavigationState.dbinfo, _App.NavigationState.FieldOperationID);
                        _App.NavigationState.FieldWorkOrderID = fo.FieldWorkOrderID;
                        _App.Display_CropPlanting_View(CropPlanting_View_SubScreenType.EditSeedOperation.ToString());
                    }
                    break;
                case CropPlantingHistoryType.SprayWorkOrder:
                    {
                        _App.SaveNavigationState();
                        // Work-order entries store their own ID as the work order ID, with no
                        // database lookup.
                        _App.NavigationState.FieldWorkOrderID = cphs.OperationID;
                        _App.Display_CropPlanting_View(CropPlanting_View_SubScreenType.EditSprayWorkOrder.ToString());
                    }
                    break;
                case CropPlantingHistoryType.SprayApplication:
                    {
                        _App.SaveNavigationState();
                        _App.NavigationState.FieldOperationID = cphs.OperationID;
                        FieldOperation fo = new FieldOperation(_App.NavigationState.dbinfo, _App.NavigationState.FieldOperationID);
                        _App.NavigationState.FieldWorkOrderID = fo.FieldWorkOrderID;
                        _App.Display_CropPlanting_View(CropPlanting_View_SubScreenType.EditSprayApplication.ToString());
                    }
                    break;
                case CropPlantingHistoryType.HarvestOperation:
                    {
                        _App.SaveNavigationState();
                        _App.NavigationState.FieldOperationID = cphs.OperationID;
                        FieldOperation fo = new FieldOperation(_App.NavigationState.dbinfo, _App.NavigationState.FieldOperationID);
                        _App.NavigationState.FieldWorkOrderID = fo.FieldWorkOrderID;
                        _App.Display_CropPlanting_View(CropPlanting_View_SubScreenType.EditHarvestOperation.ToString());
                    }
                    break;
                case CropPlantingHistoryType.HarvestWorkOrder:
                    {
                        _App.SaveNavigationState();
                        _App.NavigationState.FieldWorkOrderID = cphs.OperationID;
                        _App.Display_CropPlanting_View(CropPlanting_View_SubScreenType.EditHarvestWorkOrder.ToString());
                    }
                    break;
                case CropPlantingHistoryType.FieldWorkOrder:
                    {
                        _App.SaveNavigationState();
                        _App.NavigationState.FieldWorkOrderID = cphs.OperationID;
                        _App.Display_CropPlanting_View(CropPlanting_View_SubScreenType.EditSeedWorkOrder.ToString());
                    }
                    break;
                case CropPlantingHistoryType.FieldOperationFieldWork:
                    {
                        _App.SaveNavigationState();
                        _App.NavigationState.FieldOperationFieldWorkID = cphs.OperationID;
                        // A fieldwork operation likewise carries its parent fieldwork order ID
                        // into the navigation state.
                        FieldOperationFieldWork fofw = new FieldOperationFieldWork(_App.NavigationState.dbinfo, _App.NavigationState.FieldOperationFieldWorkID);
                        _App.NavigationState.FieldWorkOrderFieldWorkID = fofw.FieldWorkOrderFieldWorkID;
                        _App.Display_CropPlanting_View(CropPlanting_View_SubScreenType.EditFieldOperationFieldWork.ToString());
                    }
                    break;
                case CropPlantingHistoryType.FieldWorkOrderFieldWork:
                    {
                        _App.SaveNavigationState();
                        _App.NavigationState.FieldWorkOrderFieldWorkID = cphs.OperationID;
                        _App.Display_CropPlanting_View(CropPlanting_View_SubScreenType.EditFieldWorkOrderFieldWork.ToString());
                    }
                    break;
            }
        }
    }
    #region Dispose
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
    #endregion
    #region Component Designer generated code

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CropPlanting_History_View));
        splitContainerTopBottom = new System.Windows.Forms.SplitContainer();
        labelCropPlantingHistory = new System.Windows.Forms.Label();
        listView1 = new System.Windows.Forms.ListView();
        columnHeaderDate = new System.Windows.Forms.ColumnHeader();
        columnHeaderOperationType = new System.Windows.Forms.ColumnHeader();
        columnHeaderOperator = new System.Windows.Forms.ColumnHeader();
        toolStrip1 = new System.Windows.Forms.ToolStrip();
        toolStripButton1 = new System.Windows.Forms.ToolStripButton();
        toolStripDropDownButton1 = new System.Windows.Forms.ToolStripDropDownButton();
        fieldWorkOrdersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        fieldOperationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        sprayWorkOrdersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        sprayOperationsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        harvestWorkOrdersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        harvestOperationsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        weedObservationsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        panelCropPlantingSelector = new System.Windows.Forms.Panel();
        chainedListViewCropPlantings = new CropRecordsChainedListView.ChainedListView();
        ((System.ComponentModel.ISupportInitialize)(splitContainerTopBottom)).BeginInit();
        ((splitContainerTopBottom).Panel1).SuspendLayout();
        ((splitContainerTopBottom).Panel2).SuspendLayout();
        (splitContainerTopBottom).SuspendLayout();
        toolStrip1.SuspendLayout();
        panelCropPlantingSelector.SuspendLayout();
        SuspendLayout();
        // 
        // splitContainerTopBottom
        // 
        splitContainerTopBottom.Dock = System.Windows.Forms.DockStyle.Fill;
        splitContainerTopBottom.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
        splitContainerTopBottom.IsSplitterFixed = true;
        splitContainerTopBottom.Location = new System.Drawing.Point(0, 0);
        splitContainerTopBottom.Name = "splitContainerTopBottom";
        splitContainerTopBottom.Orientation = System.Windows.Forms.Orientation.Horizontal;
        // 
        // splitContainerTopBottom.Panel1
        // 
        (splitContainerTopBottom.Panel1).Controls.Add(labelCropPlantingHistory);
        // 
        // splitContainerTopBottom.Panel2
        // 
        (splitContainerTopBottom.Panel2).Controls.Add(listView1);
        (splitContainerTopBottom.Panel2).Controls.Add(toolStrip1);
        (splitContainerTopBottom.Panel2).Controls.Add(panelCropPlantingSelector);
        splitContainerTopBottom.Size = new System.Drawing.Size(1080, 647);
        splitContainerTopBottom.SplitterDistance = 25;
        splitContainerTopBottom.TabIndex = 0;
        // 
        // labelCropPlantingHistory
        // 
        labelCropPlantingHistory.AutoSize = true;
        labelCropPlantingHistory.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
        labelCropPlantingHistory.Location = new System.Drawing.Point(5, 5);
        labelCropPlantingHistory.Name = "labelCropPlantingHistory";
        labelCropPlantingHistory.Size = new System.Drawing.Size(123, 13);
        labelCropPlantingHistory.TabIndex = 0;
        labelCropPlantingHistory.Text = "Job History For Field";
        // 
        // listView1
        // 
        listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { columnHeaderDate, columnHeaderOperationType, columnHeaderOperator });
        listView1.Dock = System.Windows.Forms.DockStyle.Fill;
        listView1.FullRowSelect = true;
        listView1.Location = new System.Drawing.Point(0, 135);
        listView1.Name = "listView1";
        listView1.Size = new System.Drawing.Size(1080, 483);
        listView1.TabIndex = 1;
        listView1.UseCompatibleStateImageBehavior = false;
        listView1.View = System.Windows.Forms.View.Details;
        listView1.DoubleClick += listView1_DoubleClick;
        // 
        // columnHeaderDate
        // 
        columnHeaderDate.Text = "Date";
        columnHeaderDate.Width = 160;
        // 
        // columnHeaderOperationType
        // 
        columnHeaderOperationType.Text = "OperationType";
        columnHeaderOperationType.Width = 230;
        // 
        // columnHeaderOperator
        // 
        columnHeaderOperator.Text = "Operator";
        columnHeaderOperator.Width = 150;
        // 
        // toolStrip1
        // 
        toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
        toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { toolStripButton1, toolStripDropDownButton1 });
        toolStrip1.Location = new System.Drawing.Point(0, 110);
        toolStrip1.Name = "toolStrip1";
        toolStrip1.Size = new System.Drawing.Size(1080, 25);
        toolStrip1.TabIndex = 0;
        toolStrip1.Text = "toolStrip1";
        // 
        // toolStripButton1
        // 
        toolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        toolStripButton1.Image = (System.Drawing.Image)resources.GetObject("toolStripButton1.Image");
        toolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
        toolStripButton1.Name = "toolStripButton1";
        toolStripButton1.Size = new System.Drawing.Size(23, 22);
        toolStripButton1.Text = "toolStripButton1";
        // 
        // toolStripDropDownButton1
        // 
        toolStripDropDownButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
        toolStripDropDownButton1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { fieldWorkOrdersToolStripMenuItem, fieldOperationToolStripMenuItem, sprayWorkOrdersToolStripMenuItem, sprayOperationsToolStripMenuItem, harvestWorkOrdersToolStripMenuItem, harvestOperationsToolStripMenuItem, weedObservationsToolStripMenuItem });
        toolStripDropDownButton1.Image = (System.Drawing.Image)resources.GetObject("toolStripDropDownButton1.Image");
        toolStripDropDownButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
        toolStripDropDownButton1.Name = "toolStripDropDownButton1";
        toolStripDropDownButton1.Size = new System.Drawing.Size(46, 22);
        toolStripDropDownButton1.Text = "Filter";
        // 
        // fieldWorkOrdersToolStripMenuItem
        // 
        fieldWorkOrdersToolStripMenuItem.Checked = true;
        fieldWorkOrdersToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
        fieldWorkOrdersToolStripMenuItem.Name = "fieldWorkOrdersToolStripMenuItem";
        fieldWorkOrdersToolStripMenuItem.Size = new System.Drawing.Size(183, 22);
        fieldWorkOrdersToolStripMenuItem.Text = "Seed Work Orders";
        // 
        // fieldOperationToolStripMenuItem
        // 
        fieldOperationToolStripMenuItem.Checked = true;
        fieldOperationToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
        fieldOperationToolStripMenuItem.Name = "fieldOperationToolStripMenuItem";
        fieldOperationToolStripMenuItem.Size = new System.Drawing.Size(183, 22);
        fieldOperationToolStripMenuItem.Text = "Seed Operations";
        // 
        // sprayWorkOrdersToolStripMenuItem
        // 
        sprayWorkOrdersToolStripMenuItem.Checked = true;
        sprayWorkOrdersToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
        sprayWorkOrdersToolStripMenuItem.Name = "sprayWorkOrdersToolStripMenuItem";
        sprayWorkOrdersToolStripMenuItem.Size = new System.Drawing.Size(183, 22);
        sprayWorkOrdersToolStripMenuItem.Text = "Spray Work Orders";
        // 
        // sprayOperationsToolStripMenuItem
        // 
        sprayOperationsToolStripMenuItem.Checked = true;
        sprayOperationsToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
        sprayOperationsToolStripMenuItem.Name = "sprayOperationsToolStripMenuItem";
        sprayOperationsToolStripMenuItem.Size = new System.Drawing.Size(183, 22);
        sprayOperationsToolStripMenuItem.Text = "Spray Operations";
        // 
        // harvestWorkOrdersToolStripMenuItem
        // 
        harvestWorkOrdersToolStripMenuItem.Checked = true;
        harvestWorkOrdersToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
        harvestWorkOrdersToolStripMenuItem.Name = "harvestWorkOrdersToolStripMenuItem";
        harvestWorkOrdersToolStripMenuItem.Size = new System.Drawing.Size(183, 22);
        harvestWorkOrdersToolStripMenuItem.Text = "Harvest Work Orders";
        // 
        // harvestOperationsToolStripMenuItem
        // 
        harvestOperationsToolStripMenuItem.Checked = true;
        harvestOperationsToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
        harvestOperationsToolStripMenuItem.Name = "harvestOperationsToolStripMenuItem";
        harvestOperationsToolStripMenuItem.Size = new System.Drawing.Size(183, 22);
        harvestOperationsToolStripMenuItem.Text = "Harvest Operations";
        // 
        // weedObservationsToolStripMenuItem
        // 
        weedObservationsToolStripMenuItem.Checked = true;
        weedObservationsToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
        weedObservationsToolStripMenuItem.Name = "weedObservationsToolStripMenuItem";
        weedObservationsToolStripMenuItem.Size = new System.Drawing.Size(183, 22);
        weedObservationsToolStripMenuItem.Text = "Weed Observations";
        // 
        // panelCropPlantingSelector
        // 
        panelCropPlantingSelector.Controls.Add(chainedListViewCropPlantings);
        panelCropPlantingSelector.Dock = System.Windows.Forms.DockStyle.Top;
        panelCropPlantingSelector.Location = new System.Drawing.Point(0, 0);
        panelCropPlantingSelector.Name = "panelCropPlantingSelector";
        panelCropPlantingSelector.Size = new System.Drawing.Size(1080, 110);
        panelCropPlantingSelector.TabIndex = 2;
        // 
        // chainedListViewCropPlantings
        // 
        chainedListViewCropPlantings.AutoScroll = true;
        chainedListViewCropPlantings.ChainLinkBackColor = System.Drawing.Color.FromArgb(202, 204, 182);
        chainedListViewCropPlantings.ChainLinkSelectedColor = System.Drawing.Color.FromArgb(142, 158, 130);
        chainedListViewCropPlantings.ChainLinkSize = new System.Drawing.Size(120, 60);
        chainedListViewCropPlantings.ChainOrientation = System.Windows.Forms.Orientation.Vertical;
        chainedListViewCropPlantings.ChainRootBackColor = System.Drawing.Color.FromArgb(236, 233, 229);
        chainedListViewCropPlantings.ChainRootSelectedColor = System.Drawing.Color.FromArgb(192, 191, 192);
        chainedListViewCropPlantings.Dock = System.Windows.Forms.DockStyle.Fill;
        chainedListViewCropPlantings.ChainRootSize = new System.Drawing.Size(120, 80);
        chainedListViewCropPlantings.Location = new System.Drawing.Point(0, 0);
        chainedListViewCropPlantings.Name = "chainedListViewCropPlantings";
        chainedListViewCropPlantings.Size = new System.Drawing.Size(1080, 110);
        chainedListViewCropPlantings.Spacing = 5;
        chainedListViewCropPlantings.TabIndex = 0;
        // 
        // CropPlanting_History_View
        // 
        AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        Controls.Add(splitContainerTopBottom);
        Name = "CropPlanting_History_View";
        Size = new System.Drawing.Size(1080, 647);
        (splitContainerTopBottom.Panel1).ResumeLayout(false);
        (splitContainerTopBottom.Panel1).PerformLayout();
        (splitContainerTopBottom.Panel2).ResumeLayout(false);
        (splitContainerTopBottom.Panel2).PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(splitContainerTopBottom)).EndInit();
        (splitContainerTopBottom).ResumeLayout(false);
        toolStrip1.ResumeLayout(false);
        toolStrip1.PerformLayout();
        panelCropPlantingSelector.ResumeLayout(false);
        ResumeLayout(false);
    }
    #endregion

    private System.ComponentModel.IContainer components = null;
    private System.Windows.Forms.SplitContainer splitContainerTopBottom;
    private System.Windows.Forms.Label labelCropPlantingHistory;
    /// <summary>
    /// History rows, each holding its CropPlantingHistoryStruct in Tag.
    /// </summary>
    private System.Windows.Forms.ListView listView1;
    private System.Windows.Forms.ColumnHeader columnHeaderDate;
    private System.Windows.Forms.ColumnHeader columnHeaderOperationType;
    private System.Windows.Forms.ColumnHeader columnHeaderOperator;
    private System.Windows.Forms.ToolStrip toolStrip1;
    private System.Windows.Forms.ToolStripButton toolStripButton1;
    private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButton1;
    private System.Windows.Forms.ToolStripMenuItem fieldOperationToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem sprayOperationsToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem fieldWorkOrdersToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem sprayWorkOrdersToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem harvestWorkOrdersToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem harvestOperationsToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem weedObservationsToolStripMenuItem;
    private System.Windows.Forms.Panel panelCropPlantingSelector;
    /// <summary>
    /// Planting chain, docked in a 110-pixel panel at the top of the lower split panel, above the
    /// toolbar and the history list.
    /// </summary>
    private CropRecordsChainedListView.ChainedListView chainedListViewCropPlantings;
}
