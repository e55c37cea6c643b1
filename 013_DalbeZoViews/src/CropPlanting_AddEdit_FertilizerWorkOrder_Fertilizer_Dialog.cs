/*
 * Shows a dialog for choosing a fertilizer from a list and entering its rate, rate unit, total
 * quantity and quantity unit for one field work order, then saves a new or existing
 * FieldWorkOrderFertilizer record. The caller must call SetFieldWorkOrderFertilizer before the
 * dialog is used, because RefreshData, LoadFertilizers and both save handlers read the database
 * info through _App, which is null until then. An empty FieldWorkOrderFertilizerID puts the dialog
 * in add mode and any other value puts it in update mode. Picking an item in the list sets
 * _FertilizerID, and saving is enabled only after that.
 */
using CropRecordsClientDB;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace DalbeZo.Views
{
    /// <summary>
    /// Modal dialog for adding or editing a fertilizer application on a planting work order.
    /// </summary>
    public class CropPlanting_AddEdit_FertilizerWorkOrder_Fertilizer_Dialog : Form
    {
        private Guid _CropID = Guid.Empty;
        private Guid _FieldWorkOrderID = Guid.Empty;
        /// <summary>
        /// Empty means a new record is being added. Any other value is the ID of the record being
        /// edited.
        /// </summary>
        private Guid _FieldWorkOrderFertilizerID = Guid.Empty;
        /// <summary>
        /// Holds the chosen fertilizer. It comes from the loaded record or from the list. While it
        /// is empty, both Add and Update are disabled.
        /// </summary>
        private Guid _FertilizerID = Guid.Empty;
        /// <summary>
        /// Runs parallel to the items in listViewPickFertilizer, so entry i holds the ID for list
        /// item i. LoadFertilizers rebuilds both together.
        /// </summary>
        private List<Guid> FertilizerIDs = new List<Guid>();

        /// <summary>
        /// Set while LoadFertilizers selects an item in code, so the SelectedIndexChanged handler
        /// ignores that change.
        /// </summary>
        private bool inhibitevents = false;
        private CropRecordsApp _App;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.SplitContainer splitContainerTopBottom;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonAdd;
        private System.Windows.Forms.TextBox textBoxFertilizer;
        private System.Windows.Forms.ListView listViewPickFertilizer;
        private System.Windows.Forms.Label labelPickCrop;
        private System.Windows.Forms.Button buttonUpdate;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBoxRate;
        private System.Windows.Forms.Label labelRate;
        private System.Windows.Forms.TextBox textBoxTotalQuantityUnit;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textBoxTotalRequired;
        private System.Windows.Forms.Label labelTotalRequired;
        private System.Windows.Forms.ComboBox comboBoxRateUnit;

        public CropPlanting_AddEdit_FertilizerWorkOrder_Fertilizer_Dialog()
        {
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            InitializeComponent();
        }

        /// <summary>
        /// Stores the app and IDs, then fills every control. To add a new fertilizer, pass
        /// Guid.Empty as FieldWorkOrderFertilizerID.
        /// </summary>
        public void SetFieldWorkOrderFertilizer(CropRecordsApp App, Guid FieldWorkOrderID, Guid FieldWorkOrderFertilizerID)
        {
            _App = App;
            _FieldWorkOrderID = FieldWorkOrderID;
            _FieldWorkOrderFertilizerID = FieldWorkOrderFertilizerID;
            RefreshData();
        }

        public void RefreshData()
        {
            DBInfo oDBInfo = _App.NavigationState.dbinfo;

            // For an existing record, copies its saved values into the controls. It also records
            // its fertilizer ID so LoadFertilizers can preselect that item.
            if (_FieldWorkOrderFertilizerID != Guid.Empty)
            {
                FieldWorkOrderFertilizer oFieldWorkOrderFertilizer = new FieldWorkOrderFertilizer(oDBInfo, _FieldWorkOrderFertilizerID);
                textBoxFertilizer.Text = oFieldWorkOrderFertilizer.Fertilizer.FertilizerName;
                textBoxRate.Text = oFieldWorkOrderFertilizer.Rate.ToString();
                comboBoxRateUnit.Text = oFieldWorkOrderFertilizer.RateUnit;
                textBoxTotalRequired.Text = oFieldWorkOrderFertilizer.TotalQuantityOfProduct.ToString();
                textBoxTotalQuantityUnit.Text = oFieldWorkOrderFertilizer.TotalQuantityUnit.ToString();
                _FertilizerID = oFieldWorkOrderFertilizer.FertilizerID;
            }
            else
            {
                textBoxFertilizer.Text = "";
                textBoxRate.Text = "0";
                comboBoxRateUnit.Text = "";
                textBoxTotalRequired.Text = "0";
                textBoxTotalQuantityUnit.Text = "";
            }

            // Clearing the items first keeps repeated refreshes from adding the units twice.
            comboBoxRateUnit.Items.Clear();
            foreach (FertilizerRateUnit oFertilizerRateUnit in Common.FertilizerRateUnits(oDBInfo))
            {
                comboBoxRateUnit.Items.Add(oFertilizerRateUnit.Unit);
            }

            // Runs after _FertilizerID is set, so the matching list item can be preselected.
            LoadFertilizers();
            UpdateButtonStates();
        }


        private void buttonCancel_Click(object sender, EventArgs e)
        {
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
            Close();
        }

        private void buttonAdd_Click(object sender, EventArgs e)
        {
            DBInfo oDBInfo = _App.NavigationState.dbinfo;

            // Saves only in add mode, with a fertilizer chosen and a work order known. If any
            // check fails, the dialog still closes with OK and nothing is written.
            if (_FertilizerID != Guid.Empty && _FieldWorkOrderFertilizerID == Guid.Empty && _FieldWorkOrderID != Guid.Empty)
            {
                FieldWorkOrder oFieldWorkOrder = new FieldWorkOrder(oDBInfo, _FieldWorkOrderID);
                FieldWorkOrderFertilizer oFieldWorkOrderFertilizer = new FieldWorkOrderFertilizer(_App.NavigationState.dbinfo)
                {
                    FieldWorkOrderID = oFieldWorkOrder.FieldWorkOrderID,
                    FertilizerID = _FertilizerID,
                };

                // An empty or unparsable rate is stored as 0, because TryParse sets its out value
                // to 0 on failure. For example, "abc" gives 0 and "2.5" gives 2.5 under the
                // current culture.
                double dFertilizerRate = 0;
                if (textBoxRate.Text != "")
                {
                    double.TryParse(textBoxRate.Text, out dFertilizerRate);
                }
                oFieldWorkOrderFertilizer.Rate = dFertilizerRate;

                oFieldWorkOrderFertilizer.RateUnit = comboBoxRateUnit.Text;

                double dQty = 0;
                if (textBoxTotalRequired.Text != "")
                {
                    double.TryParse(textBoxTotalRequired.Text, out dQty);
                }
                oFieldWorkOrderFertilizer.TotalQuantityOfProduct = dQty;

                oFieldWorkOrderFertilizer.TotalQuantityUnit = textBoxTotalQuantityUnit.Text;

                oFieldWorkOrderFertilizer.Save();
            }

            // OK is returned whether or not a record was saved.
            DialogResult = System.Windows.Forms.DialogResult.OK;
            Close();
        }

        private void buttonUpdate_Click(object sender, EventArgs e)
        {
            DBInfo oDBInfo = _App.NavigationState.dbinfo;

            // Update mode needs the existing record ID as well as a chosen fertilizer and a work
            // order.
            if (_FertilizerID != Guid.Empty && _FieldWorkOrderFertilizerID != Guid.Empty && _FieldWorkOrderID != Guid.Empty)
            {
                FieldWorkOrder oFieldWorkOrder = new FieldWorkOrder(oDBInfo, _FieldWorkOrderID);
                // Loads the stored record, then overwrites its fertilizer and every entered field
                // before Save.
                FieldWorkOrderFertilizer oFieldWorkOrderFertilizer = new FieldWorkOrderFertilizer(_App.NavigationState.dbinfo, _FieldWorkOrderFertilizerID)
                {
                    FertilizerID = _FertilizerID,
                };

                double dFertilizerRate = 0;
                if (textBoxRate.Text != "")
                {
                    double.TryParse(textBoxRate.Text, out dFertilizerRate);
                }
                oFieldWorkOrderFertilizer.Rate = dFertilizerRate;

                oFieldWorkOrderFertilizer.RateUnit = comboBoxRateUnit.Text;

                // Follows the same rule as the rate: empty or unparsable text is saved as 0.
                double dQty = 0;
                if (textBoxTotalRequired.Text != "")
                {
                    double.TryParse(textBoxTotalRequired.Text, out dQty);
                }
                oFieldWorkOrderFertilizer.TotalQuantityOfProduct = dQty;

                oFieldWorkOrderFertilizer.TotalQuantityUnit = textBoxTotalQuantityUnit.Text;

                oFieldWorkOrderFertilizer.Save();
            }

            DialogResult = System.Windows.Forms.DialogResult.OK;
            Close();
        }

        public void LoadFertilizers()
        {
            // Both collections are cleared together so list indexes stay aligned with
            // FertilizerIDs.
            listViewPickFertilizer.Items.Clear();
            FertilizerIDs.Clear();

            // Suspends layout so the list is not laid out again after each added item.
            listViewPickFertilizer.SuspendLayout();
            DBInfo oDBInfo = _App.NavigationState.dbinfo;
            List<Fertilizer> oFertilizers = Common.Fertilizers(oDBInfo);
            foreach (Fertilizer oFertilizer in oFertilizers)
            {
                FertilizerIDs.Add(oFertilizer.FertilizerID);
                ListViewItem oListViewItem = listViewPickFertilizer.Items.Add(oFertilizer.FertilizerName);
                // Selects the saved fertilizer without running the handler. Because of that,
                // RefreshData calls UpdateButtonStates itself afterwards.
                if (_FertilizerID == oFertilizer.FertilizerID)
                {
                    inhibitevents = true;
                    listViewPickFertilizer.SelectedItems.Clear();
                    oListViewItem.Selected = true;
                    inhibitevents = false;
                }
            }
            listViewPickFertilizer.ResumeLayout();
            listViewPickFertilizer.Focus();
        }

        private void listView1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (inhibitevents == false)
            {
                // If the selection is cleared, the count is 0 and _FertilizerID keeps the previous
                // pick, so the buttons stay enabled.
                if (listViewPickFertilizer.SelectedItems.Count > 0)
                {
                    // The item index maps straight into FertilizerIDs. For example, the third item
                    // (index 2) gives FertilizerIDs[2].
                    int nItem = listViewPickFertilizer.SelectedItems[0].Index;
                    _FertilizerID = FertilizerIDs[nItem];
                    textBoxFertilizer.Text = listViewPickFertilizer.Items[nItem].Text;
                }
                UpdateButtonStates();
            }
        }

        /// <summary>
        /// Add and Update sit at the same location (461, 13), so only the one that fits the mode is
        /// shown, and the title changes to match. Both are enabled only once a fertilizer is
        /// chosen.
        /// </summary>
        private void UpdateButtonStates()
        {
            if (_FieldWorkOrderFertilizerID == Guid.Empty)
            {
                buttonAdd.Visible = true;
                buttonUpdate.Visible = false;
                this.Text = "Add Fertilizer";
            }
            else
            {
                buttonAdd.Visible = false;
                buttonUpdate.Visible = true;
                this.Text = "Update Fertilizer";
            }

            if (_FertilizerID == Guid.Empty)
            {
                buttonAdd.Enabled = false;
                buttonUpdate.Enabled = false;
            }
            else
            {
                buttonAdd.Enabled = true;
                buttonUpdate.Enabled = true;
            }
        }

        /// <summary>
        /// Disposes the designer's components container, if there is one, before the base form
        /// cleans up.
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
        /// Builds the layout. A horizontal split keeps a fixed 110-pixel top panel for the fields
        /// and buttons, and the fertilizer list in List view fills the rest. This method also wires
        /// the Add, Update and Cancel click handlers and the list's SelectedIndexChanged handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.splitContainerTopBottom = new System.Windows.Forms.SplitContainer();
            this.textBoxTotalQuantityUnit = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.textBoxTotalRequired = new System.Windows.Forms.TextBox();
            this.labelTotalRequired = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.textBoxRate = new System.Windows.Forms.TextBox();
            this.labelRate = new System.Windows.Forms.Label();
            this.buttonUpdate = new System.Windows.Forms.Button();
            this.labelPickCrop = new System.Windows.Forms.Label();
            this.textBoxFertilizer = new System.Windows.Forms.TextBox();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonAdd = new System.Windows.Forms.Button();
            this.listViewPickFertilizer = new System.Windows.Forms.ListView();
            this.comboBoxRateUnit = new System.Windows.Forms.ComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerTopBottom)).BeginInit();
            this.splitContainerTopBottom.Panel1.SuspendLayout();
            this.splitContainerTopBottom.Panel2.SuspendLayout();
            this.splitContainerTopBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainerTopBottom
            // 
            this.splitContainerTopBottom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerTopBottom.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainerTopBottom.IsSplitterFixed = true;
            this.splitContainerTopBottom.Location = new System.Drawing.Point(0, 0);
            this.splitContainerTopBottom.Name = "splitContainerTopBottom";
            this.splitContainerTopBottom.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainerTopBottom.Panel1
            // 
            this.splitContainerTopBottom.Panel1.Controls.Add(this.comboBoxRateUnit);
            this.splitContainerTopBottom.Panel1.Controls.Add(this.textBoxTotalQuantityUnit);
            this.splitContainerTopBottom.Panel1.Controls.Add(this.label2);
            this.splitContainerTopBottom.Panel1.Controls.Add(this.textBoxTotalRequired);
            this.splitContainerTopBottom.Panel1.Controls.Add(this.labelTotalRequired);
            this.splitContainerTopBottom.Panel1.Controls.Add(this.label1);
            this.splitContainerTopBottom.Panel1.Controls.Add(this.textBoxRate);
            this.splitContainerTopBottom.Panel1.Controls.Add(this.labelRate);
            this.splitContainerTopBottom.Panel1.Controls.Add(this.buttonUpdate);
            this.splitContainerTopBottom.Panel1.Controls.Add(this.labelPickCrop);
            this.splitContainerTopBottom.Panel1.Controls.Add(this.textBoxFertilizer);
            this.splitContainerTopBottom.Panel1.Controls.Add(this.buttonCancel);
            this.splitContainerTopBottom.Panel1.Controls.Add(this.buttonAdd);
            // 
            // splitContainerTopBottom.Panel2
            // 
            this.splitContainerTopBottom.Panel2.Controls.Add(this.listViewPickFertilizer);
            this.splitContainerTopBottom.Size = new System.Drawing.Size(779, 400);
            this.splitContainerTopBottom.SplitterDistance = 110;
            this.splitContainerTopBottom.TabIndex = 0;
            // 
            // textBoxTotalQuantityUnit
            // 
            this.textBoxTotalQuantityUnit.Location = new System.Drawing.Point(304, 68);
            this.textBoxTotalQuantityUnit.Name = "textBoxTotalQuantityUnit";
            this.textBoxTotalQuantityUnit.Size = new System.Drawing.Size(100, 20);
            this.textBoxTotalQuantityUnit.TabIndex = 12;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(203, 71);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(99, 13);
            this.label2.TabIndex = 11;
            this.label2.Text = "Total Required Unit";
            // 
            // textBoxTotalRequired
            // 
            this.textBoxTotalRequired.Location = new System.Drawing.Point(99, 68);
            this.textBoxTotalRequired.Name = "textBoxTotalRequired";
            this.textBoxTotalRequired.Size = new System.Drawing.Size(100, 20);
            this.textBoxTotalRequired.TabIndex = 10;
            // 
            // labelTotalRequired
            // 
            this.labelTotalRequired.AutoSize = true;
            this.labelTotalRequired.Location = new System.Drawing.Point(21, 71);
            this.labelTotalRequired.Name = "labelTotalRequired";
            this.labelTotalRequired.Size = new System.Drawing.Size(77, 13);
            this.labelTotalRequired.TabIndex = 9;
            this.labelTotalRequired.Text = "Total Required";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(205, 45);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(52, 13);
            this.label1.TabIndex = 7;
            this.label1.Text = "Rate Unit";
            // 
            // textBoxRate
            // 
            this.textBoxRate.Location = new System.Drawing.Point(99, 42);
            this.textBoxRate.Name = "textBoxRate";
            this.textBoxRate.Size = new System.Drawing.Size(100, 20);
            this.textBoxRate.TabIndex = 6;
            // 
            // labelRate
            // 
            this.labelRate.AutoSize = true;
            this.labelRate.Location = new System.Drawing.Point(21, 45);
            this.labelRate.Name = "labelRate";
            this.labelRate.Size = new System.Drawing.Size(71, 13);
            this.labelRate.TabIndex = 5;
            this.labelRate.Text = "Fertilizer Rate";
            // 
            // buttonUpdate
            // 
            this.buttonUpdate.Image = global::DalbeZo.Properties.Resources.disk;
            this.buttonUpdate.Location = new System.Drawing.Point(461, 13);
            this.buttonUpdate.Name = "buttonUpdate";
            this.buttonUpdate.Size = new System.Drawing.Size(75, 34);
            this.buttonUpdate.TabIndex = 4;
            this.buttonUpdate.Text = "Update";
            this.buttonUpdate.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonUpdate.UseVisualStyleBackColor = true;
            this.buttonUpdate.Click += new System.EventHandler(this.buttonUpdate_Click);
            // 
            // labelPickCrop
            // 
            this.labelPickCrop.AutoSize = true;
            this.labelPickCrop.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelPickCrop.Location = new System.Drawing.Point(3, 97);
            this.labelPickCrop.Name = "labelPickCrop";
            this.labelPickCrop.Size = new System.Drawing.Size(84, 13);
            this.labelPickCrop.TabIndex = 3;
            this.labelPickCrop.Text = "Pick Fertilizer";
            // 
            // textBoxFertilizer
            // 
            this.textBoxFertilizer.Location = new System.Drawing.Point(24, 13);
            this.textBoxFertilizer.Name = "textBoxFertilizer";
            this.textBoxFertilizer.ReadOnly = true;
            this.textBoxFertilizer.Size = new System.Drawing.Size(357, 20);
            this.textBoxFertilizer.TabIndex = 2;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Image = global::DalbeZo.Properties.Resources.cross;
            this.buttonCancel.Location = new System.Drawing.Point(542, 13);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 34);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonAdd
            // 
            this.buttonAdd.Image = global::DalbeZo.Properties.Resources.plus1;
            this.buttonAdd.Location = new System.Drawing.Point(461, 13);
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Size = new System.Drawing.Size(75, 34);
            this.buttonAdd.TabIndex = 0;
            this.buttonAdd.Text = "Add";
            this.buttonAdd.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonAdd.UseVisualStyleBackColor = true;
            this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
            // 
            // listViewPickFertilizer
            // 
            this.listViewPickFertilizer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewPickFertilizer.Location = new System.Drawing.Point(0, 0);
            this.listViewPickFertilizer.Name = "listViewPickFertilizer";
            this.listViewPickFertilizer.Size = new System.Drawing.Size(779, 286);
            this.listViewPickFertilizer.TabIndex = 0;
            this.listViewPickFertilizer.UseCompatibleStateImageBehavior = false;
            this.listViewPickFertilizer.View = System.Windows.Forms.View.List;
            this.listViewPickFertilizer.SelectedIndexChanged += new System.EventHandler(this.listView1_SelectedIndexChanged);
            // 
            // comboBoxRateUnit
            // 
            this.comboBoxRateUnit.FormattingEnabled = true;
            this.comboBoxRateUnit.Location = new System.Drawing.Point(304, 42);
            this.comboBoxRateUnit.Name = "comboBoxRateUnit";
            this.comboBoxRateUnit.Size = new System.Drawing.Size(100, 21);
            this.comboBoxRateUnit.TabIndex = 13;
            // 
            // CropPlanting_AddEdit_FertilizerWorkOrder_Fertilizer_Dialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(779, 400);
            this.Controls.Add(this.splitContainerTopBottom);
            this.Name = "CropPlanting_AddEdit_FertilizerWorkOrder_Fertilizer_Dialog";
            this.Text = "Fertilizer";
            this.splitContainerTopBottom.Panel1.ResumeLayout(false);
            this.splitContainerTopBottom.Panel1.PerformLayout();
            this.splitContainerTopBottom.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerTopBottom)).EndInit();
            this.splitContainerTopBottom.ResumeLayout(false);
            this.ResumeLayout(false);
        }

    }
}
