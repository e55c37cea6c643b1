/*
 * Provides a Windows Forms dialog where the user picks a fertilizer blend from the current farm's
 * list and enters a rate, rate unit, total quantity and quantity unit for a field work order. It
 * then saves a new FieldWorkOrderBlend record or updates an existing one. SetFieldWorkOrderBlend
 * must run before the dialog is used, because every data method reads the database info through
 * the stored app. An empty blend-record id puts the dialog in add mode; otherwise the record is
 * loaded for editing. A list of ids kept parallel to the list view maps each selection back to a
 * blend id, and the button states follow from both ids.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CropRecordsClientDB;

#pragma warning disable CS0618 // Type or member is obsolete

namespace DalbeZo.Views
{
    public class CropPlanting_AddEdit_FertilizerWorkOrder_Blend_Dialog : Form
    {

        /// <summary>
        /// Set true while LoadBlends selects an item in code, so the selection handler skips that
        /// change and leaves _BlendID and the text box as they are.
        /// </summary>
        private bool inhibitevents;
        private Guid _CropID = Guid.Empty;
        private Guid _FieldWorkOrderID = Guid.Empty;
        /// <summary>
        /// Guid.Empty means the dialog adds a new record; any other value names the record being
        /// edited.
        /// </summary>
        private Guid _FieldWorkOrderBlendID = Guid.Empty;
        /// <summary>
        /// Guid.Empty means no blend is chosen, which disables both Add and Update.
        /// </summary>
        private Guid _BlendID = Guid.Empty;
        /// <summary>
        /// Holds one id per list view item in the same order, so item index i maps to BlendIDs[i];
        /// LoadBlends clears and refills both together to keep them in step.
        /// </summary>
        private List<Guid> BlendIDs = new List<Guid>();
        private CropRecordsApp _App;
        private System.ComponentModel.IContainer components;
        private SplitContainer splitContainerTopBottom;
        private Button buttonCancel;
        private Button buttonAdd;
        private TextBox textBoxBlend;
        private ListView listViewPickFertilizer;
        private Label labelPickBlend;
        private Button buttonUpdate;
        private Label label1;
        private TextBox textBoxRate;
        private Label labelRate;
        private Label label2;
        private TextBox textBoxTotalRequired;
        private Label labelTotalRequired;
        private TextBox textBoxTotalRequiredUnit;
        private ComboBox comboBoxRateUnit;

        public CropPlanting_AddEdit_FertilizerWorkOrder_Blend_Dialog()
        {
            StartPosition = FormStartPosition.CenterParent;
            InitializeComponent();
        }

        /// <summary>
        /// Stores the app and ids, then loads all controls; RefreshData and the click handlers read
        /// _App, so this call has to come first.
        /// </summary>
        public void SetFieldWorkOrderBlend(CropRecordsApp App, Guid FieldWorkOrderID, Guid FieldWorkOrderBlendID)
        {
            _App = App;

            _FieldWorkOrderID = FieldWorkOrderID;
            _FieldWorkOrderBlendID = FieldWorkOrderBlendID;

            RefreshData();
        }

        public void RefreshData()
        {
            DBInfo dbinfo = _App.NavigationState.dbinfo;

            //
            // Load a given FieldWorkOrderBlend to edit
            //
            if (_FieldWorkOrderBlendID != Guid.Empty)
            {
                FieldWorkOrderBlend fieldworkorderblend = new FieldWorkOrderBlend(dbinfo, _FieldWorkOrderBlendID);
                textBoxBlend.Text = fieldworkorderblend.Blend.Description;
                textBoxRate.Text = fieldworkorderblend.Rate.ToString();
                comboBoxRateUnit.Text = fieldworkorderblend.RateUnit;
                textBoxTotalRequired.Text = fieldworkorderblend.TotalQuantityOfProduct.ToString();
                textBoxTotalRequiredUnit.Text = fieldworkorderblend.TotalQuantityUnit.ToString();

                // Kept so LoadBlends can preselect the matching list item and Update can save it
                // again unchanged.
                _BlendID = fieldworkorderblend.BlendID;
            }
            else // Empty the text boxes
            {
                textBoxBlend.Text = "";
                textBoxRate.Text = "0";
                comboBoxRateUnit.Text = "";
                textBoxTotalRequired.Text = "0";
                textBoxTotalRequiredUnit.Text = "";
            }

            // Cleared before refilling so repeated RefreshData calls do not duplicate the unit
            // entries.
            comboBoxRateUnit.Items.Clear();
            IReadOnlyList<FertilizerRateUnit> fertilizerrateunits = Common.FertilizerRateUnits(dbinfo);
            foreach (FertilizerRateUnit fertilizerrateunit in fertilizerrateunits)
            {
                comboBoxRateUnit.Items.Add(fertilizerrateunit.Unit);
            }

            // Runs after _BlendID is set from the record, so the stored blend is found and
            // selected; UpdateButtonStates comes last so it sees the final ids.
            LoadBlends();

            UpdateButtonStates();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void buttonAdd_Click(object sender, EventArgs e)
        {
            DBInfo dbinfo = _App.NavigationState.dbinfo;

            // Saves only in add mode, with a blend chosen and a work order id; otherwise the
            // dialog still closes with OK and nothing is written.
            if ((_BlendID != Guid.Empty) && (_FieldWorkOrderBlendID == Guid.Empty) && (_FieldWorkOrderID != Guid.Empty))
            {
                FieldWorkOrder fieldworkorder = new FieldWorkOrder(dbinfo, _FieldWorkOrderID);

                FieldWorkOrderBlend fieldworkorderblend = new FieldWorkOrderBlend(_App.NavigationState.dbinfo)
                {
                    FieldWorkOrderID = fieldworkorder.FieldWorkOrderID,
                    BlendID = _BlendID
                };

                //
                // Amounts
                //
                double num = 0;
                if (!string.IsNullOrWhiteSpace(textBoxRate.Text))
                {
                    // Blank text skips parsing and unparsable text makes TryParse return 0, so
                    // "abc" or "" both store Rate 0, while "2.5" stores 2.5 under the current
                    // culture's number format.
                    Double.TryParse(textBoxRate.Text, out num);
                }
                fieldworkorderblend.Rate = num;
                fieldworkorderblend.RateUnit = comboBoxRateUnit.Text;

                num = 0;
                if (!string.IsNullOrWhiteSpace(textBoxTotalRequired.Text))
                {
                    Double.TryParse(textBoxTotalRequired.Text, out num);
                }
                fieldworkorderblend.TotalQuantityOfProduct = num;
                fieldworkorderblend.TotalQuantityUnit = textBoxTotalRequiredUnit.Text;

                fieldworkorderblend.Save();
            }

            // OK is returned whether or not a record was saved.
            DialogResult = DialogResult.OK;
            Close();
        }

        private void buttonUpdate_Click(object sender, EventArgs e)
        {
            DBInfo dbinfo = _App.NavigationState.dbinfo;

            // Update needs an existing record id, so it runs only in edit mode.
            if ((_BlendID != Guid.Empty) && (_FieldWorkOrderBlendID != Guid.Empty) && (_FieldWorkOrderID != Guid.Empty))
            {
                FieldWorkOrder fieldworkorder = new FieldWorkOrder(dbinfo, _FieldWorkOrderID);

                // Loads the stored record and overwrites its blend and amounts from the controls
                // before saving it back.
                var fieldworkorderblend = new FieldWorkOrderBlend(_App.NavigationState.dbinfo, _FieldWorkOrderBlendID);

                fieldworkorderblend.BlendID = _BlendID;

                //
                // Amounts
                //
                double num = 0;
                if (!string.IsNullOrWhiteSpace(textBoxRate.Text))
                {
                    Double.TryParse(textBoxRate.Text, out num);
                }
                fieldworkorderblend.Rate = num;
                fieldworkorderblend.RateUnit = comboBoxRateUnit.Text;

                num = 0;
                if (!string.IsNullOrWhiteSpace(textBoxTotalRequired.Text))
                {
                    Double.TryParse(textBoxTotalRequired.Text, out num);
                }
                fieldworkorderblend.TotalQuantityOfProduct = num;
                fieldworkorderblend.TotalQuantityUnit = textBoxTotalRequiredUnit.Text;

                fieldworkorderblend.Save();
            }

            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Fills the list with the blends of the current farm and selects the current blend.
        /// </summary>
        public void LoadBlends()
        {
            listViewPickFertilizer.Items.Clear();
            BlendIDs.Clear();

            // Layout is suspended while items are added one by one and resumed after the loop.
            listViewPickFertilizer.SuspendLayout();

            DBInfo dbinfo = _App.NavigationState.dbinfo;
            Guid farmid = _App.NavigationState.FarmID;

            Farm_Desktop farm = new Farm_Desktop(dbinfo, farmid);

            // Blends come from the farm named by NavigationState.FarmID, so the list changes when
            // the navigation farm changes.
            var blends = Farm_Manager.Blends(farm);
            foreach (Blend blend in blends)
            {
                BlendIDs.Add(blend.BlendID);

                ListViewItem listitem = listViewPickFertilizer.Items.Add(blend.Description);

                // The selection is set inside the inhibitevents guard, so the handler does not
                // run; the blend text box was already filled by RefreshData.
                if (_BlendID == blend.BlendID) // Record is selected, so show it
                {
                    inhibitevents = true;
                    listViewPickFertilizer.SelectedItems.Clear();
                    listitem.Selected = true;
                    inhibitevents = false;
                }
            }

            listViewPickFertilizer.ResumeLayout();

            listViewPickFertilizer.Focus();
        }

        /// <summary>
        /// When the ListView selection changes, takes the first selected
        /// item as the current blend.
        /// </summary>
        /// <param name="sender">unused.</param>
        /// <param name="e">unused.</param>
        private void listView1_SelectedIndexChanged(object sender, EventArgs e)
        {
            //Update current blend
            if (!inhibitevents)
            {
                // When the selection becomes empty, _BlendID keeps its last value and only the
                // buttons are refreshed.
                if (listViewPickFertilizer.SelectedItems.Count > 0)
                {
                    int index = listViewPickFertilizer.SelectedItems[0].Index;

                    // The list view index selects the id, for example the third item (index 2)
                    // gives BlendIDs[2].
                    _BlendID = BlendIDs[index];

                    textBoxBlend.Text = listViewPickFertilizer.Items[index].Text;
                }

                UpdateButtonStates();
            }
        }

        private void UpdateButtonStates()
        {
            // Add and Update share the same location, so only the one that matches the mode is
            // made visible.
            if (_FieldWorkOrderBlendID == Guid.Empty) // Adding
            {
                buttonAdd.Visible = true;
                buttonUpdate.Visible = false;
                Text = "Add Blend";
            }
            else // Update
            {
                buttonAdd.Visible = false;
                buttonUpdate.Visible = true;
                Text = "Update Blend";
            }

            // Both buttons are enabled or disabled together; visibility alone decides which one
            // the user can press.
            if (_BlendID == Guid.Empty) // None selected
            {
                buttonAdd.Enabled = false;
                buttonUpdate.Enabled = false;
            }
            else // One is selected
            {
                buttonAdd.Enabled = true;
                buttonUpdate.Enabled = true;
            }
        }

        /// <summary>
        /// Releases the designer component container when disposing, then lets the base form
        /// release its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) components.Dispose();
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Lays out a horizontal split whose top panel is fixed at 110 pixels and holds the fields
        /// and buttons, with the blend list view filling the bottom panel.
        /// </summary>
        private void InitializeComponent()
        {
            this.splitContainerTopBottom = new System.Windows.Forms.SplitContainer();
            this.textBoxTotalRequiredUnit = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.textBoxTotalRequired = new System.Windows.Forms.TextBox();
            this.labelTotalRequired = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.textBoxRate = new System.Windows.Forms.TextBox();
            this.labelRate = new System.Windows.Forms.Label();
            this.buttonUpdate = new System.Windows.Forms.Button();
            this.labelPickBlend = new System.Windows.Forms.Label();
            this.textBoxBlend = new System.Windows.Forms.TextBox();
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
            this.splitContainerTopBottom.Panel1.Controls.Add(this.textBoxTotalRequiredUnit);
            this.splitContainerTopBottom.Panel1.Controls.Add(this.label2);
            this.splitContainerTopBottom.Panel1.Controls.Add(this.textBoxTotalRequired);
            this.splitContainerTopBottom.Panel1.Controls.Add(this.labelTotalRequired);
            this.splitContainerTopBottom.Panel1.Controls.Add(this.label1);
            this.splitContainerTopBottom.Panel1.Controls.Add(this.textBoxRate);
            this.splitContainerTopBottom.Panel1.Controls.Add(this.labelRate);
            this.splitContainerTopBottom.Panel1.Controls.Add(this.buttonUpdate);
            this.splitContainerTopBottom.Panel1.Controls.Add(this.labelPickBlend);
            this.splitContainerTopBottom.Panel1.Controls.Add(this.textBoxBlend);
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
            // textBoxTotalRequiredUnit
            // 
            this.textBoxTotalRequiredUnit.Location = new System.Drawing.Point(304, 68);
            this.textBoxTotalRequiredUnit.Name = "textBoxTotalRequiredUnit";
            this.textBoxTotalRequiredUnit.Size = new System.Drawing.Size(121, 20);
            this.textBoxTotalRequiredUnit.TabIndex = 14;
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
            this.labelRate.Size = new System.Drawing.Size(60, 13);
            this.labelRate.TabIndex = 5;
            this.labelRate.Text = "Blend Rate";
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
            // labelPickBlend
            // 
            this.labelPickBlend.AutoSize = true;
            this.labelPickBlend.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelPickBlend.Location = new System.Drawing.Point(3, 97);
            this.labelPickBlend.Name = "labelPickBlend";
            this.labelPickBlend.Size = new System.Drawing.Size(68, 13);
            this.labelPickBlend.TabIndex = 3;
            this.labelPickBlend.Text = "Pick Blend";
            // 
            // textBoxBlend
            // 
            this.textBoxBlend.Location = new System.Drawing.Point(24, 13);
            this.textBoxBlend.Name = "textBoxBlend";
            this.textBoxBlend.ReadOnly = true;
            this.textBoxBlend.Size = new System.Drawing.Size(357, 20);
            this.textBoxBlend.TabIndex = 2;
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
            this.listViewPickFertilizer.View = System.Windows.Forms.View.SmallIcon;
            this.listViewPickFertilizer.SelectedIndexChanged += new System.EventHandler(this.listView1_SelectedIndexChanged);
            // 
            // comboBoxRateUnit
            // 
            this.comboBoxRateUnit.FormattingEnabled = true;
            this.comboBoxRateUnit.Location = new System.Drawing.Point(304, 42);
            this.comboBoxRateUnit.Name = "comboBoxRateUnit";
            this.comboBoxRateUnit.Size = new System.Drawing.Size(121, 21);
            this.comboBoxRateUnit.TabIndex = 15;
            // 
            // CropPlanting_AddEdit_FertilizerWorkOrder_Blend_Dialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(779, 400);
            this.Controls.Add(this.splitContainerTopBottom);
            this.Name = "CropPlanting_AddEdit_FertilizerWorkOrder_Blend_Dialog";
            this.Text = "Blend";
            this.splitContainerTopBottom.Panel1.ResumeLayout(false);
            this.splitContainerTopBottom.Panel1.PerformLayout();
            this.splitContainerTopBottom.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerTopBottom)).EndInit();
            this.splitContainerTopBottom.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

    }
}
#pragma warning restore CS0618 // Type or member is obsolete
