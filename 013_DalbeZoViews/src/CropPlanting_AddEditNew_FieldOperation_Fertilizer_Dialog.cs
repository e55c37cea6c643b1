/*
 * Lets the user pick one fertilizer from the database's list and enter a rate and a rate unit. The
 * choices are kept in the public fertilizer field for the caller to read. The caller may fill that
 * field before calling SetFertilizerOperationFertilizer. That method stores the app and the mode,
 * then calls RefreshData to fill the name box, the rate, the unit list and the fertilizer list,
 * preselecting the stored fertilizer. FertilizerIDs runs parallel to the list view's items, so a
 * selected item's index gives its ID. Add or Update copies the rate and unit into fertilizer and
 * closes with OK; nothing is written to the database here.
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
    /// Holds the chosen fertilizer, rate and unit while the dialog is open; the caller reads it
    /// back from the public field after OK.
    /// </summary>
    public class FieldOperation_Fertilizer_Unsaved
    {
        /// <summary>
        /// Guid.Empty means no fertilizer is picked yet; Add and Update stay disabled until this
        /// changes.
        /// </summary>
        public Guid FertilizerID = Guid.Empty;
        public double Rate;
        public string RateUnit = "";
        public Guid FieldWorkOrderFertilizerID = Guid.Empty;
    }

    public class CropPlanting_AddEditNew_FieldOperation_Fertilizer_Dialog : Form
    {
        /// <summary>
        /// Set while the code itself selects a list item, so the selection handler ignores that
        /// change.
        /// </summary>
        bool inhibitevents = false;
        bool _AddingNewFertilizer;
        CropRecordsApp _App;
        /// <summary>
        /// Same order and count as listViewPickFertilizer's items; LoadFertilizers clears and fills
        /// both together.
        /// </summary>
        List<Guid> FertilizerIDs = new List<Guid>();
        public FieldOperation_Fertilizer_Unsaved fertilizer = new FieldOperation_Fertilizer_Unsaved();

        private IContainer components;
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

        public CropPlanting_AddEditNew_FieldOperation_Fertilizer_Dialog()
        {
            StartPosition = FormStartPosition.CenterParent;
            InitializeComponent();
        }        

        /// <summary>
        /// isNew decides whether Add or Update is shown and sets the window title. Any values
        /// already in fertilizer are shown as the starting state.
        /// </summary>
        public void SetFertilizerOperationFertilizer(CropRecordsApp App, bool isNew)
        {
            _App = App;
            _AddingNewFertilizer = isNew;
            RefreshData();
        }

        public void RefreshData()
        {
            textBoxFertilizer.Text = "";

            // An empty FertilizerID means nothing has been picked yet, so the name box stays blank.
            if (fertilizer.FertilizerID != Guid.Empty)
            {
                Fertilizer fertilizerrow = new Fertilizer(_App.NavigationState.dbinfo, fertilizer.FertilizerID);
                textBoxFertilizer.Text = fertilizerrow.FertilizerName;
            }
            // The rate is shown as the text of the double, so a new entry starts at 0.
            textBoxRate.Text = fertilizer.Rate.ToString();
            comboBoxRateUnit.Text = fertilizer.RateUnit;
            comboBoxRateUnit.Items.Clear();
            foreach (var row in Common.FertilizerRateUnits(_App.NavigationState.dbinfo))
            {
                comboBoxRateUnit.Items.Add(row.Unit);
            }

            // The list is rebuilt on every call. RefreshData can therefore run again without
            // adding duplicate items, and the current pick is kept.
            LoadFertilizers();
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
            // Without a picked fertilizer the dialog stays open; the buttons are disabled in that
            // state anyway.
            if (fertilizer.FertilizerID != Guid.Empty)
            {
                double rate = 0;
                // Text that does not parse sets rate to 0. For example, "abc" or an empty box
                // stores a rate of 0 instead of keeping the earlier rate.
                double.TryParse(textBoxRate.Text, out rate);
                fertilizer.Rate = rate;
                // The unit is whatever text the combo box shows, typed or picked, even if it is
                // not one of the loaded units.
                fertilizer.RateUnit = comboBoxRateUnit.Text;

                DialogResult = DialogResult.OK;
                Close();
            }
        }

        #endregion

        #region Fertilizer List Methods

        public void LoadFertilizers()
        {
            listViewPickFertilizer.Items.Clear();
            FertilizerIDs.Clear();

            // Suspend layout improves performance of adding the listviewitems
            listViewPickFertilizer.SuspendLayout();

            // Items are added in the order Common.Fertilizers returns them; an item's position is
            // what links it to its ID.
            foreach (Fertilizer fertilizerrow in Common.Fertilizers(_App.NavigationState.dbinfo))
            {
                // Continually populate the listview and keep the fertilizer ID's
                FertilizerIDs.Add(fertilizerrow.FertilizerID);

                var lvi = listViewPickFertilizer.Items.Add(fertilizerrow.FertilizerName);

                if (fertilizer.FertilizerID == fertilizerrow.FertilizerID)
                {
                    // Preselecting the current fertilizer must not run the selection handler, which
                    // would overwrite the fertilizer and name box.
                    inhibitevents = true;
                    // Clearing first leaves this item as the only selected one, so a later
                    // SelectedItems[0] refers to it.
                    listViewPickFertilizer.SelectedItems.Clear();
                    lvi.Selected = true;
                    inhibitevents = false;
                }
            }

            listViewPickFertilizer.ResumeLayout();

            listViewPickFertilizer.Focus();
        }

        #endregion

        #region List Events

        private void listView1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!inhibitevents)
            {
                // Clicking empty space clears the selection; the last picked fertilizer is kept,
                // not cleared.
                if (listViewPickFertilizer.SelectedItems.Count > 0)
                {
                    // Selected list item so update textboxes and indexes
                    int selectedindex = listViewPickFertilizer.SelectedItems[0].Index;
                    // Example: selecting the third item gives index 2 and FertilizerIDs[2], the ID
                    // added on the third pass of LoadFertilizers.
                    fertilizer.FertilizerID = FertilizerIDs[selectedindex];
                    textBoxFertilizer.Text = listViewPickFertilizer.Items[selectedindex].Text;
                }

                UpdateButtonStates();
            }
        }

        #endregion

        /// <summary>
        /// Add and Update occupy the same spot, so only one is shown depending on the mode passed
        /// to SetFertilizerOperationFertilizer.
        /// </summary>
        void UpdateButtonStates()
        {
            if (_AddingNewFertilizer)
            {
                buttonAdd.Visible = true;
                buttonUpdate.Visible = false;
                Text = "Add Fertilizer";
            }
            else
            {
                buttonAdd.Visible = false;
                buttonUpdate.Visible = true;
                Text = "Update Fertilizer";
            }

            // Whether the buttons are enabled depends only on a fertilizer being picked; the rate
            // and unit may still be empty.
            if (fertilizer.FertilizerID == Guid.Empty)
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
            textBoxFertilizer = new TextBox();
            buttonCancel = new Button();
            buttonAdd = new Button();
            listViewPickFertilizer = new ListView();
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
            splitContainerTopBottom.Panel1.Controls.Add(textBoxFertilizer);
            splitContainerTopBottom.Panel1.Controls.Add(buttonCancel);
            splitContainerTopBottom.Panel1.Controls.Add(buttonAdd);
            splitContainerTopBottom.Panel2.Controls.Add(listViewPickFertilizer);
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
            labelRate.Text = "Rate";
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
            labelPickCrop.Text = "Pick Fertilizer";
            // 
            // textBoxFertilizer
            // 
            textBoxFertilizer.Location = new Point(24, 13);
            textBoxFertilizer.Name = "textBoxFertilizer";
            textBoxFertilizer.ReadOnly = true;
            textBoxFertilizer.Size = new Size(357, 20);
            textBoxFertilizer.TabIndex = 2;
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
            // listViewPickFertilizer
            // 
            listViewPickFertilizer.Dock = DockStyle.Fill;
            listViewPickFertilizer.Location = new Point(0, 0);
            listViewPickFertilizer.Name = "listViewPickFertilizer";
            listViewPickFertilizer.Size = new Size(779, 286);
            listViewPickFertilizer.TabIndex = 0;
            listViewPickFertilizer.UseCompatibleStateImageBehavior = false;
            listViewPickFertilizer.View = View.List;
            listViewPickFertilizer.SelectedIndexChanged += new EventHandler(listView1_SelectedIndexChanged);
            // 
            // comboBoxRateUnit
            // 
            comboBoxRateUnit.FormattingEnabled = true;
            comboBoxRateUnit.Location = new Point(273, 42);
            comboBoxRateUnit.Name = "comboBoxRateUnit";
            comboBoxRateUnit.Size = new Size(121, 21);
            comboBoxRateUnit.TabIndex = 9;
            // 
            // CropPlanting_AddEditNew_FieldOperation_Fertilizer_Dialog
            // 
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(779, 400);
            Controls.Add(splitContainerTopBottom);
            Name = "CropPlanting_AddEditNew_FieldOperation_Fertilizer_Dialog";
            Text = "Fertilizer Applied";
            splitContainerTopBottom.Panel1.ResumeLayout(false);
            splitContainerTopBottom.Panel1.PerformLayout();
            splitContainerTopBottom.Panel2.ResumeLayout(false);
            ((ISupportInitialize)splitContainerTopBottom).EndInit();
            splitContainerTopBottom.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
