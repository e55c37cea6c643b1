/*
 * A WinForms panel that shows one crop planting's spray job history and lets the user build and
 * save a new spray work order for it. SetAPP stores the app, then RefreshData reloads the
 * planting, the history list, the other plantings of the same field and a fresh unsaved work
 * order. The user fills in acres, notes, priority, a spraying window and a product list, added one
 * at a time or as a company mix, and Add Now saves the order and its products. The inhibitevents
 * flag stops control events fired during programmatic updates from writing back into the pending
 * work order. _UnsavedChangesExist feeds OkToLeave, which may prompt before navigation.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Extensions.DependencyInjection;
using CropRecordsClientDB;
using DalbeZo.CropRecordsChainedListView;

namespace DalbeZo.Views
{
    public class CropPlanting_SprayingFast_Editor : CropPlanting_UserControl
    {
        /// <summary>
        /// The planting that new spray jobs are created for. It is reloaded from
        /// NavigationState.CropPlantingID on every RefreshData.
        /// </summary>
        private CropRecordsClientDB.CropPlanting _CropPlanting;
        /// <summary>
        /// The planting whose spray history is listed. It starts as _CropPlanting but changes when
        /// another planting of the same field is clicked in the chained list. New jobs are still
        /// built for _CropPlanting.
        /// </summary>
        private CropRecordsClientDB.CropPlanting _CropPlantingForSprayHistory;
        /// <summary>
        /// Database handle taken from navigation state in SetAPP and used to build work orders and
        /// look up priorities.
        /// </summary>
        private CropRecordsClientDB.DBInfo _dbinfo;
        /// <summary>
        /// While true, the window-type combo and date picker handlers ignore their events, so
        /// filling controls from code does not change the pending work order.
        /// </summary>
        private bool inhibitevents = false;
        /// <summary>
        /// The pending, unsaved spray work order that the form edits. SetDefaultSprayJobInfo
        /// replaces it with a fresh instance after each save or clear.
        /// </summary>
        private CropRecordsClientDB.FieldWorkOrder fieldworkorder;
        /// <summary>
        /// Cached copy of the pending order's window type, set each time
        /// RefreshSprayWorkOrderWindows runs.
        /// </summary>
        private FieldWorkOrderWindowType spraywindowtype = FieldWorkOrderWindowType.Ready;
        /// <summary>
        /// One delegate instance kept for the chained list's click event, so
        /// GetCropPlantingForField can detach and reattach the same handler.
        /// </summary>
        private ChainedListView.SubItemClickedHandler chainedlistviewsubitemclickedhandler;
        /// <summary>
        /// Set once any product is in the new-job list and cleared only by saving or Clear.
        /// OkToLeave reads it.
        /// </summary>
        private bool _UnsavedChangesExist = false;

        /// <summary>
        /// Builds the designer controls, creates the reusable click delegate and hides the
        /// multi-field spray button. No data loads until SetAPP is called.
        /// </summary>
        public CropPlanting_SprayingFast_Editor()
        {
            InitializeComponent();
            chainedlistviewsubitemclickedhandler = new ChainedListView.SubItemClickedHandler(chainedListViewCropPlantings_SubItemClicked);
            toolStripAddSprayToMultiple.Visible = false;
        }

        /// <summary>
        /// Light grey used on every other row of the history list. Each group alternates between
        /// this and white.
        /// </summary>
        private static readonly Color _AlternateRowColor = Color.FromArgb(247, 247, 247);
        /// <summary>
        /// Each group keeps its own last colour, so rows alternate within Open, Completed and
        /// Cancelled separately. Starting at grey means the first row toggled in each group is
        /// white.
        /// </summary>
        private Color _OpenGroupColor = _AlternateRowColor;
        private Color _CompletedGroupColor = _AlternateRowColor;
        private Color _CancelledGroupColor = _AlternateRowColor;

        /// <summary>
        /// Set by SetAPP. Nearly every method reads navigation state or the main form through it,
        /// so SetAPP must run before any other use.
        /// </summary>
        private CropRecordsApp _App;

        /// <summary>
        /// Stores the app and its database handle, then loads everything, so the control fills in
        /// only once this is called.
        /// </summary>
        public override void SetAPP(CropRecordsApp App)
        {
            _App = App;
            _dbinfo = App.NavigationState.dbinfo;
            RefreshData();
        }

        /// <summary>
        /// Saves navigation state and returns to the spray fields view. Returning true tells the
        /// caller the up action was handled.
        /// </summary>
        public override bool UpButtonPressed()
        {
            _App.SaveNavigationState();
            _App.Display_SprayFields_View();
            return true;
        }

        /// <summary>
        /// Returns true at once when nothing is unsaved. If RequireClose is false, OK leaves and
        /// Cancel stays. If RequireClose is true, the user may save through AddNewClicked, and
        /// leaving is allowed whether they pick Yes or No.
        /// </summary>
        public override bool OkToLeave(bool RequireClose)
        {
            bool okToLeave = false;

            if (!_UnsavedChangesExist)
            {
                okToLeave = true;
            }
            else
            {
                if (RequireClose == false)
                {
                    if (MessageBox.Show(_App.MainForm, "Exit without saving changes?", "Warning - unsaved changes exist!", MessageBoxButtons.OKCancel) == DialogResult.OK)
                    {
                        okToLeave = true;
                    }
                }
                else
                {
                    if (MessageBox.Show(_App.MainForm, "Save changes before exiting?", "Warning - unsaved changes exist!", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        AddNewClicked();
                    }
                    okToLeave = true;
                }
            }
            return okToLeave;
        }

        /// <summary>
        /// Flips the Open group's colour and returns the new value. Successive open rows come out
        /// white, grey, white, and so on.
        /// </summary>
        private Color ToggleOpenGroupColor()
        {
            if (_OpenGroupColor == Color.White)
            {
                _OpenGroupColor = _AlternateRowColor;
            }
            else
            {
                _OpenGroupColor = Color.White;
            }
            return _OpenGroupColor;
        }

        private Color ToggleCompletedGroupColor()
        {
            if (_CompletedGroupColor == Color.White)
            {
                _CompletedGroupColor = _AlternateRowColor;
            }
            else
            {
                _CompletedGroupColor = Color.White;
            }
            return _CompletedGroupColor;
        }

        private Color ToggleCancelledGroupColor()
        {
            if (_CancelledGroupColor == Color.White)
            {
                _CancelledGroupColor = _AlternateRowColor;
            }
            else
            {
                _CancelledGroupColor = Color.White;
            }
            return _CancelledGroupColor;
        }

        /// <summary>
        /// Reloads the whole screen from navigation state with events held off. The order matters:
        /// the planting is loaded first because every later step reads it, and the history source
        /// is reset to that planting. A fresh pending order is built after the history, and the
        /// priority list is filled last. Any products already entered for a new job are dropped.
        /// </summary>
        public override void RefreshData()
        {
            inhibitevents = true;

            Guid cropplantingid = _App.NavigationState.CropPlantingID;
            _CropPlanting = new CropRecordsClientDB.CropPlanting(_App.NavigationState.dbinfo, cropplantingid);

            chainedListViewCropPlantings.Items.Clear();

            listViewSprayWorkOrders.Items.Clear();
            listViewSprayWorkOrders.Groups.Clear();
            // A planting not yet in the database gets all entry controls disabled and the field
            // planting chain hidden.
            EnableDisableControls(_CropPlanting.ExistsInDatabase);

            weedObservationViewer1.SetCropPlanting(_App, _CropPlanting);

            textBoxAcres.Text = _CropPlanting.Acres.ToString();
            labelCropYear.Text = _CropPlanting.CropYear.ToString();
            textBoxCrop.Text = _CropPlanting.CropsAndVarietiesPlantedString();

            GetCropPlantingForField();

            // Any planting picked earlier in the chain is forgotten, so the history goes back to
            // the current planting.
            _CropPlantingForSprayHistory = _CropPlanting;

            GetSprayWorkOrders();

            SetDefaultSprayJobInfo();

            // Priorities are taken from a blank work order. The combo is then set to Normal again,
            // because SetDefaultSprayJobInfo set it before the list was refilled.
            comboBoxPriority.Items.Clear();
            List<string> priorities = FieldWorkOrder_Manager.StandardPriorities(new CropRecordsClientDB.FieldWorkOrder(_dbinfo));
            foreach (string item in priorities)
            {
                comboBoxPriority.Items.Add(item);
            }
            comboBoxPriority.Text = "Normal";

            inhibitevents = false;
        }

        /// <summary>
        /// Edit, delete and Add Now are always switched off here whatever Enable is. The selection
        /// handlers and RefreshAddNowButton turn them back on once a row is selected or a product
        /// exists.
        /// </summary>
        private void EnableDisableControls(bool Enable)
        {
            toolStripButtonEditSprayWorkOrder.Enabled = false;
            toolStripButtonDeleteSprayWorkOrder.Enabled = false;
            toolStripButtonAddNow.Enabled = false;

            textBoxNewSprayJobAcres.Enabled = Enable;
            textBoxNewSprayJobDescription.Enabled = Enable;
            textBoxNewSprayJobNotes.Enabled = Enable;
            comboBoxSprayingWindowType.Enabled = Enable;
            comboBoxPriority.Enabled = Enable;
            comboBoxWindowDetails.Enabled = Enable;
            dateTimePickerWindowStart.Enabled = Enable;
            dateTimePickerWindowEnd.Enabled = Enable;
            toolStripButtonAddProduct.Enabled = Enable;
            toolStripButtonEditProduct.Enabled = false;
            toolStripButtonDeleteProduct.Enabled = false;
            listViewProducts.Enabled = Enable;
            listViewSprayWorkOrders.Enabled = Enable;
            toolStripButtonClear.Enabled = Enable;
            chainedListViewCropPlantings.Visible = Enable;
        }

        /// <summary>
        /// Rebuilds the history list for _CropPlantingForSprayHistory. Each work order gets one
        /// full row carrying its first product and one extra row for each further product, with the
        /// other columns left blank. Every row for an order is tagged with that order, so edit and
        /// delete act on the whole order from any of its rows.
        /// </summary>
        private void GetSprayWorkOrders()
        {
            listViewSprayWorkOrders.Items.Clear();
            listViewSprayWorkOrders.Groups.Clear();

            ListViewGroup openGroup = new ListViewGroup("Open");
            ListViewGroup completedGroup = new ListViewGroup("Completed");
            ListViewGroup cancelledGroup = new ListViewGroup("Cancelled");

            listViewSprayWorkOrders.Groups.Add(openGroup);
            listViewSprayWorkOrders.Groups.Add(completedGroup);
            listViewSprayWorkOrders.Groups.Add(cancelledGroup);

            // The groups are created after the first Items.Clear and added to the list before any
            // item is assigned to them.
            listViewSprayWorkOrders.Items.Clear();

            foreach (FieldWorkOrder fieldWorkorder in _CropPlantingForSprayHistory.FieldWorkOrdersWithSpray())
            {
                Color groupColor = Color.White;

                String date;
                String status;
                String createdBy;
                String spraywindow;
                String acres;
                String product;
                String rate;
                String totalproduct;
                String notes;

                // Work order dates are turned to local time for display, matching how the window
                // dates are handled elsewhere.
                date = fieldWorkorder.WorkOrderDate.ToLocalTime().ToLongDateString();
                // CompletedWithChanges is checked second, so it overrides Complete when both flags
                // are set. Cancelled orders still show Open in this column, though they are
                // grouped under Cancelled.
                status = "Open";
                if (fieldWorkorder.Completed) { status = "Complete"; }
                if (fieldWorkorder.CompletedWithChanges) { status = "Completed With Changes"; }
                createdBy = fieldWorkorder.FarmContact.Contact.FullName;
                spraywindow = fieldWorkorder.WindowText;
                // Up to three decimals with no trailing zeros, e.g. 12.5 shows as "12.5" and 40
                // shows as "40".
                acres = fieldWorkorder.Acres.ToString("0.###");
                product = "";
                rate = "";
                totalproduct = "";
                notes = "";

                List<FieldWorkOrderProduct> fieldworkorderproducts = CropRecordsClientDB.FieldWorkOrder_Manager.FieldWorkOrderProducts(fieldWorkorder);
                // An order with no products keeps blank product, rate, total and notes cells.
                if (fieldworkorderproducts.Count > 0)
                {
                    FieldWorkOrderProduct sprayproduct = fieldworkorderproducts[0];
                    product = sprayproduct.HerbicideName;
                    rate = sprayproduct.Rate + " " + sprayproduct.RateType;
                    totalproduct = sprayproduct.TotalQuantityOfProduct.ToString() + " " + sprayproduct.TotalQuantityUnit;
                    notes = sprayproduct.Notes;
                }

                // Build up the list view.

                ListViewItem sprayitem = new ListViewItem(date);
                sprayitem.SubItems.Add(new ListViewItem.ListViewSubItem(sprayitem, status));
                sprayitem.SubItems.Add(new ListViewItem.ListViewSubItem(sprayitem, createdBy));
                sprayitem.SubItems.Add(new ListViewItem.ListViewSubItem(sprayitem, spraywindow));
                sprayitem.SubItems.Add(new ListViewItem.ListViewSubItem(sprayitem, acres));
                sprayitem.SubItems.Add(new ListViewItem.ListViewSubItem(sprayitem, product));
                sprayitem.SubItems.Add(new ListViewItem.ListViewSubItem(sprayitem, rate));
                sprayitem.SubItems.Add(new ListViewItem.ListViewSubItem(sprayitem, totalproduct));
                sprayitem.SubItems.Add(new ListViewItem.ListViewSubItem(sprayitem, notes));
                sprayitem.Tag = fieldWorkorder;

                // Completed takes precedence over cancelled when picking the group. Only the main
                // row advances the group's colour, and extra product rows reuse it, so an order
                // and its product rows share one band.
                if (fieldWorkorder.Completed || fieldWorkorder.CompletedWithChanges)
                {
                    sprayitem.Group = completedGroup;
                    groupColor = ToggleCompletedGroupColor();
                }
                else if (fieldWorkorder.CancelledByConsultant || fieldWorkorder.CancelledByFarmer)
                {
                    sprayitem.Group = cancelledGroup;
                    groupColor = ToggleCancelledGroupColor();
                }
                else
                {
                    sprayitem.Group = openGroup;
                    groupColor = ToggleOpenGroupColor();
                }
                sprayitem.BackColor = groupColor; ;
                listViewSprayWorkOrders.Items.Add(sprayitem);

                // Extra product rows fill only the last four columns, which line up with the main
                // row's product, rate, total and notes columns.
                if (fieldworkorderproducts.Count > 1)
                {
                    // Add any additional products.

                    for (int index = 1; index < fieldworkorderproducts.Count; index++)
                    {
                        FieldWorkOrderProduct sprayproduct = fieldworkorderproducts[index];
                        product = sprayproduct.HerbicideName;
                        rate = sprayproduct.Rate + " " + sprayproduct.RateType;
                        totalproduct = sprayproduct.TotalQuantityOfProduct.ToString() + " " + sprayproduct.TotalQuantityUnit;
                        notes = sprayproduct.Notes;

                        // Build up the list view.

                        ListViewItem subsprayitem = new ListViewItem("");
                        subsprayitem.SubItems.Add(new ListViewItem.ListViewSubItem(subsprayitem, ""));
                        subsprayitem.SubItems.Add(new ListViewItem.ListViewSubItem(subsprayitem, ""));
                        subsprayitem.SubItems.Add(new ListViewItem.ListViewSubItem(subsprayitem, ""));
                        subsprayitem.SubItems.Add(new ListViewItem.ListViewSubItem(subsprayitem, ""));
                        subsprayitem.SubItems.Add(new ListViewItem.ListViewSubItem(subsprayitem, product));
                        subsprayitem.SubItems.Add(new ListViewItem.ListViewSubItem(subsprayitem, rate));
                        subsprayitem.SubItems.Add(new ListViewItem.ListViewSubItem(subsprayitem, totalproduct));
                        subsprayitem.SubItems.Add(new ListViewItem.ListViewSubItem(subsprayitem, notes));
                        subsprayitem.Tag = fieldWorkorder;

                        if (fieldWorkorder.Completed || fieldWorkorder.CompletedWithChanges)
                        {
                            subsprayitem.Group = completedGroup;
                        }
                        else if (fieldWorkorder.CancelledByConsultant || fieldWorkorder.CancelledByFarmer)
                        {
                            subsprayitem.Group = cancelledGroup;
                        }
                        else
                        {
                            subsprayitem.Group = openGroup;
                        }
                        subsprayitem.BackColor = groupColor;
                        listViewSprayWorkOrders.Items.Add(subsprayitem);
                    }
                }
            }

        }

        /// <summary>
        /// Fills the chained list with every planting of the same field, showing year and crops,
        /// and tags each link with its planting. The link for the current planting starts selected.
        /// </summary>
        private void GetCropPlantingForField()
        {
            // Delegates for the same target and method compare equal, so removing first detaches
            // any earlier subscription, including the one InitializeComponent adds. Repeated
            // refreshes therefore leave exactly one handler attached.
            chainedListViewCropPlantings.SubItemClicked -= (chainedlistviewsubitemclickedhandler);
            chainedListViewCropPlantings.SubItemClicked += (chainedlistviewsubitemclickedhandler);

            chainedListViewCropPlantings.Items.Clear();

            // For a planting not yet saved the chain stays empty, and EnableDisableControls has
            // already hidden it.
            if (_CropPlanting.ExistsInDatabase)
            {
                foreach (CropPlanting cropplanting in _CropPlanting.Field.CropPlantings())
                {
                    List<String> subitemlist = new List<string>() { cropplanting.CropYear.ToString(), cropplanting.CropsAndVarietiesPlantedString() };
                    ChainedListViewItem item = new ChainedListViewItem(subitemlist, true, cropplanting);
                    if (_CropPlanting.CropPlantingID == cropplanting.CropPlantingID) item.SubItems[0].Selected = true;
                    chainedListViewCropPlantings.Items.Add(item);
                }
            }

        }

        /// <summary>
        /// Clicking an unselected link clears every selection, selects that link and shows its
        /// planting's spray history. Clicking the selected link does nothing. The pending new job
        /// still targets _CropPlanting.
        /// </summary>
        private void chainedListViewCropPlantings_SubItemClicked(ChainedListViewSubItem SubItem)
        {
            if (SubItem.Selected == false)
            {
                //de-select all

                foreach (ChainedListViewItem ci in chainedListViewCropPlantings.Items)
                {
                    foreach (ChainedListViewSubItem csi in ci.SubItems)
                    {
                        csi.Selected = false;
                    }
                }

                SubItem.Selected = true;

                // If the cast or the history load throws, the error is swallowed. The new
                // selection and the repaint still happen.
                try
                {
                    _CropPlantingForSprayHistory = (CropRecordsClientDB.CropPlanting)SubItem.Tag;
                    GetSprayWorkOrders();
                }
                catch
                {
                }

                chainedListViewCropPlantings.Refresh();
            }
        }

        /// <summary>
        /// Starts a new unsaved spray work order tied to the current planting, its field, field
        /// region and farm contact. Its acres default to the planting's acres. The entry controls
        /// are then reset to match it and the window details suggestions are reloaded for the farm
        /// contact.
        /// </summary>
        private void SetDefaultSprayJobInfo()
        {
            fieldworkorder = new CropRecordsClientDB.FieldWorkOrder(_dbinfo);
            fieldworkorder.CropPlanting = _CropPlanting;
            fieldworkorder.IsSprayWorkOrder = true;
            fieldworkorder.FarmContactID = _App.NavigationState.FarmContactID;
            fieldworkorder.CropPlantingID = _App.NavigationState.CropPlantingID;
            fieldworkorder.Acres = _CropPlanting.Acres;
            fieldworkorder.FieldID = _CropPlanting.FieldID;
            fieldworkorder.FieldRegionID = _CropPlanting.FieldRegionID;

            // Two decimals for the editable acres box, e.g. 80.456 shows as "80.46". AddNewClicked
            // parses this text back.
            textBoxNewSprayJobAcres.Text = _CropPlanting.Acres.ToString("0.##");
            textBoxNewSprayJobDescription.Text = "";
            textBoxNewSprayJobNotes.Text = "";
            comboBoxWindowDetails.Text = "";
            comboBoxPriority.Text = "Normal";
            listViewProducts.Items.Clear();
            // Shows whatever window type and dates the new order starts with. RefreshAddNowButton
            // then disables Add Now, since the product list was just emptied.
            RefreshSprayWorkOrderWindows();
            RefreshAddNowButton();

            comboBoxWindowDetails.Items.Clear();
            List<String> list = CropRecordsClientDB.FieldWorkOrder_Manager.WindowDetailsHistory(fieldworkorder.DBInfo, _App.NavigationState.FarmContactID);
            foreach (string item in list)
            {
                comboBoxWindowDetails.Items.Add(item);
            }
        }

        private void buttonEditCrop_Click(object sender, EventArgs e)
        {
            _App.SaveNavigationState();
            _App.Display_CropPlanting_View(CropPlanting_View_SubScreenType.EditCrop.ToString());
        }

        private void toolStripButtonAddSprayWorkOrder_Click(object sender, EventArgs e)
        {
            _App.SaveNavigationState();
            _App.Display_CropPlanting_View(CropPlanting_View_SubScreenType.NewSprayWorkOrder.ToString());
        }

        /// <summary>
        /// Opens the full editor for the work order behind the first selected row. Any row of an
        /// order, including an extra product row, opens that same order. Its ID goes into
        /// navigation state after the state is saved.
        /// </summary>
        private void listViewSprayWorkOrders_DoubleClick(object sender, EventArgs e)
        {
            if (listViewSprayWorkOrders.SelectedItems.Count > 0)
            {
                FieldWorkOrder fieldworkorder = (FieldWorkOrder)listViewSprayWorkOrders.SelectedItems[0].Tag;
                _App.SaveNavigationState();
                _App.NavigationState.FieldWorkOrderID = fieldworkorder.FieldWorkOrderID;
                _App.Display_CropPlanting_View(CropPlanting_View_SubScreenType.EditSprayWorkOrder.ToString());
            }
        }

        private void listViewSprayWorkOrders_SelectedIndexChanged(object sender, EventArgs e)
        {
            bool anyselected = (listViewSprayWorkOrders.SelectedItems.Count > 0);
            toolStripButtonEditSprayWorkOrder.Enabled = anyselected;
            toolStripButtonDeleteSprayWorkOrder.Enabled = anyselected;
        }

        /// <summary>
        /// Shares the double-click path, so the button and a double-click behave alike.
        /// </summary>
        private void toolStripButtonEditSprayWorkOrder_Click(object sender, EventArgs e)
        {
            listViewSprayWorkOrders_DoubleClick(sender, e);
        }

        private void listViewCropVarieties_DoubleClick(object sender, EventArgs e)
        {
            _App.SaveNavigationState();
            _App.Display_CropPlanting_View(CropPlanting_View_SubScreenType.EditCrop.ToString());
        }

        /// <summary>
        /// Deletes the whole order behind the selected row without asking. A full RefreshData
        /// follows, which also resets the new-job form and drops any products entered there.
        /// </summary>
        private void toolStripButtonDeleteSprayWorkOrder_Click(object sender, EventArgs e)
        {
            if (listViewSprayWorkOrders.SelectedItems.Count > 0)
            {
                FieldWorkOrder fieldworkorder = (FieldWorkOrder)listViewSprayWorkOrders.SelectedItems[0].Tag;
                fieldworkorder.Delete();
                RefreshData();
            }
        }

        /// <summary>
        /// Maps the combo text to a window type and applies it to the pending order. The refresh
        /// that follows sets the combo text and picker values itself, so inhibitevents is raised
        /// around it to keep those changes from coming back into this handler and the picker
        /// handlers.
        /// </summary>
        private void comboBoxSprayingWindowType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (inhibitevents == false)
            {
                // Stays Unknown if the text matches none of the four cases;
                // RefreshSprayWorkOrderWindows shows that as Date Range.
                FieldWorkOrderWindowType windowtype = FieldWorkOrderWindowType.Unknown;

                switch (comboBoxSprayingWindowType.Text)
                {
                    case "Ready":
                        windowtype = FieldWorkOrderWindowType.Ready;
                        break;
                    case "Before End Date":
                        windowtype = FieldWorkOrderWindowType.BeforeEndDate;
                        break;
                    case "After Start Date":
                        windowtype = FieldWorkOrderWindowType.AfterStartDate;
                        break;
                    case "Date Range":
                        windowtype = FieldWorkOrderWindowType.DateRange;
                        break;
                }

                fieldworkorder.SetWindowType(windowtype);

                inhibitevents = true;
                RefreshSprayWorkOrderWindows();
                inhibitevents = false;
            }
        }

        /// <summary>
        /// Copies the pending order's window into the pickers, in local time, and shows only the
        /// pickers the type needs. Ready hides both, Before End Date shows only Until, After Start
        /// Date shows only From, and Unknown or Date Range shows both. The combo text is also set
        /// to match, with Unknown shown as Date Range.
        /// </summary>
        private void RefreshSprayWorkOrderWindows()
        {
            spraywindowtype = fieldworkorder.FieldWorkOrderWindowType;

            dateTimePickerWindowStart.Value2 = fieldworkorder.WindowStart.ToLocalTime();
            dateTimePickerWindowEnd.Value2 = fieldworkorder.WindowEnd.ToLocalTime();
            switch (spraywindowtype)
            {
                case FieldWorkOrderWindowType.Unknown:
                    dateTimePickerWindowStart.Visible = true;
                    dateTimePickerWindowEnd.Visible = true;
                    labelWindowStart.Visible = true;
                    labelWindowEnd.Visible = true;
                    comboBoxSprayingWindowType.Text = "Date Range";
                    break;
                case FieldWorkOrderWindowType.Ready:
                    dateTimePickerWindowStart.Visible = false;
                    dateTimePickerWindowEnd.Visible = false;
                    labelWindowStart.Visible = false;
                    labelWindowEnd.Visible = false;
                    comboBoxSprayingWindowType.Text = "Ready";
                    break;
                case FieldWorkOrderWindowType.BeforeEndDate:
                    dateTimePickerWindowStart.Visible = false;
                    dateTimePickerWindowEnd.Visible = true;
                    labelWindowStart.Visible = false;
                    labelWindowEnd.Visible = true;
                    comboBoxSprayingWindowType.Text = "Before End Date";
                    break;
                case FieldWorkOrderWindowType.AfterStartDate:
                    dateTimePickerWindowStart.Visible = true;
                    dateTimePickerWindowEnd.Visible = false;
                    labelWindowStart.Visible = true;
                    labelWindowEnd.Visible = false;
                    comboBoxSprayingWindowType.Text = "After Start Date";
                    break;
                case FieldWorkOrderWindowType.DateRange:
                    dateTimePickerWindowStart.Visible = true;
                    dateTimePickerWindowEnd.Visible = true;
                    labelWindowStart.Visible = true;
                    labelWindowEnd.Visible = true;
                    comboBoxSprayingWindowType.Text = "Date Range";
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// The picker's local value is stored back as UTC, the reverse of the ToLocalTime used when
        /// it was filled.
        /// </summary>
        private void dateTimePickerWindowStart_ValueChanged(object sender, EventArgs e)
        {
            if (inhibitevents == false)
            {
                fieldworkorder.WindowStart = dateTimePickerWindowStart.Value2.ToUniversalTime();
            }
        }

        private void dateTimePickerWindowEnd_ValueChanged(object sender, EventArgs e)
        {
            if (inhibitevents == false)
            {
                fieldworkorder.WindowEnd = dateTimePickerWindowEnd.Value2.ToUniversalTime();
            }
        }

        /// <summary>
        /// Opens the product dialog in add mode for the pending order's planting and adds the
        /// result to the new-job list on OK. Acres come from the read-only planting acres box, not
        /// the job's acres box, and 0 is passed if that text won't parse.
        /// </summary>
        private void toolStripButtonAddProduct_Click(object sender, EventArgs e)
        {
            CropPlanting_AddEditNew_SprayWorkOrder_Product_Dialog f = new CropPlanting_AddEditNew_SprayWorkOrder_Product_Dialog();
            double acres = 0;
            double.TryParse(textBoxAcres.Text, out acres);
            f.SetFieldWorkOrderProduct(_App, true, fieldworkorder.CropPlantingID, acres);

            if (f.ShowDialog(_App.MainForm) == DialogResult.OK)
            {
                AddFieldWorkOrderProductToList(f.product);
                inhibitevents = true;
                _UnsavedChangesExist = true;
                inhibitevents = false;
            }
            RefreshAddNowButton();
        }

        /// <summary>
        /// Rebuilds the Add Mix drop-down each time it is clicked. All items but the first, the
        /// fixed Edit Mixes entry, are removed. The crops of the planting's stored varieties are
        /// then collected, each only once by CropID, and one menu item is added for every company
        /// mix of each crop.
        /// </summary>
        private void GetMixes()
        {
            while (toolStripButtonAddMix.DropDownItems.Count > 1)
            {
                toolStripButtonAddMix.DropDownItems.RemoveAt(toolStripButtonAddMix.DropDownItems.Count - 1);
            }
            List<CropRecordsClientDB.Crop> croplist = new List<CropRecordsClientDB.Crop>();
            foreach (CropRecordsClientDB.CropPlantingVariety variety in _CropPlanting.Varieties())
            {
                CropRecordsClientDB.CropVariety cropvariety = variety.CropVariety;
                if (cropvariety.ExistsInDatabase)
                {
                    CropRecordsClientDB.Crop thecrop = cropvariety.Crop;
                    if (!croplist.Any(t => t.CropID == thecrop.CropID))
                    {
                        croplist.Add(thecrop);
                    }
                }
            }
            foreach (CropRecordsClientDB.Crop crop in croplist)
            {
                foreach (ProductMix mix in _App.NavigationState.ClientDeviceUser.Contact.Company.CompanyProductMixesForCrop(crop))
                {
                    String mixstring;
                    // The crop name is prefixed only when the planting has more than one distinct
                    // crop, so mixes for different crops can be told apart.
                    if (croplist.Count > 1)
                    {
                        mixstring = crop.CropName + " - " + mix.Description + " " + CropRecordsClientDB.ProductMix_Manager.ProductsString(mix);
                    }
                    else
                    {
                        mixstring = mix.Description + " " + CropRecordsClientDB.ProductMix_Manager.ProductsString(mix);
                    }
                    ToolStripItem item = new ToolStripMenuItem();
                    item.Text = mixstring;
                    item.Tag = mix;
                    item.Click += Item_Click;
                    toolStripButtonAddMix.DropDownItems.Add(item);
                }
            }
        }

        /// <summary>
        /// Adds every product of the chosen mix to the new-job list, with totals worked out from
        /// the planting's acres.
        /// </summary>
        private void Item_Click(object sender, EventArgs e)
        {
            if (sender is ToolStripItem)
            {
                ToolStripItem item = (ToolStripItem)sender;
                if (item.Tag is ProductMix)
                {
                    ProductMix mix = (ProductMix)item.Tag;
                    // Sort orders start at the current UTC tick count and rise by one per product.
                    // For a three-product mix at tick T they are T, T+1 and T+2, which keeps the
                    // mix's order and places it after mixes added earlier.
                    long sortorder = DateTime.UtcNow.Ticks;
                    foreach (ProductMixProduct mixProduct in mix.ProductMixProducts())
                    {
                        FieldWorkOrder_Product_Unsaved product = new FieldWorkOrder_Product_Unsaved();
                        product.HerbicideID = mixProduct.HerbicideID;
                        product.HerbicideName = mixProduct.HerbicideName;
                        product.Rate = mixProduct.Rate;
                        product.RateType = mixProduct.RateType;
                        product.Notes = mixProduct.Notes;
                        product.SortOrder = sortorder;
                        product.HoursRainFast = mixProduct.HoursRainFast;
                        product.HerbicideGroup = mixProduct.HerbicideGroup;
                        product.CalculateTotals(_CropPlanting.Acres);
                        AddFieldWorkOrderProductToList(product);
                        sortorder++;
                    }
                    RefreshAddNowButton();
                }
            }
        }

        /// <summary>
        /// Add Now is enabled only while the list holds products. The unsaved flag is ORed, so
        /// removing every product does not clear it once it is set.
        /// </summary>
        private void RefreshAddNowButton()
        {
            toolStripButtonAddNow.Enabled = (listViewProducts.Items.Count > 0);
            _UnsavedChangesExist = _UnsavedChangesExist | (listViewProducts.Items.Count > 0);
        }

        /// <summary>
        /// The columns are product, rate with its type, total with its unit, and notes. This layout
        /// matches the column indexes used in toolStripButtonEditProduct_Click.
        /// </summary>
        private void AddFieldWorkOrderProductToList(FieldWorkOrder_Product_Unsaved product)
        {
            ListViewItem item = new ListViewItem(product.HerbicideName);
            item.Tag = product;
            item.SubItems.Add(new ListViewItem.ListViewSubItem(item, product.Rate.ToString() + " " + product.RateType));
            item.SubItems.Add(new ListViewItem.ListViewSubItem(item, product.TotalQuantityOfProduct.ToString() + " " + product.TotalQuantityUnit));
            item.SubItems.Add(new ListViewItem.ListViewSubItem(item, product.Notes));
            listViewProducts.Items.Add(item);
        }

        /// <summary>
        /// Opens the dialog in edit mode on the selected row's product object. On OK the row text
        /// is rebuilt from that same object, so the dialog's changes show only through fields it
        /// sets on it.
        /// </summary>
        private void toolStripButtonEditProduct_Click(object sender, EventArgs e)
        {
            if (listViewProducts.SelectedItems.Count > 0)
            {
                ListViewItem SelectedItem = listViewProducts.SelectedItems[0];
                FieldWorkOrder_Product_Unsaved product = (FieldWorkOrder_Product_Unsaved)SelectedItem.Tag;

                CropPlanting_AddEditNew_SprayWorkOrder_Product_Dialog f = new CropPlanting_AddEditNew_SprayWorkOrder_Product_Dialog();
                f.product = product;
                double acres = 0;
                double.TryParse(textBoxAcres.Text, out acres);
                f.SetFieldWorkOrderProduct(_App, false, fieldworkorder.CropPlantingID, acres);

                if (f.ShowDialog(_App.MainForm) == DialogResult.OK)
                {
                    inhibitevents = true;
                    SelectedItem.SubItems[0].Text = product.HerbicideName;
                    SelectedItem.SubItems[1].Text = product.Rate.ToString() + " " + product.RateType;
                    SelectedItem.SubItems[2].Text = product.TotalQuantityOfProduct.ToString() + " " + product.TotalQuantityUnit;
                    SelectedItem.SubItems[3].Text = product.Notes;
                    inhibitevents = false;
                }
            }
        }

        /// <summary>
        /// Removes only the selected row. RefreshAddNowButton then disables Add Now if the list is
        /// now empty.
        /// </summary>
        private void toolStripButtonDeleteProduct_Click(object sender, EventArgs e)
        {
            if (listViewProducts.SelectedItems.Count > 0)
            {
                ListViewItem SelectedItem = listViewProducts.SelectedItems[0];
                FieldWorkOrder_Product_Unsaved fieldworkorderproduct = (FieldWorkOrder_Product_Unsaved)SelectedItem.Tag;
                listViewProducts.Items.Remove(SelectedItem);
            }
            RefreshAddNowButton();
        }

        private void listViewProducts_DoubleClick(object sender, EventArgs e)
        {
            toolStripButtonEditProduct_Click(sender, e);
        }

        /// <summary>
        /// Move Up is disabled when the first row is selected and Move Down when the last row is.
        /// For example, with three rows and the middle one selected both are enabled, but selecting
        /// the first row disables Move Up.
        /// </summary>
        private void listViewProducts_SelectedIndexChanged(object sender, EventArgs e)
        {
            bool anyselected = (listViewProducts.SelectedItems.Count > 0);
            bool firstselected = false;
            if (listViewProducts.Items.Count > 0) firstselected = listViewProducts.Items[0].Selected;
            bool lastselected = false;
            if (listViewProducts.Items.Count > 0) lastselected = listViewProducts.Items[listViewProducts.Items.Count - 1].Selected;

            toolStripButtonEditProduct.Enabled = anyselected;
            toolStripButtonDeleteProduct.Enabled = anyselected;

            toolStripButtonMoveUp.Enabled = anyselected && !firstselected;
            toolStripButtonMoveDown.Enabled = anyselected && !lastselected;
        }

        private void toolStripButtonAddNow_Click(object sender, EventArgs e)
        {
            AddNewClicked();
        }

        /// <summary>
        /// Reads the job acres box and falls back to the planting's acres if it won't parse, e.g.
        /// "abc" gives the planting's acres. It then saves the order and products, clears the
        /// unsaved flag and redraws the history for whichever planting the history is showing.
        /// </summary>
        private void AddNewClicked()
        {
            double acres = _CropPlanting.Acres;
            string siteAcres = textBoxNewSprayJobAcres.Text;
            if (!double.TryParse(siteAcres, out acres)) acres = _CropPlanting.Acres;
            fieldworkorder.Acres = acres;

            CreateNewWorkOrder();
            _UnsavedChangesExist = false;

            GetSprayWorkOrders();
        }

        /// <summary>
        /// Copies the form into the pending order and saves it first, so it has a FieldWorkOrderID
        /// before its products are saved against it. Products are saved in list order with their
        /// own sort orders. A fresh pending order is then created, so the next Add Now cannot save
        /// into this one.
        /// </summary>
        private void CreateNewWorkOrder()
        {
            CropRecordsClientDB.DBInfo dbinfo = _App.NavigationState.dbinfo;

            // Take the data off the screen and build a new FieldWorkOrder.

            string siteAcres = textBoxNewSprayJobAcres.Text;
            double acres = _CropPlanting.Acres;
            if (!double.TryParse(siteAcres, out acres)) acres = _CropPlanting.Acres;
            fieldworkorder.Acres = acres;

            fieldworkorder.Notes = textBoxNewSprayJobNotes.Text;
            fieldworkorder.PriorityString = comboBoxPriority.Text;

            // The order counts as already approved by whichever role the creating farm contact
            // holds, consultant, farmer or both.
            FarmContact farmContact = fieldworkorder.FarmContact;
            if (farmContact.IsConsultant) fieldworkorder.ApprovedByConsultant = true;
            if (farmContact.IsFarmer) fieldworkorder.ApprovedByFarmer = true;

            fieldworkorder.Window = comboBoxWindowDetails.Text;

            fieldworkorder.Save();
            foreach (object obj in listViewProducts.Items)
            {
                FieldWorkOrder_Product_Unsaved product = (FieldWorkOrder_Product_Unsaved)(((ListViewItem)obj).Tag);
                new FieldWorkOrderProduct(dbinfo)
                {
                    FieldWorkOrderID = fieldworkorder.FieldWorkOrderID,
                    HerbicideID = product.HerbicideID,
                    HerbicideName = product.HerbicideName,
                    Rate = product.Rate,
                    RateType = product.RateType,
                    TotalQuantityOfProduct = product.TotalQuantityOfProduct,
                    TotalQuantityUnit = product.TotalQuantityUnit,
                    Notes = product.Notes,
                    SortOrder = product.SortOrder,
                    HoursRainFast = product.HoursRainFast,
                    HerbicideGroup = product.HerbicideGroup,
                }.Save();
            }

            SetDefaultSprayJobInfo();

        }

        /// <summary>
        /// Discards the entered job by starting a new pending order and clears the unsaved flag.
        /// </summary>
        private void toolStripButtonClear_Click(object sender, EventArgs e)
        {
            SetDefaultSprayJobInfo();
            _UnsavedChangesExist = false;
        }

        /// <summary>
        /// The selected products are copied out first, because moving rows changes the list's
        /// selection as it goes. Each selected product swaps its sort order with the row above and
        /// takes that row's place. With A(1), B(2), C(3), moving C up gives A(1), C(2), B(3). A
        /// product already at the top stays put.
        /// </summary>
        private void toolStripButtonMoveUp_Click(object sender, EventArgs e)
        {
            List<FieldWorkOrder_Product_Unsaved> products = new List<FieldWorkOrder_Product_Unsaved>();
            if (listViewProducts.SelectedItems.Count > 0)
            {
                foreach (object obj in listViewProducts.SelectedItems)
                {
                    FieldWorkOrder_Product_Unsaved product = (FieldWorkOrder_Product_Unsaved)(((ListViewItem)obj).Tag);
                    products.Add(product);
                }
            }
            foreach (FieldWorkOrder_Product_Unsaved product in products)
            {
                ListViewItem previousitem = null;
                foreach (ListViewItem item in listViewProducts.Items)
                {
                    FieldWorkOrder_Product_Unsaved itemproduct = (FieldWorkOrder_Product_Unsaved)item.Tag;
                    if (itemproduct.FieldWorkOrderProductID == product.FieldWorkOrderProductID)
                    {
                        if (previousitem != null)
                        {
                            FieldWorkOrder_Product_Unsaved previousitemproduct = (FieldWorkOrder_Product_Unsaved)previousitem.Tag;
                            long previousitemsortorder = previousitemproduct.SortOrder;
                            previousitemproduct.SortOrder = itemproduct.SortOrder;
                            itemproduct.SortOrder = previousitemsortorder;
                            listViewProducts.Items.Remove(item);
                            // Removing the item does not shift the earlier row, so inserting at
                            // its index places the item just before it.
                            listViewProducts.Items.Insert(previousitem.Index, item);
                        }
                        break;
                    }
                    else
                    {
                        previousitem = item;
                    }
                }
            }
        }

        private void toolStripButtonMoveDown_Click(object sender, EventArgs e)
        {
            List<FieldWorkOrder_Product_Unsaved> products = new List<FieldWorkOrder_Product_Unsaved>();
            if (listViewProducts.SelectedItems.Count > 0)
            {
                foreach (object obj in listViewProducts.SelectedItems)
                {
                    FieldWorkOrder_Product_Unsaved product = (FieldWorkOrder_Product_Unsaved)(((ListViewItem)obj).Tag);
                    products.Add(product);
                }
            }
            // Reversed so the lowest selected product moves first, which keeps selected neighbours
            // from leapfrogging. With A, B, C, D and B and C selected, C moves first, giving A, B,
            // D, C, then B moves, giving A, D, B, C.
            products.Reverse();
            foreach (FieldWorkOrder_Product_Unsaved product in products)
            {
                foreach (ListViewItem item in listViewProducts.Items)
                {
                    FieldWorkOrder_Product_Unsaved itemproduct = (FieldWorkOrder_Product_Unsaved)item.Tag;
                    if (itemproduct.FieldWorkOrderProductID == product.FieldWorkOrderProductID)
                    {
                        ListViewItem nextitem = null;
                        if (item.Index < listViewProducts.Items.Count - 1)
                        {
                            nextitem = listViewProducts.Items[item.Index + 1];
                        }
                        if (nextitem != null)
                        {
                            FieldWorkOrder_Product_Unsaved nextitemproduct = (FieldWorkOrder_Product_Unsaved)nextitem.Tag;
                            long nextitemsortorder = nextitemproduct.SortOrder;
                            nextitemproduct.SortOrder = itemproduct.SortOrder;
                            itemproduct.SortOrder = nextitemsortorder;
                            listViewProducts.Items.Remove(item);
                            // After the removal the next row's index drops by one, so inserting at
                            // its index plus one places the item just after it. For A, B, C,
                            // moving B gives A, C, B.
                            listViewProducts.Items.Insert(nextitem.Index + 1, item);
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Resolves the multi-field spray view model from the user's service provider and opens it
        /// in a resizable tab. The tab is sized to the main form minus 400 by 190 pixels.
        /// </summary>
        private void toolStripAddSprayToMultiple_Click(object sender, EventArgs e)
        {
            try
            {
                var vm = _App.NavigationState.ClientDeviceUser.CurrentUser.ServiceProvider.GetRequiredService<AddSprayToMultipleFields_ViewModel>();
                vm.SetApp(_App, _App.NavigationState.ClientDeviceUser);
                int width = _App.MainForm.Width - 400;
                int height = _App.MainForm.Height - 190;
                vm.ShowTabCloseButton = false;
                _App.DisplayWPFTabbedWindow(false, "Spray Jobs", System.Windows.ResizeMode.CanResizeWithGrip, vm, width, height, null, null, null);

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private void toolStripButtonAddMix_Click(object sender, EventArgs e)
        {
            GetMixes();
        }

        /// <summary>
        /// Opens the company product mix editor for the user's company in an 800 by 600 tab.
        /// Reopening Add Mix then rebuilds the menu, so edited mixes show up.
        /// </summary>
        private void editMixesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CropRecordsClientDB.Company thecompany = _App.NavigationState.ClientDeviceUser.Contact.Company;
            var vm = _App.NavigationState.ClientDeviceUser.CurrentUser.ServiceProvider.GetRequiredService<DalbeZo.Views.UserView.CompanyProductMixes.CompanyProductMixes_View_ViewModel>();
            vm.SetApp(_App, thecompany);
            vm.ShowTabCloseButton = false;
            _App.DisplayWPFTabbedWindow(true, "Edit Mixes", System.Windows.ResizeMode.CanResizeWithGrip, vm, 800, 600, null, null, null);
        }

        private void editMixesToolStripMenuItem_MouseDown(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Container for designer components, disposed in Dispose.
        /// </summary>
        private IContainer components;
        private ToolStrip toolStrip1;
        private ToolStripButton toolStripButtonDeleteSprayWorkOrder;
        private ToolStripButton toolStripButtonEditSprayWorkOrder;
        private AdvancedDataGridView.TreeGridColumn ColumnWorkOrderDate;
        private DataGridViewTextBoxColumn ColumnWorkOrderStatus;
        private DataGridViewTextBoxColumn ColumnCreatedBy;
        private DataGridViewTextBoxColumn ColumnWindow;
        private DataGridViewTextBoxColumn ColumnProduct;
        private DataGridViewTextBoxColumn ColumnRate;
        private DataGridViewTextBoxColumn ColumnTotalRequired;
        private DataGridViewTextBoxColumn ColumnNote;
        private ListView listViewSprayWorkOrders;
        private ColumnHeader columnHeaderWorkOrderDate;
        private ColumnHeader columnHeaderStatus;
        private ColumnHeader columnHeaderCreatedBy;
        private ColumnHeader columnHeaderWindow;
        private ColumnHeader columnHeaderProduct;
        private ColumnHeader columnHeaderRecommendedRate;
        private ColumnHeader columnHeaderTotalProduct;
        private ColumnHeader columnHeaderNotes;
        private ColumnHeader columnHeaderAcres;
        private Panel panelWeedObservations;
        private Panel panelLeft;
        private Panel panelNewRecommendations;
        private ListView listViewProducts;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeaderRate;
        private ColumnHeader columnHeaderTotalRequired;
        private ColumnHeader columnHeaderNote;
        private ToolStrip toolStripProducts;
        private ToolStripButton toolStripButtonAddProduct;
        private ToolStripButton toolStripButtonEditProduct;
        private ToolStripButton toolStripButtonDeleteProduct;
        private Panel panel1;
        private TextBox textBoxNewSprayJobAcres;
        private Label label1;
        private TextBox textBoxNewSprayJobDescription;
        private ComboBox comboBoxSprayingWindowType;
        private TextBox textBoxNewSprayJobNotes;
        private Label label8;
        private Label labelDescription;
        private Label labelWindowEnd;
        private Label labelNotes;
        private CRDateTimePicker dateTimePickerWindowEnd;
        private Label labelWindowStart;
        private CRDateTimePicker dateTimePickerWindowStart;
        private Label label4;
        private ToolStrip toolStrip2;
        private ToolStripLabel toolStripLabel1;
        private ToolStripButton toolStripButtonAddNow;
        private ToolStripButton toolStripButtonClear;
        private Panel panelCrops;
        private Label labelSprayWorkOrders;
        private TextBox textBoxCrop;
        private TextBox textBoxAcres;
        private Label labelCropYear;
        private Label labelAcres;
        private WeedObservationViewer2 weedObservationViewer1;
        private Panel panelSelectCrop;
        private ChainedListView chainedListViewCropPlantings;
        private Panel panel2;
        private ToolStripButton toolStripButtonMoveUp;
        private ToolStripButton toolStripButtonMoveDown;
        private Label label2;
        private ComboBox comboBoxPriority;
        private Label labelPriority;
        private ComboBox comboBoxWindowDetails;
        private ToolStripButton toolStripAddSprayToMultiple;
        private ToolStripDropDownButton toolStripButtonAddMix;
        private ToolStripMenuItem editMixesToolStripMenuItem;

        /// <summary>
        /// Disposes designer components when called from Dispose, then the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The left panel is 900 pixels wide and stacks, from the top, the crop
        /// header, the new-job panel, the history title, the planting chain and the history tool
        /// strip, with the history list filling the rest. The weed observation viewer fills the
        /// remaining space on the right. Event handlers for the buttons, lists, pickers and
        /// window-type combo are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(CropPlanting_SprayingFast_Editor));
            listViewSprayWorkOrders = new ListView();
            columnHeaderWorkOrderDate = new ColumnHeader();
            columnHeaderStatus = new ColumnHeader();
            columnHeaderCreatedBy = new ColumnHeader();
            columnHeaderWindow = new ColumnHeader();
            columnHeaderAcres = new ColumnHeader();
            columnHeaderProduct = new ColumnHeader();
            columnHeaderRecommendedRate = new ColumnHeader();
            columnHeaderTotalProduct = new ColumnHeader();
            columnHeaderNotes = new ColumnHeader();
            toolStrip1 = new ToolStrip();
            toolStripButtonEditSprayWorkOrder = new ToolStripButton();
            toolStripButtonDeleteSprayWorkOrder = new ToolStripButton();
            ColumnWorkOrderDate = new AdvancedDataGridView.TreeGridColumn();
            ColumnWorkOrderStatus = new DataGridViewTextBoxColumn();
            ColumnCreatedBy = new DataGridViewTextBoxColumn();
            ColumnWindow = new DataGridViewTextBoxColumn();
            ColumnProduct = new DataGridViewTextBoxColumn();
            ColumnRate = new DataGridViewTextBoxColumn();
            ColumnTotalRequired = new DataGridViewTextBoxColumn();
            ColumnNote = new DataGridViewTextBoxColumn();
            panelWeedObservations = new Panel();
            weedObservationViewer1 = new WeedObservationViewer2();
            panelLeft = new Panel();
            panelSelectCrop = new Panel();
            chainedListViewCropPlantings = new ChainedListView();
            panel2 = new Panel();
            labelSprayWorkOrders = new Label();
            panelNewRecommendations = new Panel();
            listViewProducts = new ListView();
            columnHeader1 = new ColumnHeader();
            columnHeaderRate = new ColumnHeader();
            columnHeaderTotalRequired = new ColumnHeader();
            columnHeaderNote = new ColumnHeader();
            toolStripProducts = new ToolStrip();
            toolStripButtonAddProduct = new ToolStripButton();
            toolStripButtonAddMix = new ToolStripDropDownButton();
            editMixesToolStripMenuItem = new ToolStripMenuItem();
            toolStripButtonEditProduct = new ToolStripButton();
            toolStripButtonDeleteProduct = new ToolStripButton();
            toolStripButtonMoveUp = new ToolStripButton();
            toolStripButtonMoveDown = new ToolStripButton();
            toolStripAddSprayToMultiple = new ToolStripButton();
            panel1 = new Panel();
            comboBoxWindowDetails = new ComboBox();
            comboBoxPriority = new ComboBox();
            labelPriority = new Label();
            label2 = new Label();
            textBoxNewSprayJobAcres = new TextBox();
            label1 = new Label();
            textBoxNewSprayJobDescription = new TextBox();
            comboBoxSprayingWindowType = new ComboBox();
            textBoxNewSprayJobNotes = new TextBox();
            label8 = new Label();
            labelDescription = new Label();
            labelWindowEnd = new Label();
            labelNotes = new Label();
            dateTimePickerWindowEnd = new CRDateTimePicker();
            labelWindowStart = new Label();
            dateTimePickerWindowStart = new CRDateTimePicker();
            label4 = new Label();
            toolStrip2 = new ToolStrip();
            toolStripLabel1 = new ToolStripLabel();
            toolStripButtonAddNow = new ToolStripButton();
            toolStripButtonClear = new ToolStripButton();
            panelCrops = new Panel();
            textBoxCrop = new TextBox();
            textBoxAcres = new TextBox();
            labelCropYear = new Label();
            labelAcres = new Label();
            toolStrip1.SuspendLayout();
            panelWeedObservations.SuspendLayout();
            panelLeft.SuspendLayout();
            panelSelectCrop.SuspendLayout();
            panel2.SuspendLayout();
            panelNewRecommendations.SuspendLayout();
            toolStripProducts.SuspendLayout();
            panel1.SuspendLayout();
            toolStrip2.SuspendLayout();
            panelCrops.SuspendLayout();
            SuspendLayout();
            // 
            // listViewSprayWorkOrders
            // 
            listViewSprayWorkOrders.Columns.AddRange(new ColumnHeader[] {
                columnHeaderWorkOrderDate,
                columnHeaderStatus,
                columnHeaderCreatedBy,
                columnHeaderWindow,
                columnHeaderAcres,
                columnHeaderProduct,
                columnHeaderRecommendedRate,
                columnHeaderTotalProduct,
                columnHeaderNotes});
            listViewSprayWorkOrders.Dock = DockStyle.Fill;
            listViewSprayWorkOrders.FullRowSelect = true;
            listViewSprayWorkOrders.Location = new Point(0, 496);
            listViewSprayWorkOrders.Name = "listViewSprayWorkOrders";
            listViewSprayWorkOrders.Size = new Size(898, 306);
            listViewSprayWorkOrders.TabIndex = 3;
            listViewSprayWorkOrders.UseCompatibleStateImageBehavior = false;
            listViewSprayWorkOrders.View = View.Details;
            listViewSprayWorkOrders.DoubleClick += new EventHandler(listViewSprayWorkOrders_DoubleClick);
            listViewSprayWorkOrders.SelectedIndexChanged += new EventHandler(listViewSprayWorkOrders_SelectedIndexChanged);
            // 
            // columnHeaderWorkOrderDate
            // 
            columnHeaderWorkOrderDate.Text = "Workorder Date";
            columnHeaderWorkOrderDate.Width = 150;
            // 
            // columnHeaderStatus
            // 
            columnHeaderStatus.Text = "Status";
            columnHeaderStatus.Width = 120;
            // 
            // columnHeaderCreatedBy
            // 
            columnHeaderCreatedBy.Text = "Created By";
            columnHeaderCreatedBy.Width = 100;
            // 
            // columnHeaderWindow
            // 
            columnHeaderWindow.Text = "Window";
            columnHeaderWindow.Width = 140;
            // 
            // columnHeaderAcres
            // 
            columnHeaderAcres.Text = "Acres";
            // 
            // columnHeaderProduct
            // 
            columnHeaderProduct.Text = "Product";
            columnHeaderProduct.Width = 120;
            // 
            // columnHeaderRecommendedRate
            // 
            columnHeaderRecommendedRate.Text = "Rate";
            columnHeaderRecommendedRate.Width = 120;
            // 
            // columnHeaderTotalProduct
            // 
            columnHeaderTotalProduct.Text = "Total Product";
            columnHeaderTotalProduct.Width = 100;
            // 
            // columnHeaderNotes
            // 
            columnHeaderNotes.Text = "Notes";
            columnHeaderNotes.Width = 160;
            // 
            // toolStrip1
            // 
            toolStrip1.GripStyle = ToolStripGripStyle.Hidden;
            toolStrip1.ImageScalingSize = new Size(20, 20);
            toolStrip1.Items.AddRange(new ToolStripItem[] {
                toolStripButtonEditSprayWorkOrder,
                toolStripButtonDeleteSprayWorkOrder});
            toolStrip1.Location = new Point(0, 469);
            toolStrip1.Name = "toolStrip1";
            toolStrip1.Size = new Size(898, 27);
            toolStrip1.TabIndex = 0;
            toolStrip1.Text = "toolStrip1";
            // 
            // toolStripButtonEditSprayWorkOrder
            // 
            toolStripButtonEditSprayWorkOrder.Image = DalbeZo.Properties.Resources.EditText1;
            toolStripButtonEditSprayWorkOrder.ImageTransparentColor = Color.Magenta;
            toolStripButtonEditSprayWorkOrder.Name = "toolStripButtonEditSprayWorkOrder";
            toolStripButtonEditSprayWorkOrder.Size = new Size(51, 24);
            toolStripButtonEditSprayWorkOrder.Text = "Edit";
            toolStripButtonEditSprayWorkOrder.Click += new EventHandler(toolStripButtonEditSprayWorkOrder_Click);
            // 
            // toolStripButtonDeleteSprayWorkOrder
            // 
            toolStripButtonDeleteSprayWorkOrder.Image = DalbeZo.Properties.Resources.cross;
            toolStripButtonDeleteSprayWorkOrder.ImageTransparentColor = Color.Magenta;
            toolStripButtonDeleteSprayWorkOrder.Name = "toolStripButtonDeleteSprayWorkOrder";
            toolStripButtonDeleteSprayWorkOrder.Size = new Size(64, 24);
            toolStripButtonDeleteSprayWorkOrder.Text = "Delete";
            toolStripButtonDeleteSprayWorkOrder.Click += new EventHandler(toolStripButtonDeleteSprayWorkOrder_Click);
            // 
            // ColumnWorkOrderDate
            // 
            ColumnWorkOrderDate.DefaultNodeImage = null;
            ColumnWorkOrderDate.HeaderText = "Workorder Date";
            ColumnWorkOrderDate.Name = "ColumnWorkOrderDate";
            ColumnWorkOrderDate.SortMode = DataGridViewColumnSortMode.NotSortable;
            ColumnWorkOrderDate.Width = 130;
            // 
            // ColumnWorkOrderStatus
            // 
            ColumnWorkOrderStatus.HeaderText = "Status";
            ColumnWorkOrderStatus.Name = "ColumnWorkOrderStatus";
            ColumnWorkOrderStatus.ReadOnly = true;
            ColumnWorkOrderStatus.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // ColumnCreatedBy
            // 
            ColumnCreatedBy.HeaderText = "Created By";
            ColumnCreatedBy.Name = "ColumnCreatedBy";
            ColumnCreatedBy.ReadOnly = true;
            ColumnCreatedBy.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // ColumnWindow
            // 
            ColumnWindow.HeaderText = "Window";
            ColumnWindow.Name = "ColumnWindow";
            ColumnWindow.ReadOnly = true;
            ColumnWindow.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // ColumnProduct
            // 
            ColumnProduct.HeaderText = "Product";
            ColumnProduct.Name = "ColumnProduct";
            ColumnProduct.ReadOnly = true;
            ColumnProduct.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // ColumnRate
            // 
            ColumnRate.HeaderText = "Rate";
            ColumnRate.Name = "ColumnRate";
            ColumnRate.ReadOnly = true;
            ColumnRate.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // ColumnTotalRequired
            // 
            ColumnTotalRequired.HeaderText = "TotalRequired";
            ColumnTotalRequired.Name = "ColumnTotalRequired";
            ColumnTotalRequired.ReadOnly = true;
            ColumnTotalRequired.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // ColumnNote
            // 
            ColumnNote.HeaderText = "Note";
            ColumnNote.Name = "ColumnNote";
            ColumnNote.ReadOnly = true;
            ColumnNote.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // panelWeedObservations
            // 
            panelWeedObservations.Controls.Add(weedObservationViewer1);
            panelWeedObservations.Dock = DockStyle.Fill;
            panelWeedObservations.Location = new Point(900, 0);
            panelWeedObservations.Name = "panelWeedObservations";
            panelWeedObservations.Size = new Size(523, 804);
            panelWeedObservations.TabIndex = 0;
            // 
            // weedObservationViewer1
            // 
            weedObservationViewer1.BackColor = Color.Silver;
            weedObservationViewer1.BorderStyle = BorderStyle.FixedSingle;
            weedObservationViewer1.Dock = DockStyle.Fill;
            weedObservationViewer1.Location = new Point(0, 0);
            weedObservationViewer1.Margin = new Padding(4);
            weedObservationViewer1.Name = "weedObservationViewer1";
            weedObservationViewer1.Size = new Size(523, 804);
            weedObservationViewer1.TabIndex = 0;
            // 
            // panelLeft
            // 
            panelLeft.BorderStyle = BorderStyle.FixedSingle;
            panelLeft.Controls.Add(listViewSprayWorkOrders);
            panelLeft.Controls.Add(toolStrip1);
            panelLeft.Controls.Add(panelSelectCrop);
            panelLeft.Controls.Add(panel2);
            panelLeft.Controls.Add(panelNewRecommendations);
            panelLeft.Controls.Add(panelCrops);
            panelLeft.Dock = DockStyle.Left;
            panelLeft.Location = new Point(0, 0);
            panelLeft.Name = "panelLeft";
            panelLeft.Size = new Size(900, 804);
            panelLeft.TabIndex = 2;
            // 
            // panelSelectCrop
            // 
            panelSelectCrop.Controls.Add(chainedListViewCropPlantings);
            panelSelectCrop.Dock = DockStyle.Top;
            panelSelectCrop.Location = new Point(0, 374);
            panelSelectCrop.Name = "panelSelectCrop";
            panelSelectCrop.Size = new Size(898, 95);
            panelSelectCrop.TabIndex = 6;
            // 
            // chainedListViewCropPlantings
            // 
            chainedListViewCropPlantings.AutoScroll = true;
            chainedListViewCropPlantings.ChainLinkBackColor = Color.FromArgb(202, 204, 182);
            chainedListViewCropPlantings.ChainLinkSelectedColor = Color.FromArgb(142, 158, 130);
            chainedListViewCropPlantings.ChainLinkSize = new Size(120, 60);
            chainedListViewCropPlantings.ChainOrientation = Orientation.Vertical;
            chainedListViewCropPlantings.ChainRootBackColor = Color.FromArgb(236, 233, 229);
            chainedListViewCropPlantings.ChainRootSelectedColor = Color.FromArgb(192, 191, 192);
            chainedListViewCropPlantings.ChainRootSize = new Size(120, 65);
            chainedListViewCropPlantings.Dock = DockStyle.Fill;
            chainedListViewCropPlantings.Location = new Point(0, 0);
            chainedListViewCropPlantings.Margin = new Padding(4);
            chainedListViewCropPlantings.Name = "chainedListViewCropPlantings";
            chainedListViewCropPlantings.Size = new Size(898, 95);
            chainedListViewCropPlantings.Spacing = 5;
            chainedListViewCropPlantings.TabIndex = 0;
            chainedListViewCropPlantings.SubItemClicked += new ChainedListView.SubItemClickedHandler(chainedListViewCropPlantings_SubItemClicked);
            // 
            // panel2
            // 
            panel2.Controls.Add(labelSprayWorkOrders);
            panel2.Dock = DockStyle.Top;
            panel2.Location = new Point(0, 338);
            panel2.Name = "panel2";
            panel2.Size = new Size(898, 36);
            panel2.TabIndex = 1;
            // 
            // labelSprayWorkOrders
            // 
            labelSprayWorkOrders.AutoSize = true;
            labelSprayWorkOrders.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            labelSprayWorkOrders.Location = new Point(3, 10);
            labelSprayWorkOrders.Name = "labelSprayWorkOrders";
            labelSprayWorkOrders.Size = new Size(137, 13);
            labelSprayWorkOrders.TabIndex = 0;
            labelSprayWorkOrders.Text = "Field Spray Job History";
            // 
            // panelNewRecommendations
            // 
            panelNewRecommendations.BackColor = Color.White;
            panelNewRecommendations.BorderStyle = BorderStyle.Fixed3D;
            panelNewRecommendations.Controls.Add(listViewProducts);
            panelNewRecommendations.Controls.Add(toolStripProducts);
            panelNewRecommendations.Controls.Add(panel1);
            panelNewRecommendations.Controls.Add(toolStrip2);
            panelNewRecommendations.Dock = DockStyle.Top;
            panelNewRecommendations.Location = new Point(0, 35);
            panelNewRecommendations.Name = "panelNewRecommendations";
            panelNewRecommendations.Size = new Size(898, 303);
            panelNewRecommendations.TabIndex = 5;
            // 
            // listViewProducts
            // 
            listViewProducts.Columns.AddRange(new ColumnHeader[] {
                columnHeader1,
                columnHeaderRate,
                columnHeaderTotalRequired,
                columnHeaderNote});
            listViewProducts.Dock = DockStyle.Fill;
            listViewProducts.FullRowSelect = true;
            listViewProducts.Location = new Point(0, 221);
            listViewProducts.Name = "listViewProducts";
            listViewProducts.Size = new Size(894, 78);
            listViewProducts.TabIndex = 42;
            listViewProducts.UseCompatibleStateImageBehavior = false;
            listViewProducts.View = View.Details;
            listViewProducts.SelectedIndexChanged += new EventHandler(listViewProducts_SelectedIndexChanged);
            listViewProducts.DoubleClick += new EventHandler(listViewProducts_DoubleClick);
            // 
            // columnHeader1
            // 
            columnHeader1.Text = "Product";
            columnHeader1.Width = 180;
            // 
            // columnHeaderRate
            // 
            columnHeaderRate.Text = "Rate";
            columnHeaderRate.Width = 140;
            // 
            // columnHeaderTotalRequired
            // 
            columnHeaderTotalRequired.Text = "Total Required";
            columnHeaderTotalRequired.Width = 160;
            // 
            // columnHeaderNote
            // 
            columnHeaderNote.Text = "Note";
            columnHeaderNote.Width = 200;
            // 
            // toolStripProducts
            // 
            toolStripProducts.GripStyle = ToolStripGripStyle.Hidden;
            toolStripProducts.ImageScalingSize = new Size(20, 20);
            toolStripProducts.Items.AddRange(new ToolStripItem[] {
                toolStripButtonAddProduct,
                toolStripButtonAddMix,
                toolStripButtonEditProduct,
                toolStripButtonDeleteProduct,
                toolStripButtonMoveUp,
                toolStripButtonMoveDown,
                toolStripAddSprayToMultiple});
            toolStripProducts.Location = new Point(0, 194);
            toolStripProducts.Name = "toolStripProducts";
            toolStripProducts.Size = new Size(894, 27);
            toolStripProducts.TabIndex = 41;
            toolStripProducts.Text = "toolStrip3";
            // 
            // toolStripButtonAddProduct
            // 
            toolStripButtonAddProduct.Image = DalbeZo.Properties.Resources.plus1;
            toolStripButtonAddProduct.ImageTransparentColor = Color.Magenta;
            toolStripButtonAddProduct.Name = "toolStripButtonAddProduct";
            toolStripButtonAddProduct.Size = new Size(98, 24);
            toolStripButtonAddProduct.Text = "Add Product";
            toolStripButtonAddProduct.Click += new EventHandler(toolStripButtonAddProduct_Click);
            // 
            // toolStripButtonAddMix
            // 
            toolStripButtonAddMix.DropDownItems.AddRange(new ToolStripItem[] {
                editMixesToolStripMenuItem});
            toolStripButtonAddMix.Image = DalbeZo.Properties.Resources.plus1;
            toolStripButtonAddMix.ImageTransparentColor = Color.Magenta;
            toolStripButtonAddMix.Name = "toolStripButtonAddMix";
            toolStripButtonAddMix.Size = new Size(84, 24);
            toolStripButtonAddMix.Text = "Add Mix";
            toolStripButtonAddMix.Click += new EventHandler(toolStripButtonAddMix_Click);
            // 
            // editMixesToolStripMenuItem
            // 
            editMixesToolStripMenuItem.Name = "editMixesToolStripMenuItem";
            editMixesToolStripMenuItem.Size = new Size(152, 22);
            editMixesToolStripMenuItem.Text = "Edit Mixes";
            editMixesToolStripMenuItem.Click += new EventHandler(editMixesToolStripMenuItem_Click);
            editMixesToolStripMenuItem.MouseDown += new MouseEventHandler(editMixesToolStripMenuItem_MouseDown);
            // 
            // toolStripButtonEditProduct
            // 
            toolStripButtonEditProduct.Enabled = false;
            toolStripButtonEditProduct.Image = ((Image)(resources.GetObject("toolStripButtonEditProduct.Image")));
            toolStripButtonEditProduct.ImageTransparentColor = Color.Magenta;
            toolStripButtonEditProduct.Name = "toolStripButtonEditProduct";
            toolStripButtonEditProduct.Size = new Size(51, 24);
            toolStripButtonEditProduct.Text = "Edit";
            toolStripButtonEditProduct.Click += new EventHandler(toolStripButtonEditProduct_Click);
            // 
            // toolStripButtonDeleteProduct
            // 
            toolStripButtonDeleteProduct.Enabled = false;
            toolStripButtonDeleteProduct.Image = DalbeZo.Properties.Resources.cross;
            toolStripButtonDeleteProduct.ImageTransparentColor = Color.Magenta;
            toolStripButtonDeleteProduct.Name = "toolStripButtonDeleteProduct";
            toolStripButtonDeleteProduct.Size = new Size(64, 24);
            toolStripButtonDeleteProduct.Text = "Delete";
            toolStripButtonDeleteProduct.Click += new EventHandler(toolStripButtonDeleteProduct_Click);
            // 
            // toolStripButtonMoveUp
            // 
            toolStripButtonMoveUp.Enabled = false;
            toolStripButtonMoveUp.Image = DalbeZo.Properties.Resources.ArrowUp;
            toolStripButtonMoveUp.ImageTransparentColor = Color.Magenta;
            toolStripButtonMoveUp.Name = "toolStripButtonMoveUp";
            toolStripButtonMoveUp.Size = new Size(79, 24);
            toolStripButtonMoveUp.Text = "Move Up";
            toolStripButtonMoveUp.Click += new EventHandler(toolStripButtonMoveUp_Click);
            // 
            // toolStripButtonMoveDown
            // 
            toolStripButtonMoveDown.Enabled = false;
            toolStripButtonMoveDown.Image = DalbeZo.Properties.Resources.ArrowDown;
            toolStripButtonMoveDown.ImageTransparentColor = Color.Magenta;
            toolStripButtonMoveDown.Name = "toolStripButtonMoveDown";
            toolStripButtonMoveDown.Size = new Size(95, 24);
            toolStripButtonMoveDown.Text = "Move Down";
            toolStripButtonMoveDown.Click += new EventHandler(toolStripButtonMoveDown_Click);
            // 
            // toolStripAddSprayToMultiple
            // 
            toolStripAddSprayToMultiple.Image = DalbeZo.Properties.Resources.plus1;
            toolStripAddSprayToMultiple.ImageTransparentColor = Color.Magenta;
            toolStripAddSprayToMultiple.Name = "toolStripAddSprayToMultiple";
            toolStripAddSprayToMultiple.Size = new Size(148, 24);
            toolStripAddSprayToMultiple.Text = "Add Spray To Multiple";
            toolStripAddSprayToMultiple.Click += new EventHandler(toolStripAddSprayToMultiple_Click);
            // 
            // panel1
            // 
            panel1.Controls.Add(comboBoxWindowDetails);
            panel1.Controls.Add(comboBoxPriority);
            panel1.Controls.Add(labelPriority);
            panel1.Controls.Add(label2);
            panel1.Controls.Add(textBoxNewSprayJobAcres);
            panel1.Controls.Add(label1);
            panel1.Controls.Add(textBoxNewSprayJobDescription);
            panel1.Controls.Add(comboBoxSprayingWindowType);
            panel1.Controls.Add(textBoxNewSprayJobNotes);
            panel1.Controls.Add(label8);
            panel1.Controls.Add(labelDescription);
            panel1.Controls.Add(labelWindowEnd);
            panel1.Controls.Add(labelNotes);
            panel1.Controls.Add(dateTimePickerWindowEnd);
            panel1.Controls.Add(labelWindowStart);
            panel1.Controls.Add(dateTimePickerWindowStart);
            panel1.Controls.Add(label4);
            panel1.Dock = DockStyle.Top;
            panel1.Location = new Point(0, 39);
            panel1.Name = "panel1";
            panel1.Size = new Size(894, 155);
            panel1.TabIndex = 40;
            // 
            // comboBoxWindowDetails
            // 
            comboBoxWindowDetails.FormattingEnabled = true;
            comboBoxWindowDetails.Location = new Point(134, 126);
            comboBoxWindowDetails.Name = "comboBoxWindowDetails";
            comboBoxWindowDetails.Size = new Size(202, 21);
            comboBoxWindowDetails.TabIndex = 41;
            // 
            // comboBoxPriority
            // 
            comboBoxPriority.FormattingEnabled = true;
            comboBoxPriority.Location = new Point(134, 72);
            comboBoxPriority.Name = "comboBoxPriority";
            comboBoxPriority.Size = new Size(121, 21);
            comboBoxPriority.TabIndex = 40;
            // 
            // labelPriority
            // 
            labelPriority.AutoSize = true;
            labelPriority.Location = new Point(9, 75);
            labelPriority.Name = "labelPriority";
            labelPriority.Size = new Size(38, 13);
            labelPriority.TabIndex = 39;
            labelPriority.Text = "Priority";
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            label2.Location = new Point(7, 45);
            label2.Name = "label2";
            label2.Size = new Size(118, 13);
            label2.TabIndex = 38;
            label2.Text = "(Not Printed On Report)";
            // 
            // textBoxNewSprayJobAcres
            // 
            textBoxNewSprayJobAcres.Location = new Point(71, 3);
            textBoxNewSprayJobAcres.Name = "textBoxNewSprayJobAcres";
            textBoxNewSprayJobAcres.Size = new Size(60, 20);
            textBoxNewSprayJobAcres.TabIndex = 33;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new Point(9, 6);
            label1.Name = "label1";
            label1.Size = new Size(34, 13);
            label1.TabIndex = 32;
            label1.Text = "Acres";
            // 
            // textBoxNewSprayJobDescription
            // 
            textBoxNewSprayJobDescription.Location = new Point(390, 4);
            textBoxNewSprayJobDescription.Name = "textBoxNewSprayJobDescription";
            textBoxNewSprayJobDescription.Size = new Size(186, 20);
            textBoxNewSprayJobDescription.TabIndex = 37;
            textBoxNewSprayJobDescription.Visible = false;
            // 
            // comboBoxSprayingWindowType
            // 
            comboBoxSprayingWindowType.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxSprayingWindowType.FormattingEnabled = true;
            comboBoxSprayingWindowType.Items.AddRange(new object[] {
                "Ready",
                "Date Range",
                "After Start Date",
                "Before End Date"});
            comboBoxSprayingWindowType.Location = new Point(134, 98);
            comboBoxSprayingWindowType.Name = "comboBoxSprayingWindowType";
            comboBoxSprayingWindowType.Size = new Size(200, 21);
            comboBoxSprayingWindowType.TabIndex = 31;
            comboBoxSprayingWindowType.SelectedIndexChanged += new EventHandler(comboBoxSprayingWindowType_SelectedIndexChanged);
            // 
            // textBoxNewSprayJobNotes
            // 
            textBoxNewSprayJobNotes.Location = new Point(134, 30);
            textBoxNewSprayJobNotes.Multiline = true;
            textBoxNewSprayJobNotes.Name = "textBoxNewSprayJobNotes";
            textBoxNewSprayJobNotes.Size = new Size(442, 36);
            textBoxNewSprayJobNotes.TabIndex = 35;
            // 
            // label8
            // 
            label8.AutoSize = true;
            label8.Location = new Point(9, 129);
            label8.Name = "label8";
            label8.Size = new Size(81, 13);
            label8.TabIndex = 30;
            label8.Text = "Window Details";
            // 
            // labelDescription
            // 
            labelDescription.AutoSize = true;
            labelDescription.Location = new Point(326, 7);
            labelDescription.Name = "labelDescription";
            labelDescription.Size = new Size(60, 13);
            labelDescription.TabIndex = 36;
            labelDescription.Text = "Description";
            labelDescription.Visible = false;
            // 
            // labelWindowEnd
            // 
            labelWindowEnd.AutoSize = true;
            labelWindowEnd.Location = new Point(342, 130);
            labelWindowEnd.Name = "labelWindowEnd";
            labelWindowEnd.Size = new Size(28, 13);
            labelWindowEnd.TabIndex = 29;
            labelWindowEnd.Text = "Until";
            // 
            // labelNotes
            // 
            labelNotes.AutoSize = true;
            labelNotes.Location = new Point(7, 32);
            labelNotes.Name = "labelNotes";
            labelNotes.Size = new Size(35, 13);
            labelNotes.TabIndex = 34;
            labelNotes.Text = "Notes";
            // 
            // dateTimePickerWindowEnd
            // 
            dateTimePickerWindowEnd.Checked = false;
            dateTimePickerWindowEnd.Location = new Point(376, 123);
            dateTimePickerWindowEnd.Name = "dateTimePickerWindowEnd";
            dateTimePickerWindowEnd.ReadOnly = false;
            dateTimePickerWindowEnd.Size = new Size(200, 20);
            dateTimePickerWindowEnd.TabIndex = 28;
            dateTimePickerWindowEnd.Value = new DateTime(2014, 4, 1, 20, 12, 42, 923);
            dateTimePickerWindowEnd.Value2 = new DateTime(2014, 4, 1, 20, 12, 42, 923);
            dateTimePickerWindowEnd.ValueChanged += new EventHandler(dateTimePickerWindowEnd_ValueChanged);
            // 
            // labelWindowStart
            // 
            labelWindowStart.AutoSize = true;
            labelWindowStart.Location = new Point(342, 104);
            labelWindowStart.Name = "labelWindowStart";
            labelWindowStart.Size = new Size(30, 13);
            labelWindowStart.TabIndex = 27;
            labelWindowStart.Text = "From";
            // 
            // dateTimePickerWindowStart
            // 
            dateTimePickerWindowStart.Checked = false;
            dateTimePickerWindowStart.Location = new Point(376, 98);
            dateTimePickerWindowStart.Name = "dateTimePickerWindowStart";
            dateTimePickerWindowStart.ReadOnly = false;
            dateTimePickerWindowStart.Size = new Size(200, 20);
            dateTimePickerWindowStart.TabIndex = 26;
            dateTimePickerWindowStart.Value = new DateTime(2014, 4, 1, 20, 12, 42, 953);
            dateTimePickerWindowStart.Value2 = new DateTime(2014, 4, 1, 20, 12, 42, 953);
            dateTimePickerWindowStart.ValueChanged += new EventHandler(dateTimePickerWindowStart_ValueChanged);
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Location = new Point(9, 101);
            label4.Name = "label4";
            label4.Size = new Size(90, 13);
            label4.TabIndex = 25;
            label4.Text = "Spraying Window";
            // 
            // toolStrip2
            // 
            toolStrip2.GripStyle = ToolStripGripStyle.Hidden;
            toolStrip2.ImageScalingSize = new Size(32, 32);
            toolStrip2.Items.AddRange(new ToolStripItem[] {
                toolStripLabel1,
                toolStripButtonAddNow,
                toolStripButtonClear});
            toolStrip2.Location = new Point(0, 0);
            toolStrip2.Name = "toolStrip2";
            toolStrip2.Size = new Size(894, 39);
            toolStrip2.TabIndex = 38;
            toolStrip2.Text = "toolStrip2";
            // 
            // toolStripLabel1
            // 
            toolStripLabel1.Font = new Font("Calibri", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            toolStripLabel1.ForeColor = Color.Navy;
            toolStripLabel1.Name = "toolStripLabel1";
            toolStripLabel1.Size = new Size(98, 36);
            toolStripLabel1.Text = "Create Spray Job";
            // 
            // toolStripButtonAddNow
            // 
            toolStripButtonAddNow.Enabled = false;
            toolStripButtonAddNow.Font = new Font("Segoe UI", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            toolStripButtonAddNow.Image = DalbeZo.Properties.Resources.list_add_3;
            toolStripButtonAddNow.ImageScaling = ToolStripItemImageScaling.None;
            toolStripButtonAddNow.ImageTransparentColor = Color.Magenta;
            toolStripButtonAddNow.Name = "toolStripButtonAddNow";
            toolStripButtonAddNow.Size = new Size(94, 36);
            toolStripButtonAddNow.Text = "Add Now";
            toolStripButtonAddNow.Click += new EventHandler(toolStripButtonAddNow_Click);
            // 
            // toolStripButtonClear
            // 
            toolStripButtonClear.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            toolStripButtonClear.Image = DalbeZo.Properties.Resources.BlueX11;
            toolStripButtonClear.ImageTransparentColor = Color.Magenta;
            toolStripButtonClear.Name = "toolStripButtonClear";
            toolStripButtonClear.Size = new Size(71, 36);
            toolStripButtonClear.Text = "Clear";
            toolStripButtonClear.Click += new EventHandler(toolStripButtonClear_Click);
            // 
            // panelCrops
            // 
            panelCrops.AutoScroll = true;
            panelCrops.Controls.Add(textBoxCrop);
            panelCrops.Controls.Add(textBoxAcres);
            panelCrops.Controls.Add(labelCropYear);
            panelCrops.Controls.Add(labelAcres);
            panelCrops.Dock = DockStyle.Top;
            panelCrops.Location = new Point(0, 0);
            panelCrops.Name = "panelCrops";
            panelCrops.Size = new Size(898, 35);
            panelCrops.TabIndex = 1;
            // 
            // textBoxCrop
            // 
            textBoxCrop.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            textBoxCrop.Location = new Point(76, 7);
            textBoxCrop.Name = "textBoxCrop";
            textBoxCrop.ReadOnly = true;
            textBoxCrop.Size = new Size(430, 20);
            textBoxCrop.TabIndex = 8;
            // 
            // textBoxAcres
            // 
            textBoxAcres.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            textBoxAcres.Location = new Point(557, 7);
            textBoxAcres.Name = "textBoxAcres";
            textBoxAcres.ReadOnly = true;
            textBoxAcres.Size = new Size(70, 20);
            textBoxAcres.TabIndex = 3;
            // 
            // labelCropYear
            // 
            labelCropYear.AutoSize = true;
            labelCropYear.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            labelCropYear.Location = new Point(11, 10);
            labelCropYear.Name = "labelCropYear";
            labelCropYear.Size = new Size(59, 13);
            labelCropYear.TabIndex = 7;
            labelCropYear.Text = "CropYear";
            // 
            // labelAcres
            // 
            labelAcres.AutoSize = true;
            labelAcres.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            labelAcres.Location = new Point(512, 10);
            labelAcres.Name = "labelAcres";
            labelAcres.Size = new Size(39, 13);
            labelAcres.TabIndex = 2;
            labelAcres.Text = "Acres";
            // 
            // CropPlanting_SprayingFast_Editor
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(panelWeedObservations);
            Controls.Add(panelLeft);
            Name = "CropPlanting_SprayingFast_Editor";
            Size = new Size(1423, 804);
            toolStrip1.ResumeLayout(false);
            toolStrip1.PerformLayout();
            panelWeedObservations.ResumeLayout(false);
            panelLeft.ResumeLayout(false);
            panelLeft.PerformLayout();
            panelSelectCrop.ResumeLayout(false);
            panel2.ResumeLayout(false);
            panel2.PerformLayout();
            panelNewRecommendations.ResumeLayout(false);
            panelNewRecommendations.PerformLayout();
            toolStripProducts.ResumeLayout(false);
            toolStripProducts.PerformLayout();
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            toolStrip2.ResumeLayout(false);
            toolStrip2.PerformLayout();
            panelCrops.ResumeLayout(false);
            panelCrops.PerformLayout();
            ResumeLayout(false);
        }
    }
}
