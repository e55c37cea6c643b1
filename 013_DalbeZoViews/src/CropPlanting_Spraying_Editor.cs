/*
 * Shows one crop planting: its acres, crop year and variety rates in the top panel, and its spray
 * work orders in a grouped list below. SetAPP stores the app object and calls RefreshData, which
 * reloads everything from the planting id held in the app's navigation state. Each handler that
 * switches screens calls SaveNavigationState first. Work orders are grouped as Open, Completed or
 * Cancelled, and rows alternate background color within each group through three toggle fields
 * that keep their value across refreshes. Delete and Cancel act on the work order tagged on the
 * first selected row and then call RefreshData.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CropRecordsClientDB;
using DalbeZo.Properties;

namespace DalbeZo.Views;

/// <summary>
///     Summary description for CropPlanting_Spraying_Editor.
/// </summary>
public class CropPlanting_Spraying_Editor : CropPlanting_UserControl
{
    /// <summary>
    /// Light gray used for alternate stripes; all three group colors start from it, so the first
    /// toggle in each group returns white.
    /// </summary>
    private static Color _AlternateRowColor = Color.FromArgb(247, 247, 247);
    /// <summary>
    /// Set by SetAPP; RefreshData and every event handler dereference it, so SetAPP must run before
    /// any of them.
    /// </summary>
    private CropRecordsApp _App;

    /// <summary>
    /// Last stripe color given out in the Open group; RefreshData does not reset it, so a new
    /// refresh continues from whatever color the previous one ended on.
    /// </summary>
    private Color _OpenGroupColor = _AlternateRowColor;
    private Color _CompletedGroupColor = _AlternateRowColor;
    private Color _CancelledGroupColor = _AlternateRowColor;

    /// <summary>
    ///     Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components;

    private SplitContainer splitContainerTopBottom;
    private Label labelSprayWorkOrders;
    private ToolStrip toolStrip1;
    private ToolStripButton toolStripButtonAddSprayWorkOrder;
    private ToolStripButton toolStripButtonDeleteSprayWorkOrder;
    private Label label1;
    private ListView listViewCropVarieties;
    private ColumnHeader columnHeaderCrop;
    private ColumnHeader columnHeaderRate;
    private Label labelCropVarieties;
    private TextBox textBoxAcres;
    private Label labelAcres;
    private Button buttonEditCrop;
    private Label labelCropYear;
    private ToolStripButton toolStripButtonEditSprayWorkOrder;
    private AdvancedDataGridView.TreeGridColumn ColumnWorkOrderDate;
    private DataGridViewTextBoxColumn ColumnWorkOrderStatus;
    private DataGridViewTextBoxColumn ColumnCreatedBy;
    private DataGridViewTextBoxColumn ColumnWindow;
    private DataGridViewTextBoxColumn ColumnProduct;
    private DataGridViewTextBoxColumn ColumnRate;
    private DataGridViewTextBoxColumn ColumnTotalRequired;
    private DataGridViewTextBoxColumn ColumnNote;
    private ListView listViewSprayWorkOrders;
    private ColumnHeader columnHeaderWorkOrderDate;
    private ColumnHeader columnHeaderStatus;
    private ColumnHeader columnHeaderCreatedBy;
    private ColumnHeader columnHeaderWindow;
    private ColumnHeader columnHeaderProduct;
    private ColumnHeader columnHeaderRecommendedRate;
    private ColumnHeader columnHeaderTotalProduct;
    private ColumnHeader columnHeaderNotes;
    private ColumnHeader columnHeaderAcres;
    private ColumnHeader columnHeaderPriority;
    private ToolStripButton toolStripButtonCancelSprayWorkOrder;

    public CropPlanting_Spraying_Editor()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Assigning the app triggers an immediate reload, so the view is filled as soon as the host
    /// hands it over.
    /// </summary>
    public override void SetAPP(CropRecordsApp App)
    {
        _App = App;
        RefreshData();
    }

    public override bool UpButtonPressed()
    {
        _App.SaveNavigationState();
        _App.Display_SprayFields_View();
        return true;
    }

    /// <summary>
    /// Flips the Open stripe between white and the alternate color and returns the new value;
    /// starting from gray, calls return white, gray, white, and so on in the order rows are added.
    /// </summary>
    private Color ToggleOpenGroupColor()
    {
        if (_OpenGroupColor == Color.White)
        {
            _OpenGroupColor = _AlternateRowColor;
        }
        else
        {
            _OpenGroupColor = Color.White;
        }
        
        return _OpenGroupColor;
    }
    
    private Color ToggleCompletedGroupColor()
    {
        if (_CompletedGroupColor == Color.White)
        {
            _CompletedGroupColor = _AlternateRowColor;
        }
        else
        {
            _CompletedGroupColor = Color.White;
        }
        
        return _CompletedGroupColor;
    }
    
    private Color ToggleCancelledGroupColor()
    {
        if (_CancelledGroupColor == Color.White)
        {
            _CancelledGroupColor = _AlternateRowColor;
        }
        else
        {
            _CancelledGroupColor = Color.White;
        }
        
        return _CancelledGroupColor;
    }
    
    /// <summary>
    /// Builds a CropPlanting from the navigation state's dbinfo and CropPlantingID, fills the
    /// header fields, clears both lists and their groups, then refills the varieties and the work
    /// orders.
    /// </summary>
    public override void RefreshData()
    {
        var _Databse = _App.NavigationState.dbinfo;
        var CropPlantingId = _App.NavigationState.CropPlantingID;

        var CropPlanting = new CropPlanting(_App.NavigationState.dbinfo, CropPlantingId);

        //clear data
        textBoxAcres.Text = CropPlanting.Acres.ToString();
        labelCropYear.Text = CropPlanting.CropYear.ToString();
        listViewCropVarieties.Items.Clear();
        listViewSprayWorkOrders.Items.Clear();
        listViewSprayWorkOrders.Groups.Clear();
        // Clearing the list drops any selection, so this also turns Edit, Delete and Cancel off
        // until SelectedIndexChanged turns them back on.
        EnableDisableControls(CropPlanting.ExistsInDatabase);


        //fill in crop varieties
        foreach (var CV in CropPlantingManager.Varieties(CropPlanting))
        {
            var CVName = CV.CropVariety.CropAndVarietyString;
            // The "0.#####" format keeps up to five decimals and drops trailing zeros, so a rate
            // of 1.50 shows as "1.5" followed by a space and RateUnit.
            var CVRate = CV.Rate.ToString("0.#####") + " " + CV.RateUnit;
            var lvi = new ListViewItem(CVName);
            lvi.Tag = CV;
            var Rate = new ListViewItem.ListViewSubItem();
            Rate.Text = CVRate;
            lvi.SubItems.Add(Rate);
            listViewCropVarieties.Items.Add(lvi);
        }
        
        // Groups are recreated on every refresh because Groups.Clear above removed the old ones;
        // the order they are added in is the order they are shown: Open, Completed, Cancelled.
        var openGroup = new ListViewGroup("Open");
        var completedGrop = new ListViewGroup("Completed");
        var cancelledGroup = new ListViewGroup("Cancelled");

        //add groups to list view
        listViewSprayWorkOrders.Groups.Add(openGroup);
        listViewSprayWorkOrders.Groups.Add(completedGrop);
        listViewSprayWorkOrders.Groups.Add(cancelledGroup);

        listViewSprayWorkOrders.Items.Clear();
        //fill in spray work orders, one extra row for each additional product

        foreach (var FWO in CropPlantingManager.FieldWorkOrdersWithSpray(CropPlanting))
        {
            var FWOColor = Color.White;
            //process date into local
            var UniversalDate = FWO.WorkOrderDate;
            // ToLocalTime leaves a value whose Kind is Local unchanged and treats an Unspecified
            // value as UTC before the long date is formatted.
            UniversalDate = UniversalDate.ToLocalTime();
            var cOn = UniversalDate.ToLongDateString();
           
            //processed created by name
            var cBy = FWO.FarmContact.Contact.FullName;
            var Window = FWO.WindowText;
            // Shows up to three decimals, e.g. 12.5 acres becomes "12.5" and 40 becomes "40".
            var Acres = FWO.Acres.ToString("0.###");

            var Product = "";
            var Rate = "";
            var TotalProduct = "";
            var Note = "";

            var priority = FWO.PriorityString;

            // Only the first product goes on the work order's main row; each further product gets
            // its own row further down.
            var fieldWorkProducts = FieldWorkOrder_Manager.FieldWorkOrderProducts(FWO);

            if (fieldWorkProducts.Count > 0)
            {
                var fieldProduct = fieldWorkProducts[0];

                Product = fieldProduct.HerbicideName;
                Rate = fieldProduct.Rate + " " + fieldProduct.RateType;
                TotalProduct = fieldProduct.TotalQuantityOfProduct.ToString() + " " + fieldProduct.TotalQuantityUnit;
                Note = fieldProduct.Notes;
            }

            // The status text reflects completion only; CompletedWithChanges is checked last, so
            // it wins when both completion flags are set, and cancelled orders show "Open" here
            // while their group shows the cancellation.
            var dStatus = "Open";
            
            if (FWO.Completed)
            {
                dStatus = "Complete";
            }

            if (FWO.CompletedWithChanges)
            {
                dStatus = "Completed With Changes";
            }

            // Sub-items must be added in column order: date, priority, status, created by, window,
            // acres, product, rate, total, notes.
            var item = new ListViewItem(cOn);
            item.SubItems.Add(new ListViewItem.ListViewSubItem(item, priority));
            item.SubItems.Add(new ListViewItem.ListViewSubItem(item, dStatus));
            item.SubItems.Add(new ListViewItem.ListViewSubItem(item, cBy));
            item.SubItems.Add(new ListViewItem.ListViewSubItem(item, Window));
            item.SubItems.Add(new ListViewItem.ListViewSubItem(item, Acres));
            item.SubItems.Add(new ListViewItem.ListViewSubItem(item, Product));
            item.SubItems.Add(new ListViewItem.ListViewSubItem(item, Rate));
            item.SubItems.Add(new ListViewItem.ListViewSubItem(item, TotalProduct));
            item.SubItems.Add(new ListViewItem.ListViewSubItem(item, Note));

            item.Tag = FWO;

            // Completion is tested before cancellation, so an order that is both completed and
            // cancelled is placed in the Completed group.
            if (FWO.Completed | FWO.CompletedWithChanges)
            {
                item.Group = completedGrop;
                FWOColor = ToggleCompletedGroupColor();
            }
            else if (FWO.CancelledByConsultant | FWO.CancelledByFarmer)
            {
                item.Group = cancelledGroup;
                FWOColor = ToggleCancelledGroupColor();
            }
            else
            {
                item.Group = openGroup;
                FWOColor = ToggleOpenGroupColor();
            }

            // The same color is reused for the extra product rows, so a multi-product order forms
            // one stripe and the toggle advances once per order.
            item.BackColor = FWOColor;

            listViewSprayWorkOrders.Items.Add(item);

            // For an order with three products this adds two more rows, each with the first five
            // columns blank and products two and three filled in.
            if (fieldWorkProducts.Count > 1)
            {
                for (var i = 1; i < fieldWorkProducts.Count; i++)
                {
                    var fieldProduct = fieldWorkProducts[i];
                    Product = fieldProduct.HerbicideName;
                    Rate = fieldProduct.Rate + " " + fieldProduct.RateType;
                    TotalProduct = fieldProduct.TotalQuantityOfProduct.ToString() + " " + fieldProduct.TotalQuantityUnit;
                    Note = fieldProduct.Notes;

                    var subItem = new ListViewItem("");
                    subItem.SubItems.Add(new ListViewItem.ListViewSubItem(subItem, "")); //priority
                    subItem.SubItems.Add(new ListViewItem.ListViewSubItem(subItem, "")); //status
                    subItem.SubItems.Add(new ListViewItem.ListViewSubItem(subItem, "")); //cBy
                    subItem.SubItems.Add(new ListViewItem.ListViewSubItem(subItem, "")); //Window
                    subItem.SubItems.Add(new ListViewItem.ListViewSubItem(subItem, "")); //Acres
                    subItem.SubItems.Add(new ListViewItem.ListViewSubItem(subItem, Product));
                    subItem.SubItems.Add(new ListViewItem.ListViewSubItem(subItem, Rate));
                    subItem.SubItems.Add(new ListViewItem.ListViewSubItem(subItem, TotalProduct));
                    subItem.SubItems.Add(new ListViewItem.ListViewSubItem(subItem, Note));

                    // Extra rows carry the same work order, so selecting any of them edits,
                    // deletes or cancels that order.
                    subItem.Tag = FWO;

                    if (FWO.Completed | FWO.CompletedWithChanges)
                    {
                        subItem.Group = completedGrop;
                    }
                    else if (FWO.CancelledByConsultant | FWO.CancelledByFarmer)
                    {
                        subItem.Group = cancelledGroup;
                    }
                    else
                    {
                        subItem.Group = openGroup;
                    }
                    
                    subItem.BackColor = FWOColor;

                    listViewSprayWorkOrders.Items.Add(subItem);
                }
            }
        }
    }

    /// <summary>
    /// Enable controls the crop button, the add button and both lists; Edit, Delete and Cancel
    /// always start disabled whatever the argument is.
    /// </summary>
    private void EnableDisableControls(bool Enable)
    {
        buttonEditCrop.Enabled = Enable;
        toolStripButtonAddSprayWorkOrder.Enabled = Enable;
        toolStripButtonEditSprayWorkOrder.Enabled = false;
        toolStripButtonDeleteSprayWorkOrder.Enabled = false;
        toolStripButtonCancelSprayWorkOrder.Enabled = false;
        listViewCropVarieties.Enabled = Enable;
        listViewSprayWorkOrders.Enabled = Enable;
    }

    private void buttonEditCrop_Click(object sender, EventArgs e)
    {
        _App.SaveNavigationState();
        _App.Display_CropPlanting_View(CropPlanting_View_SubScreenType.EditCrop.ToString());
    }

    private void toolStripButtonAddSprayWorkOrder_Click(object sender, EventArgs e)
    {
        _App.SaveNavigationState();
        _App.Display_CropPlanting_View(CropPlanting_View_SubScreenType.NewSprayWorkOrder.ToString());
    }

    /// <summary>
    /// Uses the Tag of the first selected row and writes its FieldWorkOrderID into the navigation
    /// state before switching to the EditSprayWorkOrder sub-screen; with nothing selected it does
    /// nothing.
    /// </summary>
    private void listViewSprayWorkOrders_DoubleClick(object sender, EventArgs e)
    {
        if (listViewSprayWorkOrders.SelectedItems.Count > 0)
        {
            var FieldWO = (FieldWorkOrder)listViewSprayWorkOrders.SelectedItems[0].Tag;
            _App.SaveNavigationState();
            _App.NavigationState.FieldWorkOrderID = FieldWO.FieldWorkOrderID;
            _App.Display_CropPlanting_View(CropPlanting_View_SubScreenType.EditSprayWorkOrder.ToString());
        }
    }

    private void toolStripButtonEditSprayWorkOrder_Click(object sender, EventArgs e)
    {
        // The Edit button shares the double-click path, including its no-selection check.
        listViewSprayWorkOrders_DoubleClick(sender, e);
    }

    #region //Crop Varieties

    private void listViewCropVarieties_DoubleClick(object sender, EventArgs e)
    {
        _App.SaveNavigationState();
        _App.Display_CropPlanting_View(CropPlanting_View_SubScreenType.EditCrop.ToString());
    }

    #endregion

    /// <summary>
    /// Calls Delete on the tagged work order, then RefreshData rebuilds both lists and resets the
    /// button states.
    /// </summary>
    private void toolStripButtonDeleteSprayWorkOrder_Click(object sender, EventArgs e)
    {
        if (listViewSprayWorkOrders.SelectedItems.Count > 0)
        {
            var Row = (FieldWorkOrder)listViewSprayWorkOrders.SelectedItems[0].Tag;
            Row.Delete();
            RefreshData();
        }
    }

    private void listViewSprayWorkOrders_SelectedIndexChanged(object sender, EventArgs e)
    {
        // All three row actions are enabled whenever at least one row is selected.
        toolStripButtonEditSprayWorkOrder.Enabled = listViewSprayWorkOrders.SelectedItems.Count > 0;
        toolStripButtonDeleteSprayWorkOrder.Enabled = listViewSprayWorkOrders.SelectedItems.Count > 0;
        toolStripButtonCancelSprayWorkOrder.Enabled = listViewSprayWorkOrders.SelectedItems.Count > 0;
    }

    /// <summary>
    /// Cancels as the farm contact stored in the navigation state; on success the lists are
    /// reloaded, and on failure a warning is shown and the list stays as it was.
    /// </summary>
    private void toolStripButtonCancelSprayWorkOrder_Click(object sender, EventArgs e)
    {
        if (listViewSprayWorkOrders.SelectedItems.Count > 0)
        {
            var fieldWO = (FieldWorkOrder)listViewSprayWorkOrders.SelectedItems[0].Tag;
            var FarmContactID = _App.NavigationState.FarmContactID;

            if (FieldWorkOrder_Manager.CancelByFarmContact(fieldWO, FarmContactID))
            {
                RefreshData();
            }
            else
            {
                MessageBox.Show(_App.MainForm, "Could not cancel spray work order", "Warning", MessageBoxButtons.OK);
            }
        }
    }

    /// <summary>
    ///     Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        // Only the designer container is disposed here; the child controls go through the base
        // class.
        if (disposing && components != null)
        {
            components.Dispose();
        }

        base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary>
    /// Builds a horizontal split container whose top panel stays fixed at a splitter distance of
    /// 200 and holds the crop header controls, while the bottom panel holds the toolbar and the
    /// work order list docked to fill it; this is also where the event handlers are wired.
    /// </summary>
    private void InitializeComponent()
    {
        splitContainerTopBottom = new SplitContainer();
        labelCropYear = new Label();
        buttonEditCrop = new Button();
        listViewCropVarieties = new ListView();
        columnHeaderCrop = new ColumnHeader();
        columnHeaderRate = new ColumnHeader();
        labelCropVarieties = new Label();
        textBoxAcres = new TextBox();
        labelAcres = new Label();
        label1 = new Label();
        labelSprayWorkOrders = new Label();
        listViewSprayWorkOrders = new ListView();
        columnHeaderWorkOrderDate = new ColumnHeader();
        columnHeaderPriority = new ColumnHeader();
        columnHeaderStatus = new ColumnHeader();
        columnHeaderCreatedBy = new ColumnHeader();
        columnHeaderWindow = new ColumnHeader();
        columnHeaderAcres = new ColumnHeader();
        columnHeaderProduct = new ColumnHeader();
        columnHeaderRecommendedRate = new ColumnHeader();
        columnHeaderTotalProduct = new ColumnHeader();
        columnHeaderNotes = new ColumnHeader();
        toolStrip1 = new ToolStrip();
        toolStripButtonAddSprayWorkOrder = new ToolStripButton();
        toolStripButtonEditSprayWorkOrder = new ToolStripButton();
        toolStripButtonDeleteSprayWorkOrder = new ToolStripButton();
        ColumnWorkOrderDate = new AdvancedDataGridView.TreeGridColumn();
        ColumnWorkOrderStatus = new DataGridViewTextBoxColumn();
        ColumnCreatedBy = new DataGridViewTextBoxColumn();
        ColumnWindow = new DataGridViewTextBoxColumn();
        ColumnProduct = new DataGridViewTextBoxColumn();
        ColumnRate = new DataGridViewTextBoxColumn();
        ColumnTotalRequired = new DataGridViewTextBoxColumn();
        ColumnNote = new DataGridViewTextBoxColumn();
        toolStripButtonCancelSprayWorkOrder = new ToolStripButton();
        ((System.ComponentModel.ISupportInitialize)splitContainerTopBottom).BeginInit();
        splitContainerTopBottom.Panel1.SuspendLayout();
        splitContainerTopBottom.Panel2.SuspendLayout();
        splitContainerTopBottom.SuspendLayout();
        toolStrip1.SuspendLayout();
        SuspendLayout();
        // 
        // splitContainerTopBottom
        // 
        splitContainerTopBottom.Dock = DockStyle.Fill;
        splitContainerTopBottom.FixedPanel = FixedPanel.Panel1;
        splitContainerTopBottom.IsSplitterFixed = true;
        splitContainerTopBottom.Location = new Point(0, 0);
        splitContainerTopBottom.Name = "splitContainerTopBottom";
        splitContainerTopBottom.Orientation = Orientation.Horizontal;
        // 
        // splitContainerTopBottom.Panel1
        // 
        splitContainerTopBottom.Panel1.Controls.Add(labelCropYear);
        splitContainerTopBottom.Panel1.Controls.Add(buttonEditCrop);
        splitContainerTopBottom.Panel1.Controls.Add(listViewCropVarieties);
        splitContainerTopBottom.Panel1.Controls.Add(labelCropVarieties);
        splitContainerTopBottom.Panel1.Controls.Add(textBoxAcres);
        splitContainerTopBottom.Panel1.Controls.Add(labelAcres);
        splitContainerTopBottom.Panel1.Controls.Add(label1);
        splitContainerTopBottom.Panel1.Controls.Add(labelSprayWorkOrders);
        // 
        // splitContainerTopBottom.Panel2
        // 
        splitContainerTopBottom.Panel2.Controls.Add(listViewSprayWorkOrders);
        splitContainerTopBottom.Panel2.Controls.Add(toolStrip1);
        splitContainerTopBottom.Size = new Size(1011, 589);
        splitContainerTopBottom.SplitterDistance = 200;
        splitContainerTopBottom.TabIndex = 0;
        // 
        // labelCropYear
        // 
        labelCropYear.AutoSize = true;
        labelCropYear.Location = new Point(71, 8);
        labelCropYear.Name = "labelCropYear";
        labelCropYear.Size = new Size(51, 13);
        labelCropYear.TabIndex = 7;
        labelCropYear.Text = "CropYear";
        // 
        // buttonEditCrop
        // 
        buttonEditCrop.Location = new Point(664, 13);
        buttonEditCrop.Name = "buttonEditCrop";
        buttonEditCrop.Size = new Size(75, 40);
        buttonEditCrop.TabIndex = 6;
        buttonEditCrop.Text = "Edit Crop Plan";
        buttonEditCrop.UseVisualStyleBackColor = true;
        buttonEditCrop.Click += buttonEditCrop_Click;
        // 
        // listViewCropVarieties
        // 
        listViewCropVarieties.Columns.AddRange(new[] { columnHeaderCrop, columnHeaderRate });
        listViewCropVarieties.FullRowSelect = true;
        listViewCropVarieties.Location = new Point(71, 65);
        listViewCropVarieties.Name = "listViewCropVarieties";
        listViewCropVarieties.Size = new Size(668, 112);
        listViewCropVarieties.TabIndex = 5;
        listViewCropVarieties.UseCompatibleStateImageBehavior = false;
        listViewCropVarieties.View = View.Details;
        listViewCropVarieties.DoubleClick += listViewCropVarieties_DoubleClick;
        // 
        // columnHeaderCrop
        // 
        columnHeaderCrop.Text = "Crop";
        columnHeaderCrop.Width = 160;
        // 
        // columnHeaderRate
        // 
        columnHeaderRate.Text = "Rate";
        columnHeaderRate.Width = 200;
        // 
        // labelCropVarieties
        // 
        labelCropVarieties.AutoSize = true;
        labelCropVarieties.Location = new Point(6, 65);
        labelCropVarieties.Name = "labelCropVarieties";
        labelCropVarieties.Size = new Size(47, 13);
        labelCropVarieties.TabIndex = 4;
        labelCropVarieties.Text = "Varieties";
        // 
        // textBoxAcres
        // 
        textBoxAcres.Location = new Point(71, 33);
        textBoxAcres.Name = "textBoxAcres";
        textBoxAcres.ReadOnly = true;
        textBoxAcres.Size = new Size(100, 20);
        textBoxAcres.TabIndex = 3;
        // 
        // labelAcres
        // 
        labelAcres.AutoSize = true;
        labelAcres.Location = new Point(6, 36);
        labelAcres.Name = "labelAcres";
        labelAcres.Size = new Size(34, 13);
        labelAcres.TabIndex = 2;
        labelAcres.Text = "Acres";
        // 
        // label1
        // 
        label1.AutoSize = true;
        label1.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
        label1.Location = new Point(3, 9);
        label1.Name = "label1";
        label1.Size = new Size(62, 13);
        label1.TabIndex = 1;
        label1.Text = "Crop Plan";
        // 
        // labelSprayWorkOrders
        // 
        labelSprayWorkOrders.AutoSize = true;
        labelSprayWorkOrders.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
        labelSprayWorkOrders.Location = new Point(3, 187);
        labelSprayWorkOrders.Name = "labelSprayWorkOrders";
        labelSprayWorkOrders.Size = new Size(69, 13);
        labelSprayWorkOrders.TabIndex = 0;
        labelSprayWorkOrders.Text = "Spray Jobs";
        // 
        // listViewSprayWorkOrders
        // 
        listViewSprayWorkOrders.Columns.AddRange(new[]
        {
            columnHeaderWorkOrderDate, columnHeaderPriority, columnHeaderStatus, columnHeaderCreatedBy,
            columnHeaderWindow, columnHeaderAcres, columnHeaderProduct, columnHeaderRecommendedRate,
            columnHeaderTotalProduct, columnHeaderNotes
        });
        listViewSprayWorkOrders.Dock = DockStyle.Fill;
        listViewSprayWorkOrders.FullRowSelect = true;
        listViewSprayWorkOrders.Location = new Point(0, 25);
        listViewSprayWorkOrders.Name = "listViewSprayWorkOrders";
        listViewSprayWorkOrders.Size = new Size(1011, 360);
        listViewSprayWorkOrders.TabIndex = 3;
        listViewSprayWorkOrders.UseCompatibleStateImageBehavior = false;
        listViewSprayWorkOrders.View = View.Details;
        listViewSprayWorkOrders.SelectedIndexChanged += listViewSprayWorkOrders_SelectedIndexChanged;
        listViewSprayWorkOrders.DoubleClick += listViewSprayWorkOrders_DoubleClick;
        // 
        // columnHeaderWorkOrderDate
        // 
        columnHeaderWorkOrderDate.Text = "Workorder Date";
        columnHeaderWorkOrderDate.Width = 150;
        // 
        // columnHeaderPriority
        // 
        columnHeaderPriority.Text = "Priority";
        columnHeaderPriority.Width = 80;
        // 
        // columnHeaderStatus
        // 
        columnHeaderStatus.Text = "Status";
        columnHeaderStatus.Width = 120;
        // 
        // columnHeaderCreatedBy
        // 
        columnHeaderCreatedBy.Text = "Created By";
        columnHeaderCreatedBy.Width = 100;
        // 
        // columnHeaderWindow
        // 
        columnHeaderWindow.Text = "Window";
        columnHeaderWindow.Width = 140;
        // 
        // columnHeaderAcres
        // 
        columnHeaderAcres.Text = "Acres";
        // 
        // columnHeaderProduct
        // 
        columnHeaderProduct.Text = "Product";
        columnHeaderProduct.Width = 120;
        // 
        // columnHeaderRecommendedRate
        // 
        columnHeaderRecommendedRate.Text = "Rate";
        columnHeaderRecommendedRate.Width = 120;
        // 
        // columnHeaderTotalProduct
        // 
        columnHeaderTotalProduct.Text = "Total Product";
        columnHeaderTotalProduct.Width = 100;
        // 
        // columnHeaderNotes
        // 
        columnHeaderNotes.Text = "Notes";
        columnHeaderNotes.Width = 160;
        // 
        // toolStrip1
        // 
        toolStrip1.GripStyle = ToolStripGripStyle.Hidden;
        toolStrip1.Items.AddRange(new ToolStripItem[]
        {
            toolStripButtonAddSprayWorkOrder, toolStripButtonEditSprayWorkOrder,
            toolStripButtonDeleteSprayWorkOrder, toolStripButtonCancelSprayWorkOrder
        });
        toolStrip1.Location = new Point(0, 0);
        toolStrip1.Name = "toolStrip1";
        toolStrip1.Size = new Size(1011, 25);
        toolStrip1.TabIndex = 0;
        toolStrip1.Text = "toolStrip1";
        // 
        // toolStripButtonAddSprayWorkOrder
        // 
        toolStripButtonAddSprayWorkOrder.Image = Resources.plus1;
        toolStripButtonAddSprayWorkOrder.ImageTransparentColor = Color.Magenta;
        toolStripButtonAddSprayWorkOrder.Name = "toolStripButtonAddSprayWorkOrder";
        toolStripButtonAddSprayWorkOrder.Size = new Size(76, 22);
        toolStripButtonAddSprayWorkOrder.Text = "Add New";
        toolStripButtonAddSprayWorkOrder.Click += toolStripButtonAddSprayWorkOrder_Click;
        // 
        // toolStripButtonEditSprayWorkOrder
        // 
        toolStripButtonEditSprayWorkOrder.Image = Resources.EditText1;
        toolStripButtonEditSprayWorkOrder.ImageTransparentColor = Color.Magenta;
        toolStripButtonEditSprayWorkOrder.Name = "toolStripButtonEditSprayWorkOrder";
        toolStripButtonEditSprayWorkOrder.Size = new Size(47, 22);
        toolStripButtonEditSprayWorkOrder.Text = "Edit";
        toolStripButtonEditSprayWorkOrder.Click += toolStripButtonEditSprayWorkOrder_Click;
        // 
        // toolStripButtonDeleteSprayWorkOrder
        // 
        toolStripButtonDeleteSprayWorkOrder.Image = Resources.cross;
        toolStripButtonDeleteSprayWorkOrder.ImageTransparentColor = Color.Magenta;
        toolStripButtonDeleteSprayWorkOrder.Name = "toolStripButtonDeleteSprayWorkOrder";
        toolStripButtonDeleteSprayWorkOrder.Size = new Size(60, 22);
        toolStripButtonDeleteSprayWorkOrder.Text = "Delete";
        toolStripButtonDeleteSprayWorkOrder.Click += toolStripButtonDeleteSprayWorkOrder_Click;
        // 
        // ColumnWorkOrderDate
        // 
        ColumnWorkOrderDate.DefaultNodeImage = null;
        ColumnWorkOrderDate.HeaderText = "Workorder Date";
        ColumnWorkOrderDate.Name = "ColumnWorkOrderDate";
        ColumnWorkOrderDate.SortMode = DataGridViewColumnSortMode.NotSortable;
        ColumnWorkOrderDate.Width = 130;
        // 
        // ColumnWorkOrderStatus
        // 
        ColumnWorkOrderStatus.HeaderText = "Status";
        ColumnWorkOrderStatus.Name = "ColumnWorkOrderStatus";
        ColumnWorkOrderStatus.ReadOnly = true;
        ColumnWorkOrderStatus.SortMode = DataGridViewColumnSortMode.NotSortable;
        // 
        // ColumnCreatedBy
        // 
        ColumnCreatedBy.HeaderText = "Created By";
        ColumnCreatedBy.Name = "ColumnCreatedBy";
        ColumnCreatedBy.ReadOnly = true;
        ColumnCreatedBy.SortMode = DataGridViewColumnSortMode.NotSortable;
        // 
        // ColumnWindow
        // 
        ColumnWindow.HeaderText = "Window";
        ColumnWindow.Name = "ColumnWindow";
        ColumnWindow.ReadOnly = true;
        ColumnWindow.SortMode = DataGridViewColumnSortMode.NotSortable;
        // 
        // ColumnProduct
        // 
        ColumnProduct.HeaderText = "Product";
        ColumnProduct.Name = "ColumnProduct";
        ColumnProduct.ReadOnly = true;
        ColumnProduct.SortMode = DataGridViewColumnSortMode.NotSortable;
        // 
        // ColumnRate
        // 
        ColumnRate.HeaderText = "Rate";
        ColumnRate.Name = "ColumnRate";
        ColumnRate.ReadOnly = true;
        ColumnRate.SortMode = DataGridViewColumnSortMode.NotSortable;
        // 
        // ColumnTotalRequired
        // 
        ColumnTotalRequired.HeaderText = "TotalRequired";
        ColumnTotalRequired.Name = "ColumnTotalRequired";
        ColumnTotalRequired.ReadOnly = true;
        ColumnTotalRequired.SortMode = DataGridViewColumnSortMode.NotSortable;
        // 
        // ColumnNote
        // 
        ColumnNote.HeaderText = "Note";
        ColumnNote.Name = "ColumnNote";
        ColumnNote.ReadOnly = true;
        ColumnNote.SortMode = DataGridViewColumnSortMode.NotSortable;
        // 
        // toolStripButtonCancelSprayWorkOrder
        // 
        toolStripButtonCancelSprayWorkOrder.Image = Resources.cross;
        toolStripButtonCancelSprayWorkOrder.ImageTransparentColor = Color.Magenta;
        toolStripButtonCancelSprayWorkOrder.Name = "toolStripButtonCancelSprayWorkOrder";
        toolStripButtonCancelSprayWorkOrder.Size = new Size(63, 22);
        toolStripButtonCancelSprayWorkOrder.Text = "Cancel";
        toolStripButtonCancelSprayWorkOrder.Click += toolStripButtonCancelSprayWorkOrder_Click;
        // 
        // CropPlanting_Spraying_Editor
        // 
        AutoScaleDimensions = new SizeF(6f, 13f);
        AutoScaleMode = AutoScaleMode.Font;
        Controls.Add(splitContainerTopBottom);
        Name = "CropPlanting_Spraying_Editor";
        Size = new Size(1011, 589);
        splitContainerTopBottom.Panel1.ResumeLayout(false);
        splitContainerTopBottom.Panel1.PerformLayout();
        splitContainerTopBottom.Panel2.ResumeLayout(false);
        splitContainerTopBottom.Panel2.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)splitContainerTopBottom).EndInit();
        splitContainerTopBottom.ResumeLayout(false);
        toolStrip1.ResumeLayout(false);
        toolStrip1.PerformLayout();
        ResumeLayout(false);
    }

    #endregion
}
