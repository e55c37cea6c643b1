/*
 * Builds and saves a new spray work order for the crop planting held in the app's navigation
 * state. SetAPP stores the app and calls RefreshData, which creates a fresh FieldWorkOrder and
 * fills the header fields and choice lists; this must happen before any handler touches
 * fieldworkorder. While the user edits, the window type, start, end and details handlers write
 * straight into that order, and the inhibitevents flag stops them from reacting to the form's own
 * updates. Products exist only as FieldWorkOrder_Product_Unsaved objects in the list view's item
 * tags until Save. On Save, CreateNewWorkOrder stores the order and then one FieldWorkOrderProduct
 * per row. Save, Cancel and the up button all return to the Spraying sub-screen.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views
{
    public partial class CropPlanting_AddSprayWorkOrder_View : CropPlanting_UserControl
    {
        /// <summary>
        /// The order under construction; RefreshData replaces it with a new instance each time, and
        /// every handler reads or writes this one object.
        /// </summary>
        CropRecordsClientDB.FieldWorkOrder fieldworkorder;

        Guid _FarmContactID = Guid.Empty;
        /// <summary>
        /// Starts true and is cleared only by Save and Cancel, so any other way of leaving goes
        /// through the unsaved-changes prompt in OkToLeave.
        /// </summary>
        bool _UnsavedChangesExist = true;

        /// <summary>
        /// Copy of the order's window type, reloaded from fieldworkorder in
        /// RefreshSprayWorkOrderWindows.
        /// </summary>
        CropRecordsClientDB.FieldWorkOrderWindowType spraywindowtype = CropRecordsClientDB.FieldWorkOrderWindowType.Ready;

        /// <summary>
        /// Must be called before the view is used: it stores the app that every handler reads
        /// navigation state from, then loads a new blank order.
        /// </summary>
        public override void SetAPP(CropRecordsApp App)
        {
            _App = App;
            RefreshData();
        }


        /// <summary>
        /// While true, the window and date handlers return without writing to fieldworkorder; it is
        /// raised around code that sets control values itself, so those changes are not echoed back
        /// into the order.
        /// </summary>
        bool inhibitevents = false;

        public CropPlanting_AddSprayWorkOrder_View()
        {
            InitializeComponent();
        }

        private CropRecordsApp _App;

        public override bool UpButtonPressed()
        {
            // Navigation state is saved first, then the view switches to the Spraying sub-screen;
            // returning true reports the press as handled.
            _App.SaveNavigationState();
            _App.Display_CropPlanting_View(CropPlanting_View_SubScreenType.Spraying.ToString());
            return true;
        }


        /// <summary>
        /// With RequireClose false the user may choose to stay, and Cancel makes this return false;
        /// with RequireClose true the result is always true, and the only choice is whether to save
        /// first.
        /// </summary>
        public override bool OkToLeave(bool RequireClose)
        {
            bool retval = false;


            if (_UnsavedChangesExist)
            {
                if (!RequireClose)
                {
                    if (MessageBox.Show(_App.MainForm, "Exit without saving changes?", "Warning - unsaved changes exist!", MessageBoxButtons.OKCancel) == DialogResult.OK)
                        retval = true;
                }
                else
                {
                    if (MessageBox.Show(_App.MainForm, "Save changes before exiting?", "Warning - unsaved changes exist!", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        // Saves the order and its products but, unlike buttonSave_Click, neither
                        // navigates nor clears _UnsavedChangesExist.
                        CreateNewWorkOrder();
                    }

                    retval = true;
                }
            }
            else
            {
                retval = true;
            }

            return retval;
        }


        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // Cleared before navigating so that a later OkToLeave check does not ask about changes
            // the user chose to discard.
            _UnsavedChangesExist = false;
            _App.Display_CropPlanting_View(CropPlanting_View_SubScreenType.Spraying.ToString());
        }

        public override void RefreshData()
        {
            // Held for the whole refresh so the combo box and date picker updates below do not
            // trigger handlers that write back into the order.
            inhibitevents = true;

            CropRecordsClientDB.DBInfo dbinfo = _App.NavigationState.dbinfo;
            Guid User_ID = _App.NavigationState.UserID;
            Guid Farm_ID = _App.NavigationState.FarmID;


            // Sizes the still empty product list; with no items the height works out to 25 + 0 +
            // 30 = 55 pixels.
            ResizeListViewToFit(listViewProducts);


            // A new order on each refresh, marked as a spray order and tied to the navigation
            // state's farm contact and crop planting.
            fieldworkorder = new CropRecordsClientDB.FieldWorkOrder(dbinfo);
            fieldworkorder.IsSprayWorkOrder = true;
            fieldworkorder.FarmContactID = _App.NavigationState.FarmContactID; ;
            fieldworkorder.CropPlantingID = _App.NavigationState.CropPlantingID;
            // Acres, field and field region are copied from the crop planting only when one is
            // set; otherwise the order keeps the values it was created with.
            if (fieldworkorder.CropPlantingID != Guid.Empty)
            {
                CropRecordsClientDB.CropPlanting cropplanting = fieldworkorder.CropPlanting;

                fieldworkorder.Acres = cropplanting.Acres;
                fieldworkorder.FieldID = cropplanting.FieldID;
                fieldworkorder.FieldRegionID = cropplanting.FieldRegionID;
            }

            // Shown as held in the order, without the ToLocalTime conversion that the window dates
            // get.
            textBoxDateCreated.Text = fieldworkorder.WorkOrderDate.ToLongDateString() + " " + fieldworkorder.WorkOrderDate.ToLongTimeString();


            textBoxAcres.Text = fieldworkorder.Acres.ToString();

            // The name is reached through the order's FarmContact, which depends on the
            // FarmContactID set above.
            textBoxCreatedBy.Text = fieldworkorder.FarmContact.Contact.FullName;

            RefreshSprayWorkOrderWindows();

            // The priority list is rebuilt on each refresh; the text is then set from the order,
            // which can show a value that is not among the standard priorities.
            var priorities = CropRecordsClientDB.FieldWorkOrder_Manager.StandardPriorities(fieldworkorder);
            comboBoxPriority.Items.Clear();
            foreach (var p in priorities)
            {
                comboBoxPriority.Items.Add(p);
            }
            comboBoxPriority.Text = fieldworkorder.PriorityString;



            comboBoxWindowDetails.Items.Clear();

            // Earlier window detail texts for this farm contact become the suggestions offered in
            // the window details box.
            var history = CropRecordsClientDB.FieldWorkOrder_Manager.WindowDetailsHistory(fieldworkorder.DBInfo, _App.NavigationState.FarmContactID);

            foreach (string s in history)
            {
                comboBoxWindowDetails.Items.Add(s);
            }

            inhibitevents = false;
        }

        /// <summary>
        /// Loads the window type and dates from the order and shows only the pickers that type
        /// uses: none for Ready, the end for Before End Date, the start for After Start Date, and
        /// both for Date Range.
        /// </summary>
        void RefreshSprayWorkOrderWindows()
        {
            spraywindowtype = fieldworkorder.FieldWorkOrderWindowType;

            // Window dates are held in UTC on the order and shown in local time; the ValueChanged
            // handlers convert back with ToUniversalTime.
            dateTimePickerWindowStart.Value2 = fieldworkorder.WindowStart.ToLocalTime();
            dateTimePickerWindowEnd.Value2 = fieldworkorder.WindowEnd.ToLocalTime();

            switch (spraywindowtype)
            {
                case CropRecordsClientDB.FieldWorkOrderWindowType.Unknown:
                    {
                        dateTimePickerWindowStart.Visible = true;
                        dateTimePickerWindowEnd.Visible = true;
                        labelWindowStart.Visible = true;
                        labelWindowEnd.Visible = true;
                        // Unknown has no entry in the combo box, so it is shown as "Date Range".
                        comboBoxSprayingWindowType.Text = "Date Range";
                        break;
                    }
                case CropRecordsClientDB.FieldWorkOrderWindowType.Ready:
                    {
                        dateTimePickerWindowStart.Visible = false;
                        dateTimePickerWindowEnd.Visible = false;
                        labelWindowStart.Visible = false;
                        labelWindowEnd.Visible = false;
                        comboBoxSprayingWindowType.Text = "Ready";
                        break;
                    }
                case CropRecordsClientDB.FieldWorkOrderWindowType.BeforeEndDate:
                    {
                        dateTimePickerWindowStart.Visible = false;
                        dateTimePickerWindowEnd.Visible = true;
                        labelWindowStart.Visible = false;
                        labelWindowEnd.Visible = true;
                        comboBoxSprayingWindowType.Text = "Before End Date";
                        break;
                    }
                case CropRecordsClientDB.FieldWorkOrderWindowType.AfterStartDate:
                    {
                        dateTimePickerWindowStart.Visible = true;
                        dateTimePickerWindowEnd.Visible = false;
                        labelWindowStart.Visible = true;
                        labelWindowEnd.Visible = false;
                        comboBoxSprayingWindowType.Text = "After Start Date";
                        break;
                    }
                case CropRecordsClientDB.FieldWorkOrderWindowType.DateRange:
                    {
                        dateTimePickerWindowStart.Visible = true;
                        dateTimePickerWindowEnd.Visible = true;
                        labelWindowStart.Visible = true;
                        labelWindowEnd.Visible = true;
                        comboBoxSprayingWindowType.Text = "Date Range";
                        break;
                    }
            }
        }


        /// <summary>
        /// Steps run in this order: save, clear the unsaved flag so leaving does not prompt, then
        /// return to the Spraying sub-screen.
        /// </summary>
        private void buttonSave_Click(object sender, EventArgs e)
        {
            CreateNewWorkOrder();
            _UnsavedChangesExist = false;
            _App.Display_CropPlanting_View(CropPlanting_View_SubScreenType.Spraying.ToString());
        }

        /// <summary>
        /// Copies the form fields that have no change handlers (acres, notes, approval, priority,
        /// description) into the order; the window type, dates and details were already written by
        /// their own handlers.
        /// </summary>
        private void CreateNewWorkOrder()
        {
            CropRecordsClientDB.DBInfo dbinfo = _App.NavigationState.dbinfo;

            double acres = 0;
            // Text that does not parse leaves acres at 0, so an empty box or "12a" saves 0 acres.
            Double.TryParse(textBoxAcres.Text, out acres);

            fieldworkorder.Acres = acres;
            fieldworkorder.Notes = textBoxNotes.Text;

            CropRecordsClientDB.FarmContact farmcontact = fieldworkorder.FarmContact;

            // Approve Now sets the flag for each role the creating contact holds: a contact that
            // is both consultant and farmer sets both, and one that is neither sets none. Approve
            // Later leaves both flags as the order had them.
            if (radioButtonApproveNow.Checked)
            {
                if (farmcontact.IsConsultant)
                    fieldworkorder.ApprovedByConsultant = true;

                if (farmcontact.IsFarmer)
                    fieldworkorder.ApprovedByFarmer = true;
            }


            fieldworkorder.PriorityString = comboBoxPriority.Text;

            fieldworkorder.Description = textBoxDescription.Text;
            // The order is saved before its products, and each product row below carries this
            // order's FieldWorkOrderID.
            fieldworkorder.Save();

            // Products are saved in list view order, each with the SortOrder kept on its tag
            // object.
            foreach (ListViewItem fieldworkorderproduct in listViewProducts.Items)
            {
                // Every row's Tag is a FieldWorkOrder_Product_Unsaved, since rows are only added
                // through AddListViewProduct.
                FieldWorkOrder_Product_Unsaved unsaved = (FieldWorkOrder_Product_Unsaved)fieldworkorderproduct.Tag;

                CropRecordsClientDB.FieldWorkOrderProduct sprayworkorderproduct = new CropRecordsClientDB.FieldWorkOrderProduct(dbinfo);
                sprayworkorderproduct.FieldWorkOrderID = fieldworkorder.FieldWorkOrderID;
                sprayworkorderproduct.HerbicideID = unsaved.HerbicideID;

                sprayworkorderproduct.HerbicideName = unsaved.HerbicideName;
                sprayworkorderproduct.Rate = unsaved.Rate;
                sprayworkorderproduct.RateType = unsaved.RateType;
                sprayworkorderproduct.TotalQuantityOfProduct = unsaved.TotalQuantityOfProduct;
                sprayworkorderproduct.TotalQuantityUnit = unsaved.TotalQuantityUnit;
                sprayworkorderproduct.Notes = unsaved.Notes;
                sprayworkorderproduct.SortOrder = unsaved.SortOrder;
                sprayworkorderproduct.HoursRainFast = unsaved.HoursRainFast;
                sprayworkorderproduct.HerbicideGroup = unsaved.HerbicideGroup;

                sprayworkorderproduct.Save();
            }
        }

        private void dataGridViewRates_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {

        }

        private void tableLayoutPanel1_Paint(object sender, PaintEventArgs e)
        {

        }

        /// <summary>
        /// Maps the chosen text to a window type, applies it to the order through SetWindowType,
        /// then reloads the pickers from the order.
        /// </summary>
        private void comboBoxSprayingWindowType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!inhibitevents)
            {
                CropRecordsClientDB.CropPlanting cp = fieldworkorder.CropPlanting;

                // Unknown is the fallback for any text that matches no case below. The text has
                // to stay in step with the combo box items set in the designer.
                CropRecordsClientDB.FieldWorkOrderWindowType type = CropRecordsClientDB.FieldWorkOrderWindowType.Unknown;

                switch (comboBoxSprayingWindowType.Text)
                {
                    case "Ready": type = CropRecordsClientDB.FieldWorkOrderWindowType.Ready; break;
                    case "Before End Date": type = CropRecordsClientDB.FieldWorkOrderWindowType.BeforeEndDate; break;
                    case "After Start Date": type = CropRecordsClientDB.FieldWorkOrderWindowType.AfterStartDate; break;
                    case "Date Range": type = CropRecordsClientDB.FieldWorkOrderWindowType.DateRange; break;
                }

                fieldworkorder.SetWindowType(type);

                // The refresh sets the combo box text again; the flag keeps that from re-entering
                // this handler.
                inhibitevents = true;
                RefreshSprayWorkOrderWindows();
                inhibitevents = false;
            }
        }

        /// <summary>
        /// Runs on Validated, so the details text reaches the order only when the box loses focus
        /// and passes validation.
        /// </summary>
        private void textBoxWindowDetails_Validated(object sender, EventArgs e)
        {
            if (!inhibitevents)
            {
                fieldworkorder.Window = comboBoxWindowDetails.Text;
            }
        }

        private void dateTimePickerWindowStart_ValueChanged(object sender, EventArgs e)
        {
            if (!inhibitevents)
            {
                // The picker value is in local time; the order stores UTC.
                fieldworkorder.WindowStart = dateTimePickerWindowStart.Value2.ToUniversalTime();
            }
        }

        private void dateTimePickerWindowEnd_ValueChanged(object sender, EventArgs e)
        {
            if (!inhibitevents)
            {
                fieldworkorder.WindowEnd = dateTimePickerWindowEnd.Value2.ToUniversalTime();
            }
        }
        /// <summary>
        /// The height is the first item's top offset, plus one row height per item, plus a 30 pixel
        /// margin; for example, three items with a top of 25 and a height of 17 give 25 + 51 + 30 =
        /// 106. With no items the fallbacks of 25 and 16 are used.
        /// </summary>
        private void ResizeListViewToFit(ListView listview) //works!!  Keep on hand since required for all listviews that do not fill space
        {
            int itemCount = listview.Items.Count;
            int itemHeightTop = 25; // default first item top offset
            int itemHeight = 16; // some minimum height

            if (listview.Items.Count > 0)
            {
                itemHeight = listview.GetItemRect(0).Height;
                itemHeightTop = listview.GetItemRect(0).Top;
            }
            int newHeight = itemHeightTop + (itemCount * itemHeight) + 30;
            listview.Height = newHeight;
        }

        /// <summary>
        /// Opens the product dialog in new-item mode with the planting and the current acres; on
        /// OK, the dialog's product is added as a new row.
        /// </summary>
        private void toolStripButtonAddFertilizer_Click(object sender, EventArgs e)
        {
            CropPlanting_AddEditNew_SprayWorkOrder_Product_Dialog dlg = new CropPlanting_AddEditNew_SprayWorkOrder_Product_Dialog();
            double acres = 0;
            // Acres are read from the text box, not from the order, so an edited but unsaved value
            // is used; unparseable text gives 0.
            double.TryParse(textBoxAcres.Text, out acres);
            dlg.SetFieldWorkOrderProduct(_App, true, fieldworkorder.CropPlantingID, acres);
            if (dlg.ShowDialog(_App.MainForm) == DialogResult.OK)
            {
                inhibitevents = true;
                AddListViewProduct(dlg.product);
                inhibitevents = false;
            }
        }

        /// <summary>
        /// Row columns are the product name, the rate with its rate type, the total with its unit,
        /// then the notes; the product object itself goes in the Tag for saving and reordering.
        /// </summary>
        void AddListViewProduct(FieldWorkOrder_Product_Unsaved product)
        {
            ListViewItem item = new ListViewItem(product.HerbicideName);
            item.Tag = product;
            item.SubItems.Add(new ListViewItem.ListViewSubItem(item, product.Rate.ToString() + " " + product.RateType));
            item.SubItems.Add(new ListViewItem.ListViewSubItem(item, product.TotalQuantityOfProduct.ToString() + " " + product.TotalQuantityUnit));
            item.SubItems.Add(new ListViewItem.ListViewSubItem(item, product.Notes));

            listViewProducts.Items.Add(item);
            // Resized after each add so the list grows with its rows.
            ResizeListViewToFit(listViewProducts);
        }

        /// <summary>
        /// Only the first selected row is edited. The dialog is handed the row's own product
        /// object, and after OK the row text is rebuilt from that same object.
        /// </summary>
        private void toolStripButtonEditProduct_Click(object sender, EventArgs e)
        {
            if (listViewProducts.SelectedItems.Count > 0)
            {
                ListViewItem item = listViewProducts.SelectedItems[0];
                FieldWorkOrder_Product_Unsaved product = (FieldWorkOrder_Product_Unsaved)item.Tag;
                CropPlanting_AddEditNew_SprayWorkOrder_Product_Dialog dlg = new CropPlanting_AddEditNew_SprayWorkOrder_Product_Dialog();
                dlg.product = product;
                double acres = 0;
                double.TryParse(textBoxAcres.Text, out acres);
                dlg.SetFieldWorkOrderProduct(_App, false, fieldworkorder.CropPlantingID, acres);
                if (dlg.ShowDialog(_App.MainForm) == DialogResult.OK)
                {
                    inhibitevents = true;
                    item.SubItems[0].Text = product.HerbicideName;
                    item.SubItems[1].Text = product.Rate.ToString() + " " + product.RateType;
                    item.SubItems[2].Text = product.TotalQuantityOfProduct.ToString() + " " + product.TotalQuantityUnit;
                    item.SubItems[3].Text = product.Notes;
                    inhibitevents = false;
                }
            }
        }

        /// <summary>
        /// Double-click reuses the edit path, so it does nothing when no row is selected.
        /// </summary>
        private void listViewProduct_DoubleClick(object sender, EventArgs e)
        {
            toolStripButtonEditProduct_Click(sender, e);
        }

        /// <summary>
        /// Removes only the first selected row; the product exists only in the list, so dropping
        /// the row is enough to leave it out of the saved order.
        /// </summary>
        private void toolStripButtonDeleteProduct_Click(object sender, EventArgs e)
        {
            if (listViewProducts.SelectedItems.Count > 0)
            {
                ListViewItem item = listViewProducts.SelectedItems[0];
                FieldWorkOrder_Product_Unsaved product = (FieldWorkOrder_Product_Unsaved)item.Tag;

                listViewProducts.Items.Remove(item);
                ResizeListViewToFit(listViewProducts);
            }
        }

        private void listViewProducts_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Edit and Delete need any selection. Move Up is off when the top row is among the
            // selection, and Move Down when the bottom row is, even if other selected rows could
            // still move.
            bool state = listViewProducts.SelectedItems.Count > 0;

            bool topIsSelected = false;
            if (listViewProducts.Items.Count > 0)
                topIsSelected = listViewProducts.Items[0].Selected;
            bool bottomIsSelected = false;
            if (listViewProducts.Items.Count > 0)
                bottomIsSelected = listViewProducts.Items[listViewProducts.Items.Count - 1].Selected;

            toolStripButtonEditProduct.Enabled = state;
            toolStripButtonDeleteProduct.Enabled = state;
            toolStripButtonMoveUp.Enabled = state && !topIsSelected;
            toolStripButtonMoveDown.Enabled = state && !bottomIsSelected;
        }

        /// <summary>
        /// Moves each selected row one place up, swapping SortOrder values with the row above so
        /// the tags stay in step with row order.
        /// </summary>
        private void toolStripButtonMoveUp_Click(object sender, EventArgs e)
        {
            List<FieldWorkOrder_Product_Unsaved> selectedproducts = new List<FieldWorkOrder_Product_Unsaved>();
            if (listViewProducts.SelectedItems.Count > 0)
            {
                foreach (var item in listViewProducts.SelectedItems)
                {
                    FieldWorkOrder_Product_Unsaved product = (FieldWorkOrder_Product_Unsaved)((ListViewItem)item).Tag;
                    selectedproducts.Add(product);
                }
            }

            // Selected rows are handled top-down, so a selected block moves as one: with rows A,
            // B, C and B and C selected, B passes A to give B, A, C, then C passes A to give B, C,
            // A.
            foreach (var product in selectedproducts)
            {
                ListViewItem beforeitem = null;
                foreach (ListViewItem item in listViewProducts.Items)
                {
                    FieldWorkOrder_Product_Unsaved iproduct = (FieldWorkOrder_Product_Unsaved)item.Tag;
                    // Rows are matched to the selected product by FieldWorkOrderProductID; the
                    // first row with that ID is the one moved.
                    if (iproduct.FieldWorkOrderProductID == product.FieldWorkOrderProductID)
                    {
                        // The matching row is first in the list, so it cannot move up.
                        if (beforeitem == null)
                            break;

                        FieldWorkOrder_Product_Unsaved beforeproduct = (FieldWorkOrder_Product_Unsaved)beforeitem.Tag;
                        long tempsortorder = beforeproduct.SortOrder;
                        beforeproduct.SortOrder = iproduct.SortOrder;
                        iproduct.SortOrder = tempsortorder;

                        // The loop breaks straight after changing Items, so enumeration does not
                        // continue over the modified collection. Removing the row leaves
                        // beforeitem's index unchanged, so inserting there places the row just
                        // above it.
                        listViewProducts.Items.Remove(item);
                        listViewProducts.Items.Insert(beforeitem.Index, item);

                        break;
                    }
                    beforeitem = item;
                }
            }
        }

        /// <summary>
        /// Mirror of Move Up: moves each selected row one place down, swapping SortOrder with the
        /// row below.
        /// </summary>
        private void toolStripButtonMoveDown_Click(object sender, EventArgs e)
        {
            List<FieldWorkOrder_Product_Unsaved> selectedproducts = new List<FieldWorkOrder_Product_Unsaved>();
            if (listViewProducts.SelectedItems.Count > 0)
            {
                foreach (var item in listViewProducts.SelectedItems)
                {
                    FieldWorkOrder_Product_Unsaved product = (FieldWorkOrder_Product_Unsaved)((ListViewItem)item).Tag;
                    selectedproducts.Add(product);
                }
            }
            // Reversed so the lowest selected row moves first: with A, B, C and A and B selected,
            // B passes C to give A, C, B, then A passes C to give C, A, B.
            selectedproducts.Reverse();

            foreach (var product in selectedproducts)
            {
                foreach (ListViewItem item in listViewProducts.Items)
                {
                    FieldWorkOrder_Product_Unsaved iproduct = (FieldWorkOrder_Product_Unsaved)item.Tag;
                    if (iproduct.FieldWorkOrderProductID == product.FieldWorkOrderProductID)
                    {
                        ListViewItem afteritem = null;
                        if (item.Index < listViewProducts.Items.Count - 1)
                            afteritem = listViewProducts.Items[item.Index + 1];
                        if (afteritem == null)
                            break;

                        FieldWorkOrder_Product_Unsaved afterproduct = (FieldWorkOrder_Product_Unsaved)afteritem.Tag;
                        long tempsortorder = afterproduct.SortOrder;
                        afterproduct.SortOrder = iproduct.SortOrder;
                        iproduct.SortOrder = tempsortorder;

                        listViewProducts.Items.Remove(item);
                        // Once the row is removed, afteritem shifts up into its old index, so
                        // Index + 1 puts the row just below it.
                        listViewProducts.Items.Insert(afteritem.Index + 1, item);

                        break;
                    }
                }
            }

        }

        private void comboBoxPriority_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void comboBoxWindowDetails_KeyDown(object sender, KeyEventArgs e)
        {

        }

        /// <summary>
        /// Opens the company's product mix editor in a tabbed window, using a view model taken from
        /// the current user's service provider.
        /// </summary>
        private void editMixesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CropRecordsClientDB.Company company = _App.NavigationState.ClientDeviceUser.Contact.Company;
            var vm = _App.NavigationState.ClientDeviceUser.CurrentUser.ServiceProvider.GetRequiredService<UserView.CompanyProductMixes.CompanyProductMixes_View_ViewModel>();
            vm.SetApp(_App, company);
            vm.ShowTabCloseButton = false;
            _App.DisplayWPFTabbedWindow(true, "Edit Mixes", System.Windows.ResizeMode.CanResizeWithGrip, vm, 800, 600, null, null, null, false, null, false);
        }

        private void toolStripButtonAddMix_Click(object sender, EventArgs e)
        {
            GetMixes();
        }

        /// <summary>
        /// Rebuilds the Add Mix drop-down on each click, keeping the first entry (Edit Mixes) and
        /// adding one entry per mix for the crops grown in this planting.
        /// </summary>
        private void GetMixes()
        {
            while (toolStripButtonAddMix.DropDownItems.Count > 1)
            {
                toolStripButtonAddMix.DropDownItems.RemoveAt(toolStripButtonAddMix.DropDownItems.Count - 1);
            }

            // Collects the distinct crops across the planting's varieties, skipping varieties
            // whose CropVariety does not exist in the database; duplicates are found by CropID.
            var crops = new List<CropRecordsClientDB.Crop>();
            foreach (var variety in CropRecordsClientDB.CropPlantingManager.Varieties(fieldworkorder.CropPlanting))
            {
                var cropvariety = variety.CropVariety;
                if (cropvariety.ExistsInDatabase)
                {
                    var thecrop = cropvariety.Crop;
                    if (!crops.Any(t => t.CropID == thecrop.CropID))
                    {
                        crops.Add(thecrop);
                    }
                }
            }

            foreach (var crop in crops)
            {
                var productmixes = CropRecordsClientDB.Company_Manager.CompanyProductMixesForCrop(_App.NavigationState.ClientDeviceUser.Contact.Company, crop);
                foreach (var productmix in productmixes)
                {
                    // The crop name is prefixed only when the planting has more than one crop, so
                    // entries from different crops can be told apart.
                    string text = (crops.Count > 1) ?
                        $"{crop.CropName} - {productmix.Description} {CropRecordsClientDB.ProductMix_Manager.ProductsString(productmix)}" :
                        $"{productmix.Description} {CropRecordsClientDB.ProductMix_Manager.ProductsString(productmix)}";

                    var newitem = new ToolStripMenuItem();
                    newitem.Text = text;
                    newitem.Tag = productmix;
                    newitem.Click += new EventHandler(Item_Click);

                    toolStripButtonAddMix.DropDownItems.Add(newitem);
                }
            }
        }

        /// <summary>
        /// Ignores senders whose Tag is not a ProductMix; otherwise adds every product of the
        /// chosen mix as a new row, each with totals worked out for the current acres.
        /// </summary>
        private void Item_Click(object? sender, EventArgs e)
        {
            if(sender != null && sender is ToolStripItem)
            {
                var item = (ToolStripItem)sender;
                if(item.Tag != null && item.Tag is CropRecordsClientDB.ProductMix)
                {
                    var mix = (CropRecordsClientDB.ProductMix)item.Tag;
                    // Sort orders start from the current UTC tick count and go up by 1 per
                    // product, so the mix's products keep their listed order among themselves.
                    long sortorder = DateTime.UtcNow.Ticks;
                    // Totals are worked out from the Acres box, the same as for single
                    // products added through the product dialog.
                    double acres = 0;
                    double.TryParse(textBoxAcres.Text, out acres);
                    foreach (var product in CropRecordsClientDB.ProductMix_Manager.ProductMixProducts(mix))
                    {
                        var productfwu = new FieldWorkOrder_Product_Unsaved();
                        productfwu.HerbicideID = product.HerbicideID;
                        productfwu.HerbicideName = product.HerbicideName;
                        productfwu.Rate = product.Rate;
                        productfwu.RateType = product.RateType;
                        productfwu.Notes = product.Notes;
                        productfwu.SortOrder = sortorder;
                        productfwu.HoursRainFast = product.HoursRainFast;
                        productfwu.HerbicideGroup = product.HerbicideGroup;
                        productfwu.CalculateTotals(acres);

                        AddListViewProduct(productfwu);
                        sortorder += 1;
                    }
                }
            }
        }
    }
}
