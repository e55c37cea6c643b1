/*
 * Edits one spray work order, a FieldWorkOrder, whose ID comes from the app's NavigationState, and
 * lists its products and its spray applications. SetAPP stores the app and calls RefreshData,
 * which loads the order and fills every control. While RefreshData runs it raises inhibitevents,
 * so the control events it triggers do not write anything back. After that, each edit handler
 * loads a fresh FieldWorkOrder by ID, compares the control's value with the stored one, and calls
 * Save only when they differ. Buttons that change lists or status reload the affected view
 * afterwards, and navigation buttons save NavigationState before switching subscreens.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CropRecordsClientDB;
using DalbeZo.Views.UserView.CompanyProductMixes;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views
{
    public partial class CropPlanting_SprayWorkOrder_Editor : CropPlanting_UserControl
    {
        /// <summary>
        /// The work order loaded by the last RefreshData that found a non-empty ID. Only the WPF
        /// viewer button reads it; every edit handler loads its own copy from the database.
        /// </summary>
        FieldWorkOrder fieldworkorder;

        /// <summary>
        /// Set by SetAPP. Every handler reads NavigationState and MainForm through it, so SetAPP
        /// must run before any user interaction.
        /// </summary>
        CropRecordsApp _App = null;
        /// <summary>
        /// True while controls are filled from stored data. Handlers that save check it, so a
        /// programmatic change of Text, Checked or Value is not saved back as if the user had made
        /// it.
        /// </summary>
        private bool inhibitevents = false;
        /// <summary>
        /// Copied from the order in RefreshSprayWorkOrderWindows. Within this class it is only
        /// written and switched on there.
        /// </summary>
        FieldWorkOrderWindowType spraywindowtype = FieldWorkOrderWindowType.DateRange;
        /// <summary>
        /// The farm contact from NavigationState.FarmContactID, reloaded on every RefreshData.
        /// RefreshSprayWorkOrderApprovals reads its consultant and farmer flags to decide which
        /// approval boxes can be edited.
        /// </summary>
        FarmContact _FarmContact;
        public CropPlanting_SprayWorkOrder_Editor()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Entry point after construction. It stores the app, fills the screen, and shows the WPF
        /// preview button only when GlobalFlags.IsDebug() is true.
        /// </summary>
        public override void SetAPP(CropRecordsApp App)
        {
            _App = App;

            RefreshData();

            buttonDisplayWPF.Visible = GlobalFlags.IsDebug();
        }
        /// <summary>
        /// Saves navigation state before switching, then shows the Spraying subscreen of the crop
        /// planting view and returns true.
        /// </summary>
        public override bool UpButtonPressed()
        {
            _App.SaveNavigationState();
            _App.Display_CropPlanting_View(CropPlanting_View_SubScreenType.Spraying.ToString());

            return true;
        }
        /// <summary>
        /// Rebuilds the whole screen from the database. The inhibitevents flag is raised first and
        /// lowered last, so writing into controls here fires no save handlers. With an empty
        /// FieldWorkOrderID the status reads "Unknown", and the other controls keep whatever they
        /// held before.
        /// </summary>
        public override void RefreshData()
        {
            inhibitevents = true;

            CropRecordsClientDB.DBInfo dbinfo = _App.NavigationState.dbinfo;
            Guid croppingplantingyearID = _App.NavigationState.CropPlantingID;

            CropRecordsClientDB.CropPlanting cropplanting = new CropRecordsClientDB.CropPlanting(_App.NavigationState.dbinfo, croppingplantingyearID);

            // Loaded before the order branch because RefreshSprayWorkOrderApprovals reads it.
            _FarmContact = new CropRecordsClientDB.FarmContact(dbinfo, _App.NavigationState.FarmContactID);

            //  Display options.
            toolStripButtonDeleteSprayApplication.Enabled = false;
            // Edit and Delete for spray applications stay off until
            // listViewSprayApplications_SelectedIndexChanged finds a selection. Clearing and
            // refilling the list does not by itself leave a row selected.
            toolStripButtonEditSprayApplication.Enabled = false;
            toolStripButtonAddSprayApplication.Enabled = false;

            Guid fieldworkorderID = _App.NavigationState.FieldWorkOrderID;

            if (fieldworkorderID != Guid.Empty)
            {
                fieldworkorder = new FieldWorkOrder(dbinfo, fieldworkorderID);

                // The creator's name and the creation time are shown read-only. The stored date is
                // converted to local time and shown as long date followed by long time.
                textBoxCreatedBy.Text = fieldworkorder.FarmContact.Contact.FullName;
                var localDate = fieldworkorder.WorkOrderDate.ToLocalTime();
                textBoxDateCreated.Text = localDate.ToLongDateString() + " " + localDate.ToLongTimeString();

                textBoxNotes.Text = fieldworkorder.Notes;
                textBoxAcres.Text = fieldworkorder.Acres.ToString();
                comboBoxWindowDetails.Text = fieldworkorder.Window;

                RefreshSprayWorkOrderWindows(fieldworkorder);

                // Bitwise & on bools evaluates all four flags. The result is only provisional,
                // because the status block below assigns the button's final Enabled value.
                if (!fieldworkorder.Completed & !fieldworkorder.CompletedWithChanges & !fieldworkorder.CancelledByConsultant & !fieldworkorder.CancelledByFarmer)
                {
                    toolStripButtonAddSprayApplication.Enabled = true;
                }

                RefreshSprayWorkOrderOperations(fieldworkorder);

                RefreshFieldWorkOrderProducts(fieldworkorder);

                RefreshSprayWorkOrderApprovals(fieldworkorder);

                // Completed orders lock the details, product and priority controls here.
                // Cancellation flags do not affect this lock.
                CheckIfUserHasWriteAccess(fieldworkorder);

                // Completion decides the status text, its colour, and whether Add spray
                // application stays enabled. Completed is checked before CompletedWithChanges, so
                // an order with both flags set reads "Completed".
                var canAddSprayApplication = true;
                if (fieldworkorder.Completed)
                {
                    labelWorkOrderStatus.Text = "Completed";
                    labelWorkOrderStatus.ForeColor = Color.DarkGreen;
                    canAddSprayApplication = false;
                }
                else
                {
                    if (fieldworkorder.CompletedWithChanges)
                    {
                        labelWorkOrderStatus.Text = "Completed With Changes";
                        labelWorkOrderStatus.ForeColor = Color.DarkGreen;
                        canAddSprayApplication = false;
                    }
                    else
                    {
                        labelWorkOrderStatus.Text = "Open";
                        labelWorkOrderStatus.ForeColor = Color.Black;
                    }
                }

                toolStripButtonAddSprayApplication.Enabled = canAddSprayApplication;

                // Priority choices are rebuilt on every refresh from
                // FieldWorkOrder_Manager.StandardPriorities for this order. The stored
                // PriorityString is then set as Text, so a value not in the list still shows.
                comboBoxPriority.Items.Clear();
                foreach (var item in FieldWorkOrder_Manager.StandardPriorities(fieldworkorder))
                {
                    comboBoxPriority.Items.Add(item);
                }
                comboBoxPriority.Text = fieldworkorder.PriorityString;
                
                // The window-details suggestions come from earlier window text recorded for this
                // farm contact, so the user can pick from past entries or type new text.
                comboBoxWindowDetails.Items.Clear();
                foreach (var history in FieldWorkOrder_Manager.WindowDetailsHistory(
                    fieldworkorder.DBInfo,
                    _App.NavigationState.FarmContactID
                    ))
                {
                    comboBoxWindowDetails.Items.Add(history);
                }
            }
            else
            {
                labelWorkOrderStatus.Text = "Unknown";
                labelWorkOrderStatus.ForeColor = Color.Black;
            }

            inhibitevents = false;
        }
        /// <summary>
        /// Copies the four approval and cancellation flags into the checkboxes and enables them by
        /// role. Example: a consultant can change all four boxes. A farmer who is not a consultant
        /// can change only the farmer row. A contact with neither role sees all four disabled.
        /// </summary>
        private void RefreshSprayWorkOrderApprovals(FieldWorkOrder fieldworkorder)
        {
            bool isconsultant = false;
            bool isfarmer = false;

            isconsultant = _FarmContact.IsConsultant;
            isfarmer = _FarmContact.IsFarmer;

            this.checkBoxApprovedByConsultant.Checked = fieldworkorder.ApprovedByConsultant;
            this.checkBoxApprovedByFarmer.Checked = fieldworkorder.ApprovedByFarmer;
            checkBoxCancelledByConsultant.Checked = fieldworkorder.CancelledByConsultant;
            checkBoxCancelledByFarmer.Checked = fieldworkorder.CancelledByFarmer;

            // Consultant boxes need the consultant role. Farmer boxes accept either role, so a
            // consultant can also act for the farmer.
            checkBoxApprovedByConsultant.Enabled = isconsultant;
            checkBoxCancelledByConsultant.Enabled = isconsultant;

            checkBoxApprovedByFarmer.Enabled = (isfarmer || isconsultant);
            checkBoxCancelledByFarmer.Enabled = (isfarmer || isconsultant);
        }
        /// <summary>
        /// Marks the details as read-only once the order is completed, with or without changes.
        /// Custom controls get ReadOnly and stay visible. The products toolstrip and the priority
        /// combo are disabled instead, which also blocks product double-click editing.
        /// </summary>
        private void CheckIfUserHasWriteAccess(FieldWorkOrder fieldworkorder)
        {
            bool allow_read_write = true;

            if (fieldworkorder.Completed | fieldworkorder.CompletedWithChanges)
            {
                allow_read_write = false;
            }

            this.textBoxAcres.ReadOnly = !allow_read_write;
            this.textBoxNotes.ReadOnly = !allow_read_write;
            this.comboBoxSprayingWindowType.ReadOnly = !allow_read_write;
            this.dateTimePickerWindowStart.ReadOnly = !allow_read_write;
            this.dateTimePickerWindowEnd.ReadOnly = !allow_read_write;
            this.comboBoxWindowDetails.ReadOnly = !allow_read_write;
            this.toolStripProducts.Enabled = allow_read_write;
            this.comboBoxPriority.Enabled = allow_read_write;
        }
        /// <summary>
        /// Fills the applications list with one row per FieldOperation returned by
        /// FieldWorkOrder_Manager.FieldOperations. Each row holds the operation's end time as a
        /// local short date, the operator's full name, and acres.
        /// </summary>
        private void RefreshSprayWorkOrderOperations(FieldWorkOrder fieldworkorder)
        {
            this.listViewSprayApplications.Items.Clear();

            List<FieldOperation> fieldoperations = FieldWorkOrder_Manager.FieldOperations(fieldworkorder);

            foreach (CropRecordsClientDB.FieldOperation fieldoperation in fieldoperations)
            {
                DateTime localtime = fieldoperation.EndTimeStamp;
                localtime = localtime.ToLocalTime();
                System.Windows.Forms.ListViewItem item = new System.Windows.Forms.ListViewItem(
                    localtime.ToShortDateString());
                // The Tag carries the FieldOperation object. Edit, delete and the selection
                // handler cast it back, so every row added here must keep a FieldOperation tag.
                item.Tag = fieldoperation;
                item.SubItems.Add(new ListViewItem.ListViewSubItem(item, fieldoperation.FarmContact.Contact.FullName));
                item.SubItems.Add(new ListViewItem.ListViewSubItem(item, fieldoperation.Acres.ToString()));

                this.listViewSprayApplications.Items.Add(item);
            }

            // Resizes the list after filling it, so the table layout row grows or shrinks with the
            // number of applications.
            ResizeListViewToFit(listViewSprayApplications);
        }
        /// <summary>
        /// Sets the list height to the header offset plus one row height per item plus 30 pixels of
        /// margin. With no items the fallbacks of 25 and 16 give 25 + 0 + 30 = 55. With three items
        /// whose first row starts at y = 26 and is 17 high, the height is 26 + 51 + 30 = 107.
        /// </summary>
        void ResizeListViewToFit(ListView listview)
        {
            int itemcount = listview.Items.Count;

            int itemsize = 25;
            int selectionmarginheight1 = 16;
            if (listview.Items.Count > 0)
            {
                // Row height and first-row top are measured from item 0. The calculation therefore
                // assumes all rows are as tall as the first one.
                selectionmarginheight1 = listview.GetItemRect(0).Height;
                itemsize = listview.GetItemRect(0).Top;
            }

            int itemstotalheight = (itemcount * selectionmarginheight1);

            int newheight = itemsize + itemstotalheight + 30;

            listview.Height = newheight;
        }
        /// <summary>
        /// Shows the stored window type and dates. Dates are kept in UTC and shown in local time.
        /// Only the pickers and labels that apply to the type stay visible: Ready hides both,
        /// BeforeEndDate shows only the end, AfterStartDate shows only the start, and DateRange and
        /// Unknown show both.
        /// </summary>
        private void RefreshSprayWorkOrderWindows(FieldWorkOrder fieldworkorder)
        {

            spraywindowtype = fieldworkorder.FieldWorkOrderWindowType;

            // Value2 on these pickers is what the ValueChanged handlers read back and compare
            // against WindowStart and WindowEnd after converting to UTC.
            dateTimePickerWindowStart.Value2 = fieldworkorder.WindowStart.ToLocalTime();
            dateTimePickerWindowEnd.Value2 = fieldworkorder.WindowEnd.ToLocalTime();


            // A type not listed in the cases leaves visibility and combo text unchanged.
            switch (spraywindowtype)
            {
                // Unknown has no combo entry of its own and is shown as "Date Range".
                // Re-selecting that entry stores DateRange instead.
                case FieldWorkOrderWindowType.Unknown:
                    this.dateTimePickerWindowStart.Visible = true;
                    this.dateTimePickerWindowEnd.Visible = true;
                    this.labelWindowStart.Visible = true;
                    this.labelWindowEnd.Visible = true;
                    // Setting Text can raise SelectedIndexChanged. Every caller wraps this method
                    // with inhibitevents, so that event does not write the type back.
                    this.comboBoxSprayingWindowType.Text = "Date Range";
                    break;
                case FieldWorkOrderWindowType.Ready:
                    this.dateTimePickerWindowStart.Visible = false;
                    this.dateTimePickerWindowEnd.Visible = false;
                    this.labelWindowStart.Visible = false;
                    this.labelWindowEnd.Visible = false;
                    this.comboBoxSprayingWindowType.Text = "Ready";
                    break;
                case FieldWorkOrderWindowType.BeforeEndDate:
                    this.dateTimePickerWindowStart.Visible = false;
                    this.dateTimePickerWindowEnd.Visible = true;
                    this.labelWindowStart.Visible = false;
                    this.labelWindowEnd.Visible = true;
                    this.comboBoxSprayingWindowType.Text = "Before End Date";
                    break;
                case FieldWorkOrderWindowType.AfterStartDate:
                    this.dateTimePickerWindowStart.Visible = true;
                    this.dateTimePickerWindowEnd.Visible = false;
                    this.labelWindowStart.Visible = true;
                    this.labelWindowEnd.Visible = false;
                    this.comboBoxSprayingWindowType.Text = "After Start Date";
                    break;
                case FieldWorkOrderWindowType.DateRange:
                    this.dateTimePickerWindowStart.Visible = true;
                    this.dateTimePickerWindowEnd.Visible = true;
                    this.labelWindowStart.Visible = true;
                    this.labelWindowEnd.Visible = true;
                    this.comboBoxSprayingWindowType.Text = "Date Range";
                    break;
            }
        }
        /// <summary>
        /// Fills the products list with one row per FieldWorkOrderProduct, in the order returned by
        /// FieldWorkOrder_Manager.FieldWorkOrderProducts. The columns are name, rate with rate
        /// type, total quantity with unit, notes, hours rainfast, and herbicide group.
        /// </summary>
        private void RefreshFieldWorkOrderProducts(FieldWorkOrder fieldworkorder)
        {
            this.listViewProducts.Items.Clear();

            List<FieldWorkOrderProduct> fieldworkorderproducts = FieldWorkOrder_Manager.FieldWorkOrderProducts(fieldworkorder);

            foreach (CropRecordsClientDB.FieldWorkOrderProduct fieldworkorderproduct in fieldworkorderproducts)
            {
                System.Windows.Forms.ListViewItem item = new System.Windows.Forms.ListViewItem(fieldworkorderproduct.HerbicideName);
                // The product object is kept in the Tag. Edit, delete and the move buttons read it
                // from there, and the move handlers save SortOrder changes through these same
                // objects.
                item.Tag = fieldworkorderproduct;
                item.SubItems.Add(new ListViewItem.ListViewSubItem(item,
                    fieldworkorderproduct.Rate.ToString() + " " + fieldworkorderproduct.RateType));
                item.SubItems.Add(new ListViewItem.ListViewSubItem(item,
                    fieldworkorderproduct.TotalQuantityOfProduct.ToString() + " " + fieldworkorderproduct.TotalQuantityUnit));
                item.SubItems.Add(new ListViewItem.ListViewSubItem(item, fieldworkorderproduct.Notes));
                item.SubItems.Add(new ListViewItem.ListViewSubItem(item, fieldworkorderproduct.HoursRainFast.ToString()));

                item.SubItems.Add(new ListViewItem.ListViewSubItem(item, fieldworkorderproduct.HerbicideGroup.ToString()));

                this.listViewProducts.Items.Add(item);
            }

            ResizeListViewToFit(listViewProducts);
        }

        private void panel1_Paint(object sender, PaintEventArgs e)
        {

        }

        /// <summary>
        /// Turns the chosen combo text into a window type and stores it through SetWindowType. Save
        /// runs only when SetWindowType returns true. Text that matches none of the four entries
        /// leaves the type as Unknown.
        /// </summary>
        private void comboBoxSprayingWindowType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!inhibitevents)
            {
                Guid croppingplantingyearID = _App.NavigationState.CropPlantingID;

                CropRecordsClientDB.CropPlanting cropplanting = new CropRecordsClientDB.CropPlanting(_App.NavigationState.dbinfo, croppingplantingyearID);

                FieldWorkOrderWindowType newfieldworkwindow = FieldWorkOrderWindowType.Unknown;

                switch (this.comboBoxSprayingWindowType.Text)
                {
                    case "Ready":
                        newfieldworkwindow = FieldWorkOrderWindowType.Ready;
                        break;
                    case "Before End Date":
                        newfieldworkwindow = FieldWorkOrderWindowType.BeforeEndDate;
                        break;
                    case "After Start Date":
                        newfieldworkwindow = FieldWorkOrderWindowType.AfterStartDate;
                        break;
                    case "Date Range":
                        newfieldworkwindow = FieldWorkOrderWindowType.DateRange;
                        break;
                }

                Guid fieldworkorderID = _App.NavigationState.FieldWorkOrderID;

                // A fresh copy is loaded so the comparison inside SetWindowType is made against
                // the stored type, not against the screen.
                FieldWorkOrder fieldworkorder = new FieldWorkOrder(_App.NavigationState.dbinfo, fieldworkorderID);

                if (fieldworkorder.SetWindowType(newfieldworkwindow))
                {
                    fieldworkorder.Save();
                }

                // Redrawing shows or hides the date pickers for the new type. It also resets the
                // combo text to match the stored type, which covers the case where SetWindowType
                // did not accept the change.
                inhibitevents = true;
                RefreshSprayWorkOrderWindows(fieldworkorder);
                inhibitevents = false;
            }
        }

        /// <summary>
        /// Saves the window start when the user changes the picker. Value2 is converted to UTC
        /// before it is compared and stored, to match how RefreshSprayWorkOrderWindows converts to
        /// local for display.
        /// </summary>
        private void dateTimePickerWindowStart_ValueChanged(object sender, EventArgs e)
        {
            if (!inhibitevents)
            {
                Guid fieldworkorderID = _App.NavigationState.FieldWorkOrderID;
                if (fieldworkorderID != Guid.Empty)
                {
                    CropRecordsClientDB.FieldWorkOrder fieldworkorder = new CropRecordsClientDB.FieldWorkOrder(_App.NavigationState.dbinfo, fieldworkorderID);

                    DateTime newdatetime = this.dateTimePickerWindowStart.Value2.ToUniversalTime();

                    // Saves only on a real change. This avoids a database write when a converted
                    // value already equals the stored one.
                    if (fieldworkorder.WindowStart != newdatetime)
                    {
                        fieldworkorder.WindowStart = newdatetime;

                        fieldworkorder.Save();
                    }

                }
            }
        }

        /// <summary>
        /// Same pattern as the start picker, applied to WindowEnd.
        /// </summary>
        private void dateTimePickerWindowEnd_ValueChanged(object sender, EventArgs e)
        {
            if (!inhibitevents)
            {
                Guid fieldworkorderID = _App.NavigationState.FieldWorkOrderID;
                if (fieldworkorderID != Guid.Empty)
                {
                    CropRecordsClientDB.FieldWorkOrder fieldworkorder = new CropRecordsClientDB.FieldWorkOrder(_App.NavigationState.dbinfo, fieldworkorderID);

                    DateTime newdatetime = this.dateTimePickerWindowEnd.Value2.ToUniversalTime();

                    if (fieldworkorder.WindowEnd != newdatetime)
                    {
                        fieldworkorder.WindowEnd = newdatetime;

                        fieldworkorder.Save();
                    }
                }
            }
        }

        /// <summary>
        /// Runs when the window-details combo loses focus after validation. It stores the typed or
        /// picked text as the order's Window string, saving only if the text differs.
        /// </summary>
        private void textBoxWindowDetails_Validated(object sender, EventArgs e)
        {
            if (!inhibitevents)
            {
                Guid fieldworkorderID = _App.NavigationState.FieldWorkOrderID;
                if (fieldworkorderID != Guid.Empty)
                {
                    CropRecordsClientDB.FieldWorkOrder fieldworkorder = new CropRecordsClientDB.FieldWorkOrder(_App.NavigationState.dbinfo, fieldworkorderID);

                    string newwindow = this.comboBoxWindowDetails.Text;

                    if (fieldworkorder.Window != newwindow)
                    {
                        fieldworkorder.Window = newwindow;

                        fieldworkorder.Save();
                    }
                }
            }

        }

        /// <summary>
        /// Multiline notes are stored when focus leaves the box. Comparing first means leaving the
        /// box unchanged causes no save.
        /// </summary>
        private void textBoxNotes_Validated(object sender, EventArgs e)
        {
            if (!inhibitevents)
            {
                Guid fieldworkorderID = _App.NavigationState.FieldWorkOrderID;
                if (fieldworkorderID != Guid.Empty)
                {
                    CropRecordsClientDB.FieldWorkOrder fieldworkorder = new CropRecordsClientDB.FieldWorkOrder(_App.NavigationState.dbinfo, fieldworkorderID);

                    string notes = this.textBoxNotes.Text;

                    if (fieldworkorder.Notes != notes)
                    {
                        fieldworkorder.Notes = notes;
                        fieldworkorder.Save();
                    }
                }
            }
        }

        /// <summary>
        /// Opens the product dialog for a new product by passing Guid.Empty as the product ID,
        /// together with the order ID, its crop planting ID and its acres. Only an OK result
        /// reloads the order and refreshes the product list.
        /// </summary>
        private void toolStripButtonAddProduct_Click(object sender, EventArgs e)
        {
            Guid fieldworkorderID = _App.NavigationState.FieldWorkOrderID;

            if (fieldworkorderID != Guid.Empty)
            {
                CropRecordsClientDB.FieldWorkOrder fieldworkorder = new CropRecordsClientDB.FieldWorkOrder(_App.NavigationState.dbinfo, fieldworkorderID);

                CropPlanting_AddEdit_SprayWorkOrder_Product_Dialog dialog = new CropPlanting_AddEdit_SprayWorkOrder_Product_Dialog();

                dialog.SetFieldWorkOrderProduct(_App, fieldworkorder.FieldWorkOrderID, Guid.Empty,
                    fieldworkorder.CropPlantingID, fieldworkorder.Acres);

                if (dialog.ShowDialog(_App.MainForm) == DialogResult.OK)
                {
                    // Reload refreshes the order's cached data before the list is rebuilt. The
                    // inhibitevents flag is raised while the list repopulates.
                    inhibitevents = true;
                    fieldworkorder.Reload();

                    RefreshFieldWorkOrderProducts(fieldworkorder);

                    inhibitevents = false;
                }
            }
        }

        /// <summary>
        /// Edits the first selected product. The same dialog gets that product's ID instead of
        /// Guid.Empty, and the list is rebuilt after OK. With no selection, nothing happens.
        /// </summary>
        private void toolStripButtonEditProduct_Click(object sender, EventArgs e)
        {
            if (this.listViewProducts.SelectedItems.Count > 0)
            {
                CropRecordsClientDB.FieldWorkOrderProduct fieldworkorderproduct = (CropRecordsClientDB.FieldWorkOrderProduct)this.listViewProducts.SelectedItems[0].Tag;

                Guid fieldworkorderID = _App.NavigationState.FieldWorkOrderID;

                if (fieldworkorderID != Guid.Empty)
                {
                    CropRecordsClientDB.FieldWorkOrder fieldworkorder = new CropRecordsClientDB.FieldWorkOrder(_App.NavigationState.dbinfo, fieldworkorderID);

                    CropPlanting_AddEdit_SprayWorkOrder_Product_Dialog dialog = new CropPlanting_AddEdit_SprayWorkOrder_Product_Dialog();

                    dialog.SetFieldWorkOrderProduct(_App, fieldworkorder.FieldWorkOrderID, fieldworkorderproduct.FieldWorkOrderProductID,
                        fieldworkorder.CropPlantingID, fieldworkorder.Acres);

                    if (dialog.ShowDialog(_App.MainForm) == DialogResult.OK)
                    {
                        inhibitevents = true;
                        fieldworkorder.Reload();

                        RefreshFieldWorkOrderProducts(fieldworkorder);

                        inhibitevents = false;
                    }
                }
            }
        }

        /// <summary>
        /// Asks for confirmation, deletes the first selected product through its own Delete method,
        /// then rebuilds the list from a freshly loaded order. Answering No leaves everything as it
        /// was.
        /// </summary>
        private void toolStripButtonDeleteProduct_Click(object sender, EventArgs e)
        {
            if (this.listViewProducts.SelectedItems.Count > 0)
            {
                CropRecordsClientDB.FieldWorkOrderProduct fieldworkorderproduct = (CropRecordsClientDB.FieldWorkOrderProduct)this.listViewProducts.SelectedItems[0].Tag;

                if (MessageBox.Show(_App.MainForm, "Are you sure you want to delete this product?", "Confirm Delete?", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    fieldworkorderproduct.Delete();

                    Guid fieldworkorderID = _App.NavigationState.FieldWorkOrderID;

                    if (fieldworkorderID != Guid.Empty)
                    {
                        CropRecordsClientDB.FieldWorkOrder fieldworkorder = new CropRecordsClientDB.FieldWorkOrder(_App.NavigationState.dbinfo, fieldworkorderID);

                        RefreshFieldWorkOrderProducts(fieldworkorder);
                    }
                }
            }
        }

        /// <summary>
        /// Stores acres only when the text parses as a double under the current culture and differs
        /// from the stored value. Text that does not parse, such as "12 ac", saves nothing and is
        /// left in the box as typed.
        /// </summary>
        private void textBoxAcres_Validated(object sender, EventArgs e)
        {
            if (!inhibitevents)
            {
                Guid fieldworkorderID = _App.NavigationState.FieldWorkOrderID;
                if (fieldworkorderID != Guid.Empty)
                {
                    CropRecordsClientDB.FieldWorkOrder fieldworkorder = new CropRecordsClientDB.FieldWorkOrder(_App.NavigationState.dbinfo, fieldworkorderID);

                    double acres = 0.0;
                    if (double.TryParse(textBoxAcres.Text, out acres) && fieldworkorder.Acres != acres)
                    {
                        fieldworkorder.Acres = acres;

                        fieldworkorder.Save();
                    }
                }
            }
        }

        /// <summary>
        /// Spray applications are added on a separate subscreen. Navigation state is saved before
        /// leaving so the app can return to this order.
        /// </summary>
        private void toolStripButtonAddSprayApplication_Click(object sender, EventArgs e)
        {
            _App.SaveNavigationState();

            _App.Display_CropPlanting_View(CropPlanting_View_SubScreenType.NewSprayApplicationMenu.ToString());
        }

        /// <summary>
        /// Double-clicking edits only while the products toolstrip is enabled, so completed orders,
        /// which CheckIfUserHasWriteAccess disables, cannot be edited this way.
        /// </summary>
        private void listViewProducts_DoubleClick(object sender, EventArgs e)
        {
            if (toolStripProducts.Enabled)
            {
                toolStripButtonEditProduct_Click(sender, e);
            }
        }

        private void toolStripButtonEditSprayApplication_Click(object sender, EventArgs e)
        {
            EditSprayApplication_Click();
        }
        /// <summary>
        /// Shared by the Edit button and double-click. It saves navigation state, puts the selected
        /// operation's ID into NavigationState, and shows the EditSprayApplication subscreen. With
        /// no selection it does nothing.
        /// </summary>
        void EditSprayApplication_Click()
        {
            if (this.listViewSprayApplications.SelectedItems.Count > 0)
            {
                CropRecordsClientDB.FieldOperation fieldoperation =
                            (CropRecordsClientDB.FieldOperation)this.listViewSprayApplications.SelectedItems[0].Tag;

                _App.SaveNavigationState();

                _App.NavigationState.FieldOperationID = fieldoperation.FieldOperationID;
                _App.Display_CropPlanting_View(CropPlanting_View_SubScreenType.EditSprayApplication.ToString());
            }
        }
        private void listViewSprayApplications_DoubleClick(object sender, EventArgs e)
        {
            EditSprayApplication_Click();
        }

        /// <summary>
        /// Writes the consultant approval flag when the user toggles it. The inhibitevents check
        /// keeps RefreshSprayWorkOrderApprovals from triggering a save when it sets Checked.
        /// </summary>
        private void checkBoxApprovedByConsultant_CheckedChanged(object sender, EventArgs e)
        {
            if (!inhibitevents)
            {
                Guid fieldworkorderID = _App.NavigationState.FieldWorkOrderID;
                if (fieldworkorderID != Guid.Empty)
                {
                    CropRecordsClientDB.FieldWorkOrder fieldworkorder = new CropRecordsClientDB.FieldWorkOrder(_App.NavigationState.dbinfo, fieldworkorderID);

                    bool approvedbyconsultant = checkBoxApprovedByConsultant.Checked;

                    if (fieldworkorder.ApprovedByConsultant != approvedbyconsultant)
                    {
                        fieldworkorder.ApprovedByConsultant = approvedbyconsultant;

                        fieldworkorder.Save();
                    }
                }
            }
        }

        /// <summary>
        /// Same compare-then-save pattern for the farmer approval flag.
        /// </summary>
        private void checkBoxApprovedByFarmer_CheckedChanged(object sender, EventArgs e)
        {
            if (!inhibitevents)
            {
                Guid fieldworkorderID = _App.NavigationState.FieldWorkOrderID;
                if (fieldworkorderID != Guid.Empty)
                {
                    CropRecordsClientDB.FieldWorkOrder fieldworkorder = new CropRecordsClientDB.FieldWorkOrder(_App.NavigationState.dbinfo, fieldworkorderID);

                    bool approvedbyfarmer = checkBoxApprovedByFarmer.Checked;

                    if (fieldworkorder.ApprovedByFarmer != approvedbyfarmer)
                    {
                        fieldworkorder.ApprovedByFarmer = approvedbyfarmer;

                        fieldworkorder.Save();
                    }
                }
            }
        }

        /// <summary>
        /// Setting cancellation asks for confirmation first; clearing it saves at once. If the user
        /// answers No, nothing is saved and this handler does not uncheck the box again.
        /// </summary>
        private void checkBoxCancelledByConsultant_CheckedChanged(object sender, EventArgs e)
        {
            if (!inhibitevents)
            {
                Guid fieldworkorderID = _App.NavigationState.FieldWorkOrderID;
                if (fieldworkorderID != Guid.Empty)
                {
                    CropRecordsClientDB.FieldWorkOrder fieldworkorder = new CropRecordsClientDB.FieldWorkOrder(_App.NavigationState.dbinfo, fieldworkorderID);

                    bool cancelledbyconsultant = checkBoxCancelledByConsultant.Checked;

                    if (fieldworkorder.CancelledByConsultant != cancelledbyconsultant)
                    {
                        if (cancelledbyconsultant)
                        {
                            if (MessageBox.Show(_App.MainForm, "Are you sure you want to cancel this spray job?", "Confirm Cancellation?", MessageBoxButtons.YesNo) == DialogResult.Yes)
                            {
                                fieldworkorder.CancelledByConsultant = cancelledbyconsultant;

                                fieldworkorder.Save();
                            }
                        }
                        else
                        {
                            fieldworkorder.CancelledByConsultant = cancelledbyconsultant;

                            fieldworkorder.Save();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Farmer cancellation follows the same rules as consultant cancellation: confirm before
        /// setting, save directly when clearing.
        /// </summary>
        private void checkBoxCancelledByFarmer_CheckedChanged(object sender, EventArgs e)
        {
            if (!inhibitevents)
            {
                Guid fieldworkorderID = _App.NavigationState.FieldWorkOrderID;
                if (fieldworkorderID != Guid.Empty)
                {
                    CropRecordsClientDB.FieldWorkOrder fieldworkorder = new CropRecordsClientDB.FieldWorkOrder(_App.NavigationState.dbinfo, fieldworkorderID);

                    bool cancelledbyfarmer = checkBoxCancelledByFarmer.Checked;

                    if (fieldworkorder.CancelledByFarmer != cancelledbyfarmer)
                    {
                        if (cancelledbyfarmer)
                        {
                            if (MessageBox.Show(_App.MainForm, "Are you sure you want to cancel this spray job?", "Confirm Cancellation?", MessageBoxButtons.YesNo) == DialogResult.Yes)
                            {
                                fieldworkorder.CancelledByFarmer = cancelledbyfarmer;

                                fieldworkorder.Save();
                            }
                        }
                        else
                        {
                            fieldworkorder.CancelledByFarmer = cancelledbyfarmer;

                            fieldworkorder.Save();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Maps the order's flags to a SprayJobStatus, lets the user choose a new one in a dialog,
        /// and applies it only if it differs. CompletedWithChanges is tested before Completed, so
        /// it wins when both are set.
        /// </summary>
        private void buttonEditSprayWorkOrderStatus_Click(object sender, EventArgs e)
        {
            var dbinfo = _App.NavigationState.dbinfo;
            Guid fieldworkorderID = _App.NavigationState.FieldWorkOrderID;

            if (fieldworkorderID != Guid.Empty)
            {
                CropRecordsClientDB.FieldWorkOrder fieldworkorder = new CropRecordsClientDB.FieldWorkOrder(_App.NavigationState.dbinfo, fieldworkorderID);

                SprayJobStatus oldstatus = SprayJobStatus.Open;
                if (fieldworkorder.CompletedWithChanges)
                    oldstatus = SprayJobStatus.CompleteWithChanges;
                else if (fieldworkorder.Completed)
                    oldstatus = SprayJobStatus.Complete;

                CropPlanting_SprayJobStatus_Dialog dialog = new CropPlanting_SprayJobStatus_Dialog();
                dialog.SprayJobStatus = oldstatus;

                if (dialog.ShowDialog(_App.MainForm) == DialogResult.OK)
                {
                    if (oldstatus != dialog.SprayJobStatus)
                    {
                        // Both completion choices go through FieldWorkOrder_Manager.SetCompleted.
                        // Reopening clears both completion flags directly and saves.
                        switch (dialog.SprayJobStatus)
                        {
                            case SprayJobStatus.Complete:
                                FieldWorkOrder_Manager.SetCompleted(fieldworkorder);
                                break;
                            case SprayJobStatus.CompleteWithChanges:
                                FieldWorkOrder_Manager.SetCompleted(fieldworkorder);
                                break;
                            case SprayJobStatus.Open:
                                fieldworkorder.Completed = false;
                                fieldworkorder.CompletedWithChanges = false;
                                fieldworkorder.Save();
                                break;
                        }
                    }
                    // Runs after any OK, changed or not, so the status text, colour, lock state
                    // and Add button are rebuilt from the database.
                    RefreshData();
                }
            }
        }

        /// <summary>
        /// Edit needs only a selection. Delete also needs
        /// FieldOperation_Manager.DeleteableByFarmContact to allow the first selected operation for
        /// the current farm contact.
        /// </summary>
        private void listViewSprayApplications_SelectedIndexChanged(object sender, EventArgs e)
        {
            bool have_selection = false;
            bool deleteable = false;
            if (this.listViewSprayApplications.SelectedItems.Count > 0)
            {
                deleteable = FieldOperation_Manager.DeleteableByFarmContact(
                    (FieldOperation)this.listViewSprayApplications.SelectedItems[0].Tag,
                    _App.NavigationState.FarmContactID);
                have_selection = true;
            }
            toolStripButtonDeleteSprayApplication.Enabled = deleteable;

            toolStripButtonEditSprayApplication.Enabled = have_selection;
        }

        /// <summary>
        /// Deletes the first selected operation through FieldOperation_Manager.DeleteByFarmContact
        /// for the current farm contact. On success the whole screen is refreshed. When it returns
        /// false, a warning is shown and the list is left as it was.
        /// </summary>
        private void toolStripButtonDeleteSprayApplication_Click(object sender, EventArgs e)
        {
            if (this.listViewSprayApplications.SelectedItems.Count > 0)
            {
                CropRecordsClientDB.FieldOperation fieldoperation =
                    (CropRecordsClientDB.FieldOperation)this.listViewSprayApplications.SelectedItems[0].Tag;

                Guid farmcontactID = _App.NavigationState.FarmContactID;

                if (FieldOperation_Manager.DeleteByFarmContact(fieldoperation, farmcontactID))
                {
                    RefreshData();
                }
                else
                {
                    MessageBox.Show(_App.MainForm, "Could not delete spray operation", "Warning", MessageBoxButtons.OK);
                }
            }
        }

        private void toolStripButton2_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Stores the priority text when the combo loses focus. The change is saved through the
        /// order's FieldWorkOrderPriority object, not through the order's own Save.
        /// </summary>
        private void comboBoxPriority_Validated(object sender, EventArgs e)
        {
            if (!inhibitevents)
            {
                Guid fieldworkorderID = _App.NavigationState.FieldWorkOrderID;
                if (fieldworkorderID != Guid.Empty)
                {
                    CropRecordsClientDB.FieldWorkOrder fieldworkorder = new CropRecordsClientDB.FieldWorkOrder(_App.NavigationState.dbinfo, fieldworkorderID);

                    string priority = comboBoxPriority.Text;

                    if (fieldworkorder.PriorityString != priority)
                    {
                        fieldworkorder.PriorityString = priority;
                        fieldworkorder.FieldWorkOrderPriority.Save();
                    }
                }
            }

        }

        /// <summary>
        /// Enables the product buttons from the current selection. Up is off when the first row is
        /// selected and Down is off when the last row is. Example: with three rows and only row 0
        /// selected, Edit, Delete and Down are on and Up is off. Selecting rows 0 and 2 together
        /// turns off both Up and Down.
        /// </summary>
        private void listViewProducts_SelectedIndexChanged(object sender, EventArgs e)
        {
            bool haveselection = listViewProducts.SelectedItems.Count > 0;

            bool isfirstitemselected = false;
            if (listViewProducts.Items.Count > 0)
            {
                isfirstitemselected = listViewProducts.Items[0].Selected;
            }
            bool islastitemselected = false;
            if (listViewProducts.Items.Count > 0)
            {
                islastitemselected = listViewProducts.Items[listViewProducts.Items.Count - 1].Selected;
            }
            toolStripButtonEditProduct.Enabled = haveselection;
            toolStripButtonDeleteProduct.Enabled = haveselection;
            toolStripButtonMoveProductUp.Enabled = haveselection && !isfirstitemselected;
            toolStripButtonMoveProductDown.Enabled = haveselection && !islastitemselected;
        }

        /// <summary>
        /// Moves each selected product one place up by swapping SortOrder values with the row above
        /// and saving both products. Selections are handled top to bottom. Example: A(10), B(20),
        /// C(30) with B and C selected first becomes B(10), A(20), C(30), then B(10), C(20), A(30).
        /// </summary>
        private void toolStripButtonMoveProductUp_Click(object sender, EventArgs e)
        {
            List<FieldWorkOrderProduct> selectedproducts = new List<FieldWorkOrderProduct>();
            if (this.listViewProducts.SelectedItems.Count > 0)
            {
                foreach (var selection in this.listViewProducts.SelectedItems)
                {
                    FieldWorkOrderProduct selectedfieldworkorderproduct = (FieldWorkOrderProduct)((ListViewItem)selection).Tag;
                    selectedproducts.Add(selectedfieldworkorderproduct);
                }
            }

            foreach (var selectedproduct in selectedproducts)
            {
                ListViewItem previousitem = null;
                foreach (ListViewItem item in listViewProducts.Items)
                {
                    FieldWorkOrderProduct fieldworkorderproduct = (FieldWorkOrderProduct)item.Tag;

                    // Products are matched by FieldWorkOrderProductID, not by reference, to find
                    // the selected product's current row.
                    if (fieldworkorderproduct.FieldWorkOrderProductID == selectedproduct.FieldWorkOrderProductID)
                    {
                        if (previousitem == null)
                        {
                            // The top row has no row above it, so it stays in place.
                            break;
                        }
                        else
                        {
                            FieldWorkOrderProduct previousfieldworkorderproduct = (FieldWorkOrderProduct)previousitem.Tag;
                            //  Swap sort order
                            long newsortorder = previousfieldworkorderproduct.SortOrder;
                            previousfieldworkorderproduct.SortOrder = fieldworkorderproduct.SortOrder;
                            previousfieldworkorderproduct.Save();

                            fieldworkorderproduct.SortOrder = newsortorder;
                            fieldworkorderproduct.Save();

                            // Removing the item does not change previousitem's index because it
                            // sits above, so inserting at that index puts the item directly before
                            // it. The break that follows stops the enumeration right after the
                            // collection changes.
                            this.listViewProducts.Items.Remove(item);
                            this.listViewProducts.Items.Insert(previousitem.Index, item);
                        }
                        break;
                    }
                    previousitem = item;
                }
            }
        }

        /// <summary>
        /// Mirror of Move Up, swapping with the row below. The selection is reversed so lower rows
        /// move first. Example: A, B, C with A and B selected gives A, C, B, then C, A, B, with no
        /// selected row jumping over another.
        /// </summary>
        private void toolStripButtonMoveProductDown_Click(object sender, EventArgs e)
        {
            List<FieldWorkOrderProduct> selectedproducts = new List<FieldWorkOrderProduct>();
            if (this.listViewProducts.SelectedItems.Count > 0)
            {
                foreach (var selection in this.listViewProducts.SelectedItems)
                {
                    FieldWorkOrderProduct selectedfieldworkorderproduct = (FieldWorkOrderProduct)((ListViewItem)selection).Tag;
                    selectedproducts.Add(selectedfieldworkorderproduct);
                }
            }
            // Without the reversal, moving the upper of two adjacent selections first would swap
            // it with the other selected row.
            selectedproducts.Reverse();

            foreach (var selectedproduct in selectedproducts)
            {
                foreach (ListViewItem item in this.listViewProducts.Items)
                {
                    FieldWorkOrderProduct fieldworkorderproduct = (FieldWorkOrderProduct)item.Tag;

                    if (fieldworkorderproduct.FieldWorkOrderProductID == selectedproduct.FieldWorkOrderProductID)
                    {

                        ListViewItem nextitem = null;
                        if (item.Index < listViewProducts.Items.Count - 1)
                        {
                            nextitem = this.listViewProducts.Items[item.Index + 1];
                        }

                        if (nextitem == null)
                        {
                            break;
                        }
                        else
                        {
                            FieldWorkOrderProduct nextfieldworkorderproduct = (FieldWorkOrderProduct)nextitem.Tag;

                            //  Swap sort order
                            long newsortorder = nextfieldworkorderproduct.SortOrder;
                            nextfieldworkorderproduct.SortOrder = fieldworkorderproduct.SortOrder;
                            nextfieldworkorderproduct.Save();

                            fieldworkorderproduct.SortOrder = newsortorder;
                            fieldworkorderproduct.Save();

                            this.listViewProducts.Items.Remove(item);
                            // After Remove, nextitem's index drops by one, so Index + 1 puts the
                            // item right after it. Example: item at 0 and next at 1; after removal
                            // next is at 0, and the item is inserted at 1.
                            this.listViewProducts.Items.Insert(nextitem.Index + 1, item);
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the mix menu each time the Add Mix button is clicked. The drop-down therefore
        /// lists the mixes that match the order's crops at that moment.
        /// </summary>
        private void toolStripButtonAddMix_Click(object sender, EventArgs e)
        {
            GetMixes();
        }

        /// <summary>
        /// Opens the company's product-mix editor. Its view model is resolved from the current
        /// user's service provider, given the app and company, and shown in an 800 by 600 resizable
        /// WPF tabbed window without a tab close button.
        /// </summary>
        private void editMixesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var company = _App.NavigationState.ClientDeviceUser.Contact.Company;

            var viewModel = _App.NavigationState.ClientDeviceUser.CurrentUser.ServiceProvider.GetRequiredService<CompanyProductMixes_View_ViewModel>();
            viewModel.SetApp(_App, company);
            viewModel.ShowTabCloseButton = false;

            _App.DisplayWPFTabbedWindow(true, "Edit Mixes", System.Windows.ResizeMode.CanResizeWithGrip, viewModel, 800, 600, null, null, null, false, null, false);
        }
        /// <summary>
        /// Rebuilds the mix items under Add Mix. Everything after the first entry, the fixed "Edit
        /// Mixes" item, is removed first. Mixes are then listed for each distinct crop among the
        /// planting's varieties that exist in the database.
        /// </summary>
        void GetMixes()
        {
            while (toolStripButtonAddMix.DropDownItems.Count > 1)
            {
                toolStripButtonAddMix.DropDownItems.RemoveAt(toolStripButtonAddMix.DropDownItems.Count - 1);
            }

            CropRecordsClientDB.DBInfo dbinfo = _App.NavigationState.dbinfo;
            Guid fieldworkorderID = _App.NavigationState.FieldWorkOrderID;

            if (fieldworkorderID != Guid.Empty)
            {
                FieldWorkOrder fieldworkorder = new CropRecordsClientDB.FieldWorkOrder(dbinfo, fieldworkorderID);

                CropRecordsClientDB.CropPlanting cropplanting = fieldworkorder.CropPlanting;

                var allcropplantingva = CropRecordsClientDB.CropPlantingManager.Varieties(cropplanting);


                List<Crop> crops = new List<Crop>();
                foreach (CropPlantingVariety cropplantingvarietie in allcropplantingva)
                {
                    CropVariety cropvariety = cropplantingvarietie.CropVariety;
                    if (cropvariety.ExistsInDatabase)
                    {
                        Crop thecrop = cropvariety.Crop;

                        // Several varieties can share a crop, so crops are de-duplicated by CropID
                        // to avoid listing the same mixes twice.
                        if (!crops.Any(t => t.CropID == thecrop.CropID))
                        {
                            crops.Add(thecrop);
                        }
                    }
                }

                foreach (var crop in crops)
                {
                    foreach (var mix in CropRecordsClientDB.Company_Manager.CompanyProductMixesForCrop(_App.NavigationState.ClientDeviceUser.Contact.Company, crop))
                    {
                        // The crop name is prefixed only when more than one crop is involved.
                        // Example: with two crops a line reads "Crop - Mix products", and with one
                        // crop just "Mix products".
                        string mixdescription = (crops.Count > 1 ?
                            crop.CropName + " - " + mix.Description + " " + ProductMix_Manager.ProductsString(mix) :
                            mix.Description + " " + ProductMix_Manager.ProductsString(mix));

                        ToolStripMenuItem item = new ToolStripMenuItem();
                        item.Text = mixdescription;
                        item.Tag = mix;
                        // Each generated item holds its ProductMix in Tag and routes clicks to
                        // Item_Click.
                        item.Click += new System.EventHandler(this.Item_Click);
                        toolStripButtonAddMix.DropDownItems.Add(item);
                    }
                }
            }
        }
        /// <summary>
        /// Adds every product of the clicked mix to the order as a new FieldWorkOrderProduct. Each
        /// product's totals are calculated from the order's acres before saving, and then the
        /// product list is reloaded. Clicks whose Tag is not a ProductMix do nothing.
        /// </summary>
        private void Item_Click(System.Object sender, System.EventArgs e)
        {
            if (sender is ToolStripItem)
            {
                var toolstripitem = (ToolStripItem)sender;
                if (toolstripitem.Tag is ProductMix)
                {
                    var productmix = (ProductMix)toolstripitem.Tag;

                    Guid fieldworkorderID = _App.NavigationState.FieldWorkOrderID;

                    if (fieldworkorderID != Guid.Empty)
                    {
                        FieldWorkOrder fieldworkorder = new CropRecordsClientDB.FieldWorkOrder(_App.NavigationState.dbinfo, fieldworkorderID);

                        //  Convert the ProductMix to the FieldWorkOrderProduct.
                        long sortorder = DateTime.UtcNow.Ticks;
                        // Sort orders start at the current UTC tick count and go up by one per
                        // product, so the mix's products keep their mix order relative to one
                        // another.
                        foreach (var productmixproduct in ProductMix_Manager.ProductMixProducts(productmix))
                        {
                            FieldWorkOrderProduct fieldworkorderproduct = new FieldWorkOrderProduct(
                                _App.NavigationState.dbinfo)
                            {
                                FieldWorkOrderID = fieldworkorderID,
                                HerbicideID = productmixproduct.HerbicideID,
                                HerbicideName = productmixproduct.HerbicideName,
                                Rate = productmixproduct.Rate,
                                RateType = productmixproduct.RateType,
                                Notes = productmixproduct.Notes,
                                SortOrder = sortorder,
                                HoursRainFast = productmixproduct.HoursRainFast,
                                HerbicideGroup = productmixproduct.HerbicideGroup
                            };

                            // Totals have to be computed before Save. They depend on the order's
                            // acres as they are at the moment the mix is added.
                            fieldworkorderproduct.CalculateTotals(fieldworkorder.Acres);

                            fieldworkorderproduct.Save();

                            sortorder = sortorder + 1;
                        }

                        inhibitevents = true;
                        fieldworkorder.Reload();

                        RefreshFieldWorkOrderProducts(fieldworkorder);

                        inhibitevents = false;
                    }
                }
            }
        }

        /// <summary>
        /// Debug-only button, visible only when GlobalFlags.IsDebug() is true. It passes the order
        /// loaded by the last RefreshData, not a fresh copy, to the WPF viewer.
        /// </summary>
        private void buttonDisplayWPF_Click(object sender, EventArgs e)
        {
            _App.Display_FieldWorkOrderViewerWPF_View(_App.NavigationState.ClientDeviceUser, fieldworkorder);
        }
    }
}
