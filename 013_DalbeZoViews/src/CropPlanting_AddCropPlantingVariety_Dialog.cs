/*
 * A modal Windows Forms dialog that adds a seeded crop variety to a crop planting, or edits an
 * existing one, along with its seeding rate and rate unit. Callers must call
 * SetCropPlantingVariety before showing it, because every data method reads the stored app and
 * IDs. A single list view works as a two-step picker: first crops for the farm's country, then the
 * chosen crop's varieties, then back to crops. Typing in the description box instead clears the
 * picked variety and uses the text as a free-text variety name. Add or Update then saves a
 * CropPlantingVariety record and closes with OK.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CropRecordsClientDB;

namespace DalbeZo.Views
{
    public class CropPlanting_AddCropPlantingVariety_Dialog : Form
    {
        /// <summary>
        /// Set only while LoadCrops selects the current crop in code, so that selection does not
        /// reach listView1_SelectedIndexChanged and jump into variety mode.
        /// </summary>
        private bool InhibitCropSelectionChanges = false;

        public CropPlanting_AddCropPlantingVariety_Dialog()
        {
            // Set before InitializeComponent so the dialog opens centred over the form that shows
            // it.
            this.StartPosition = FormStartPosition.CenterParent;
            InitializeComponent();
        }

        CropRecordsClientDB.DBInfo _dbinfo;
        private Guid _CropID = System.Guid.Empty;
        private Guid _CropVarietyID = Guid.Empty;
        private Guid _CropPlantingID = Guid.Empty;
        private Guid _CropPlantingVarietyID = Guid.Empty;
        /// <summary>
        /// True while the code itself writes to textBoxCropDescription, so
        /// textBoxCropDescription_TextChanged does not treat that text as typed input and clear
        /// _CropVarietyID.
        /// </summary>
        private bool _InhibitEvents = false;

        private CropRecordsApp _App;

        /// <summary>
        /// Holds "SelectCrop" or "SelectCropVariety"; it decides whether a list index is looked up
        /// in CropIDs or in CropVarietyIDs.
        /// </summary>
        private string Mode = "Not Initialized";

        /// <summary>
        /// Filters the crop list in LoadCrops; it is replaced by the planting farm's country when a
        /// planting ID is given.
        /// </summary>
        private string _Country = "Canada";

        private string _CropVarietyName = "";

        /// <summary>
        /// An empty CropPlantingVarietyID puts the dialog in add mode, and any other ID loads that
        /// record for editing; events stay inhibited until loading is done.
        /// </summary>
        public void SetCropPlantingVariety(CropRecordsApp App, Guid CropPlantingID, Guid CropPlantingVarietyID)
        {
            _InhibitEvents = true;

            _App = App;

            _CropPlantingID = CropPlantingID;
            _CropPlantingVarietyID = CropPlantingVarietyID;
            _dbinfo = _App.NavigationState.dbinfo;

            if (_CropPlantingID != Guid.Empty)
            {
                CropRecordsClientDB.CropPlanting cp = new CropRecordsClientDB.CropPlanting(_dbinfo, _CropPlantingID);
                var farm = cp.Farm;
                _Country = farm.Country;
            }

            // A farm with a blank country falls back to the default, so LoadCrops still gets a
            // country to filter by.
            if (_Country == "")
            {
                _Country = "Canada" ;
            }

            RefreshData();

            _InhibitEvents = false;
        }

        public void RefreshData()
        {
            // The rate-unit list is cleared and refilled on every call, so repeated refreshes do
            // not duplicate entries.
            CropRecordsClientDB.DBInfo dbinfo = _App.NavigationState.dbinfo;

            comboBoxRateUnit.Items.Clear();
            foreach (SeedRateUnit sru in Common.SeedRateUnits(dbinfo))
            {
                comboBoxRateUnit.Items.Add(sru.Unit);
            }

            if (_CropPlantingVarietyID != Guid.Empty)
            {
                // In edit mode the stored name is loaded along with the variety ID, so a record
                // saved with only a free-text name still leaves Update enabled.
                CropPlantingVariety cpv = new CropRecordsClientDB.CropPlantingVariety(dbinfo, _CropPlantingVarietyID);
                textBoxCropDescription.Text = cpv.CropAndVarietyPlantedString;
                textBoxRate.Text = cpv.Rate.ToString();
                comboBoxRateUnit.Text = cpv.RateUnit;
                _CropVarietyID = cpv.CropVarietyID;
                _CropVarietyName = cpv.CropVarietyName;
            }
            else
            {
                textBoxCropDescription.Text = "";
            }


            // LoadCrops preselects a crop only when _CropID matches one in the list; this method
            // does not set _CropID itself.
            LoadCrops();

            UpdateButtonStates();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void buttonAdd_Click(object sender, EventArgs e)
        {
            // A record is written only in add mode with a planting set; in every case the dialog
            // still closes with OK.
            if ((_CropPlantingID != Guid.Empty) && (_CropPlantingVarietyID == Guid.Empty))
            {
                CropRecordsClientDB.CropPlantingVariety cpv = new CropRecordsClientDB.CropPlantingVariety(_App.NavigationState.dbinfo);
                cpv.CropPlantingID = _CropPlantingID;
                cpv.CropVarietyID = _CropVarietyID;

                // With no catalogue variety picked, the typed text is stored as the name;
                // otherwise the name is taken from the linked CropVariety.
                if (_CropVarietyID == Guid.Empty)
                {
                    cpv.CropVarietyName = _CropVarietyName;
                }
                else
                {
                    cpv.CropVarietyName = cpv.CropVariety.CropAndVarietyString;
                }


                // Rate text that is empty or fails to parse leaves rate at 0, because TryParse
                // writes 0 on failure; for example "abc" saves a rate of 0, and parsing follows
                // the current culture.
                double rate = 0;
                if (textBoxRate.Text != "")
                {
                    double.TryParse(textBoxRate.Text, out rate);
                }
                cpv.Rate = rate;
                cpv.RateUnit = comboBoxRateUnit.Text;
                cpv.Save();
            }

            DialogResult = DialogResult.OK;
            Close();
        }

        private void buttonUpdate_Click(object sender, EventArgs e)
        {
            // Mirrors the add path but loads the existing record by ID and leaves its
            // CropPlantingID unchanged.
            if ((_CropPlantingID != Guid.Empty) && (_CropPlantingVarietyID != Guid.Empty))
            {
                CropRecordsClientDB.CropPlantingVariety cpv = new CropRecordsClientDB.CropPlantingVariety(_App.NavigationState.dbinfo, _CropPlantingVarietyID);
                cpv.CropVarietyID = _CropVarietyID;
                if (_CropVarietyID == Guid.Empty)
                {
                    cpv.CropVarietyName = _CropVarietyName;
                }
                else
                {
                    cpv.CropVarietyName = cpv.CropVariety.CropAndVarietyString;
                }

                double rate = 0;
                if (textBoxRate.Text != "")
                {
                    double.TryParse(textBoxRate.Text, out rate);
                }
                cpv.Rate = rate;
                cpv.RateUnit = comboBoxRateUnit.Text;
                cpv.Save();
            }
            DialogResult = DialogResult.OK;
            Close();
        }



        #region Select Crop and Crop Variety Code

        /// <summary>
        /// Parallel to the rows of listView1: row i of the crop list maps to CropIDs[i], and row i
        /// of the variety list maps to CropVarietyIDs[i].
        /// </summary>
        private List<Guid> CropIDs = new List<Guid>();
        private List<Guid> CropVarietyIDs = new List<Guid>();

        public void LoadCrops()
        {
            this.listView1.Items.Clear();
            this.CropIDs.Clear();

            // Layout is suspended while rows are added so the list does not relayout once per row.
            this.listView1.SuspendLayout();

            foreach (CropRecordsClientDB.Crop c in CropRecordsClientDB.Common.Crops(_App.NavigationState.dbinfo, _Country))
            {
                CropIDs.Add(c.CropID);
                ListViewItem listViewItem1 = listView1.Items.Add(c.CropName);
                if (_CropID == c.CropID)
                {
                    InhibitCropSelectionChanges = true;
                    listView1.SelectedItems.Clear();
                    listViewItem1.Selected = true;
                    InhibitCropSelectionChanges = false;
                }
            }


            this.listView1.ResumeLayout();

            // Each reload returns the picker to crop mode, whichever mode it was in before.
            Mode = "SelectCrop";
            labelPickCrop.Text = "Pick Crop";

            listView1.Focus();
        }

        /// <summary>
        /// A crop pick records the crop, clears any variety and shows that crop's varieties; a
        /// variety pick records it, shows its full text and goes back to the crop list. The Count
        /// check skips the event raised when the selection is cleared.
        /// </summary>
        private void listView1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!InhibitCropSelectionChanges)
            {
                _InhibitEvents = true;
                if (listView1.SelectedItems.Count > 0)
                {
                    int Index = listView1.SelectedItems[0].Index;
                    if (string.Compare(Mode, "SelectCrop") == 0)
                    {
                        _CropID = CropIDs[Index];
                        _CropVarietyID = Guid.Empty;
                        _CropVarietyName = "";

                        textBoxCropDescription.Text = listView1.Items[Index].Text;
                        SelectCropVariety();
                    }
                    else if (string.Compare(Mode, "SelectCropVariety") == 0)
                    {
                        _CropVarietyID = CropVarietyIDs[Index];

                        CropRecordsClientDB.CropVariety cv = new CropRecordsClientDB.CropVariety(_App.NavigationState.dbinfo, _CropVarietyID);
                        textBoxCropDescription.Text = cv.CropAndVarietyString;
                        // _CropID still holds the chosen crop here, so LoadCrops reselects it
                        // under InhibitCropSelectionChanges rather than opening the variety list
                        // again.
                        LoadCrops();
                    }
                }

                UpdateButtonStates();
                _InhibitEvents = false;
            }
        }

        private void SelectCropVariety()
        {
            this.listView1.Items.Clear();
            this.CropVarietyIDs.Clear();

            CropRecordsClientDB.Crop crop = new CropRecordsClientDB.Crop(_App.NavigationState.dbinfo, _CropID);
            foreach (CropRecordsClientDB.CropVariety cv in CropRecordsClientDB.Crop_Manager.CropVarieties(crop))
            {
                string Description = cv.Description;
                // Varieties with an empty description are listed as "(No Variety)" so their row is
                // not blank.
                if (string.Compare(Description, "") == 0)
                {
                    Description = "(No Variety)";
                }

                CropVarietyIDs.Add(cv.CropVarietyID);

                this.listView1.Items.Add(Description);
            }

            Mode = "SelectCropVariety";
            labelPickCrop.Text = "Pick Variety";
        }

        #endregion

        /// <summary>
        /// Add and Update share one spot on the form and only one is visible at a time. Either is
        /// enabled only when a catalogue variety is picked or a free-text name is not empty.
        /// </summary>
        private void UpdateButtonStates()
        {
            if (_CropPlantingVarietyID == Guid.Empty)
            {
                buttonAdd.Visible = true;       // Add button is only visible when not in edit mode
                buttonUpdate.Visible = false;
                Text = "Add Crop Variety";
            }
            else
            {
                buttonAdd.Visible = false;
                buttonUpdate.Visible = true;    // Update button is only visible when in edit mode
                Text = "Update Crop Variety";
            }

            if (_CropVarietyID == Guid.Empty)
            {
                // New Crop Variety, no Crop Variety Specified
                if (_CropVarietyName == "")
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
            else
            {
                buttonAdd.Enabled = true;
                buttonUpdate.Enabled = true;
            }
        }

        private void textBoxCropDescription_TextChanged(object sender, EventArgs e)
        {
            // Text set by the code is ignored here so that loading a record or picking from the
            // list keeps the chosen variety ID.
            if (_InhibitEvents)
            {
                return;
            }
            string InitialValue = textBoxCropDescription.Text;
            _CropVarietyName = textBoxCropDescription.Text;
            // Any edit by hand drops the catalogue link, so the typed text is saved as a free-text
            // variety name.
            this._CropVarietyID = System.Guid.Empty;    // reset the current selection if any...

            _CropVarietyName = InitialValue;
            UpdateButtonStates();
        }

        private void textBoxCropDescription_Validated(object sender, EventArgs e)
        {

        }

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.SplitContainer splitContainerTopBottom;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonAdd;
        private System.Windows.Forms.TextBox textBoxCropDescription;
        private System.Windows.Forms.ListView listView1;
        private System.Windows.Forms.Label labelPickCrop;
        private System.Windows.Forms.Button buttonUpdate;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBoxRate;
        private System.Windows.Forms.Label labelRate;
        private System.Windows.Forms.ComboBox comboBoxRateUnit;

        /// <summary>
        /// Frees the designer's component container, if one exists, before the base form is
        /// disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.splitContainerTopBottom = new System.Windows.Forms.SplitContainer();
            this.comboBoxRateUnit = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.textBoxRate = new System.Windows.Forms.TextBox();
            this.labelRate = new System.Windows.Forms.Label();
            this.buttonUpdate = new System.Windows.Forms.Button();
            this.labelPickCrop = new System.Windows.Forms.Label();
            this.textBoxCropDescription = new System.Windows.Forms.TextBox();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonAdd = new System.Windows.Forms.Button();
            this.listView1 = new System.Windows.Forms.ListView();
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
            this.splitContainerTopBottom.Panel1.Controls.Add(this.textBoxCropDescription);
            this.splitContainerTopBottom.Panel1.Controls.Add(this.buttonCancel);
            this.splitContainerTopBottom.Panel1.Controls.Add(this.buttonAdd);
            // 
            // splitContainerTopBottom.Panel2
            // 
            this.splitContainerTopBottom.Panel2.Controls.Add(this.listView1);
            this.splitContainerTopBottom.Size = new System.Drawing.Size(779, 400);
            this.splitContainerTopBottom.SplitterDistance = 80;
            this.splitContainerTopBottom.TabIndex = 0;
            // 
            // comboBoxRateUnit
            // 
            this.comboBoxRateUnit.FormattingEnabled = true;
            this.comboBoxRateUnit.Location = new System.Drawing.Point(261, 41);
            this.comboBoxRateUnit.Name = "comboBoxRateUnit";
            this.comboBoxRateUnit.Size = new System.Drawing.Size(121, 21);
            this.comboBoxRateUnit.TabIndex = 9;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(203, 45);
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
            this.labelRate.Size = new System.Drawing.Size(72, 13);
            this.labelRate.TabIndex = 5;
            this.labelRate.Text = "Seeding Rate";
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
            this.labelPickCrop.Location = new System.Drawing.Point(3, 67);
            this.labelPickCrop.Name = "labelPickCrop";
            this.labelPickCrop.Size = new System.Drawing.Size(62, 13);
            this.labelPickCrop.TabIndex = 3;
            this.labelPickCrop.Text = "Pick Crop";
            // 
            // textBoxCropDescription
            // 
            this.textBoxCropDescription.Location = new System.Drawing.Point(24, 13);
            this.textBoxCropDescription.Name = "textBoxCropDescription";
            this.textBoxCropDescription.Size = new System.Drawing.Size(357, 20);
            this.textBoxCropDescription.TabIndex = 2;
            this.textBoxCropDescription.TextChanged += new System.EventHandler(this.textBoxCropDescription_TextChanged);
            this.textBoxCropDescription.Validated += new System.EventHandler(this.textBoxCropDescription_Validated);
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
            // listView1
            // 
            this.listView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listView1.Location = new System.Drawing.Point(0, 0);
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(779, 316);
            this.listView1.TabIndex = 0;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.List;
            this.listView1.SelectedIndexChanged += new System.EventHandler(this.listView1_SelectedIndexChanged);
            // 
            // CropPlanting_AddCropPlantingVariety_Dialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(779, 400);
            this.Controls.Add(this.splitContainerTopBottom);
            this.Name = "CropPlanting_AddCropPlantingVariety_Dialog";
            this.Text = "Add Crop Variety";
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
