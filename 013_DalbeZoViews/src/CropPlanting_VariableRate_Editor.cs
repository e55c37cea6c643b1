/*
 * Shows one crop planting's acres, crop year and variety rates, and lists its variable-rate jobs
 * in Open, Completed and Cancelled groups, filtered by three toggles. SetAPP stores the app and
 * calls RefreshData, which reads everything again from the app's NavigationState and rebuilds both
 * lists from scratch. The filter toggles, a confirmed delete and a successful cancel each call
 * RefreshData again. Navigation handlers call SaveNavigationState and then ask the app to show
 * another subscreen, passing a CropPlanting_View_SubScreenType name as a string. SetAPP must run
 * before RefreshData or any handler, because they all dereference _App.
 */
using System;
using System.Windows.Forms;
using CropRecordsClientDB.Models;
using CropRecordsClientDB;


namespace DalbeZo.Views
{


    public partial class CropPlanting_VariableRate_Editor : CropPlanting_UserControl
    {
        /// <summary>
        /// Null until SetAPP assigns it; RefreshData and every handler below use it without a null
        /// check.
        /// </summary>
        CropRecordsApp _App;

        /// <summary>
        /// Filter flags start true to match the three menu items the designer marks as checked.
        /// They only decide whether a row is added; grouping ignores them.
        /// </summary>
        bool _ViewOpenWorkOrders = true;
        bool _ViewCompletedWorkOrders = true;
        bool _ViewCancelledWorkOrders = true;

        public CropPlanting_VariableRate_Editor()
        {
            InitializeComponent();
        }

        /// <summary>
        /// RefreshData reads the crop planting ID from NavigationState, so the app's state must
        /// already point at the planting to show.
        /// </summary>
        public override void SetAPP(CropRecordsApp App)
        {
            _App = App;
            RefreshData();
        }

        /// <summary>
        /// Uses the same save-then-display order as the other navigation handlers, here returning
        /// to the variable-rate view.
        /// </summary>
        public override bool UpButtonPressed()
        {
            _App.SaveNavigationState();
            _App.Display_VariableRate_View();
            return true;
        }



        public override void RefreshData()
        {
            // The planting is loaded again from the database on every call, so changes made on
            // other screens appear after a refresh.
            DBInfo dbinfo = _App.NavigationState.dbinfo;
            Guid cropPlantingID = _App.NavigationState.CropPlantingID;
            CropPlanting CropPlanting = new CropPlanting(_App.NavigationState.dbinfo, cropPlantingID);


            textBoxAcres.Text = CropPlanting.Acres.ToString();
            labelCropYear.Text = CropPlanting.CropYear.ToString();

            listViewCropVarieties.Items.Clear();

            // Enable is always true, so Add is enabled here; EnableDisableControls below then sets
            // it from ExistsInDatabase.
            bool Enable = true;

            toolStripButtonAddFieldWorkOrder.Enabled = Enable;
            // Both lists are cleared next, so no row is selected; these buttons stay disabled
            // until SelectedIndexChanged fires.
            toolStripButtonEditFieldWorkOrder.Enabled = false;
            toolStripButtonDeleteFieldWorkOrder.Enabled = false;
            toolStripButtonCancelFieldWorkOrder.Enabled = false;

            listViewFieldWorkOrders.Items.Clear();
            // Clearing the groups also drops the three groups set up by the designer; fresh groups
            // are added further down.
            listViewFieldWorkOrders.Groups.Clear();


            EnableDisableControls(CropPlanting.ExistsInDatabase);


            foreach (CropPlantingVariety prog in CropPlantingManager.Varieties(CropPlanting))
            {

                string sVariety = prog.CropVariety.CropAndVarietyString;          // Variety
                // "0.#####" gives up to five decimals with trailing zeros dropped: 32.5 becomes
                // "32.5", 30 becomes "30", and then a space and the unit follow.
                string sRate = prog.Rate.ToString("0.#####") + " " + prog.RateUnit;      // Rate (*)


                ListViewItem lvItem = new ListViewItem(sVariety);
                lvItem.Tag = prog;
                ListViewItem.ListViewSubItem lvSubItem = new ListViewItem.ListViewSubItem();
                lvSubItem.Text = sRate;
                lvItem.SubItems.Add(lvSubItem);
                listViewCropVarieties.Items.Add(lvItem);
            }



            ListViewGroup openItems = new ListViewGroup("Open");
            ListViewGroup completedItems = new ListViewGroup("Completed");
            ListViewGroup cancelledItems = new ListViewGroup("Cancelled");

            listViewFieldWorkOrders.Groups.Add(openItems);
            listViewFieldWorkOrders.Groups.Add(completedItems);
            listViewFieldWorkOrders.Groups.Add(cancelledItems);

            foreach (FieldWorkOrder fieldWorkOrder in CropPlantingManager.FieldWorkOrdersWithVariableRate(CropPlanting))
            {
                string WorkOrderDate = fieldWorkOrder.WorkOrderDate.ToLongDateString();

                // Each later matching check overwrites Status, so cancellation wins the text. An
                // order that is both Completed and CancelledByFarmer shows "Cancelled" and is
                // hidden if either the completed filter or the cancelled filter is off.
                bool add = true;
                string Status = "Open";
                if (fieldWorkOrder.Completed)
                {
                    Status = "Complete";
                    if (!_ViewCompletedWorkOrders) add = false;
                }
                if (fieldWorkOrder.CompletedWithChanges)
                {
                    Status = "Completed With Changes";
                    if (!_ViewCompletedWorkOrders) add = false;
                }
                if (fieldWorkOrder.CancelledByConsultant || fieldWorkOrder.CancelledByFarmer)
                {
                    Status = "Cancelled";
                    if (!_ViewCancelledWorkOrders) add = false;
                }
                // An order with no completion or cancellation flag counts as open and is hidden
                // only by the open filter.
                if (!fieldWorkOrder.Completed && !fieldWorkOrder.CompletedWithChanges
                    && !(fieldWorkOrder.CancelledByConsultant || fieldWorkOrder.CancelledByFarmer)
                    && !_ViewOpenWorkOrders) add = false;


                // One FarmContact is loaded for each row to get the creator's full name.
                FarmContact farmContact = new FarmContact(dbinfo, fieldWorkOrder.FarmContactID);
                string CreatedBy = farmContact.Contact.FullName;
                string Description = fieldWorkOrder.Description;
                string Window = fieldWorkOrder.WindowText;
                string PrescriptionFileName = "";

                // Non-empty prescription file names are joined with commas and no spaces; "a.shp",
                // "" and "b.shp" give "a.shp,b.shp".
                foreach (VariableRatePrescription v in FieldWorkOrder_Manager.VariableRatePrescriptions(fieldWorkOrder))
                {
                    if (v.PrescriptionFileName != "")
                    {
                        if (PrescriptionFileName != "")
                        {
                            PrescriptionFileName += ",";
                        }
                        PrescriptionFileName += v.PrescriptionFileName;
                    }
                }

                string ApprovedByConsultant = (fieldWorkOrder.ApprovedByConsultant ? "Approved" : "");
                string ApprovedByFarmer = (fieldWorkOrder.ApprovedByFarmer ? "Approved" : "");

                // An order that is neither a seed nor a fertilizer order gets an empty job type.
                string WorkOrderType = "";
                if (fieldWorkOrder.IsSeedWorkOrder)
                {
                    WorkOrderType = "Seed Job";
                }
                else if (fieldWorkOrder.IsFertilizerWorkOrder)
                {
                    WorkOrderType = "Fertilizer Job";
                }


                // The sub-items are added in the designer's column order: type, filename, status,
                // created by, description, window, consultant, farmer.
                ListViewItem lvItem = new ListViewItem(WorkOrderDate);
                lvItem.Tag = fieldWorkOrder;
                lvItem.SubItems.Add(new ListViewItem.ListViewSubItem(lvItem, WorkOrderType));
                lvItem.SubItems.Add(new ListViewItem.ListViewSubItem(lvItem, PrescriptionFileName));
                lvItem.SubItems.Add(new ListViewItem.ListViewSubItem(lvItem, Status));
                lvItem.SubItems.Add(new ListViewItem.ListViewSubItem(lvItem, CreatedBy));
                lvItem.SubItems.Add(new ListViewItem.ListViewSubItem(lvItem, Description));
                lvItem.SubItems.Add(new ListViewItem.ListViewSubItem(lvItem, Window));
                lvItem.SubItems.Add(new ListViewItem.ListViewSubItem(lvItem, ApprovedByConsultant));
                lvItem.SubItems.Add(new ListViewItem.ListViewSubItem(lvItem, ApprovedByFarmer));

                // Completion is tested first here, so an order that is both completed and
                // cancelled goes into the Completed group.
                if (fieldWorkOrder.Completed || fieldWorkOrder.CompletedWithChanges)
                {
                    lvItem.Group = completedItems;
                }
                else if (fieldWorkOrder.CancelledByConsultant || fieldWorkOrder.CancelledByFarmer)
                {
                    lvItem.Group = cancelledItems;
                }
                else
                {
                    lvItem.Group = openItems;
                }


                // Rows left out by a filter are built but never added, so they cannot be selected,
                // edited or deleted until the filter is turned back on.
                if (add) listViewFieldWorkOrders.Items.Add(lvItem);
            }

        }


        /// <summary>
        /// Edit, Delete and Cancel are always disabled here whatever Enable is; only a selection
        /// change turns them on. When the planting is not in the database, the filter menu and both
        /// lists are disabled too.
        /// </summary>
        void EnableDisableControls(bool Enable)
        {
            buttonEditCrop.Enabled = Enable;

            toolStripButtonAddFieldWorkOrder.Enabled = Enable;
            toolStripButtonEditFieldWorkOrder.Enabled = false;
            toolStripButtonDeleteFieldWorkOrder.Enabled = false;
            toolStripButtonCancelFieldWorkOrder.Enabled = false;

            listViewCropVarieties.Enabled = Enable;
            listViewFieldWorkOrders.Enabled = Enable;

            toolStripDropDownButton1.Enabled = Enable;
        }

        private void buttonEditCrop_Click(object sender, EventArgs e)
        {
            _App.SaveNavigationState();
            _App.Display_CropPlanting_View(CropPlanting_View_SubScreenType.EditCrop.ToString());
        }

        private void toolStripButtonAddFieldWorkOrder_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Acts on the first selected row only. If the order is neither a seed nor a fertilizer
        /// order, navigation state is still saved and FieldWorkOrderID is still set, but no screen
        /// opens.
        /// </summary>
        private void listViewFieldWorkOrders_DoubleClick(object sender, EventArgs e)
        {
            if (listViewFieldWorkOrders.SelectedItems.Count > 0)
            {
                FieldWorkOrder fieldWorkOrder = (FieldWorkOrder)listViewFieldWorkOrders.SelectedItems[0].Tag;

                _App.SaveNavigationState();

                _App.NavigationState.FieldWorkOrderID = fieldWorkOrder.FieldWorkOrderID;

                if (fieldWorkOrder.IsSeedWorkOrder)
                {
                    _App.Display_CropPlanting_View(CropPlanting_View_SubScreenType.EditSeedWorkOrder.ToString());
                }
                else if (fieldWorkOrder.IsFertilizerWorkOrder)
                {
                    _App.Display_CropPlanting_View(CropPlanting_View_SubScreenType.EditFertilizerWorkOrder.ToString());
                }
            }
        }

        /// <summary>
        /// Edit shares the double-click path, so both open the same editor for the selected order.
        /// </summary>
        private void toolStripButtonEditFieldWorkOrder_Click(object sender, EventArgs e)
        {
            listViewFieldWorkOrders_DoubleClick(sender, e);
        }

        private void listViewCropVarieties_DoubleClick(object sender, EventArgs e)
        {
            _App.SaveNavigationState();
            _App.Display_CropPlanting_View(CropPlanting_View_SubScreenType.EditCrop.ToString());
        }

        /// <summary>
        /// Each filter toggle flips its flag, updates the check mark to match and rebuilds the
        /// list.
        /// </summary>
        private void openToolStripMenuItem_Click(object sender, EventArgs e)
        {
            _ViewOpenWorkOrders = !_ViewOpenWorkOrders;
            openToolStripMenuItem.Checked = _ViewOpenWorkOrders;
            RefreshData();
        }

        private void completedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            _ViewCompletedWorkOrders = !_ViewCompletedWorkOrders;
            completedToolStripMenuItem.Checked = _ViewCompletedWorkOrders;
            RefreshData();
        }

        private void cancelledToolStripMenuItem_Click(object sender, EventArgs e)
        {
            _ViewCancelledWorkOrders = !_ViewCancelledWorkOrders;
            cancelledToolStripMenuItem.Checked = _ViewCancelledWorkOrders;
            RefreshData();
        }

        /// <summary>
        /// Edit is enabled for any selection. Delete and Cancel share one permission, taken from
        /// DeleteableByFarmContact for the first selected order and the current farm contact, so
        /// the earlier true is always overwritten.
        /// </summary>
        private void listViewFieldWorkOrders_SelectedIndexChanged(object sender, EventArgs e)
        {
            bool Enable = false;
            bool Deleteable = false;

            if (listViewFieldWorkOrders.SelectedItems.Count > 0)
            {
                Enable = true;

                Deleteable = true;
                Deleteable = FieldWorkOrder_Manager.DeleteableByFarmContact((FieldWorkOrder)listViewFieldWorkOrders.SelectedItems[0].Tag, _App.NavigationState.FarmContactID);
            }

            toolStripButtonEditFieldWorkOrder.Enabled = Enable;
            toolStripButtonDeleteFieldWorkOrder.Enabled = Deleteable;
            toolStripButtonCancelFieldWorkOrder.Enabled = Deleteable;


        }

        /// <summary>
        /// Deletes the first selected order only after a Yes in the confirmation box, then rebuilds
        /// the list.
        /// </summary>
        private void toolStripButtonDeleteFieldWorkOrder_Click(object sender, EventArgs e)
        {
            if (listViewFieldWorkOrders.SelectedItems.Count > 0)
            {
                string warnTitle = "Confirm Delete?";
                string warnText = "Are you sure you want to delete this work order?";
                if (MessageBox.Show(_App.MainForm, warnText, warnTitle, MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    FieldWorkOrder fieldWorkOrder = (FieldWorkOrder)listViewFieldWorkOrders.SelectedItems[0].Tag;

                    fieldWorkOrder.Delete();

                    RefreshData();
                }
            }
        }

        private void ToolStripMenuItemAddSeedJob_Click(object sender, EventArgs e)
        {
            _App.SaveNavigationState();
            _App.Display_CropPlanting_View(CropPlanting_View_SubScreenType.NewSeedWorkOrder.ToString());
        }

        private void ToolStripMenuItemAddFertilizerJob_Click(object sender, EventArgs e)
        {
            _App.SaveNavigationState();
            _App.Display_CropPlanting_View(CropPlanting_View_SubScreenType.NewFertilizerWorkOrder.ToString());
        }

        /// <summary>
        /// Cancels through the manager for the current farm contact. The list is rebuilt only when
        /// that call returns true; otherwise a warning appears and the rows stay unchanged.
        /// </summary>
        private void toolStripButtonCancelFieldWorkOrder_Click(object sender, EventArgs e)
        {
            if (listViewFieldWorkOrders.SelectedItems.Count > 0)
            {
                string warnTitle = "Confirm Delete?";
                string warnText = "Are you sure you want to cancel this work order?";
                if (MessageBox.Show(_App.MainForm, warnText, warnTitle, MessageBoxButtons.YesNo) == DialogResult.Yes)
                {

                    FieldWorkOrder fieldWorkOrder = (FieldWorkOrder)listViewFieldWorkOrders.SelectedItems[0].Tag;
                    Guid FarmContactID = _App.NavigationState.FarmContactID;

                    if (FieldWorkOrder_Manager.CancelByFarmContact(fieldWorkOrder, FarmContactID))
                    {
                        RefreshData();
                    }
                    else
                    {
                        MessageBox.Show(_App.MainForm, "Could not cancel variablerate work order", "Warning", MessageBoxButtons.OK);
                    }
                }
            }
        }
    }
}
