/*
 * A modal WinForms dialog for picking one of the current farm's fertilizer blends and entering an
 * application rate and rate unit for it. The caller may preload the public blend field with an
 * existing choice, then calls SetFieldOperationBlend, which fills the controls, the unit list and
 * the blend list from the database. Clicking a list row copies that blend's ID into blend. Add or
 * Update then copies the rate and unit into blend and closes with OK, so the result is left in
 * blend for the caller. Cancel closes without touching the rate or unit.
 */
using CropRecordsClientDB;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DalbeZo.Properties;

namespace DalbeZo.Views
{
    /// <summary>
    /// In-memory result of the dialog; a BlendID of Guid.Empty means no blend has been chosen yet.
    /// </summary>
    public class FertilizerApplication_Blend_Unsaved
    {
        public Guid BlendID = Guid.Empty;
        public double Rate;
        public string RateUnit = "";
        public Guid FieldWorkOrderBlendID = Guid.Empty;
    }

    public class CropPlanting_AddEditNew_FertilizerApplication_Blend_Dialog : Form
    {
        /// <summary>
        /// Set while LoadBlends selects the preloaded row, so the selection handler does not run
        /// during loading.
        /// </summary>
        bool inhibitevents = false;
        bool _AddingNewBlend;
        Guid _CropID = Guid.Empty;
        CropRecordsApp _App;
        /// <summary>
        /// Parallel to the list view rows: row i shows the description of the blend whose ID is
        /// BlendIDs[i].
        /// </summary>
        List<Guid> BlendIDs = new List<Guid>();
        public FertilizerApplication_Blend_Unsaved blend = new FertilizerApplication_Blend_Unsaved();

        private IContainer components;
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
        private ComboBox comboBoxRateUnit;

        public CropPlanting_AddEditNew_FertilizerApplication_Blend_Dialog()
        {
            StartPosition = FormStartPosition.CenterParent;
            InitializeComponent();
        }        

        /// <summary>
        /// Call after filling blend and before showing the dialog; AddingNewBlend only decides
        /// which of the Add or Update buttons and which caption is shown.
        /// </summary>
        public void SetFieldOperationBlend(CropRecordsApp App, bool AddingNewBlend)
        {
            _App = App;
            _AddingNewBlend = AddingNewBlend;
            RefreshData();
        }

        public void RefreshData()
        {
            textBoxBlend.Text = "";

            // With no preloaded blend the description box stays empty.
            if (blend.BlendID != Guid.Empty)
            {
                Blend blendrow = new Blend(_App.NavigationState.dbinfo, blend.BlendID);
                textBoxBlend.Text = blendrow.Description;
            }
            // An untouched blend shows a rate of "0" here because Rate defaults to zero.
            textBoxRate.Text = blend.Rate.ToString();
            comboBoxRateUnit.Text = blend.RateUnit;
            comboBoxRateUnit.Items.Clear();
            foreach (var row in Common.FertilizerRateUnits(_App.NavigationState.dbinfo))
            {
                comboBoxRateUnit.Items.Add(row.Unit);
            }

            LoadBlends();
            UpdateButtonStates();
        }

        #region Button Event Handlers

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

        void UpdateAndClose()
        {
            var dbinfo = _App.NavigationState.dbinfo;

            // Without a chosen blend the click does nothing and the dialog stays open;
            // UpdateButtonStates normally keeps both buttons disabled in that case.
            if (blend.BlendID != Guid.Empty)
            {
                double rate = 0;
                // Text that does not parse is stored as a rate of 0, for example "abc" gives 0,
                // while "12.5" gives 12.5.
                double.TryParse(textBoxRate.Text, out rate);
                blend.Rate = rate;
                blend.RateUnit = comboBoxRateUnit.Text;

                DialogResult = DialogResult.OK;
                Close();
            }
        }

        #endregion

        #region Crop List Methods

        public void LoadBlends()
        {
            listViewPickBlend.Items.Clear();
            BlendIDs.Clear();

            // Suspend layout improves performance of adding the listviewitems
            listViewPickBlend.SuspendLayout();

            // For Fertilizer Blend the base of the blends is the farm blends
            var farm = new CropRecordsClientDB.Farm_Desktop(_App.NavigationState.dbinfo, _App.NavigationState.FarmID);
            // Rows and IDs are appended in the same order, which keeps the index pairing that the
            // selection handler relies on.
            foreach (Blend blendrow in Farm_Manager.Blends(farm))
            {
                // Continually populate the listview and keep the blend ID's
                BlendIDs.Add(blendrow.BlendID);

                var lvi = listViewPickBlend.Items.Add(blendrow.Description);

                // Reselects the preloaded blend so that it is highlighted when the dialog opens.
                if (blend.BlendID == blendrow.BlendID)
                {
                    inhibitevents = true;
                    listViewPickBlend.SelectedItems.Clear();
                    lvi.Selected = true;
                    inhibitevents = false;
                }
            }

            listViewPickBlend.ResumeLayout();

            listViewPickBlend.Focus();
        }

        #endregion

        #region List Events

        private void listView1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!inhibitevents)
            {
                if (listViewPickBlend.SelectedItems.Count > 0)
                {
                    // Selected list item so update textboxes and indexes
                    int selectedindex = listViewPickBlend.SelectedItems[0].Index;
                    // Maps the selected row back to its blend through the parallel ID list. If the
                    // selection is cleared, blend keeps the last blend that was picked.
                    blend.BlendID = BlendIDs[selectedindex];
                    textBoxBlend.Text = listViewPickBlend.Items[selectedindex].Text;
                }

                UpdateButtonStates();
            }
        }

        #endregion

        void UpdateButtonStates()
        {
            if (_AddingNewBlend)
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

            // Both buttons are enabled or disabled together, because only one of them is visible
            // at a time.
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

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            splitContainerTopBottom = new SplitContainer();
            label1 = new Label();
            textBoxRate = new TextBox();
            labelRate = new Label();
            buttonUpdate = new Button();
            labelPickCrop = new Label();
            textBoxBlend = new TextBox();
            buttonCancel = new Button();
            buttonAdd = new Button();
            listViewPickBlend = new ListView();
            comboBoxRateUnit = new ComboBox();
            ((ISupportInitialize)splitContainerTopBottom).BeginInit();
            splitContainerTopBottom.Panel1.SuspendLayout();
            splitContainerTopBottom.Panel2.SuspendLayout();
            splitContainerTopBottom.SuspendLayout();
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
            splitContainerTopBottom.Panel1.Controls.Add(comboBoxRateUnit);
            splitContainerTopBottom.Panel1.Controls.Add(label1);
            splitContainerTopBottom.Panel1.Controls.Add(textBoxRate);
            splitContainerTopBottom.Panel1.Controls.Add(labelRate);
            splitContainerTopBottom.Panel1.Controls.Add(buttonUpdate);
            splitContainerTopBottom.Panel1.Controls.Add(labelPickCrop);
            splitContainerTopBottom.Panel1.Controls.Add(textBoxBlend);
            splitContainerTopBottom.Panel1.Controls.Add(buttonCancel);
            splitContainerTopBottom.Panel1.Controls.Add(buttonAdd);
            splitContainerTopBottom.Panel2.Controls.Add(listViewPickBlend);
            splitContainerTopBottom.Size = new Size(779, 400);
            splitContainerTopBottom.SplitterDistance = 110;
            splitContainerTopBottom.TabIndex = 0;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new Point(205, 45);
            label1.Name = "label1";
            label1.Size = new Size(52, 13);
            label1.TabIndex = 7;
            label1.Text = "Rate Unit";
            // 
            // textBoxRate
            // 
            textBoxRate.Location = new Point(99, 42);
            textBoxRate.Name = "textBoxRate";
            textBoxRate.Size = new Size(100, 20);
            textBoxRate.TabIndex = 6;
            // 
            // labelRate
            // 
            labelRate.AutoSize = true;
            labelRate.Location = new Point(21, 45);
            labelRate.Name = "labelRate";
            labelRate.Size = new Size(60, 13);
            labelRate.TabIndex = 5;
            labelRate.Text = "Blend Rate";
            // 
            // buttonUpdate
            // 
            buttonUpdate.Image = Resources.disk;
            buttonUpdate.Location = new Point(461, 13);
            buttonUpdate.Name = "buttonUpdate";
            buttonUpdate.Size = new Size(75, 34);
            buttonUpdate.TabIndex = 4;
            buttonUpdate.Text = "Update";
            buttonUpdate.TextImageRelation = TextImageRelation.ImageBeforeText;
            buttonUpdate.UseVisualStyleBackColor = true;
            buttonUpdate.Click += new EventHandler(buttonUpdate_Click);
            // 
            // labelPickCrop
            // 
            labelPickCrop.AutoSize = true;
            labelPickCrop.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            labelPickCrop.Location = new Point(3, 97);
            labelPickCrop.Name = "labelPickCrop";
            labelPickCrop.Size = new Size(68, 13);
            labelPickCrop.TabIndex = 3;
            labelPickCrop.Text = "Pick Blend";
            // 
            // textBoxBlend
            // 
            textBoxBlend.Location = new Point(24, 13);
            textBoxBlend.Name = "textBoxBlend";
            textBoxBlend.ReadOnly = true;
            textBoxBlend.Size = new Size(357, 20);
            textBoxBlend.TabIndex = 2;
            // 
            // buttonCancel
            // 
            buttonCancel.Image = Resources.cross;
            buttonCancel.Location = new Point(542, 13);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new Size(75, 34);
            buttonCancel.TabIndex = 1;
            buttonCancel.Text = "Cancel";
            buttonCancel.TextImageRelation = TextImageRelation.ImageBeforeText;
            buttonCancel.UseVisualStyleBackColor = true;
            buttonCancel.Click += new EventHandler(buttonCancel_Click);
            // 
            // buttonAdd
            // 
            buttonAdd.Image = Resources.plus1;
            buttonAdd.Location = new Point(461, 13);
            buttonAdd.Name = "buttonAdd";
            buttonAdd.Size = new Size(75, 34);
            buttonAdd.TabIndex = 0;
            buttonAdd.Text = "Add";
            buttonAdd.TextImageRelation = TextImageRelation.ImageBeforeText;
            buttonAdd.UseVisualStyleBackColor = true;
            buttonAdd.Click += new EventHandler(buttonAdd_Click);
            // 
            // listViewPickBlend
            // 
            listViewPickBlend.Dock = DockStyle.Fill;
            listViewPickBlend.Location = new Point(0, 0);
            listViewPickBlend.Name = "listViewPickBlend";
            listViewPickBlend.Size = new Size(779, 286);
            listViewPickBlend.TabIndex = 0;
            listViewPickBlend.UseCompatibleStateImageBehavior = false;
            listViewPickBlend.View = View.List;
            listViewPickBlend.SelectedIndexChanged += new EventHandler(listView1_SelectedIndexChanged);
            // 
            // comboBoxRateUnit
            // 
            comboBoxRateUnit.FormattingEnabled = true;
            comboBoxRateUnit.Location = new Point(273, 42);
            comboBoxRateUnit.Name = "comboBoxRateUnit";
            comboBoxRateUnit.Size = new Size(121, 21);
            comboBoxRateUnit.TabIndex = 9;
            // 
            // CropPlanting_AddEditNew_FertilizerApplication_Blend_Dialog
            // 
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(779, 400);
            Controls.Add(splitContainerTopBottom);
            Name = "CropPlanting_AddEditNew_FertilizerApplication_Blend_Dialog";
            Text = "Blend Applied";
            splitContainerTopBottom.Panel1.ResumeLayout(false);
            splitContainerTopBottom.Panel1.PerformLayout();
            splitContainerTopBottom.Panel2.ResumeLayout(false);
            ((ISupportInitialize)splitContainerTopBottom).EndInit();
            splitContainerTopBottom.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
