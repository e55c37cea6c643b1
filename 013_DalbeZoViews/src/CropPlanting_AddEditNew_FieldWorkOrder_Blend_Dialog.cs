/*
 * Lets the user pick a fertilizer blend for a field work order and enter its rate and total
 * quantity, editing the public blend object in place. The caller may fill blend first, then calls
 * SetFieldWorkOrderBlend. That method stores the app, acreage and add/update mode and runs
 * RefreshData, which loads rate units from the database, copies saved values into the controls,
 * lists the farm's blends and sets the buttons. As the user edits the rate or either unit, the
 * handlers recompute the total required text through FertilizerConversionHelper. Add or Update
 * writes the controls back into blend and closes with OK, while Cancel closes without writing.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DalbeZo.Helper;

namespace DalbeZo.Views
{
    public class CropPlanting_AddEditNew_FieldWorkOrder_Blend_Dialog : Form
    {
        /// <summary>
        /// Set while LoadBlends selects the saved blend, so the list's SelectedIndexChanged handler
        /// ignores that programmatic selection.
        /// </summary>
        bool inhibitevents = false;
        bool _AddingNewBlend = false;
        CropRecordsApp _App = null;
        Guid _CropID = Guid.Empty;
        double _Acres;
        /// <summary>
        /// Runs parallel to listViewPickBlend's items: the ID at index n belongs to list item n,
        /// and LoadBlends fills both together.
        /// </summary>
        List<Guid> BlendIDs = new List<Guid>();
        /// <summary>
        /// Shared with the caller: LoadData reads it to fill the controls, and the list selection
        /// handler and UpdateAndClose write it. The caller reads it back after an OK result.
        /// </summary>
        public FieldWorkOrder_Blend_Unsaved blend = new FieldWorkOrder_Blend_Unsaved();

        public CropPlanting_AddEditNew_FieldWorkOrder_Blend_Dialog()
        {
            StartPosition = FormStartPosition.CenterParent;
            InitializeComponent();
        }

        /// <summary>
        /// Must be called before the dialog is used, since every load method dereferences _App.
        /// Acres defaults to 0 and feeds each total-required calculation.
        /// </summary>
        public void SetFieldWorkOrderBlend(CropRecordsApp App, bool AddingNewBlend, double Acres = 0)
        {
            _Acres = Acres;
            _App = App;
            _AddingNewBlend = AddingNewBlend;
            RefreshData();
        }

        public void RefreshData()
        {
            // LoadData runs after the rate units are listed, so a saved rate unit is matched
            // against the list and selected.
            comboBoxRateUnit.Items.Clear();
            
            foreach (var unit in CropRecordsClientDB.Common.FertilizerRateUnits(_App.NavigationState.dbinfo))
            {
                comboBoxRateUnit.Items.Add(unit.Unit);

            }
            LoadData();
                        
            // LoadBlends runs after LoadData and reads blend.BlendID to preselect the matching
            // list item. UpdateButtonStates then enables the buttons from that same ID.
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
            UpdateAndClose();
        }

        private void buttonUpdate_Click(object sender, EventArgs e)
        {
            UpdateAndClose();
        }

        /// <summary>
        /// Does nothing when no blend has been picked, so the dialog stays open. Rate or total text
        /// that does not parse is stored as 0, and both unit strings are taken from the combo text
        /// as typed or selected.
        /// </summary>
        private void UpdateAndClose()
        {
            var DB = _App.NavigationState.dbinfo;
            if (blend.BlendID != Guid.Empty)
            {
                double rate = 0;
                double.TryParse(textBoxRate.Text, out rate);
                blend.Rate = rate;
                blend.RateUnit = comboBoxRateUnit.Text;
                double requiredQuantity = 0;
                double.TryParse(textBoxTotalRequired.Text, out requiredQuantity);
                blend.TotalQuantityOfProduct = requiredQuantity;
                blend.TotalQuantityUnit = comboBoxTotalQuantityUnit.Text;
                DialogResult = DialogResult.OK;
                Close();
                
            }

        }

        void UpdateButtonStates()
        {
            // Add and Update occupy the same location on the form, so only the button for the
            // current mode is shown.
            if (_AddingNewBlend == true)
            {
                buttonAdd.Visible = true;
                buttonUpdate.Visible = false;
                Text = "Add Blend";
            }
            else
            {
                buttonAdd.Visible = false;
                buttonUpdate.Visible = true;
                Text = "Update Blend";

            }

            // Neither button is enabled until a blend is picked, which matches the guard in
            // UpdateAndClose.
            if (blend.BlendID == Guid.Empty)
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

        private void TextBoxRateChanged(object sender, EventArgs e)
        {
            double enteredRate;
            // Recalculates only when a rate unit is chosen and the rate parses as a positive
            // number. Otherwise the total keeps its old text; typing "abc", for example, leaves
            // the previous total in place.
            if (comboBoxRateUnit.SelectedIndex != -1 && double.TryParse(textBoxRate.Text, out enteredRate) && enteredRate > 0)
            {
                double requiredQuantity = FertilizerConversionHelper.CalculateTotalRequired(_Acres, textBoxRate.Text);
                textBoxTotalRequired.Text = requiredQuantity.ToString("F2");
            }


        }

        private void RateUnitChanged(object sender, EventArgs e)
        {
            // Index 0 of the total unit list is the placeholder entry. With a real total unit
            // chosen, the total is converted into it from the new rate unit; with none chosen, the
            // unconverted total is shown, but only when it is above zero.
            if (comboBoxTotalQuantityUnit.SelectedIndex > 0)
            {
                double requiredQuantity = FertilizerConversionHelper.CalculateTotalRequired(_Acres, textBoxRate.Text);
                var selectedTotalRequiredUnit = comboBoxTotalQuantityUnit.SelectedItem as RateUnit;
                var newRateUnit = FertilizerConversionHelper.CalculateNewRateUnit(comboBoxRateUnit.Text, requiredQuantity);
                if(selectedTotalRequiredUnit != null && newRateUnit != null)
                {
                    double newTotalRequired = FertilizerConversionHelper.ConvertWeightOrVolumeUnit(selectedTotalRequiredUnit.Value, newRateUnit);
                    textBoxTotalRequired.Text = newTotalRequired.ToString("F2");
                    

                }
            }
            else
            {
                double requiredQuantity = FertilizerConversionHelper.CalculateTotalRequired(_Acres, textBoxRate.Text);
                if (requiredQuantity > 0)
                {
                    textBoxTotalRequired.Text = requiredQuantity.ToString("F2");
                }
               
            }

        }

        private void TotalQuantityUnitChanged(object sender, EventArgs e)
        {
            var selectedTotalRequiredUnit = comboBoxTotalQuantityUnit.SelectedItem as RateUnit;
            // When the chosen total unit's Value differs from the rate unit text, the total is
            // converted; when they match, the unconverted total is shown. No selection changes
            // nothing.
            if (selectedTotalRequiredUnit != null && comboBoxRateUnit.Text != selectedTotalRequiredUnit.Value)
            {
                double requiredQuantity = FertilizerConversionHelper.CalculateTotalRequired(_Acres, textBoxRate.Text);
                var newRateUnit = FertilizerConversionHelper.CalculateNewRateUnit(comboBoxRateUnit.Text, requiredQuantity);
                if (newRateUnit != null)
                {
                    double newTotalRequired = FertilizerConversionHelper.ConvertWeightOrVolumeUnit(selectedTotalRequiredUnit.Value, newRateUnit);
                    textBoxTotalRequired.Text = newTotalRequired.ToString("F2");
                }
            }
            else if(selectedTotalRequiredUnit != null && selectedTotalRequiredUnit.Value == comboBoxRateUnit.Text)
            {
                textBoxTotalRequired.Text = FertilizerConversionHelper.CalculateTotalRequired(_Acres, textBoxRate.Text).ToString("F2");
            }
        }

        private void listView1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (inhibitevents == false)
            {
                if (listViewPickBlend.SelectedItems.Count > 0)
                {
                    // The selected index maps straight into BlendIDs. Clearing the selection
                    // leaves blend.BlendID as it was.
                    int n = listViewPickBlend.SelectedItems[0].Index;
                    blend.BlendID = BlendIDs[n];
                    textBoxBlend.Text = listViewPickBlend.Items[n].Text;
                }

                UpdateButtonStates();

            }
        }

        public void LoadBlends()
        {
            var DB = _App.NavigationState.dbinfo;
            var Farm = new CropRecordsClientDB.Farm_Desktop(DB, _App.NavigationState.FarmID);
            listViewPickBlend.Items.Clear();
            BlendIDs.Clear();

            listViewPickBlend.SuspendLayout();
            // The loop variable shadows the blend field, so the comparison below must use
            // this.blend.
            foreach (var blend in CropRecordsClientDB.Farm_Manager.Blends(Farm))
            {

                BlendIDs.Add(blend.BlendID);
                var item = listViewPickBlend.Items.Add(blend.Description);

                if (blend.BlendID == this.blend.BlendID)
                {
                    // Selecting the item raises SelectedIndexChanged, and the flag keeps the
                    // handler from rewriting blend and the buttons mid-load.
                    inhibitevents = true;
                    listViewPickBlend.SelectedItems.Clear();
                    item.Selected = true;
                    inhibitevents = false;
                }
            }
            listViewPickBlend.ResumeLayout();
            listViewPickBlend.Focus();
        }

        private void LoadData()
        {
            var DB = _App.NavigationState.dbinfo;
            textBoxBlend.Text = "";

            if (blend.BlendID != Guid.Empty)
            {
                // Only the description is read from the stored blend, for the read-only blend text
                // box.
                var x = new CropRecordsClientDB.Blend(DB, blend.BlendID);

                textBoxBlend.Text = x.Description;
            }

            if (blend.Rate > 0)
            {
                textBoxRate.Text = blend.Rate.ToString();
            }

            if (blend.RateUnit != null && blend.RateUnit != "")
            {
                comboBoxRateUnit.Text = blend.RateUnit;
            }

            // The total unit list is built before its saved text is applied, so that text can
            // match an entry.
            LoadTotalRequiredUnits();
            if (blend.TotalQuantityUnit != null && blend.TotalQuantityUnit != "")
            {
               comboBoxTotalQuantityUnit.Text = blend.TotalQuantityUnit;
            }

            // Applied last because setting the rate and unit texts above can fire the change
            // handlers, which overwrite the total. Writing the saved total afterwards restores it
            // whenever it is above zero.
            if (blend.TotalQuantityOfProduct  > 0)
            {
                textBoxTotalRequired.Text = blend.TotalQuantityOfProduct.ToString("F2");
            }

           
        }

        private void LoadTotalRequiredUnits()
        {
            comboBoxTotalQuantityUnit.Items.Clear();
            comboBoxTotalQuantityUnit.Items.Add("Select A Unit");
            // The combo shows each entry's DisplayName, while the change handlers compare its
            // Value with the rate unit text and pass it to the conversion helper.
            var comboList = new List<RateUnit>()
            {
                new RateUnit("Select a Unit", ""),
                new RateUnit("g", "g/acre"),
                new RateUnit("gal IMP", "gal IMP/acre"),
                new RateUnit("gal US", "gal US/acre"),
                new RateUnit("kg", "kg/ha"),
                new RateUnit("L IMP", "L/ac"),
                new RateUnit("L MT", "L/ha"),
                new RateUnit("lbs", "lbs/acre"),
                new RateUnit("MT", "MT/acre"),
                new RateUnit("ton", "ton/acre"),
                new RateUnit("tonnes", "tonnes/acre")
            };

            comboBoxTotalQuantityUnit.DataSource = comboList;
            comboBoxTotalQuantityUnit.DisplayMember = "DisplayName";
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Add and Update share one location and are toggled by UpdateButtonStates. The rate text,
        /// both unit combos and the blend list are wired here to their change handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.splitContainerTopBottom = new System.Windows.Forms.SplitContainer();
            this.comboBoxTotalQuantityUnit = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.textBoxTotalRequired = new System.Windows.Forms.TextBox();
            this.labelTotalRequired = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.textBoxRate = new System.Windows.Forms.TextBox();
            this.labelRate = new System.Windows.Forms.Label();
            this.buttonUpdate = new System.Windows.Forms.Button();
            this.labelPickCrop = new System.Windows.Forms.Label();
            this.textBoxBlend = new System.Windows.Forms.TextBox();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonAdd = new System.Windows.Forms.Button();
            this.listViewPickBlend = new System.Windows.Forms.ListView();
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
            this.splitContainerTopBottom.Panel1.Controls.Add(this.comboBoxTotalQuantityUnit);
            this.splitContainerTopBottom.Panel1.Controls.Add(this.label2);
            this.splitContainerTopBottom.Panel1.Controls.Add(this.textBoxTotalRequired);
            this.splitContainerTopBottom.Panel1.Controls.Add(this.labelTotalRequired);
            this.splitContainerTopBottom.Panel1.Controls.Add(this.label1);
            this.splitContainerTopBottom.Panel1.Controls.Add(this.textBoxRate);
            this.splitContainerTopBottom.Panel1.Controls.Add(this.labelRate);
            this.splitContainerTopBottom.Panel1.Controls.Add(this.buttonUpdate);
            this.splitContainerTopBottom.Panel1.Controls.Add(this.labelPickCrop);
            this.splitContainerTopBottom.Panel1.Controls.Add(this.textBoxBlend);
            this.splitContainerTopBottom.Panel1.Controls.Add(this.buttonCancel);
            this.splitContainerTopBottom.Panel1.Controls.Add(this.buttonAdd);
            // 
            // splitContainerTopBottom.Panel2
            // 
            this.splitContainerTopBottom.Panel2.Controls.Add(this.listViewPickBlend);
            this.splitContainerTopBottom.Size = new System.Drawing.Size(779, 400);
            this.splitContainerTopBottom.SplitterDistance = 110;
            this.splitContainerTopBottom.TabIndex = 0;
            // 
            // comboBoxTotalQuantityUnit
            // 
            this.comboBoxTotalQuantityUnit.FormattingEnabled = true;
            this.comboBoxTotalQuantityUnit.Location = new System.Drawing.Point(304, 68);
            this.comboBoxTotalQuantityUnit.Name = "comboBoxTotalQuantityUnit";
            this.comboBoxTotalQuantityUnit.Size = new System.Drawing.Size(100, 20);
            this.comboBoxTotalQuantityUnit.TabIndex = 12;
            this.comboBoxTotalQuantityUnit.SelectedIndexChanged += new System.EventHandler(this.TotalQuantityUnitChanged);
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
            this.textBoxRate.TextChanged += new System.EventHandler(this.TextBoxRateChanged);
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
            // labelPickCrop
            // 
            this.labelPickCrop.AutoSize = true;
            this.labelPickCrop.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelPickCrop.Location = new System.Drawing.Point(3, 97);
            this.labelPickCrop.Name = "labelPickCrop";
            this.labelPickCrop.Size = new System.Drawing.Size(68, 13);
            this.labelPickCrop.TabIndex = 3;
            this.labelPickCrop.Text = "Pick Blend";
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
            // listViewPickBlend
            // 
            this.listViewPickBlend.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewPickBlend.Location = new System.Drawing.Point(0, 0);
            this.listViewPickBlend.Name = "listViewPickBlend";
            this.listViewPickBlend.Size = new System.Drawing.Size(779, 286);
            this.listViewPickBlend.TabIndex = 0;
            this.listViewPickBlend.UseCompatibleStateImageBehavior = false;
            this.listViewPickBlend.View = System.Windows.Forms.View.List;
            this.listViewPickBlend.SelectedIndexChanged += new System.EventHandler(this.listView1_SelectedIndexChanged);
            // 
            // comboBoxRateUnit
            // 
            this.comboBoxRateUnit.FormattingEnabled = true;
            this.comboBoxRateUnit.Location = new System.Drawing.Point(304, 42);
            this.comboBoxRateUnit.Name = "comboBoxRateUnit";
            this.comboBoxRateUnit.Size = new System.Drawing.Size(100, 21);
            this.comboBoxRateUnit.TabIndex = 13;
            this.comboBoxRateUnit.SelectedIndexChanged += new System.EventHandler(this.RateUnitChanged);
            // 
            // CropPlanting_AddEditNew_FieldWorkOrder_Blend_Dialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(779, 400);
            this.Controls.Add(this.splitContainerTopBottom);
            this.Name = "CropPlanting_AddEditNew_FieldWorkOrder_Blend_Dialog";
            this.Text = "Fertilizer(Blend)";
            this.splitContainerTopBottom.Panel1.ResumeLayout(false);
            this.splitContainerTopBottom.Panel1.PerformLayout();
            this.splitContainerTopBottom.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerTopBottom)).EndInit();
            this.splitContainerTopBottom.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.ComponentModel.IContainer components;
        private SplitContainer splitContainerTopBottom;
        private Button buttonCancel;
        private Button buttonAdd;
        private TextBox textBoxBlend;
        private ListView listViewPickBlend;
        private Label labelPickCrop;
        private Button buttonUpdate;
        private Label label1;
        private TextBox textBoxRate;
        private Label labelRate;
        private ComboBox comboBoxTotalQuantityUnit;
        private Label label2;
        private TextBox textBoxTotalRequired;
        private Label labelTotalRequired;
        private ComboBox comboBoxRateUnit;
    }
}
