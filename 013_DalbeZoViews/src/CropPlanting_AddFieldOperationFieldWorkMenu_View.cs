/*
 * A menu for recording how a field work order was completed, returning to the field work order
 * edit screen afterwards. SetAPP stores the app and calls RefreshData, which loads the order's
 * field operations and enables exactly one of the "as recommended" and "remaining acres" buttons.
 * Every handler reads the database info, order ID and farm contact from the app's navigation
 * state, so that state must be set before this view is shown.
 */
namespace DalbeZo.Views;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DalbeZo.Properties;
using CropRecordsClientDB;

public class CropPlanting_AddFieldOperationFieldWorkMenu_View : CropPlanting_UserControl
{
    private CropRecordsApp _App;
    private IContainer components;
    private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
    private DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
    private DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
    private DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
    private DataGridViewTextBoxColumn dataGridViewTextBoxColumn5;
    private ToolStrip miniToolStrip;
    private ToolStripButton toolStripButtonAddFertilizer;
    private ToolStripButton toolStripButtonEditFertilizer;
    private ToolStripButton toolStripButtonDeleteFertilizer;
    private Button buttonCancel;
    private ToolStrip toolStrip3;
    private Button buttonCompletedAsRecommended;
    private Label labelAddFieldOperationFieldWork;
    private Button buttonCompletedWithChanges;
    private Button buttonCompletedRemainingAcres;

    /// <summary>
    /// Must run before RefreshData or any click handler, because they all dereference _App.
    /// </summary>
    public override void SetAPP(CropRecordsApp App)
    {
        _App = App;
        RefreshData();
    }

    public CropPlanting_AddFieldOperationFieldWorkMenu_View()
    {
        InitializeComponent();
    }

    public override void RefreshData()
    {
        DBInfo aDBInfo = _App.NavigationState.dbinfo;
        Guid aFieldWorkOrderID = _App.NavigationState.FieldWorkOrderID;
        var lstFieldOperations = FieldWorkOrder_Manager.FieldOperations(new FieldWorkOrder(aDBInfo, aFieldWorkOrderID));
        // With 0 operations, only "Completed Job As Recommended" is enabled; with 3 operations,
        // only "Completed Remaining Acres" is enabled.
        bool hasNoFieldOperations = lstFieldOperations.Count <= 0;
        this.buttonCompletedAsRecommended.Enabled = hasNoFieldOperations;
        this.buttonCompletedRemainingAcres.Enabled = !hasNoFieldOperations;
    }

    private void buttonCancel_Click(object sender, EventArgs e)
    {
        _App.Display_CropPlanting_View(CropPlanting_View_SubScreenType.EditFieldWorkOrderFieldWork.ToString());
    }

    private void buttonCompletedAsRecommended_Click(object sender, EventArgs e)
    {
        DBInfo aDBInfo = _App.NavigationState.dbinfo;
        Guid aFarmContactID = _App.NavigationState.FarmContactID;
        Guid aFieldWorkOrderID = _App.NavigationState.FieldWorkOrderID;
        // Writes the completion first and navigates only after that call returns.
        new FieldWorkOrder(aDBInfo, aFieldWorkOrderID).CompletedWorkOrderAsRecommended(aFarmContactID, Guid.Empty);
        _App.Display_CropPlanting_View(CropPlanting_View_SubScreenType.EditFieldWorkOrderFieldWork.ToString());
    }

    private Guid _FarmContactID = Guid.Empty;

    private void buttonCompletedWithChanges_Click(object sender, EventArgs e)
    {
        // Writes nothing itself; the user records the changed operation on the new field operation
        // screen.
        _App.Display_CropPlanting_View(CropPlanting_View_SubScreenType.NewFieldOperationFieldWork.ToString());
    }

    private void buttonCompletedRemainingAcres_Click(object sender, EventArgs e)
    {
        DBInfo aDBInfo = _App.NavigationState.dbinfo;
        Guid aFieldWorkOrderID = _App.NavigationState.FieldWorkOrderID;
        FieldWorkOrder aFieldWorkOrder = new FieldWorkOrder(aDBInfo, aFieldWorkOrderID);
        Guid farmContactID = _App.NavigationState.FarmContactID;
        // Reachable only when RefreshData found at least one field operation on the order.
        FieldWorkOrder_Manager.CompletedWorkOrderRemainingAcresAsRecommended(aFieldWorkOrder, farmContactID);
        _App.Display_CropPlanting_View(CropPlanting_View_SubScreenType.EditFieldWorkOrderFieldWork.ToString());
    }

    protected override void Dispose(bool disposing)
    {
        // When disposing is false, other managed objects are not touched, so only the base class
        // runs.
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Stacks the four 218x62 buttons top to bottom at y 54, 122, 190 and 258 (as recommended,
    /// remaining acres, with changes, cancel) and wires their click handlers.
    /// </summary>
    private void InitializeComponent()
    {
        ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(CropPlanting_AddFieldOperationFieldWorkMenu_View));
        this.dataGridViewTextBoxColumn1 = new DataGridViewTextBoxColumn();
        this.dataGridViewTextBoxColumn2 = new DataGridViewTextBoxColumn();
        this.dataGridViewTextBoxColumn3 = new DataGridViewTextBoxColumn();
        this.dataGridViewTextBoxColumn4 = new DataGridViewTextBoxColumn();
        this.dataGridViewTextBoxColumn5 = new DataGridViewTextBoxColumn();
        this.miniToolStrip = new ToolStrip();
        this.toolStripButtonAddFertilizer = new ToolStripButton();
        this.toolStripButtonEditFertilizer = new ToolStripButton();
        this.toolStripButtonDeleteFertilizer = new ToolStripButton();
        this.buttonCancel = new Button();
        this.toolStrip3 = new ToolStrip();
        this.buttonCompletedAsRecommended = new Button();
        this.labelAddFieldOperationFieldWork = new Label();
        this.buttonCompletedWithChanges = new Button();
        this.buttonCompletedRemainingAcres = new Button();
        toolStrip3.SuspendLayout();
        SuspendLayout();
        dataGridViewTextBoxColumn1.DataPropertyName = "Crop";
        dataGridViewTextBoxColumn1.HeaderText = "Crop";
        dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
        dataGridViewTextBoxColumn1.ReadOnly = true;
        dataGridViewTextBoxColumn2.DataPropertyName = "Rate";
        dataGridViewTextBoxColumn2.HeaderText = "Rate";
        dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
        dataGridViewTextBoxColumn3.DataPropertyName = "RateUnit";
        dataGridViewTextBoxColumn3.HeaderText = "Rate Unit";
        dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
        dataGridViewTextBoxColumn4.DataPropertyName = "TotalRequired";
        dataGridViewTextBoxColumn4.HeaderText = "Total Required";
        dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
        dataGridViewTextBoxColumn4.Width = 120;
        dataGridViewTextBoxColumn5.DataPropertyName = "TotalRequiredUnit";
        dataGridViewTextBoxColumn5.HeaderText = "Total Required Unit";
        dataGridViewTextBoxColumn5.Name = "dataGridViewTextBoxColumn5";
        dataGridViewTextBoxColumn5.Width = 150;
        this.miniToolStrip.AutoSize = false;
        this.miniToolStrip.CanOverflow = false;
        this.miniToolStrip.Dock = DockStyle.None;
        this.miniToolStrip.GripStyle = ToolStripGripStyle.Hidden;
        this.miniToolStrip.Location = new Point(0, 0);
        this.miniToolStrip.Name = "miniToolStrip";
        this.miniToolStrip.Size = new Size(680, 25);
        this.miniToolStrip.TabIndex = 16;
        this.toolStripButtonAddFertilizer.Image = Resources.plus1;
        this.toolStripButtonAddFertilizer.ImageTransparentColor = Color.Magenta;
        this.toolStripButtonAddFertilizer.Name = "toolStripButtonAddFertilizer";
        this.toolStripButtonAddFertilizer.Size = new Size(49, 22);
        this.toolStripButtonAddFertilizer.Text = "Add";
        this.toolStripButtonEditFertilizer.Image = (Image)componentResourceManager.GetObject("toolStripButtonEditFertilizer.Image");
        this.toolStripButtonEditFertilizer.ImageTransparentColor = Color.Magenta;
        this.toolStripButtonEditFertilizer.Name = "toolStripButtonEditFertilizer";
        this.toolStripButtonEditFertilizer.Size = new Size(47, 22);
        this.toolStripButtonEditFertilizer.Text = "Edit";
        this.toolStripButtonDeleteFertilizer.Image = Resources.cross;
        this.toolStripButtonDeleteFertilizer.ImageTransparentColor = Color.Magenta;
        this.toolStripButtonDeleteFertilizer.Name = "toolStripButtonDeleteFertilizer";
        this.toolStripButtonDeleteFertilizer.Size = new Size(60, 22);
        this.toolStripButtonDeleteFertilizer.Text = "Delete";
        this.buttonCancel.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
        this.buttonCancel.Location = new Point(31, 258);
        this.buttonCancel.Name = "buttonCancel";
        this.buttonCancel.Size = new Size(218, 62);
        this.buttonCancel.TabIndex = 16;
        this.buttonCancel.Text = "Cancel";
        this.buttonCancel.TextImageRelation = TextImageRelation.ImageBeforeText;
        this.buttonCancel.UseVisualStyleBackColor = true;
        this.buttonCancel.Click += new EventHandler(buttonCancel_Click);
        this.toolStrip3.Dock = DockStyle.Bottom;
        this.toolStrip3.GripStyle = ToolStripGripStyle.Hidden;
        this.toolStrip3.Items.AddRange(new ToolStripItem[3]
        {
            this.toolStripButtonAddFertilizer,
            this.toolStripButtonEditFertilizer,
            this.toolStripButtonDeleteFertilizer
        });
        this.toolStrip3.Location = new Point(0, 266);
        this.toolStrip3.Name = "toolStrip3";
        this.toolStrip3.Size = new Size(680, 25);
        this.toolStrip3.TabIndex = 16;
        this.toolStrip3.Text = "toolStrip3";
        this.buttonCompletedAsRecommended.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
        this.buttonCompletedAsRecommended.Location = new Point(31, 54);
        this.buttonCompletedAsRecommended.Name = "buttonCompletedAsRecommended";
        this.buttonCompletedAsRecommended.Size = new Size(218, 62);
        this.buttonCompletedAsRecommended.TabIndex = 17;
        this.buttonCompletedAsRecommended.Text = "Completed Job As Recommended";
        this.buttonCompletedAsRecommended.UseVisualStyleBackColor = true;
        this.buttonCompletedAsRecommended.Click += new EventHandler(buttonCompletedAsRecommended_Click);
        this.labelAddFieldOperationFieldWork.AutoSize = true;
        this.labelAddFieldOperationFieldWork.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
        this.labelAddFieldOperationFieldWork.Location = new Point(83, 19);
        this.labelAddFieldOperationFieldWork.Name = "labelAddFieldOperationFieldWork";
        this.labelAddFieldOperationFieldWork.Size = new Size(119, 13);
        this.labelAddFieldOperationFieldWork.TabIndex = 18;
        this.labelAddFieldOperationFieldWork.Text = "Add Field Operation";
        this.buttonCompletedWithChanges.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
        this.buttonCompletedWithChanges.Location = new Point(31, 190);
        this.buttonCompletedWithChanges.Name = "buttonCompletedWithChanges";
        this.buttonCompletedWithChanges.Size = new Size(218, 62);
        this.buttonCompletedWithChanges.TabIndex = 19;
        this.buttonCompletedWithChanges.Text = "Completed With Changes";
        this.buttonCompletedWithChanges.UseVisualStyleBackColor = true;
        this.buttonCompletedWithChanges.Click += new EventHandler(buttonCompletedWithChanges_Click);
        this.buttonCompletedRemainingAcres.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
        this.buttonCompletedRemainingAcres.Location = new Point(31, 122);
        this.buttonCompletedRemainingAcres.Name = "buttonCompletedRemainingAcres";
        this.buttonCompletedRemainingAcres.Size = new Size(218, 62);
        this.buttonCompletedRemainingAcres.TabIndex = 20;
        this.buttonCompletedRemainingAcres.Text = "Completed Remaining Acres";
        this.buttonCompletedRemainingAcres.UseVisualStyleBackColor = true;
        this.buttonCompletedRemainingAcres.Click += new EventHandler(buttonCompletedRemainingAcres_Click);
        AutoScaleMode = AutoScaleMode.None;
        AutoScroll = true;
        Controls.Add(buttonCompletedRemainingAcres);
        Controls.Add(buttonCompletedWithChanges);
        Controls.Add(labelAddFieldOperationFieldWork);
        Controls.Add(buttonCompletedAsRecommended);
        Controls.Add(buttonCancel);
        Name = "CropPlanting_AddFieldOperationFieldWorkMenu_View";
        Size = new Size(357, 386);
        toolStrip3.ResumeLayout(false);
        toolStrip3.PerformLayout();
        ResumeLayout(false);
        PerformLayout();
    }
}
