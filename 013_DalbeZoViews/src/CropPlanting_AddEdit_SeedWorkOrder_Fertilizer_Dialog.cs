/*
 * Dialog that adds one fertilizer line to a field work order or edits an existing one.
 * SetFieldWorkOrderFertilizer stores the app and IDs and calls RefreshData, which fills the fields
 * from the stored line (or with defaults), reloads the rate units and the fertilizer list, and
 * picks the Add or Update button. Clicking a list item sets _FertilizerID. Add saves a new
 * FieldWorkOrderFertilizer, Update rewrites the existing one, and both close with DialogResult.OK.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CropRecordsClientDB;

namespace DalbeZo.Views
{
    public partial class CropPlanting_AddEdit_SeedWorkOrder_Fertilizer_Dialog : Form
    {
        Guid _CropID = Guid.Empty;
        Guid _FieldWorkOrderID = Guid.Empty;
        /// <summary>
        /// Empty means add mode and any other value means update mode. UpdateButtonStates and both
        /// save handlers branch on it.
        /// </summary>
        Guid _FieldWorkOrderFertilizerID = Guid.Empty;
        /// <summary>
        /// The fertilizer currently chosen. While it is Empty, both the Add and Update buttons stay
        /// disabled.
        /// </summary>
        Guid _FertilizerID = Guid.Empty;
        /// <summary>
        /// Runs parallel to listViewPickFertilizer's items: item i maps to FertilizerIDs[i].
        /// LoadFertilizers clears and refills both together so the indexes stay aligned.
        /// </summary>
        List<Guid> FertilizerIDs = new List<Guid>();
        /// <summary>
        /// Set while LoadFertilizers preselects an item, so listView1_SelectedIndexChanged returns
        /// early during that selection.
        /// </summary>
        bool inhibitevents = false;
        CropRecordsApp _App;

        public CropPlanting_AddEdit_SeedWorkOrder_Fertilizer_Dialog()
        {
            this.StartPosition = FormStartPosition.CenterParent;

            InitializeComponent();
        }

        /// <summary>
        /// Call this before showing the dialog. In this class it is the only place _App is
        /// assigned, and RefreshData and LoadFertilizers read _App.NavigationState.dbinfo.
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
            if (_FieldWorkOrderFertilizerID != Guid.Empty)
            {
                var fertilizerworkorder = new FieldWorkOrderFertilizer(_App.NavigationState.dbinfo, _FieldWorkOrderFertilizerID);
                textBoxFertilizer.Text = fertilizerworkorder.Fertilizer.FertilizerName;
                textBoxRate.Text = fertilizerworkorder.Rate.ToString();
                comboBoxRateUnit.Text = fertilizerworkorder.RateUnit;
                textBoxTotalRequired.Text = fertilizerworkorder.TotalQuantityOfProduct.ToString();
                textBoxTotalQuantityUnit.Text = fertilizerworkorder.TotalQuantityUnit.ToString();
                _FertilizerID = fertilizerworkorder.FertilizerID;
            }
            else
            {
                textBoxFertilizer.Text = "";
                textBoxRate.Text = "0";
                comboBoxRateUnit.Text = "";
                textBoxTotalRequired.Text = "0";
                textBoxTotalQuantityUnit.Text = "";
            }

            // The unit list is cleared before it is refilled, so calling RefreshData more than
            // once does not duplicate units.
            comboBoxRateUnit.Items.Clear();

            var unitsres = Common.FertilizerRateUnits(_App.NavigationState.dbinfo);

            foreach (var unit in unitsres)
            {
                comboBoxRateUnit.Items.Add(unit.Unit);
            }

            // Runs after the edit branch has set _FertilizerID, so the stored fertilizer gets
            // preselected in the list.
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
            DBInfo dbinfo = _App.NavigationState.dbinfo;

            // Saves only when a fertilizer is picked, the dialog is in add mode and a work order
            // is known. Otherwise it still closes with OK, but nothing is written.
            if (_FertilizerID != Guid.Empty && _FieldWorkOrderFertilizerID == Guid.Empty && _FieldWorkOrderID != Guid.Empty)
            {
                FieldWorkOrder fwo = new FieldWorkOrder(dbinfo, _FieldWorkOrderID);

                FieldWorkOrderFertilizer fwof = new FieldWorkOrderFertilizer(_App.NavigationState.dbinfo)
                {
                    FieldWorkOrderID = fwo.FieldWorkOrderID,
                    FertilizerID = _FertilizerID,
                };

                double rate = 0;

                if (textBoxRate.Text != "")
                {
                    // If the text fails to parse, TryParse sets rate to 0, so input such as "abc"
                    // is saved as 0. Parsing follows the current culture.
                    double.TryParse(textBoxRate.Text, out rate);
                }

                fwof.Rate = rate;
                fwof.RateUnit = comboBoxRateUnit.Text;

                double totalreq = 0;

                if (textBoxTotalRequired.Text != "")
                    double.TryParse(textBoxTotalRequired.Text, out totalreq);

                fwof.TotalQuantityOfProduct = totalreq;
                fwof.TotalQuantityUnit = textBoxTotalQuantityUnit.Text;

                fwof.Save();

                // also update fwo
                if (fwo.IsFertilizerWorkOrder == false)
                {
                    // The work order is saved only when this flag actually changes.
                    fwo.IsFertilizerWorkOrder = true;
                    fwo.Save();
                }
            }

            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void buttonUpdate_Click(object sender, EventArgs e)
        {
            DBInfo dbinfo = _App.NavigationState.dbinfo;

            // Saves only when the fertilizer, the line and the work order IDs are all set. The
            // check at 364 repeats the line test, so it always holds inside this block.
            if (_FertilizerID != Guid.Empty && _FieldWorkOrderFertilizerID != Guid.Empty && _FieldWorkOrderID != Guid.Empty)
            {
                FieldWorkOrderFertilizer fwof = new FieldWorkOrderFertilizer(_App.NavigationState.dbinfo, _FieldWorkOrderFertilizerID);
                fwof.FertilizerID = _FertilizerID;

                if (_FieldWorkOrderFertilizerID != Guid.Empty)
                {
                    double rate = 0;

                    if (textBoxRate.Text != "")
                    {
                        double.TryParse(textBoxRate.Text, out rate);
                    }

                    fwof.Rate = rate;
                    fwof.RateUnit = comboBoxRateUnit.Text;

                    double totalreq = 0;

                    if (textBoxTotalRequired.Text != "")
                        double.TryParse(textBoxTotalRequired.Text, out totalreq);

                    fwof.TotalQuantityOfProduct = totalreq;
                    fwof.TotalQuantityUnit = textBoxTotalQuantityUnit.Text;

                    fwof.Save();
                }
            }

            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Rebuilds the list from Common.Fertilizers in the order that call returns them. The
        /// selection is changed only inside the inhibit window, so it does not overwrite
        /// textBoxFertilizer or _FertilizerID.
        /// </summary>
        public void LoadFertilizers()
        {
            listViewPickFertilizer.Items.Clear();
            FertilizerIDs.Clear();

            listViewPickFertilizer.SuspendLayout();
            var fertlist = Common.Fertilizers(_App.NavigationState.dbinfo);

            foreach (var fert in fertlist)
            {
                FertilizerIDs.Add(fert.FertilizerID);
                var lvitem = listViewPickFertilizer.Items.Add(fert.FertilizerName);

                // For example, if _FertilizerID matches the third fertilizer, item 2 is selected
                // silently, and the name set by RefreshData stays in place.
                if (_FertilizerID == fert.FertilizerID)
                {
                    inhibitevents = true;
                    listViewPickFertilizer.SelectedItems.Clear();
                    lvitem.Selected = true;
                    inhibitevents = false;
                }
            }

            listViewPickFertilizer.ResumeLayout();
            listViewPickFertilizer.Focus();
        }

        private void listView1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (inhibitevents)
                return;

            // If the selection is cleared, the count is 0 and _FertilizerID keeps its previous
            // value, so the buttons stay enabled.
            if (listViewPickFertilizer.SelectedItems.Count > 0)
            {
                var selectedIndex = listViewPickFertilizer.SelectedItems[0].Index;
                _FertilizerID = FertilizerIDs[selectedIndex];
                var fertname = listViewPickFertilizer.Items[selectedIndex].Text;
                textBoxFertilizer.Text = fertname;
            }

            UpdateButtonStates();
        }

        /// <summary>
        /// Visibility depends on whether the dialog is in add or update mode. Enabled depends only
        /// on whether a fertilizer is chosen. Both buttons sit at the same location, so exactly one
        /// is visible at a time.
        /// </summary>
        void UpdateButtonStates()
        {
            if (_FieldWorkOrderFertilizerID == Guid.Empty)
            {
                buttonAdd.Visible = true;
                buttonUpdate.Visible = false;
                this.Text="Add Fertilizer";
            }
            else
            {
                buttonAdd.Visible = false;
                buttonUpdate.Visible = true;
                this.Text= "Update Fertilizer";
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
    }
}
