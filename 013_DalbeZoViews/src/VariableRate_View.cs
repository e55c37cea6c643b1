/*
 * A WinForms view lists a farm's crop plantings for one crop year, with their variable-rate
 * status. RefreshData builds a Farm_Desktop from the app's selected user database info and the
 * navigation farm ID. It then fills the year combo, loads the plantings and adds one row per
 * planting that passes the open-work-order filter. The two filter menu items flip that filter,
 * picking a year reloads the list, and double-clicking a row opens the variable-rate editor for
 * that planting. SetAPP must run before RefreshData, since RefreshData reads _App. The plain data
 * classes at the end hold work order rows and product lines for a repeater.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CropRecordsClientDB;
using GeoLibrary.Model;
using ListView = System.Windows.Forms.ListView;
using ListViewItem = System.Windows.Forms.ListViewItem;

namespace DalbeZo.Views;
public class VariableRate_View2 : Farm_UserControl
{
    CropRecordsApp _App;
    /// <summary>
    /// When false, RefreshData keeps only plantings with at least one open work order;
    /// ToggleAllFieldsState flips it.
    /// </summary>
    bool ShowAllFields = false;

    private System.ComponentModel.IContainer components = null;

    #region Designer
    private System.Windows.Forms.ToolStrip toolStrip1;
    private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButtonFilter;
    private System.Windows.Forms.ToolStripMenuItem openFieldworkWorkOrdersToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem allFieldsToolStripMenuItem;
    private ListView listViewFieldOperationFieldWorkFields;
    private ColumnHeader columnHeaderFieldName;
    private System.Windows.Forms.ColumnHeader columnHeaderCrop;
    private System.Windows.Forms.ColumnHeader columnHeaderStatus;
    private System.Windows.Forms.ToolStripComboBox toolStripComboBoxCropYear = null;
    /// <summary>
    /// Held true for the whole of RefreshData, so rebuilding the year combo's items and text there
    /// does not make the SelectedIndexChanged handler start a nested RefreshData.
    /// </summary>
    private bool InhibitComboBoxCropYearChanges;
    private ColumnHeader columnHeaderCropYear;
    private System.Windows.Forms.Panel panelHeader;
    private System.Windows.Forms.Panel panelHeaderLeft;
    private System.Windows.Forms.Label label1;

    #endregion

    /// <summary>
    /// The app is stored before refreshing because RefreshData needs its data and navigation state.
    /// </summary>
    public override void SetAPP(CropRecordsApp App, CRUserControl Parent)
    {
        _App = App;
        RefreshData();
    }
    public VariableRate_View2()
    {
        InitializeComponent();
    }
    /// <summary>
    /// Keeps the year already in the combo's text when it parses, otherwise takes the first planted
    /// year. Example: text "2021" stays 2021 even if that year is not in the list; blank text with
    /// years [2023, 2022] gives "2023"; blank text with no years leaves the out value 0, so "0" is
    /// shown.
    /// </summary>
    public void PopulateCropYearTextBox(CropRecordsClientDB.Farm_Desktop farm)
    {
        this.toolStripComboBoxCropYear.Items.Clear();
        List<int> CropYears = CropRecordsClientDB.Farm_Manager.CropYearsPlanted(farm);

        var ParseOK = int.TryParse(toolStripComboBoxCropYear.Text, out int selectedcropyear);
        if (!ParseOK && CropYears.Count > 0)
        {
            selectedcropyear = CropYears[0];
        }

        foreach (var item in CropYears)
        {
            this.toolStripComboBoxCropYear.Items.Add(item);                
        }
        // Setting Text rather than SelectedItem lets a year show even when it is not among the
        // items.
        this.toolStripComboBoxCropYear.Text = selectedcropyear.ToString();
    }
    public override void RefreshData()
    {
        InhibitComboBoxCropYearChanges = true;

        Farm_Desktop farm = new Farm_Desktop(_App.Data.SelectedClientDeviceUser.dbinfo, _App.NavigationState.FarmID);

        PopulateCropYearTextBox(farm);

        listViewFieldOperationFieldWorkFields.Items.Clear();
        int CropYear = DateTime.Now.Year;
        // Reads back the year PopulateCropYearTextBox just wrote, so the query and the combo use
        // the same year.
        int.TryParse(toolStripComboBoxCropYear.Text, out CropYear);
       
        List<CropPlantingVariableRateStatusStruct> cropPlantingVrPercentageStructs = Farm_Manager.GetCropPlantingsForCropYearWithVariableRateStatus(farm,CropYear);

        // A planting passes when ShowAllFields is set or NumberOfOpenWorkOrders is above zero.
        foreach (var cropPlantingVrPercentageStruct in cropPlantingVrPercentageStructs.Where(s => ShowAllFields || s.NumberOfOpenWorkOrders > 0))
        {
            ListViewItem item = new System.Windows.Forms.ListViewItem();
            // The item text fills the first column (Year); the sub-items below are added in column
            // order Field, Crop, Status.
            item.Text = CropYear.ToString();
            // The whole struct is kept in Tag so the double-click handler can read CropPlantingID
            // back from the row.
            item.Tag = cropPlantingVrPercentageStruct;

            ListViewItem.ListViewSubItem itemFieldName = new System.Windows.Forms.ListViewItem.ListViewSubItem();
            itemFieldName.Text = cropPlantingVrPercentageStruct.FieldName;
            item.SubItems.Add(itemFieldName);

            ListViewItem.ListViewSubItem itemCrop = new System.Windows.Forms.ListViewItem.ListViewSubItem();
            itemCrop.Text = cropPlantingVrPercentageStruct.CropsAndVarietiesPlantedString;
            
            
            item.SubItems.Add(itemCrop);

            ListViewItem.ListViewSubItem itemStatus = new System.Windows.Forms.ListViewItem.ListViewSubItem();
            itemStatus.Text = cropPlantingVrPercentageStruct.Status;
            item.SubItems.Add(itemStatus);
            listViewFieldOperationFieldWorkFields.Items.Add(item);

        }
        InhibitComboBoxCropYearChanges = false;
    }
       
    private void toolStripDropDownButtonFilter_Click(object sender, EventArgs e)
    {           
      
    }   
    private void allFieldsToolStripMenuItem_Click(object sender, EventArgs e)
    {
        ToggleAllFieldsState();
    }
    /// <summary>
    /// Also keeps the two menu checks opposite. Both menu handlers call this, so clicking either
    /// item switches to the other mode, even if it was already checked.
    /// </summary>
    private void ToggleAllFieldsState()
    {
        ShowAllFields = !ShowAllFields;
        allFieldsToolStripMenuItem.Checked = ShowAllFields;
        openFieldworkWorkOrdersToolStripMenuItem.Checked = !ShowAllFields;
        RefreshData();
    }
    private void unfieldoperationfieldworkedFieldsToolStripMenuItem_Click(object sender, EventArgs e)
    {
        ToggleAllFieldsState();
    }    	   
    
    /// <summary>
    /// Only a user's change reloads; changes made during RefreshData are skipped by the flag.
    /// </summary>
    private void toolStripComboBoxCropYear_SelectedIndexChanged(object sender, EventArgs e)
    {
        if (!this.InhibitComboBoxCropYearChanges)
        {
            this.RefreshData();
        }
    }

    /// <summary>
    /// Uses only the first selected row. It saves navigation state, sets the planting ID, then
    /// opens the crop planting view on its variable-rate editor sub-screen by name.
    /// </summary>
    private void listViewFieldOperationFieldWorkFields_DoubleClick(object sender, EventArgs e)
    {
        if (listViewFieldOperationFieldWorkFields.SelectedItems.Count > 0)
        {
            var cropPlantingVrStruct = (CropPlantingVariableRateStatusStruct)listViewFieldOperationFieldWorkFields.SelectedItems[0].Tag; 
            var cropPlantingID = cropPlantingVrStruct.CropPlantingID;

            this._App.SaveNavigationState();
            this._App.NavigationState.CropPlantingID = cropPlantingID;
            this._App.Display_CropPlanting_View(nameof(CropPlanting_View_SubScreenType.VariableRateEditor));
        }      
    }

    /// <summary>
    /// Disposes the designer container only on an explicit dispose, then the base control.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Docks a 25-pixel header on top, with a 150-pixel titled panel on its left and the tool strip
    /// filling the rest. The checkbox list in details view fills the space below, and the filter
    /// button's image comes from the form's resources.
    /// </summary>
    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VariableRate_View2));
        this.listViewFieldOperationFieldWorkFields = new System.Windows.Forms.ListView();
        this.columnHeaderCropYear = new System.Windows.Forms.ColumnHeader();
        this.columnHeaderFieldName = new System.Windows.Forms.ColumnHeader();
        this.columnHeaderCrop = new System.Windows.Forms.ColumnHeader();
        this.columnHeaderStatus = new System.Windows.Forms.ColumnHeader();
        this.toolStrip1 = new System.Windows.Forms.ToolStrip();
        this.toolStripDropDownButtonFilter = new System.Windows.Forms.ToolStripDropDownButton();
        this.openFieldworkWorkOrdersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.allFieldsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripComboBoxCropYear = new System.Windows.Forms.ToolStripComboBox();
        this.panelHeader = new System.Windows.Forms.Panel();
        this.panelHeaderLeft = new System.Windows.Forms.Panel();
        this.label1 = new System.Windows.Forms.Label();
        this.toolStrip1.SuspendLayout();
        this.panelHeader.SuspendLayout();
        this.panelHeaderLeft.SuspendLayout();
        this.SuspendLayout();
        // 
        // listViewFieldOperationFieldWorkFields
        // 
        this.listViewFieldOperationFieldWorkFields.CheckBoxes = true;
        this.listViewFieldOperationFieldWorkFields.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderCropYear,
            this.columnHeaderFieldName,
            this.columnHeaderCrop,
            this.columnHeaderStatus});
        this.listViewFieldOperationFieldWorkFields.Dock = System.Windows.Forms.DockStyle.Fill;
        this.listViewFieldOperationFieldWorkFields.FullRowSelect = true;
        this.listViewFieldOperationFieldWorkFields.HideSelection = false;
        this.listViewFieldOperationFieldWorkFields.Location = new System.Drawing.Point(0, 25);
        this.listViewFieldOperationFieldWorkFields.Name = "listViewFieldOperationFieldWorkFields";
        this.listViewFieldOperationFieldWorkFields.Size = new System.Drawing.Size(951, 523);
        this.listViewFieldOperationFieldWorkFields.TabIndex = 1;
        this.listViewFieldOperationFieldWorkFields.UseCompatibleStateImageBehavior = false;
        this.listViewFieldOperationFieldWorkFields.View = System.Windows.Forms.View.Details;
        this.listViewFieldOperationFieldWorkFields.DoubleClick += new System.EventHandler(this.listViewFieldOperationFieldWorkFields_DoubleClick);
        // 
        // columnHeaderCropYear
        // 
        this.columnHeaderCropYear.Text = "Year";
        // 
        // columnHeaderFieldName
        // 
        this.columnHeaderFieldName.Text = "Field";
        this.columnHeaderFieldName.Width = 200;
        // 
        // columnHeaderCrop
        // 
        this.columnHeaderCrop.Text = "Crop";
        this.columnHeaderCrop.Width = 200;
        // 
        // columnHeaderStatus
        // 
        this.columnHeaderStatus.Text = "Status";
        this.columnHeaderStatus.Width = 200;
        // 
        // toolStrip1
        // 
        this.toolStrip1.Dock = System.Windows.Forms.DockStyle.Fill;
        this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
        this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripDropDownButtonFilter,
            this.toolStripComboBoxCropYear});
        this.toolStrip1.Location = new System.Drawing.Point(150, 0);
        this.toolStrip1.Name = "toolStrip1";
        this.toolStrip1.Size = new System.Drawing.Size(801, 25);
        this.toolStrip1.TabIndex = 0;
        this.toolStrip1.Text = "toolStrip1";
        // 
        // toolStripDropDownButtonFilter
        // 
        this.toolStripDropDownButtonFilter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.toolStripDropDownButtonFilter.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openFieldworkWorkOrdersToolStripMenuItem,
            this.allFieldsToolStripMenuItem});
        this.toolStripDropDownButtonFilter.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDropDownButtonFilter.Image")));
        this.toolStripDropDownButtonFilter.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.toolStripDropDownButtonFilter.Name = "toolStripDropDownButtonFilter";
        this.toolStripDropDownButtonFilter.Size = new System.Drawing.Size(45, 22);
        this.toolStripDropDownButtonFilter.Text = "View";
        this.toolStripDropDownButtonFilter.Click += new System.EventHandler(this.toolStripDropDownButtonFilter_Click);
        // 
        // openFieldworkWorkOrdersToolStripMenuItem
        // 
        this.openFieldworkWorkOrdersToolStripMenuItem.Checked = true;
        this.openFieldworkWorkOrdersToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
        this.openFieldworkWorkOrdersToolStripMenuItem.Name = "openFieldworkWorkOrdersToolStripMenuItem";
        this.openFieldworkWorkOrdersToolStripMenuItem.Size = new System.Drawing.Size(196, 22);
        this.openFieldworkWorkOrdersToolStripMenuItem.Text = "Unvariablerateed Fields";
        this.openFieldworkWorkOrdersToolStripMenuItem.Click += new System.EventHandler(this.unfieldoperationfieldworkedFieldsToolStripMenuItem_Click);
        // 
        // allFieldsToolStripMenuItem
        // 
        this.allFieldsToolStripMenuItem.Name = "allFieldsToolStripMenuItem";
        this.allFieldsToolStripMenuItem.Size = new System.Drawing.Size(196, 22);
        this.allFieldsToolStripMenuItem.Text = "All Fields";
        this.allFieldsToolStripMenuItem.Click += new System.EventHandler(this.allFieldsToolStripMenuItem_Click);
        // 
        // toolStripComboBoxCropYear
        // 
        this.toolStripComboBoxCropYear.Name = "toolStripComboBoxCropYear";
        this.toolStripComboBoxCropYear.Size = new System.Drawing.Size(121, 25);
        this.toolStripComboBoxCropYear.SelectedIndexChanged += new System.EventHandler(this.toolStripComboBoxCropYear_SelectedIndexChanged);
        // 
        // panelHeader
        // 
        this.panelHeader.Controls.Add(this.toolStrip1);
        this.panelHeader.Controls.Add(this.panelHeaderLeft);
        this.panelHeader.Dock = System.Windows.Forms.DockStyle.Top;
        this.panelHeader.Location = new System.Drawing.Point(0, 0);
        this.panelHeader.Name = "panelHeader";
        this.panelHeader.Size = new System.Drawing.Size(951, 25);
        this.panelHeader.TabIndex = 1;
        // 
        // panelHeaderLeft
        // 
        this.panelHeaderLeft.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(43)))), ((int)(((byte)(60)))), ((int)(((byte)(89)))));
        this.panelHeaderLeft.Controls.Add(this.label1);
        this.panelHeaderLeft.Dock = System.Windows.Forms.DockStyle.Left;
        this.panelHeaderLeft.Location = new System.Drawing.Point(0, 0);
        this.panelHeaderLeft.Name = "panelHeaderLeft";
        this.panelHeaderLeft.Size = new System.Drawing.Size(150, 25);
        this.panelHeaderLeft.TabIndex = 0;
        // 
        // label1
        // 
        this.label1.AutoSize = true;
        this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.label1.ForeColor = System.Drawing.Color.White;
        this.label1.Location = new System.Drawing.Point(4, 4);
        this.label1.Name = "label1";
        this.label1.Size = new System.Drawing.Size(84, 13);
        this.label1.TabIndex = 0;
        this.label1.Text = "Variable Rate";
        // 
        // VariableRate_View2
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.listViewFieldOperationFieldWorkFields);
        this.Controls.Add(this.panelHeader);
        this.Name = "VariableRate_View2";
        this.Size = new System.Drawing.Size(951, 548);
        this.toolStrip1.ResumeLayout(false);
        this.toolStrip1.PerformLayout();
        this.panelHeader.ResumeLayout(false);
        this.panelHeader.PerformLayout();
        this.panelHeaderLeft.ResumeLayout(false);
        this.panelHeaderLeft.PerformLayout();
        this.ResumeLayout(false);

    }
}

/// <summary>
/// A repeatable row model for a field work order. Its string fields start empty rather than null.
/// The base class reports SprayWorkOrderRow as its control type but supplies no control instance.
/// </summary>
public class FieldWorkOrderItem : CropRecordsRepeater.IRepeatableObject
{
    private string _FieldName = "";              
    private string _CropAndVarietyPlantedString = "";
    private string _Priority = "";
    private string _Window = "";

    CropRecordsClientDB.FieldWorkOrder _FieldWorkOrder;
    bool _Selected = false;

    private string _LandLocation = "";
    private string _Acres = "";
    public string Acres
    {
        get
        {
            return _Acres;
        }
        set
        {
            _Acres = value;
        }
    }
    public string FieldName
    {
        get
        {
            return _FieldName;
        }
        set
        {
            _FieldName = value;
        }
    }
    public string CropAndVarietyPlantedString
    {
        get
        {
            return _CropAndVarietyPlantedString;
        }
        set
        {
            _CropAndVarietyPlantedString = value;
        }
    }
    public string Priority
    {
        get
        {
            return _Priority;
        }
        set
        {
            _Priority = value;
        }
    }
    public string Window
    {
        get
        {
            return _Window;
        }
        set
        {
            _Window = value;
        }
    }
    public CropRecordsClientDB.FieldWorkOrder FieldWorkOrder
    {
        get
        {
            return _FieldWorkOrder;
        }
        set
        {
            _FieldWorkOrder = value;
        }
    }
    public string LandLocation
    {
        get
        {
            return _LandLocation;
        }
        set
        {
            _LandLocation = value;
        }
    }
    public virtual CropRecordsRepeater.RepeaterRow RepeatableUserControl
    {
        get
        {
            // Returning null here leaves creating the row to subclasses such as
            // SprayWorkOrderItem.
            return null;
        }
    }
    public virtual Type UserControlType
    {
        get
        {
            return typeof(SprayWorkOrderRow);
        }
    }
    public bool Selected
    {
        get
        {
            return _Selected;
        }
        set
        {
            _Selected = value;
        }
    }
}
/// <summary>
/// Adds a list of product-and-rate lines to the base row and supplies an actual SprayWorkOrderRow.
/// </summary>
internal class SprayWorkOrderItem : FieldWorkOrderItem
{
    /// <summary>
    /// Starts as an empty list, so callers can add to it without a null check unless the setter
    /// replaces it.
    /// </summary>
    private List<string> _ProductsAndRates = new List<string>();
    public List<string> ProductsAndRates
    {
        get
        {
            return _ProductsAndRates;
        }
        set
        {
            _ProductsAndRates = value;
        }
    }
    public override CropRecordsRepeater.RepeaterRow RepeatableUserControl
    {
        get
        {
            // Each read builds a new row control, so callers should read this once per row.
            return new SprayWorkOrderRow();
        }
    }
    public override Type UserControlType
    {
        get
        {
            return typeof(SprayWorkOrderRow);
        }
    }
}
/// <summary>
/// One product line of a work order, with text fields that start empty and a SortOrder that
/// defaults to 0.
/// </summary>
internal class FieldWorkOrderProductItem
{
    internal long SortOrder;
    internal string Herbicide = "";
    internal string Rate = "";
    internal string Notes = "";
    internal string TotalQuantityOfProduct = "";
    internal string HoursRainfast = "";
    internal string HerbicideGroup = "";
}
