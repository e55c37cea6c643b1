/*
 * Shows one crop planting yield record in a dialog: its yield, yield unit and grain-quality
 * values, plus the planted variety it applies to, and writes the edits back on Ok. Setting the
 * CropPlantingYield property runs RefreshData, which fills every control and, for a record not yet
 * in the database, picks a default variety and builds the crop choices. InhibitEvents is raised
 * while RefreshData runs, so selection events fired by filling the controls are ignored.
 * _CropPlantingVarietyIDSelections is filled in the same order as the crop combo items, so
 * comboBoxCropName_SelectedIndexChanged can map a selected index to a variety ID. The property
 * must be set before Ok is clicked, because buttonOk_Click reads the record without a null check.
 */
using NLog;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CropRecordsClientDB;

namespace DalbeZo.Views
{
    /// <summary>
    /// A Form for editing an individual CropPlantingYield record.
    /// </summary>
    public class CropPlantingYield_Individual_Editor : Form
    {
        /// <summary>
        /// The CropPlantingYield record being edited.
        /// </summary>
        private CropPlantingYield _CropPlantingYield;

        /// <summary>
        /// Flag to inhibit events.
        /// </summary>
        bool InhibitEvents;

        private IContainer components;
        private Label label1;
        private ComboBox comboBoxYieldUnit;
        private TextBox textBoxYield;
        private Label label2;
        private TextBox textBoxProtein;
        private TextBox textBoxBushelWeight;
        private Label label3;
        private TextBox textBoxPercentDockage;
        private Label label4;
        private TextBox textBoxPercentGreen;
        private Label label5;
        private TextBox textBoxPercentFusarium;
        private Label label6;
        private Label label7;
        private ComboBox comboBoxCropName;
        private Label label8;
        private Panel panelFooter;
        private Panel panel1;
        private Button buttonOk;
        private Button buttonCancel;
        private Label label9;
        private Label label10;
        private Label label11;
        private Label label12;

        /// <summary>
        /// Gets or sets the crop planting yield data.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Description("Gets or sets the crop planting yield data")]
        public CropPlantingYield CropPlantingYield
        {
            get
            {
                return _CropPlantingYield;
            }
            set
            {
                // Assigning a record refills every control at once; assigning null blanks them
                // all.
                _CropPlantingYield = value;
                RefreshData();
            }
        }

        /// <summary>
        /// List of CropPlantingVariety IDs available for selection.
        /// </summary>
        List<Guid> _CropPlantingVarietyIDSelections = new List<Guid>();

        /// <summary>
        /// Default constructor.
        /// </summary>
        public CropPlantingYield_Individual_Editor()
        {
            // CenterParent takes effect when the form is shown as a modal dialog with an owner.
            this.StartPosition = FormStartPosition.CenterParent;
            InitializeComponent();
        }

        /// <summary>
        /// Refreshes the form controls with data from the CropPlantingYield record.
        /// </summary>
        private void RefreshData()
        {
            // Raised before any control is touched, because Items.Clear and text updates can fire
            // SelectedIndexChanged; the crop handler must not overwrite the variety ID while the
            // form is filling.
            InhibitEvents = true;

            // --- Initialize strings ---
            string cropNameText = "";
            string yieldText = "";
            string yieldUnitText = "";
            string bushelWeightText = "";
            string proteinText = "";
            string dockageText = "";
            string percentGreenText = "";
            string percentFusariumText = "";
            // --- End of strings ---

            if (_CropPlantingYield != null)
            {
                // --- Assign values to the strings ---
                if (_CropPlantingYield.ExistsInDatabase)
                {
                    // A saved record keeps its variety, so the crop box is locked. A Guid.Empty
                    // variety ID marks a yield for the whole planting, shown with the "Combined:"
                    // prefix.
                    comboBoxCropName.Enabled = false;
                    if (_CropPlantingYield.CropPlantingVarietyID != Guid.Empty)
                    {
                        cropNameText = _CropPlantingYield.CropPlantingVariety.CropAndVarietyPlantedString;
                    }
                    else
                    {
                        cropNameText = "Combined:" + _CropPlantingYield.CropPlanting.CropsAndVarietiesPlantedString();
                    }
                }
                else
                {
                    CropPlanting CropPlantingObj = _CropPlantingYield.CropPlanting;
                    // For an unsaved record, candidate variety IDs come from the manager; the code
                    // treats Guid.Empty in this list as the combined entry.
                    List<Guid> cropPlantingVarietyIDs = CropPlantingManager.GetPossibleCropPlantingVarietyIDsForCropPlantingHarvests(CropPlantingObj);
                    if (cropPlantingVarietyIDs.Count > 1)
                    {
                        // Since there is no corresponding CropPlantingYield record in the database, we can't use
                        // the selected CropPlantingYield.CropPlantingVarietyID, so we need choose one.
                        List<Guid> cropPlantingVarietyIDs2 = cropPlantingVarietyIDs.Where(t => t != Guid.Empty).ToList();
                        // The default is the first real variety unless a combined entry is
                        // offered. Examples: {A, B} picks A; {Empty, A, B} picks Empty. With more
                        // than one ID and no Empty, cropPlantingVarietyIDs2 holds at least one ID,
                        // so [0] exists.
                        if (!cropPlantingVarietyIDs.Contains(Guid.Empty))
                        {
                            _CropPlantingYield.CropPlantingVarietyID = cropPlantingVarietyIDs2[0];
                            cropNameText = _CropPlantingYield.CropPlantingVariety.CropAndVarietyPlantedString;
                        }
                        else
                        {
                            _CropPlantingYield.CropPlantingVarietyID = Guid.Empty;
                            cropNameText = "Combined:" + CropPlantingObj.CropsAndVarietiesPlantedString();
                        }
                        comboBoxCropName.Enabled = true;
                        comboBoxCropName.Items.Clear();
                        _CropPlantingVarietyIDSelections.Clear();
                        // The combo items and _CropPlantingVarietyIDSelections are appended
                        // together, so index i means the same variety in both. An ID whose variety
                        // is not in the database is skipped in both lists, which keeps them
                        // aligned. Example: {A, X missing, Empty} gives items [A's text,
                        // Combined:…] and IDs [A, Empty].
                        foreach (var id in cropPlantingVarietyIDs)
                        {
                            if (id != Guid.Empty)
                            {
                                CropPlantingVariety cropPlantingVariety = new CropPlantingVariety(CropPlantingObj.DBInfo, id);
                                if (cropPlantingVariety.ExistsInDatabase)
                                {
                                    _CropPlantingVarietyIDSelections.Add(id);
                                    comboBoxCropName.Items.Add(cropPlantingVariety.CropAndVarietyPlantedString);
                                }
                            }
                            else
                            {
                                _CropPlantingVarietyIDSelections.Add(id);
                                comboBoxCropName.Items.Add("Combined:" + CropPlantingObj.CropsAndVarietiesPlantedString());
                            }
                        }
                    }
                    else if (cropPlantingVarietyIDs.Count == 1)
                    {
                        // A single candidate is assigned with no choice, and the crop box stays
                        // disabled.
                        Guid cropPlantingVarietyID = cropPlantingVarietyIDs[0];
                        if (cropPlantingVarietyID != Guid.Empty)
                        {
                            _CropPlantingYield.CropPlantingVarietyID = cropPlantingVarietyID;
                            cropNameText = _CropPlantingYield.CropPlantingVariety.CropAndVarietyPlantedString;
                        }
                        else
                        {
                            _CropPlantingYield.CropPlantingVarietyID = Guid.Empty;
                            // In this single-candidate case the text is the planting's crop string
                            // with no "Combined:" prefix.
                            cropNameText = CropPlantingObj.CropsAndVarietiesPlantedString();
                        }
                        comboBoxCropName.Enabled = false;
                    }
                    else
                    {
                        // With no candidates, the variety ID is left as it was and the crop name
                        // is blank.
                        cropNameText = "";
                        comboBoxCropName.Enabled = false;
                    }
                }
                // "0.##" shows at most two decimals. For example 45.678 becomes "45.68" and 40
                // becomes "40".
                yieldText = _CropPlantingYield.Yield.ToString("0.##");
                yieldUnitText = _CropPlantingYield.YieldUnit;
                bushelWeightText = _CropPlantingYield.BushelWeight;
                proteinText = _CropPlantingYield.Protein;
                dockageText = _CropPlantingYield.Dockage;
                percentGreenText = _CropPlantingYield.PercentGreen;
                percentFusariumText = _CropPlantingYield.PercentFusarium;
                // --- End of assigned values ---
            }
            // These assignments run even for a null record, so the controls are cleared to empty
            // text.
            comboBoxCropName.Text = cropNameText;
            textBoxYield.Text = yieldText;
            comboBoxYieldUnit.Text = yieldUnitText;
            textBoxBushelWeight.Text = bushelWeightText;
            textBoxProtein.Text = proteinText;
            textBoxPercentDockage.Text = dockageText;
            textBoxPercentGreen.Text = percentGreenText;
            textBoxPercentFusarium.Text = percentFusariumText;
            InhibitEvents = false;
        }

        /// <summary>
        /// Handles the Cancel button click event.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // Values typed into the form are not copied back. Any variety ID already set on the
            // record, by RefreshData or by a crop selection, stays on the in-memory object.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Handles the Ok button click event, applying changes to the CropPlantingYield record.
        /// </summary>
        private void buttonOk_Click(object sender, EventArgs e)
        {
            // --- Validate and get values from the strings ---
            string yieldStr = textBoxYield.Text;
            // TryParse sets its out value to 0 when it fails, so the stored yield is restored
            // afterwards. Empty or unparseable text, such as "abc", keeps the previous yield.
            // Parsing uses the current culture.
            double yield = _CropPlantingYield.Yield;
            if (!double.TryParse(yieldStr, out yield))
                yield = _CropPlantingYield.Yield;
            string cropPlantingYieldUnitStr = comboBoxYieldUnit.Text;
            string cropPlantingBushelWeightStr = textBoxBushelWeight.Text;
            string cropPlantingProteinStr = textBoxProtein.Text;
            string cropPlantingDockageStr = textBoxPercentDockage.Text;
            string cropPlantingPercentGreenStr = textBoxPercentGreen.Text;
            string cropPlantingPercentFusariumStr = textBoxPercentFusarium.Text;
            // --- End of validated values ---
            bool changeMade = !_CropPlantingYield.ExistsInDatabase;
            // changeMade starts true for a record that is not yet in the database, so a new record
            // is saved even if no field differs. Each field is copied only when it differs from
            // the stored value.
            if (_CropPlantingYield.Yield != yield)
            {
                _CropPlantingYield.Yield = yield;
                changeMade = true;
            }
            // The unit and quality values are kept as free text and compared as strings, so " 12"
            // and "12" count as different.
            if (_CropPlantingYield.YieldUnit != cropPlantingYieldUnitStr)
            {
                _CropPlantingYield.YieldUnit = cropPlantingYieldUnitStr;
                changeMade = true;
            }
            if (_CropPlantingYield.BushelWeight != cropPlantingBushelWeightStr)
            {
                _CropPlantingYield.BushelWeight = cropPlantingBushelWeightStr;
                changeMade = true;
            }
            if (_CropPlantingYield.Protein != cropPlantingProteinStr)
            {
                _CropPlantingYield.Protein = cropPlantingProteinStr;
                changeMade = true;
            }
            if (_CropPlantingYield.Dockage != cropPlantingDockageStr)
            {
                _CropPlantingYield.Dockage = cropPlantingDockageStr;
                changeMade = true;
            }
            if (_CropPlantingYield.PercentGreen != cropPlantingPercentGreenStr)
            {
                _CropPlantingYield.PercentGreen = cropPlantingPercentGreenStr;
                changeMade = true;
            }
            if (_CropPlantingYield.PercentFusarium != cropPlantingPercentFusariumStr)
            {
                _CropPlantingYield.PercentFusarium = cropPlantingPercentFusariumStr;
                changeMade = true;
            }

            // Save runs only when something changed or the record is new. The dialog result is OK
            // either way, so the caller cannot tell from it whether a save took place.
            if (changeMade)
            {
                _CropPlantingYield.Save();
            }
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Handles the YieldUnit combo box selection change.
        /// </summary>
        private void comboBoxYieldUnit_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Handles the CropName combo box selection change, updating the selected CropPlantingVariety ID.
        /// </summary>
        private void comboBoxCropName_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Ignores selection changes raised while RefreshData fills the controls.
            if (InhibitEvents == true)
            {
                return;
            }
            int selectedIndex = comboBoxCropName.SelectedIndex;
            // SelectedIndex is -1 when nothing is selected, such as after the crop text is edited;
            // the variety ID is then left as it was.
            if (selectedIndex >= 0 && selectedIndex < _CropPlantingVarietyIDSelections.Count())
            {
                // The variety ID goes straight onto the record object when the user picks it, not
                // at Ok time. It reaches the database only through the Save in buttonOk_Click.
                _CropPlantingYield.CropPlantingVarietyID = _CropPlantingVarietyIDSelections[selectedIndex];
            }
        }

        /// <summary>
        /// Releases unmanaged resources used by the component.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is disposed only on an explicit Dispose, not when the finalizer runs.
            if (disposing && (components != null)) { components.Dispose(); }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the fixed layout and wires SelectedIndexChanged for both combo boxes and Click
        /// for both buttons. The yield unit box lists two preset units, but its default drop-down
        /// style also accepts typed text, which buttonOk_Click stores as entered.
        /// </summary>
        private void InitializeComponent()
        {
            label1 = new Label();
            comboBoxYieldUnit = new ComboBox();
            textBoxYield = new TextBox();
            label2 = new Label();
            textBoxProtein = new TextBox();
            textBoxBushelWeight = new TextBox();
            label3 = new Label();
            textBoxPercentDockage = new TextBox();
            label4 = new Label();
            textBoxPercentGreen = new TextBox();
            label5 = new Label();
            textBoxPercentFusarium = new TextBox();
            label6 = new Label();
            label7 = new Label();
            comboBoxCropName = new ComboBox();
            label8 = new Label();
            panelFooter = new Panel();
            panel1 = new Panel();
            buttonOk = new Button();
            buttonCancel = new Button();
            label9 = new Label();
            label10 = new Label();
            label11 = new Label();
            label12 = new Label();
            panelFooter.SuspendLayout();
            panel1.SuspendLayout();
            SuspendLayout();
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new Point(78, 36);
            label1.Name = "label1";
            label1.Size = new Size(30, 13);
            label1.TabIndex = 0;
            label1.Text = "Yield";
            // 
            // comboBoxYieldUnit
            // 
            comboBoxYieldUnit.FormattingEnabled = true;
            comboBoxYieldUnit.Items.AddRange(new object[] { "bushels/acre", "pounds/acre" });
            comboBoxYieldUnit.Location = new Point(200, 33);
            comboBoxYieldUnit.Name = "comboBoxYieldUnit";
            comboBoxYieldUnit.Size = new Size(116, 21);
            comboBoxYieldUnit.TabIndex = 1;
            comboBoxYieldUnit.SelectedIndexChanged += comboBoxYieldUnit_SelectedIndexChanged;
            // 
            // textBoxYield
            // 
            textBoxYield.Location = new Point(114, 33);
            textBoxYield.Name = "textBoxYield";
            textBoxYield.Size = new Size(78, 20);
            textBoxYield.TabIndex = 2;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new Point(68, 87);
            label2.Name = "label2";
            label2.Size = new Size(40, 13);
            label2.TabIndex = 3;
            label2.Text = "Protein";
            // 
            // textBoxProtein
            // 
            textBoxProtein.Location = new Point(114, 84);
            textBoxProtein.Name = "textBoxProtein";
            textBoxProtein.Size = new Size(32, 20);
            textBoxProtein.TabIndex = 4;
            // 
            // textBoxBushelWeight
            // 
            textBoxBushelWeight.Location = new Point(114, 58);
            textBoxBushelWeight.Name = "textBoxBushelWeight";
            textBoxBushelWeight.Size = new Size(78, 20);
            textBoxBushelWeight.TabIndex = 6;
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new Point(30, 61);
            label3.Name = "label3";
            label3.Size = new Size(78, 13);
            label3.TabIndex = 5;
            label3.Text = "Bushel Weight";
            // 
            // textBoxPercentDockage
            // 
            textBoxPercentDockage.Location = new Point(114, 110);
            textBoxPercentDockage.Name = "textBoxPercentDockage";
            textBoxPercentDockage.Size = new Size(32, 20);
            textBoxPercentDockage.TabIndex = 8;
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Location = new Point(57, 113);
            label4.Name = "label4";
            label4.Size = new Size(51, 13);
            label4.TabIndex = 7;
            label4.Text = "Dockage";
            // 
            // textBoxPercentGreen
            // 
            textBoxPercentGreen.Location = new Point(114, 136);
            textBoxPercentGreen.Name = "textBoxPercentGreen";
            textBoxPercentGreen.Size = new Size(32, 20);
            textBoxPercentGreen.TabIndex = 10;
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Location = new Point(72, 139);
            label5.Name = "label5";
            label5.Size = new Size(36, 13);
            label5.TabIndex = 9;
            label5.Text = "Green";
            // 
            // textBoxPercentFusarium
            // 
            textBoxPercentFusarium.Location = new Point(114, 162);
            textBoxPercentFusarium.Name = "textBoxPercentFusarium";
            textBoxPercentFusarium.Size = new Size(32, 20);
            textBoxPercentFusarium.TabIndex = 12;
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.Location = new Point(59, 165);
            label6.Name = "label6";
            label6.Size = new Size(49, 13);
            label6.TabIndex = 11;
            label6.Text = "Fusarium";
            // 
            // label7
            // 
            label7.AutoSize = true;
            label7.Location = new Point(198, 61);
            label7.Name = "label7";
            label7.Size = new Size(20, 13);
            label7.TabIndex = 13;
            label7.Text = "lbs";
            // 
            // comboBoxCropName
            // 
            comboBoxCropName.FormattingEnabled = true;
            comboBoxCropName.Location = new Point(49, 6);
            comboBoxCropName.Name = "comboBoxCropName";
            comboBoxCropName.Size = new Size(267, 21);
            comboBoxCropName.TabIndex = 14;
            comboBoxCropName.SelectedIndexChanged += comboBoxCropName_SelectedIndexChanged;
            // 
            // label8
            // 
            label8.AutoSize = true;
            label8.Location = new Point(12, 9);
            label8.Name = "label8";
            label8.Size = new Size(29, 13);
            label8.TabIndex = 15;
            label8.Text = "Crop";
            // 
            // panelFooter
            // 
            panelFooter.Controls.Add(panel1);
            panelFooter.Dock = DockStyle.Bottom;
            panelFooter.Location = new Point(0, 188);
            panelFooter.Name = "panelFooter";
            panelFooter.Size = new Size(326, 59);
            panelFooter.TabIndex = 16;
            // 
            // panel1
            // 
            panel1.Anchor = AnchorStyles.None;
            panel1.Controls.Add(buttonOk);
            panel1.Controls.Add(buttonCancel);
            panel1.Location = new Point(82, 13);
            panel1.Name = "panel1";
            panel1.Size = new Size(163, 33);
            panel1.TabIndex = 2;
            // 
            // buttonOk
            // 
            buttonOk.Location = new Point(3, 3);
            buttonOk.Name = "buttonOk";
            buttonOk.Size = new Size(75, 28);
            buttonOk.TabIndex = 0;
            buttonOk.Text = "Ok";
            buttonOk.UseVisualStyleBackColor = true;
            buttonOk.Click += buttonOk_Click;
            // 
            // buttonCancel
            // 
            buttonCancel.Location = new Point(84, 3);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new Size(75, 28);
            buttonCancel.TabIndex = 1;
            buttonCancel.Text = "Cancel";
            buttonCancel.UseVisualStyleBackColor = true;
            buttonCancel.Click += buttonCancel_Click;
            // 
            // label9
            // 
            label9.AutoSize = true;
            label9.Location = new Point(152, 87);
            label9.Name = "label9";
            label9.Size = new Size(15, 13);
            label9.TabIndex = 17;
            label9.Text = "%";
            // 
            // label10
            // 
            label10.AutoSize = true;
            label10.Location = new Point(152, 113);
            label10.Name = "label10";
            label10.Size = new Size(15, 13);
            label10.TabIndex = 18;
            label10.Text = "%";
            // 
            // label11
            // 
            label11.AutoSize = true;
            label11.Location = new Point(152, 143);
            label11.Name = "label11";
            label11.Size = new Size(15, 13);
            label11.TabIndex = 19;
            label11.Text = "%";
            // 
            // label12
            // 
            label12.AutoSize = true;
            label12.Location = new Point(152, 165);
            label12.Name = "label12";
            label12.Size = new Size(15, 13);
            label12.TabIndex = 20;
            label12.Text = "%";
            // 
            // CropPlantingYield_Individual_Editor
            // 
            AutoScaleMode = AutoScaleMode.None;
            ClientSize = new Size(326, 247);
            Controls.Add(label12);
            Controls.Add(label11);
            Controls.Add(label10);
            Controls.Add(label9);
            Controls.Add(panelFooter);
            Controls.Add(label8);
            Controls.Add(comboBoxCropName);
            Controls.Add(label7);
            Controls.Add(textBoxPercentFusarium);
            Controls.Add(label6);
            Controls.Add(textBoxPercentGreen);
            Controls.Add(label5);
            Controls.Add(textBoxPercentDockage);
            Controls.Add(label4);
            Controls.Add(textBoxBushelWeight);
            Controls.Add(label3);
            Controls.Add(textBoxProtein);
            Controls.Add(label2);
            Controls.Add(textBoxYield);
            Controls.Add(comboBoxYieldUnit);
            Controls.Add(label1);
            Name = "CropPlantingYield_Individual_Editor";
            Text = "Yield / Quality";
            panelFooter.ResumeLayout(false);
            panel1.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
