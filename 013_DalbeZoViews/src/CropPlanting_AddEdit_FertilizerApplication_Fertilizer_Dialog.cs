/*
 * A modal dialog that lets the user pick one fertilizer from a list, enter a rate and a rate unit,
 * and then either save a new fertilizer record for a field operation or update an existing one.
 * SetFieldOperationFertilizer must be called before the dialog is shown, because RefreshData and
 * LoadFertilizers read the database info through _App. An empty _FieldOperationFertilizerID means
 * add mode, and any other value means edit mode, which loads the stored record first. Picking an
 * item in the list sets _FertilizerID through the parallel FertilizerIDs list, and
 * UpdateButtonStates then shows and enables the matching save button.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DalbeZo.Views
{
    public class CropPlanting_AddEdit_FertilizerApplication_Fertilizer_Dialog : Form
    {
        /// <summary>
        /// Set while LoadFertilizers selects an item in code, so that
        /// listView1_SelectedIndexChanged ignores that change.
        /// </summary>
        private bool inhibitevents = false;
        private CropRecordsApp _App;
        private Guid _CropID = Guid.Empty;
        private Guid _FieldOperationID = Guid.Empty;
        private Guid _FieldOperationFertilizerID = Guid.Empty;
        private Guid _FertilizerID = Guid.Empty;
        /// <summary>
        /// Runs parallel to the list view items: item i in listViewPickFertilizer belongs to
        /// FertilizerIDs[i]. LoadFertilizers clears and fills both in the same loop.
        /// </summary>
        private List<Guid> FertilizerIDs = new List<Guid>();
        private System.ComponentModel.IContainer components;
        private SplitContainer splitContainerTopBottom;
        private Button buttonCancel;
        private Button buttonAdd;
        private TextBox textBoxFertilizer;
        private ListView listViewPickFertilizer;
        private Label labelPickCrop;
        private Button buttonUpdate;
        private Label label1;
        private TextBox textBoxRate;
        private Label labelRate;
        private ComboBox comboBoxRateUnit;

        public CropPlanting_AddEdit_FertilizerApplication_Fertilizer_Dialog()
        {
            this.StartPosition = FormStartPosition.CenterParent;
            InitializeComponent();
        }

        /// <summary>
        /// Passing Guid.Empty as FieldOperationFertilizerID opens the dialog in add mode, and
        /// RefreshData then fills every control.
        /// </summary>
        public void SetFieldOperationFertilizer(CropRecordsApp App, Guid FieldOperationID, Guid FieldOperationFertilizerID)
        {
            this._App = App;
            this._FieldOperationID = FieldOperationID;
            this._FieldOperationFertilizerID = FieldOperationFertilizerID;
            this.RefreshData();
        }

        public void RefreshData()
        {
            if (_FieldOperationFertilizerID != Guid.Empty)
            {
                CropRecordsClientDB.FieldOperationFertilizer fieldoperationfertilizer = new CropRecordsClientDB.FieldOperationFertilizer(_App.NavigationState.dbinfo, _FieldOperationFertilizerID);

                this.textBoxFertilizer.Text = fieldoperationfertilizer.Fertilizer.FertilizerName;
                this.textBoxRate.Text = fieldoperationfertilizer.Rate.ToString();
                this.comboBoxRateUnit.Text = fieldoperationfertilizer.RateUnit;

                // Kept so that LoadFertilizers can preselect this fertilizer and Update can save
                // it again if the user picks no other.
                this._FertilizerID = fieldoperationfertilizer.FertilizerID;
            }
            else
            {
                this.textBoxFertilizer.Text = "";
                this.textBoxRate.Text = "0";
                this.comboBoxRateUnit.Text = "";
            }

            // The unit list is rebuilt from the database on every refresh, so repeated calls do
            // not duplicate entries. The combo box keeps its default editable style, so the saved
            // unit can be any typed text.
            comboBoxRateUnit.Items.Clear();
            foreach (CropRecordsClientDB.FertilizerRateUnit frate in CropRecordsClientDB.Common.FertilizerRateUnits(_App.NavigationState.dbinfo))
            {
                comboBoxRateUnit.Items.Add(frate.Unit);
            }

            LoadFertilizers();
            UpdateButtonStates();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void buttonAdd_Click(object sender, EventArgs e)
        {
            var ndbinfo = _App.NavigationState.dbinfo;

            // A record is saved only when a fertilizer is picked, the dialog is in add mode and a
            // parent field operation is known. In every case the dialog closes with OK.
            if (_FertilizerID != Guid.Empty && _FieldOperationFertilizerID == Guid.Empty && _FieldOperationID != Guid.Empty)
            {
                CropRecordsClientDB.FieldOperation myfieldoperation = new CropRecordsClientDB.FieldOperation(ndbinfo, _FieldOperationID);
                CropRecordsClientDB.FieldOperationFertilizer fieldoperationfertilizer = new CropRecordsClientDB.FieldOperationFertilizer(_App.NavigationState.dbinfo);
                fieldoperationfertilizer.FieldOperationID = myfieldoperation.FieldOperationID;
                fieldoperationfertilizer.FertilizerID = this._FertilizerID;

                // Rate falls back to 0 when the box is empty or does not parse, because TryParse
                // writes 0 on failure. For example "12.5" saves 12.5 and "abc" saves 0.
                double rate = 0.0;
                if (this.textBoxRate.Text != "")
                {
                    double.TryParse(textBoxRate.Text, out rate);
                }
                fieldoperationfertilizer.Rate = rate;

                // The unit is taken as the combo box text and may be empty.
                fieldoperationfertilizer.RateUnit = this.comboBoxRateUnit.Text;

                fieldoperationfertilizer.Save();
            }

            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void buttonUpdate_Click(object sender, EventArgs e)
        {
            var ndbinfo = _App.NavigationState.dbinfo;

            // Update needs both a picked fertilizer and an existing record. It reloads that record
            // and overwrites its fertilizer, rate and unit before saving.
            if (_FertilizerID != Guid.Empty && _FieldOperationFertilizerID != Guid.Empty)
            {
                CropRecordsClientDB.FieldOperationFertilizer fieldoperationfertilizer = new CropRecordsClientDB.FieldOperationFertilizer(_App.NavigationState.dbinfo, _FieldOperationFertilizerID);
                fieldoperationfertilizer.FertilizerID = this._FertilizerID;

                double rate = 0.0;
                if (this.textBoxRate.Text != "")
                {
                    double.TryParse(textBoxRate.Text, out rate);
                }
                fieldoperationfertilizer.Rate = rate;

                fieldoperationfertilizer.RateUnit = this.comboBoxRateUnit.Text;

                fieldoperationfertilizer.Save();
            }

            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        public void LoadFertilizers()
        {
            this.listViewPickFertilizer.Items.Clear();
            FertilizerIDs.Clear();

            // Layout is suspended while the items are added one by one.
            listViewPickFertilizer.SuspendLayout();
            foreach (CropRecordsClientDB.Fertilizer fertilizer in CropRecordsClientDB.Common.Fertilizers(this._App.NavigationState.dbinfo))
            {
                this.FertilizerIDs.Add(fertilizer.FertilizerID);
                System.Windows.Forms.ListViewItem item = this.listViewPickFertilizer.Items.Add(fertilizer.FertilizerName);
                // select the matching index
                if (_FertilizerID == fertilizer.FertilizerID)
                {
                    // With the flag on, clearing and setting the selection does not run the
                    // selection handler, so the already loaded _FertilizerID stays as it is.
                    inhibitevents = true;
                    listViewPickFertilizer.SelectedItems.Clear();
                    item.Selected = true;
                    inhibitevents = false;
                }
            }
            this.listViewPickFertilizer.ResumeLayout();
            // Focus goes to the list so the user can pick with the keyboard at once.
            this.listViewPickFertilizer.Focus();
        }

        private void listView1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!inhibitevents)
            {
                if (listViewPickFertilizer.SelectedItems.Count > 0)
                {
                    // Only the first selected item counts, and its index looks up the matching ID
                    // in FertilizerIDs. When the selection becomes empty, the last picked ID is
                    // kept.
                    int index = listViewPickFertilizer.SelectedItems[0].Index;
                    _FertilizerID = FertilizerIDs[index];
                    this.textBoxFertilizer.Text = listViewPickFertilizer.Items[index].Text;
                }
                UpdateButtonStates();
            }
        }

        /// <summary>
        /// The Add and Update buttons share one location, so only the button for the current mode
        /// is shown. Both stay disabled until a fertilizer is picked.
        /// </summary>
        private void UpdateButtonStates()
        {
            if (_FieldOperationFertilizerID == Guid.Empty) // add
            {
                this.buttonAdd.Visible = true;
                this.buttonUpdate.Visible = false;
                this.Text = "Add Fertilizer";
            }
            else // update
            {
                this.buttonAdd.Visible = false;
                this.buttonUpdate.Visible = true;
                this.Text = "Update Fertilizer";
            }
            if (_FertilizerID == Guid.Empty)
            {
                this.buttonAdd.Enabled = false;
                this.buttonUpdate.Enabled = false;
            }
            else
            {
                this.buttonAdd.Enabled = true;
                this.buttonUpdate.Enabled = true;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // components is disposed only on an explicit Dispose and only when it was created.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a fixed top panel 110 pixels high that holds the fields and buttons, with the
        /// fertilizer list in List view filling the bottom panel. It also connects the button and
        /// selection handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.splitContainerTopBottom = new System.Windows.Forms.SplitContainer();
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
            this.comboBoxRateUnit.Location = new System.Drawing.Point(275, 42);
            this.comboBoxRateUnit.Name = "comboBoxRateUnit";
            this.comboBoxRateUnit.Size = new System.Drawing.Size(116, 21);
            this.comboBoxRateUnit.TabIndex = 9;
            // 
            // CropPlanting_AddEdit_FertilizerApplication_Fertilizer_Dialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(779, 400);
            this.Controls.Add(this.splitContainerTopBottom);
            this.Name = "CropPlanting_AddEdit_FertilizerApplication_Fertilizer_Dialog";
            this.Text = "Fertilizer Applied(with fertilizer)";
            this.splitContainerTopBottom.Panel1.ResumeLayout(false);
            this.splitContainerTopBottom.Panel1.PerformLayout();
            this.splitContainerTopBottom.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerTopBottom)).EndInit();
            this.splitContainerTopBottom.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
