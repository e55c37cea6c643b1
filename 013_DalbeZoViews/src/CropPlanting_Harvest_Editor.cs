/*
 * Shows the harvest state of one crop planting, chosen by the app's navigation state. SetAPP
 * stores the app and calls RefreshData, which reloads the planting from the database. RefreshData
 * sets the status label from HarvestPercentComplete and fills the variety list. It then fills the
 * harvest work order list, grouped by status and filtered by three toggles, and passes the
 * planting to the embedded yield editor. The handlers either navigate through the app or change a
 * record and then call RefreshData, so the screen is always rebuilt from stored data. SetAPP must
 * run before any other call, since every method dereferences _App.
 */
using CropRecordsClientDB;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DalbeZo.Views
{
    public partial class CropPlanting_Harvest_Editor : Views.CropPlanting_UserControl
    {
        /// <summary>
        /// Null until SetAPP runs; RefreshData and every handler read navigation state and database
        /// info through it.
        /// </summary>
        private CropRecordsApp _App;

        public CropPlanting_Harvest_Editor()
        {
            InitializeComponent();
        }


        /// <summary>
        /// Set fields from app
        /// </summary>
        /// <param name="App"></param>
        public override void SetAPP(CropRecordsApp App)
        {
            _App = App;
            // The assignment must come first because RefreshData reads the planting ID and dbinfo
            // from _App.NavigationState.
            RefreshData();
        }

        public override bool UpButtonPressed()
        {
            _App.SaveNavigationState();
            _App.Display_Harvest_View();
            return true;
        }

        public override void RefreshData()
        {
            // Both values are read on every refresh, so the screen follows whatever planting the
            // navigation state currently points to.
            DBInfo dbinfo = _App.NavigationState.dbinfo;
            Guid CropPlantingID = _App.NavigationState.CropPlantingID;

            // A new instance is built on each refresh. If the planting is not in the database, the
            // status label is blanked and EnableDisableControls turns the editing controls off.
            CropPlanting cropPlanting = new CropPlanting(_App.NavigationState.dbinfo, CropPlantingID);

            textBoxAcres.Text = cropPlanting.Acres.ToString();
            labelCropYear.Text = cropPlanting.CropYear.ToString();

            bool allowCreateNewHarvestWorkOrder = true;
            if (cropPlanting.ExistsInDatabase)
            {
                int percentComplete = cropPlanting.HarvestPercentComplete;
                // At 100 or more the label shows "Harvested" and new work orders are blocked. From
                // 1 to 99, for example 40, it shows "40% Harvested". At 0 or below it shows
                // "Un-Harvested".
                if (percentComplete >= 100)
                {
                    labelHarvestStatus.Text = "Harvested";
                    labelHarvestStatus.ForeColor = Color.DarkGreen;
                    allowCreateNewHarvestWorkOrder = false;
                }
                else if (percentComplete > 0)
                {
                    labelHarvestStatus.Text = percentComplete.ToString() + "% Harvested";
                    labelHarvestStatus.ForeColor = Color.Black;
                }
                else
                {
                    labelHarvestStatus.Text = "Un-Harvested";
                    labelHarvestStatus.ForeColor = Color.DarkRed;
                }
            }
            else
            {
                labelHarvestStatus.Text = "";
                labelHarvestStatus.ForeColor = Color.DarkRed;
            }

            // The Add button's final state is set again by EnableDisableControls below, which also
            // requires the planting to exist.
            toolStripButtonAddHarvestWorkOrder.Enabled = allowCreateNewHarvestWorkOrder;
            toolStripButtonEditHarvestWorkOrder.Enabled = false;
            toolStripButtonDeleteHarvestWorkOrder.Enabled = false;
            toolStripButtonCancelHarvestWorkOrder.Enabled = false;

            listViewCropVarieties.Items.Clear();
            listViewHarvestWorkOrders.Items.Clear();
            // The groups are cleared and recreated on every refresh, so items must be assigned to
            // the three new group objects made just below.
            listViewHarvestWorkOrders.Groups.Clear();

            //make a group for each status
            ListViewGroup groupOpen = new ListViewGroup("Open");
            ListViewGroup groupCompleted = new ListViewGroup("Completed");
            ListViewGroup groupCancelled = new ListViewGroup("Cancelled");

            listViewHarvestWorkOrders.Groups.Add(groupOpen);
            listViewHarvestWorkOrders.Groups.Add(groupCompleted);
            listViewHarvestWorkOrders.Groups.Add(groupCancelled);

            EnableDisableControls(cropPlanting.ExistsInDatabase, allowCreateNewHarvestWorkOrder);

            foreach (CropRecordsClientDB.CropPlantingVariety var in CropPlantingManager.Varieties(cropPlanting))
            {
                string item = var.CropVariety.CropAndVarietyString;
                // The format keeps up to five decimals and drops trailing zeros, so a rate of 2.50
                // becomes "2.5", followed by a space and the unit.
                string quantity = var.Rate.ToString("0.#####") + " " + var.RateUnit;

                ListViewItem listter = new ListViewItem(item);
                listter.Tag = var;
                ListViewItem.ListViewSubItem subItems = new ListViewItem.ListViewSubItem();
                subItems.Text = quantity;
                listter.SubItems.Add(subItems);
                listViewCropVarieties.Items.Add(listter);
            }

            foreach (FieldWorkOrder wo in CropPlantingManager.HarvestWorkOrders(cropPlanting))
            {
                string date = wo.WorkOrderDate.ToLongDateString();
                bool viewWorkOrder = true;

                // Later checks override the status text: "Completed With Changes" replaces
                // "Complete", and a cancellation by either party replaces both. Each matching
                // status whose filter is off hides the order. For example, an order that is
                // completed and cancelled reads "Cancelled" and is hidden if either of those
                // filters is off.
                string workOrderStatus = "Open";
                if (wo.Completed)
                {
                    workOrderStatus = "Complete";
                    if (!_ViewCompletedWorkOrders)
                    {
                        viewWorkOrder = false;
                    }
                }
                if (wo.CompletedWithChanges)
                {
                    workOrderStatus = "Completed With Changes";
                    if (!_ViewCompletedWorkOrders)
                    {
                        viewWorkOrder = false;
                    }
                }

                if (wo.CancelledByConsultant | wo.CancelledByFarmer)
                {
                    workOrderStatus = "Cancelled";
                    if (!_ViewCancelledWorkOrders)
                    {
                        viewWorkOrder = false;
                    }
                }

                // The Open filter applies only when none of the four completion or cancellation
                // flags is set.
                if (!(wo.Completed | wo.CompletedWithChanges | wo.CancelledByConsultant | wo.CancelledByFarmer) & !_ViewOpenWorkOrders)
                {
                    viewWorkOrder = false;
                }

                string description = "";
                // The description is the operation type of the first harvest record and stays
                // empty when the order has none.
                List<FieldWorkOrderHarvest> harvests = FieldWorkOrder_Manager.FieldWorkOrderHarvests(wo);
                if (harvests.Count > 0)
                {
                    description = harvests[0].HarvestOperationType;
                }

                // A contact record is loaded for each work order to show the creator's full name.
                CropRecordsClientDB.FarmContact createdBy = new CropRecordsClientDB.FarmContact(dbinfo, wo.FarmContactID);
                string createdByText = createdBy.Contact.FullName;
                string windowText = wo.WindowText;
                string approvedByConsultant = wo.ApprovedByConsultant ? "Approved" : "";
                string approvedByFarmer = wo.ApprovedByFarmer ? "Approved" : "";

                ListViewItem listter = new ListViewItem(date);
                listter.Tag = wo;

                listter.SubItems.Add(new ListViewItem.ListViewSubItem(listter, workOrderStatus));
                listter.SubItems.Add(new ListViewItem.ListViewSubItem(listter, createdByText));
                listter.SubItems.Add(new ListViewItem.ListViewSubItem(listter, description));
                listter.SubItems.Add(new ListViewItem.ListViewSubItem(listter, windowText));
                listter.SubItems.Add(new ListViewItem.ListViewSubItem(listter, approvedByConsultant));
                listter.SubItems.Add(new ListViewItem.ListViewSubItem(listter, approvedByFarmer));

                // Completion is checked before cancellation here, while the status text favours
                // cancellation. An order that is both completed and cancelled therefore reads
                // "Cancelled" but sits in the Completed group.
                if (wo.Completed | wo.CompletedWithChanges)
                {
                    listter.Group = groupCompleted;
                }
                else if (wo.CancelledByConsultant | wo.CancelledByFarmer)
                {
                    listter.Group = groupCancelled;
                }
                else
                {
                    listter.Group = groupOpen;
                }

                // Each item is built either way; only items that pass the filters are added to the
                // list.
                if (viewWorkOrder)
                {
                    listViewHarvestWorkOrders.Items.Add(listter);
                }
            }

            // The yield editor receives the same planting instance that was loaded for this
            // refresh.
            cropPlantingYield_Editor1.SetCropPlanting(_App, cropPlanting);
        }

        /// <summary>
        /// These start as true, matching the three filter menu items, which the designer creates
        /// already checked; each menu handler toggles one of them.
        /// </summary>
        private bool _ViewOpenWorkOrders = true;
        private bool _ViewCompletedWorkOrders = true;
        private bool _ViewCancelledWorkOrders = true;

        /// <summary>
        /// Enable is whether the planting exists in the database. Adding a work order needs both
        /// that and AllowNewWorkOrders; Edit, Delete and Cancel are always left disabled here.
        /// </summary>
        private void EnableDisableControls(bool Enable, bool AllowNewWorkOrders)
        {
            buttonEditCrop.Enabled = Enable;

            toolStripButtonAddHarvestWorkOrder.Enabled = Enable & AllowNewWorkOrders;
            toolStripButtonEditHarvestWorkOrder.Enabled = false;
            toolStripButtonDeleteHarvestWorkOrder.Enabled = false;
            toolStripButtonCancelHarvestWorkOrder.Enabled = false;

            listViewCropVarieties.Enabled = Enable;
            listViewHarvestWorkOrders.Enabled = Enable;

            buttonEditHarvestStatus.Enabled = Enable;
        }

        private void buttonEditCrop_Click(object sender, EventArgs e)
        {
            _App.Display_CropPlanting_View(CropPlanting_View_SubScreenType.EditCrop.ToString());
        }

        private void toolStripButtonAddHarvestWorkOrder_Click(object sender, EventArgs e)
        {
            _App.Display_CropPlanting_View(CropPlanting_View_SubScreenType.NewHarvestWorkOrder.ToString());
        }

        private void listViewHarvestWorkOrders_DoubleClick(object sender, EventArgs e)
        {
            if (listViewHarvestWorkOrders.SelectedItems.Count > 0)
            {
                // Only the first selected item is used, and its Tag holds the FieldWorkOrder
                // stored by RefreshData. Navigation state is saved before the work order ID is
                // written into it and the edit sub-screen is shown.
                FieldWorkOrder wo = (FieldWorkOrder)listViewHarvestWorkOrders.SelectedItems[0].Tag;
                _App.SaveNavigationState();
                _App.NavigationState.FieldWorkOrderID = wo.FieldWorkOrderID;
                _App.Display_CropPlanting_View(CropPlanting_View_SubScreenType.EditHarvestWorkOrder.ToString());
            }
        }

        private void toolStripButtonEditHarvestWorkOrder_Click(object sender, EventArgs e)
        {
            // Reuses the double-click path, so it does nothing when no row is selected.
            listViewHarvestWorkOrders_DoubleClick(sender, e);
        }

        private void listViewCropVarieties_DoubleClick(object sender, EventArgs e)
        {
            //for simplicity and uniformity, just call edit crop
            _App.Display_CropPlanting_View(CropPlanting_View_SubScreenType.EditCrop.ToString());
        }

        private void buttonEditHarvestStatus_Click(object sender, EventArgs e)
        {
            CropRecordsClientDB.DBInfo dbinfo = _App.NavigationState.dbinfo;
            Guid CropPlantingID = _App.NavigationState.CropPlantingID;

            // A fresh planting is loaded, and the dialog opens with its current percentage. The
            // value is saved only on OK, and the refresh then updates the label and the Add
            // button; setting 100, for example, disables Add.
            CropPlanting cropPlanting = new CropPlanting(dbinfo, CropPlantingID);
            CropPlanting_HarvestStatus_Dialog dlg = new CropPlanting_HarvestStatus_Dialog();
            dlg.PercentComplete = cropPlanting.HarvestPercentComplete;

            if (dlg.ShowDialog(_App.MainForm) == DialogResult.OK)
            {
                cropPlanting.HarvestPercentComplete = dlg.PercentComplete;
                cropPlanting.Save();
                RefreshData();
            }
        }

        private void openToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Toggles the flag, keeps the check mark in step with it, and rebuilds the list so the
            // filter takes effect at once.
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

        private void toolStripButtonDeleteHarvestWorkOrder_Click(object sender, EventArgs e)
        {
            // Deletes the first selected work order, then refreshes so the removed row disappears.
            if (listViewHarvestWorkOrders.SelectedItems.Count > 0)
            {
                ((FieldWorkOrder)listViewHarvestWorkOrders.SelectedItems[0].Tag).Delete();
                RefreshData();
            }
        }

        private void toolStripButtonCancelHarvestWorkOrder_Click(object sender, EventArgs e)
        {
            if (listViewHarvestWorkOrders.SelectedItems.Count > 0)
            {
                FieldWorkOrder wo = (FieldWorkOrder)listViewHarvestWorkOrders.SelectedItems[0].Tag;
                Guid cancelledBy = _App.NavigationState.FarmContactID;

                // The cancellation is recorded against the contact ID held in navigation state. On
                // failure a warning is shown and the list is not refreshed.
                if (FieldWorkOrder_Manager.CancelByFarmContact(wo, cancelledBy))
                {
                    RefreshData();
                }
                else
                {
                    MessageBox.Show(_App.MainForm, "Could not cancel harvest work order", "Warning", MessageBoxButtons.OK);
                }
            }
        }
    }
}
