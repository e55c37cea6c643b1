/*
 * Shows the fertilizer side of one crop planting: a summary of the planting's acres, crop year and
 * seeded varieties on top, and below it a list of the field work orders that carry fertilizer,
 * grouped by status. SetAPP stores the application object and fills both lists through
 * RefreshData, which reloads the planting each time from the ID held in the app's NavigationState.
 * Each button and double-click saves the navigation state and asks the app to show another view or
 * sub-screen, except Delete, which removes a work order and rebuilds the lists in place. Row
 * shading per group is kept in four color fields that persist between refreshes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CropRecordsClientDB;

namespace DalbeZo.Views
{
    public class CropPlanting_Fertilizing_Editor : CropPlanting_UserControl
    {
        /// <summary>
        /// Light gray used with white to band rows inside a status group.
        /// </summary>
        static Color AlternateRowColor = Color.FromArgb(247, 247, 247);

        /// <summary>
        /// Set only by SetAPP; every handler and RefreshData dereference it, so SetAPP has to run
        /// before the control is used.
        /// </summary>
        private CropRecordsApp _App;

        private IContainer components = null;
        private SplitContainer splitContainerTopBottom;
        private Label labelFertilizerWorkOrders;
        private ToolStrip toolStrip1;
        private ToolStripButton toolStripButtonAddFertilizerWorkOrder;
        private ToolStripButton toolStripButtonDeleteFertilizerWorkOrder;
        private Label label1;
        private ListView listViewCropVarieties;
        private ColumnHeader columnHeaderCrop;
        private ColumnHeader columnHeaderRate;
        private Label labelCropVarieties;
        private TextBox textBoxAcres;
        private Label labelAcres;
        private Button buttonEditCrop;
        private Label labelCropYear;
        private ToolStripButton toolStripButtonEditFertilizerWorkOrder;
        private AdvancedDataGridView.TreeGridColumn ColumnWorkOrderDate;
        private DataGridViewTextBoxColumn ColumnWorkOrderStatus;
        private DataGridViewTextBoxColumn ColumnCreatedBy;
        private DataGridViewTextBoxColumn ColumnWindow;
        private DataGridViewTextBoxColumn ColumnProduct;
        private DataGridViewTextBoxColumn ColumnRate;
        private DataGridViewTextBoxColumn ColumnTotalRequired;
        private DataGridViewTextBoxColumn ColumnNote;
        private ListView listViewFertilizerWorkOrders;
        private ColumnHeader columnHeaderWorkOrderDate;
        private ColumnHeader columnHeaderStatus;
        private ColumnHeader columnHeaderCreatedBy;
        private ColumnHeader columnHeaderWindow;
        private ColumnHeader columnHeaderProduct;
        private ColumnHeader columnHeaderRecommendedRate;
        private ColumnHeader columnHeaderTotalProduct;
        private ColumnHeader columnHeaderType;
        private ColumnHeader columnHeaderAcres;

        /// <summary>
        /// Current shade of each status group; each toggle method flips its field and returns the
        /// new value for the next row. These fields are not reset in RefreshData, so a refresh
        /// continues banding from where the last one stopped.
        /// </summary>
        private Color _PlannedGroupColor = AlternateRowColor;
        private Color _ApprovedGroupColor = AlternateRowColor;
        private Color _CompletedGroupColor = AlternateRowColor;
        private Color _CancelledGroupColor = AlternateRowColor;

        public CropPlanting_Fertilizing_Editor()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Stores the app first because RefreshData reads the planting ID from its NavigationState.
        /// </summary>
        public override void SetAPP(CropRecordsApp App)
        {
            _App = App;

            RefreshData();
        }

        /// <summary>
        /// Saves the state, switches to the fertilize-fields view and returns true.
        /// </summary>
        public override bool UpButtonPressed()
        {
            _App.SaveNavigationState();
            _App.Display_FertilizeFields_View();
            return true;
        }

        /// <summary>
        /// Starting from the gray initial value, successive planned rows get White, gray, White,
        /// and so on; for example the third planned row comes back White.
        /// </summary>
        private Color TogglePlannedGroupColor()
        {
            if (_PlannedGroupColor == Color.White)
                _PlannedGroupColor = AlternateRowColor;
            else
                _PlannedGroupColor = Color.White;
            return _PlannedGroupColor;
        }
        /// <summary>
        /// Same alternation as the planned group, applied to approved rows.
        /// </summary>
        private Color ToggleApprovedGroupColor()
        {
            if (_ApprovedGroupColor == Color.White)
                _ApprovedGroupColor = AlternateRowColor;
            else
                _ApprovedGroupColor = Color.White;
            return _ApprovedGroupColor;
        }
        private Color ToggleCompletedGroupColor()
        {
            if (_CompletedGroupColor == Color.White)
                _CompletedGroupColor = Color.White;
            else
                _CompletedGroupColor = Color.White;
            return _CompletedGroupColor;
        }
        private Color ToggleCancelledGroupColor()
        {
            if (_CancelledGroupColor == Color.White)
                _CancelledGroupColor = Color.White;
            else
                _CancelledGroupColor = Color.White;
            return _CancelledGroupColor;
        }

        /// <summary>
        /// Rebuilds both lists from the database: varieties of the planting in the top list, then
        /// one main row per fertilizer work order plus one extra row for each product after its
        /// first.
        /// </summary>
        public override void RefreshData()
        {
            DBInfo Info = _App.NavigationState.dbinfo;
            Guid CropPlantingID = _App.NavigationState.CropPlantingID;
            // The planting is loaded fresh from NavigationState.CropPlantingID on every call, so
            // changes made on other screens show up here.
            CropPlanting Planting = new CropPlanting(_App.NavigationState.dbinfo, CropPlantingID);

            textBoxAcres.Text = Planting.Acres.ToString();
            labelCropYear.Text = Planting.CropYear.ToString();

            listViewCropVarieties.Items.Clear();
            foreach (CropPlantingVariety variety in CropPlantingManager.Varieties(Planting))
            {
                string Crop = variety.CropVariety.CropAndVarietyString;
                // The "0.#####" format drops trailing zeros and rounds to five decimals: 2.50
                // becomes "2.5", 0.1234567 becomes "0.12346"; the unit follows after a space.
                string Rate = variety.Rate.ToString("0.#####") + " " + variety.RateUnit;

                ListViewItem Item = new ListViewItem(Crop);
                // The variety object rides on the item, though the double-click handler for this
                // list does not read it.
                Item.Tag = variety;

                ListViewItem.ListViewSubItem Subitem = new ListViewItem.ListViewSubItem();
                Subitem.Text = Rate;
                Item.SubItems.Add(Subitem);

                listViewCropVarieties.Items.Add(Item);
            }

            // Groups are cleared along with items because new group objects are created below on
            // each call; items must point at groups that belong to this list.
            listViewFertilizerWorkOrders.Items.Clear();
            listViewFertilizerWorkOrders.Groups.Clear();

            // "Set Grouping"
            ListViewGroup PlannedGroup = new ListViewGroup("Planned");
            ListViewGroup ApprovedGroup = new ListViewGroup("Approved");
            ListViewGroup CompletedGroup = new ListViewGroup("Completed");
            ListViewGroup CancelledGroup = new ListViewGroup("Cancelled");

            // Adding the groups in this order fixes the display order Planned, Approved,
            // Completed, Cancelled.
            listViewFertilizerWorkOrders.Groups.Add(PlannedGroup);
            listViewFertilizerWorkOrders.Groups.Add(ApprovedGroup);
            listViewFertilizerWorkOrders.Groups.Add(CompletedGroup);
            listViewFertilizerWorkOrders.Groups.Add(CancelledGroup);

            listViewFertilizerWorkOrders.Items.Clear();
            foreach (FieldWorkOrder fieldWorkOrder in CropRecordsClientDB.CropPlantingManager.FieldWorkOrdersWithFertilizer(Planting))
            {
                Color RowColor = Color.White;

                // The stored date is converted to local time before formatting, so the shown day
                // follows the machine's time zone.
                string FormattedDate = fieldWorkOrder.WorkOrderDate.ToLocalTime().ToLongDateString();
                string Status = "Planned";
                // First match wins: Completed, then CompletedWithChanges, then either cancel flag,
                // then either approve flag. An order both approved and cancelled therefore shows
                // "Cancelled".
                if (fieldWorkOrder.Completed)
                    Status = "Complete";
                else if (fieldWorkOrder.CompletedWithChanges)
                    Status = "Completed With Changes";
                else if (fieldWorkOrder.CancelledByConsultant || fieldWorkOrder.CancelledByFarmer)
                    Status = "Cancelled";
                else if (fieldWorkOrder.ApprovedByConsultant || fieldWorkOrder.ApprovedByFarmer)
                    Status = "Approved";
                else
                    Status = "Planned";

                string User = "";
                // Fills the Type column: "With Seed" for seed work orders, blank otherwise.
                if (fieldWorkOrder.IsSeedWorkOrder)
                    User = "With Seed";

                string UserName = fieldWorkOrder.FarmContact.Contact.FullName;

                string Window = fieldWorkOrder.WindowText;

                // Acres show up to three decimals, e.g. 12.3456 becomes "12.346".
                string Acres = fieldWorkOrder.Acres.ToString("0.###");

                string FirstCol = "";
                string FirstColRate = "";
                string FirstColURequired = "";

                // Fertilizers are collected before blends, so when an order has both, the first
                // fertilizer lands on the main row and the blends follow on continuation rows.
                List<FertilizerOrBlendStub> Fertilizers_Blends = new List<FertilizerOrBlendStub>();
                foreach (FieldWorkOrderFertilizer fwf in FieldWorkOrder_Manager.FieldWorkOrderFertilizers(fieldWorkOrder))
                {
                    FertilizerOrBlendStub stub = new FertilizerOrBlendStub();
                    stub.Product = fwf.Fertilizer.FertilizerName;
                    // Rates and totals here use plain ToString, unlike the five-decimal format of
                    // the variety list.
                    stub.Rate = fwf.Rate.ToString() + " " + fwf.RateUnit;
                    stub.TotalRequired = fwf.TotalQuantityOfProduct.ToString() + " " + fwf.TotalQuantityUnit;

                    Fertilizers_Blends.Add(stub);
                }

                foreach (FieldWorkOrderBlend fwb in FieldWorkOrder_Manager.FieldWorkOrderBlends(fieldWorkOrder))
                {
                    FertilizerOrBlendStub stub = new FertilizerOrBlendStub();
                    stub.Product = fwb.Blend.Description;
                    stub.Rate = fwb.Rate.ToString() + " " + fwb.RateUnit;
                    stub.TotalRequired = fwb.TotalQuantityOfProduct.ToString() + " " + fwb.TotalQuantityUnit;

                    Fertilizers_Blends.Add(stub);
                }

                // An order with no fertilizers or blends still gets a main row, with blank
                // Product, Rate and Total Product cells.
                if (Fertilizers_Blends.Count>0)
                {
                    FertilizerOrBlendStub stub = Fertilizers_Blends[0];
                    FirstCol = stub.Product;
                    FirstColRate = stub.Rate;
                    FirstColURequired = stub.TotalRequired;
                }
                // Subitems are added in column order: Date, Type, Status, Created By, Window,
                // Acres, Product, Rate, Total Product; changing either list means changing both.
                ListViewItem LVI = new ListViewItem(FormattedDate);
                LVI.SubItems.Add(new ListViewItem.ListViewSubItem(LVI, User));
                LVI.SubItems.Add(new ListViewItem.ListViewSubItem(LVI, Status));
                LVI.SubItems.Add(new ListViewItem.ListViewSubItem(LVI, UserName));
                LVI.SubItems.Add(new ListViewItem.ListViewSubItem(LVI, Window));
                LVI.SubItems.Add(new ListViewItem.ListViewSubItem(LVI, Acres));
                LVI.SubItems.Add(new ListViewItem.ListViewSubItem(LVI, FirstCol));
                LVI.SubItems.Add(new ListViewItem.ListViewSubItem(LVI, FirstColRate));
                LVI.SubItems.Add(new ListViewItem.ListViewSubItem(LVI, FirstColURequired));

                // The work order on Tag is what the Edit, Delete and double-click handlers read
                // back.
                LVI.Tag = fieldWorkOrder;

                // Grouping follows the same precedence as the Status text, with both completed
                // flags sharing the Completed group.
                if (fieldWorkOrder.Completed || fieldWorkOrder.CompletedWithChanges)
                {
                    LVI.Group = CompletedGroup;
                    RowColor = ToggleCompletedGroupColor();
                }
                else if (fieldWorkOrder.CancelledByConsultant || fieldWorkOrder.CancelledByFarmer)
                {
                    LVI.Group = CancelledGroup;
                    RowColor = ToggleCancelledGroupColor();
                }
                else if (fieldWorkOrder.ApprovedByConsultant || fieldWorkOrder.ApprovedByFarmer)
                {
                    LVI.Group = ApprovedGroup;
                    RowColor = ToggleApprovedGroupColor();
                }
                else
                {
                    LVI.Group = PlannedGroup;
                    RowColor = TogglePlannedGroupColor();
                }

                LVI.BackColor = RowColor;
                listViewFertilizerWorkOrders.Items.Add(LVI);


                // Each product after the first becomes a row with only the last three columns
                // filled. For three products: one main row and two continuation rows.
                if (Fertilizers_Blends.Count > 1)
                {
                    for (int x=1; x< Fertilizers_Blends.Count; x++)
                    {
                        FertilizerOrBlendStub stub = Fertilizers_Blends[x];
                        FirstCol = stub.Product;
                        FirstColRate = stub.Rate;
                        FirstColURequired = stub.TotalRequired;
                        ListViewItem LVI1 = new ListViewItem("");
                        LVI1.SubItems.Add(new ListViewItem.ListViewSubItem(LVI1, ""));
                        LVI1.SubItems.Add(new ListViewItem.ListViewSubItem(LVI1, ""));
                        LVI1.SubItems.Add(new ListViewItem.ListViewSubItem(LVI1, ""));
                        LVI1.SubItems.Add(new ListViewItem.ListViewSubItem(LVI1, ""));
                        LVI1.SubItems.Add(new ListViewItem.ListViewSubItem(LVI1, ""));
                        LVI1.SubItems.Add(new ListViewItem.ListViewSubItem(LVI1, FirstCol));
                        LVI1.SubItems.Add(new ListViewItem.ListViewSubItem(LVI1, FirstColRate));
                        LVI1.SubItems.Add(new ListViewItem.ListViewSubItem(LVI1, FirstColURequired));

                        // Continuation rows carry the same work order, so editing or deleting from
                        // any of them acts on the whole order.
                        LVI1.Tag = fieldWorkOrder;

                        // Copying the main row's color and group keeps a multi-product order in
                        // one block; only main rows advance the group's banding.
                        LVI1.BackColor = LVI.BackColor;
                        LVI1.Group = LVI.Group;
                        listViewFertilizerWorkOrders.Items.Add(LVI1);
                    }
                }
            }
        }

        private void buttonEditCrop_Click(object sender, EventArgs e)
        {
            _App.SaveNavigationState();
            _App.Display_CropPlanting_View(CropPlanting_View_SubScreenType.EditCrop.ToString());
        }

        private void toolStripButtonAddFertilizerWorkOrder_Click(object sender, EventArgs e)
        {
            _App.SaveNavigationState();

            _App.Display_CropPlanting_View(CropPlanting_View_SubScreenType.NewFertilizerWorkOrder.ToString());
        }

        /// <summary>
        /// Acts on the first selected row only and does nothing when nothing is selected.
        /// </summary>
        private void listViewFertilizerWorkOrders_DoubleClick(object sender, EventArgs e)
        {
            if (listViewFertilizerWorkOrders.SelectedItems.Count > 0)
            {
                FieldWorkOrder workOrder = (FieldWorkOrder)listViewFertilizerWorkOrders.SelectedItems[0].Tag;

                _App.SaveNavigationState();
                // The chosen order's ID is placed in NavigationState after saving it, and the view
                // shown next reads the planting context from there.
                _App.NavigationState.FieldWorkOrderID = workOrder.FieldWorkOrderID;

                // Seed work orders open in the seed editor even though they appear in this
                // fertilizer list.
                if (workOrder.IsSeedWorkOrder)
                {
                    _App.Display_CropPlanting_View(CropPlanting_View_SubScreenType.EditSeedWorkOrder.ToString());
                }
                else
                {
                    _App.Display_CropPlanting_View(CropPlanting_View_SubScreenType.EditFertilizerWorkOrder.ToString());
                }
            }
        }

        /// <summary>
        /// Reuses the double-click path so Edit and double-click open the same sub-screen.
        /// </summary>
        private void toolStripButtonEditFertilizerWorkOrder_Click(object sender, EventArgs e)
        {
            listViewFertilizerWorkOrders_DoubleClick(sender, e);
        }

        /// <summary>
        /// Opens the crop plan editor whatever row was clicked; the selected variety is not passed
        /// on.
        /// </summary>
        private void listViewCropVarieties_DoubleClick(object sender, EventArgs e)
        {
            _App.SaveNavigationState();
            _App.Display_CropPlanting_View(CropPlanting_View_SubScreenType.EditCrop.ToString());
        }

        private void toolStripButtonDeleteFertilizerWorkOrder_Click(object sender, EventArgs e)
        {
            if (listViewFertilizerWorkOrders.SelectedItems.Count > 0)
            {
                FieldWorkOrder workOrder = (FieldWorkOrder)listViewFertilizerWorkOrders.SelectedItems[0].Tag;

                // Deletes at once, with no confirmation, then rebuilds the lists from the
                // database.
                workOrder.Delete();
                RefreshData();
            }
        }

        private void listViewFertilizerWorkOrders_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Edit and Delete are enabled only while a row is selected; both start disabled in
            // InitializeComponent.
            toolStripButtonDeleteFertilizerWorkOrder.Enabled = listViewFertilizerWorkOrders.SelectedItems.Count > 0;
            toolStripButtonEditFertilizerWorkOrder.Enabled = listViewFertilizerWorkOrders.SelectedItems.Count > 0;
        }

        protected override void Dispose(bool disposing)
        {
            // Releases designer-created components only on an explicit dispose, then lets the base
            // class finish.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Builds the layout: a horizontal split whose top panel is fixed at 200 pixels for the
        /// plan summary, and a bottom panel with the tool strip above the work order list, which
        /// fills the rest.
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
            labelFertilizerWorkOrders = new Label();
            listViewFertilizerWorkOrders = new ListView();
            columnHeaderWorkOrderDate = new ColumnHeader();
            columnHeaderType = new ColumnHeader();
            columnHeaderStatus = new ColumnHeader();
            columnHeaderCreatedBy = new ColumnHeader();
            columnHeaderWindow = new ColumnHeader();
            columnHeaderAcres = new ColumnHeader();
            columnHeaderProduct = new ColumnHeader();
            columnHeaderRecommendedRate = new ColumnHeader();
            columnHeaderTotalProduct = new ColumnHeader();
            toolStrip1 = new ToolStrip();
            toolStripButtonAddFertilizerWorkOrder = new ToolStripButton();
            toolStripButtonEditFertilizerWorkOrder = new ToolStripButton();
            toolStripButtonDeleteFertilizerWorkOrder = new ToolStripButton();
            ColumnWorkOrderDate = new AdvancedDataGridView.TreeGridColumn();
            ColumnWorkOrderStatus = new DataGridViewTextBoxColumn();
            ColumnCreatedBy = new DataGridViewTextBoxColumn();
            ColumnWindow = new DataGridViewTextBoxColumn();
            ColumnProduct = new DataGridViewTextBoxColumn();
            ColumnRate = new DataGridViewTextBoxColumn();
            ColumnTotalRequired = new DataGridViewTextBoxColumn();
            ColumnNote = new DataGridViewTextBoxColumn();
            ((ISupportInitialize)splitContainerTopBottom).BeginInit();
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
            splitContainerTopBottom.Panel1.Controls.Add(labelFertilizerWorkOrders);
            // 
            // splitContainerTopBottom.Panel2
            // 
            splitContainerTopBottom.Panel2.Controls.Add(listViewFertilizerWorkOrders);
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
            listViewCropVarieties.Columns.AddRange(new ColumnHeader[] { columnHeaderCrop, columnHeaderRate });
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
            label1.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            label1.Location = new Point(3, 9);
            label1.Name = "label1";
            label1.Size = new Size(62, 13);
            label1.TabIndex = 1;
            label1.Text = "Crop Plan";
            // 
            // labelFertilizerWorkOrders
            // 
            labelFertilizerWorkOrders.AutoSize = true;
            labelFertilizerWorkOrders.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            labelFertilizerWorkOrders.Location = new Point(3, 187);
            labelFertilizerWorkOrders.Name = "labelFertilizerWorkOrders";
            labelFertilizerWorkOrders.Size = new Size(85, 13);
            labelFertilizerWorkOrders.TabIndex = 0;
            labelFertilizerWorkOrders.Text = "Fertilizer Jobs";
            // 
            // listViewFertilizerWorkOrders
            // 
            listViewFertilizerWorkOrders.Columns.AddRange(new ColumnHeader[] { columnHeaderWorkOrderDate, columnHeaderType, columnHeaderStatus, columnHeaderCreatedBy, columnHeaderWindow, columnHeaderAcres, columnHeaderProduct, columnHeaderRecommendedRate, columnHeaderTotalProduct });
            listViewFertilizerWorkOrders.Dock = DockStyle.Fill;
            listViewFertilizerWorkOrders.FullRowSelect = true;
            listViewFertilizerWorkOrders.Location = new Point(0, 25);
            listViewFertilizerWorkOrders.Name = "listViewFertilizerWorkOrders";
            listViewFertilizerWorkOrders.Size = new Size(1011, 360);
            listViewFertilizerWorkOrders.TabIndex = 3;
            listViewFertilizerWorkOrders.UseCompatibleStateImageBehavior = false;
            listViewFertilizerWorkOrders.View = View.Details;
            listViewFertilizerWorkOrders.SelectedIndexChanged += listViewFertilizerWorkOrders_SelectedIndexChanged;
            listViewFertilizerWorkOrders.DoubleClick += listViewFertilizerWorkOrders_DoubleClick;
            // 
            // columnHeaderWorkOrderDate
            // 
            columnHeaderWorkOrderDate.Text = "Workorder Date";
            columnHeaderWorkOrderDate.Width = 150;
            // 
            // columnHeaderType
            // 
            columnHeaderType.Text = "Type";
            columnHeaderType.Width = 66;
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
            columnHeaderProduct.Width = 140;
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
            // toolStrip1
            // 
            toolStrip1.GripStyle = ToolStripGripStyle.Hidden;
            toolStrip1.Items.AddRange(new ToolStripItem[] { toolStripButtonAddFertilizerWorkOrder, toolStripButtonEditFertilizerWorkOrder, toolStripButtonDeleteFertilizerWorkOrder });
            toolStrip1.Location = new Point(0, 0);
            toolStrip1.Name = "toolStrip1";
            toolStrip1.Size = new Size(1011, 25);
            toolStrip1.TabIndex = 0;
            toolStrip1.Text = "toolStrip1";
            // 
            // toolStripButtonAddFertilizerWorkOrder
            // 
            toolStripButtonAddFertilizerWorkOrder.Image = Properties.Resources.plus1;
            toolStripButtonAddFertilizerWorkOrder.ImageTransparentColor = Color.Magenta;
            toolStripButtonAddFertilizerWorkOrder.Name = "toolStripButtonAddFertilizerWorkOrder";
            toolStripButtonAddFertilizerWorkOrder.Size = new Size(76, 22);
            toolStripButtonAddFertilizerWorkOrder.Text = "Add New";
            toolStripButtonAddFertilizerWorkOrder.Click += toolStripButtonAddFertilizerWorkOrder_Click;
            // 
            // toolStripButtonEditFertilizerWorkOrder
            // 
            toolStripButtonEditFertilizerWorkOrder.Enabled = false;
            toolStripButtonEditFertilizerWorkOrder.Image = Properties.Resources.EditText1;
            toolStripButtonEditFertilizerWorkOrder.ImageTransparentColor = Color.Magenta;
            toolStripButtonEditFertilizerWorkOrder.Name = "toolStripButtonEditFertilizerWorkOrder";
            toolStripButtonEditFertilizerWorkOrder.Size = new Size(47, 22);
            toolStripButtonEditFertilizerWorkOrder.Text = "Edit";
            toolStripButtonEditFertilizerWorkOrder.Click += toolStripButtonEditFertilizerWorkOrder_Click;
            // 
            // toolStripButtonDeleteFertilizerWorkOrder
            // 
            toolStripButtonDeleteFertilizerWorkOrder.Enabled = false;
            toolStripButtonDeleteFertilizerWorkOrder.Image = Properties.Resources.cross;
            toolStripButtonDeleteFertilizerWorkOrder.ImageTransparentColor = Color.Magenta;
            toolStripButtonDeleteFertilizerWorkOrder.Name = "toolStripButtonDeleteFertilizerWorkOrder";
            toolStripButtonDeleteFertilizerWorkOrder.Size = new Size(60, 22);
            toolStripButtonDeleteFertilizerWorkOrder.Text = "Delete";
            toolStripButtonDeleteFertilizerWorkOrder.Click += toolStripButtonDeleteFertilizerWorkOrder_Click;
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
            // CropPlanting_Fertilizing_Editor
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(splitContainerTopBottom);
            Name = "CropPlanting_Fertilizing_Editor";
            Size = new Size(1011, 589);
            splitContainerTopBottom.Panel1.ResumeLayout(false);
            splitContainerTopBottom.Panel1.PerformLayout();
            splitContainerTopBottom.Panel2.ResumeLayout(false);
            splitContainerTopBottom.Panel2.PerformLayout();
            ((ISupportInitialize)splitContainerTopBottom).EndInit();
            splitContainerTopBottom.ResumeLayout(false);
            toolStrip1.ResumeLayout(false);
            toolStrip1.PerformLayout();
            ResumeLayout(false);
        }

        #endregion
    }
}
