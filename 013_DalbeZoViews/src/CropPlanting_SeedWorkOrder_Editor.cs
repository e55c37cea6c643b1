/*
 * Edits one seeding work order (a FieldWorkOrder), chosen by the work order ID in the app's
 * navigation state. It fills text boxes, approval checkboxes, a status label and several list
 * views from the database, then writes each edit straight back. RefreshData is the central loader:
 * SetAPP calls it first, and handlers call it again after changes that touch more than one
 * section. Most change handlers re-read the work order by ID, compare the new value with the
 * stored one and call Save only when they differ. The inhibitevents flag is raised while controls
 * are filled from code, so the events this raises do not write anything back. Buttons that leave
 * this screen save the navigation state and then ask _App to show another subscreen.
 */
using CropRecordsClientDB;
using CropRecordsCore;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;
using ElreRa.Models;

namespace DalbeZo.Views
{
    public partial class CropPlanting_SeedWorkOrder_Editor : CropPlanting_UserControl
    {
        /// <summary>
        /// Supplied by SetAPP. Every handler reads it for the navigation state (database info, the
        /// crop planting, work order and farm contact IDs, the current user) and for the main form
        /// that owns dialogs. It stays null until SetAPP runs.
        /// </summary>
        private CropRecordsApp _App;
        /// <summary>
        /// Holds the window type that RefreshFieldWorkOrderWindows last showed. It starts as
        /// DateRange until a work order is loaded.
        /// </summary>
        private FieldWorkOrderWindowType seedwindowtype = FieldWorkOrderWindowType.DateRange;
        /// <summary>
        /// Set to true while controls are filled from code. Every handler that persists a value
        /// checks it first, so setting Checked, Text or Value2 programmatically does not cause a
        /// save or re-entry.
        /// </summary>
        private bool inhibitevents = false;
        /// <summary>
        /// Cached work order, set only by RefreshData when the navigation state holds a non-empty
        /// work order ID. The VR delete/remove, add-existing, date-created and WPF handlers use
        /// this copy instead of re-reading by ID. Before changing it they call Reload.
        /// </summary>
        private FieldWorkOrder _SelectedFieldWorkOrder;
        /// <summary>
        /// Farm contact of the current navigation state, reloaded by each RefreshData. Its
        /// IsConsultant and IsFarmer flags decide which approval checkboxes can be changed.
        /// </summary>
        private FarmContact _FarmContact;
        /// <summary>
        /// Copied from NavigationState.VREnabled on each RefreshData. It gates the variable-rate
        /// add, delete and add-existing buttons, and the double-click path that the VR edit button
        /// also uses.
        /// </summary>
        private bool vrEnabled;

        /// <summary>
        /// Only builds the controls. No data is loaded until SetAPP supplies the app.
        /// </summary>
        public CropPlanting_SeedWorkOrder_Editor()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Entry point from the host. It stores the app, loads the current work order into every
        /// control, and shows the WPF button only when GlobalFlags.IsDebug returns true. It must
        /// run before any event handler fires, because all of them dereference _App.
        /// </summary>
        public override void SetAPP(CropRecordsApp App)
        {
            _App = App;

            RefreshData();

            this.buttonDisplayWPF.Visible = GlobalFlags.IsDebug();
        }
        /// <summary>
        /// Saves the navigation state, then returns to the Seeding subscreen of the crop planting
        /// view. It returns true in every case.
        /// </summary>
        public override bool UpButtonPressed()
        {
            _App.SaveNavigationState();
            _App.Display_CropPlanting_View(CropPlanting_View_SubScreenType.Seeding.ToString());
            return true;
        }
        /// <summary>
        /// Reloads the whole screen from the database. It disables the three field operation
        /// buttons, then, when a work order ID is present, fills the header fields, each list, the
        /// approvals and the read-only state, and sets the status label. Add is re-enabled only for
        /// an open job. With an empty ID the status reads "Unknown", and the other controls keep
        /// whatever they already showed. The notes list and VR buttons are set in both cases.
        /// </summary>
        public override void RefreshData()
        {
            vrEnabled = _App.NavigationState.VREnabled;
            // Stays raised for the whole reload, so filling the checkboxes, date pickers and
            // window combo does not trigger their save handlers. It is cleared at the end of the
            // method.
            inhibitevents = true;

            var dbinfo = _App.NavigationState.dbinfo;

            Guid cropplantingid = _App.NavigationState.CropPlantingID;
            ClientDeviceUser user = _App.NavigationState.ClientDeviceUser;

            var cp = new CropRecordsClientDB.CropPlanting(_App.NavigationState.dbinfo, cropplantingid);
            _FarmContact = new FarmContact(dbinfo, _App.NavigationState.FarmContactID);

            // Edit and Delete are re-enabled only by listViewFieldOperations_SelectedIndexChanged
            // once a row is selected. Add is re-enabled below only when the work order is neither
            // Completed nor CompletedWithChanges.
            toolStripButtonDeleteFieldOperation.Enabled = false;
            toolStripButtonEditFieldOperation.Enabled = false;
            toolStripButtonAddFieldOperation.Enabled = false;

            Guid fieldworkorderID = _App.NavigationState.FieldWorkOrderID;
            if (fieldworkorderID != Guid.Empty)
            {
                FieldWorkOrder fieldworkorder = new FieldWorkOrder(dbinfo, fieldworkorderID);
                _SelectedFieldWorkOrder = fieldworkorder;
                textBoxCreatedBy.Text = fieldworkorder.FarmContact.Contact.FullName;
                // The local work order date is shown as its long date string and its long time
                // string, joined by a single space. buttonEditDateCreated_Click builds the same
                // text after a change.
                textBoxDateCreated.Text = fieldworkorder.WorkOrderDateLocal.ToLongDateString() + " " + fieldworkorder.WorkOrderDateLocal.ToLongTimeString();
                textBoxDescription.Text = fieldworkorder.Description;
                textBoxNotes.Text = fieldworkorder.Notes;
                textBoxAcres.Text = fieldworkorder.Acres.ToString();
                comboBoxWindowDetails.Text = fieldworkorder.Window;
                // Sets the combo Text and the picker values, which can fire their change handlers.
                // inhibitevents, already true here, keeps those handlers from saving.
                RefreshFieldWorkOrderWindows(fieldworkorder);
                RefreshFieldWorkOrderSeedRates(fieldworkorder);
                RefreshFieldWorkOrderOperations(fieldworkorder);
                RefreshSeedWorkFertilizersWithSeed(fieldworkorder);
                RefreshSeedWorkOrderFertilizersBlend(fieldworkorder);
                RefreshVariableRatePrescriptions(fieldworkorder);
                RefreshFieldWorkOrderApprovals(fieldworkorder);
                // Applies the same completion test as the status block below and turns the editors
                // read-only or the toolstrips off for a finished job.
                CheckIfUserHasWriteAccess(fieldworkorder);
                bool enableedit = true;
                // Completed is tested before CompletedWithChanges, so a record with both flags set
                // shows "Completed". buttonEditFieldWorkOrderStatus_Click tests the two flags in
                // the opposite order.
                if (fieldworkorder.Completed == true)
                {
                    labelWorkOrderStatus.Text = "Completed";
                    labelWorkOrderStatus.ForeColor = Color.DarkGreen;
                    enableedit = false;
                } else if (fieldworkorder.CompletedWithChanges == true)
                {
                    labelWorkOrderStatus.Text = "Completed With Changes";
                    labelWorkOrderStatus.ForeColor = Color.DarkGreen;
                    enableedit = false;
                } else
                {
                    labelWorkOrderStatus.Text = "Open";
                    labelWorkOrderStatus.ForeColor = Color.Black;
                }
                toolStripButtonAddFieldOperation.Enabled = enableedit;

                // Rebuilds the window-details suggestions from
                // FieldWorkOrder_Manager.WindowDetailsHistory for the current farm contact.
                // Clearing first keeps repeated refreshes from adding the same entries again.
                comboBoxWindowDetails.Items.Clear();
                foreach (string s in FieldWorkOrder_Manager.WindowDetailsHistory(fieldworkorder.DBInfo, _App.NavigationState.FarmContactID))
                {
                    comboBoxWindowDetails.Items.Add(s);
                }
            } else
            {
                labelWorkOrderStatus.Text = "Unknown";
                labelWorkOrderStatus.ForeColor = Color.Black;
            }

            // The notes list is bound to the work order ID even when that ID is empty, with an
            // empty string and the current user.
            notes_DetailsList1.SetAPP(_App, CropRecordsPCL.Models.NoteType.FieldWorkOrderNote, fieldworkorderID, "", user);

            // The VR edit button is not toggled here. Its handler goes through
            // listViewVariableRatePrescriptions_DoubleClick, which checks vrEnabled itself.
            toolStripButtonAddVariableRatePrescription.Enabled = vrEnabled;
            toolStripButtonDeleteVariableRatePrescription.Enabled = vrEnabled;
            toolStripButtonAddExisting.Enabled = vrEnabled;

            inhibitevents = false;
        }
        /// <summary>
        /// Shows the four approval and cancellation flags and enables them by role. The consultant
        /// row is editable only for consultants, the farmer row for farmers or consultants. For
        /// example, a consultant who is not a farmer can tick all four, a farmer-only contact only
        /// the farmer row, and a contact that is neither sees all four disabled. Callers run it
        /// under inhibitevents, so setting Checked does not save.
        /// </summary>
        private void RefreshFieldWorkOrderApprovals(FieldWorkOrder fieldworkorder)
        {
            bool consultant = false;
            bool farmer = false;
            consultant = _FarmContact.IsConsultant;
            farmer = _FarmContact.IsFarmer;

            checkBoxApprovedByConsultant.Checked = fieldworkorder.ApprovedByConsultant;
            checkBoxApprovedByFarmer.Checked = fieldworkorder.ApprovedByFarmer;
            checkBoxCancelledByConsultant.Checked = fieldworkorder.CancelledByConsultant;
            checkBoxCancelledByFarmer.Checked = fieldworkorder.CancelledByFarmer;

            checkBoxApprovedByConsultant.Enabled = consultant;
            checkBoxCancelledByConsultant.Enabled = consultant;

            checkBoxApprovedByFarmer.Enabled = farmer || consultant;
            checkBoxCancelledByFarmer.Enabled = farmer || consultant;
        }
        /// <summary>
        /// Read-only state depends only on Completed or CompletedWithChanges; nothing about the
        /// user is consulted. The approval checkboxes and the VR and field operation toolstrips are
        /// not affected here.
        /// </summary>
        private void CheckIfUserHasWriteAccess(FieldWorkOrder fieldworkorder)
        {
            bool okedit = true;
            if (fieldworkorder.Completed || fieldworkorder.CompletedWithChanges)
            {
                okedit = false;
            } 
            textBoxDescription.ReadOnly = !okedit;
            textBoxAcres.ReadOnly = !okedit;
            textBoxNotes.ReadOnly = !okedit;
            comboBoxSeedingWindowType.ReadOnly = !okedit;
            dateTimePickerWindowStart.ReadOnly = !okedit;
            dateTimePickerWindowEnd.ReadOnly = !okedit;
            comboBoxWindowDetails.ReadOnly = !okedit;
            // Turning off a whole toolstrip also blocks the matching list's double-click edit,
            // because those handlers check the strip's Enabled before calling the edit handler.
            toolStripRates.Enabled = okedit;
            toolStripFertilizers.Enabled = okedit;
            toolStripBlends.Enabled = okedit;
            buttonEditDateCreated.Enabled = okedit;
        }
        /// <summary>
        /// Rebuilds the seed-rate list with five columns: crop and variety, rate, rate unit, total
        /// required and its unit, matching the designer's headers. Each row's Tag holds its
        /// FieldWorkOrderSeedRate, which the edit and delete handlers cast back from the first
        /// selected row.
        /// </summary>
        private void RefreshFieldWorkOrderSeedRates(FieldWorkOrder fieldworkorder)
        {
            listViewFieldWorkOrderSeedRates.Items.Clear();

            List<FieldWorkOrderSeedRate> fieldworkorderseedrates = FieldWorkOrder_Manager.FieldWorkOrderSeedRates(fieldworkorder);
            foreach (FieldWorkOrderSeedRate fieldworkorderseedrate in fieldworkorderseedrates)
            {
                ListViewItem lvi = new ListViewItem(fieldworkorderseedrate.CropAndVarietyString);
                lvi.Tag = fieldworkorderseedrate;
                lvi.SubItems.Add(new ListViewItem.ListViewSubItem(lvi, fieldworkorderseedrate.Rate.ToString()));
                lvi.SubItems.Add(new ListViewItem.ListViewSubItem(lvi, fieldworkorderseedrate.RateUnit));
                lvi.SubItems.Add(new ListViewItem.ListViewSubItem(lvi, fieldworkorderseedrate.TotalRequired.ToString()));
                lvi.SubItems.Add(new ListViewItem.ListViewSubItem(lvi, fieldworkorderseedrate.TotalRequiredUnit));
                listViewFieldWorkOrderSeedRates.Items.Add(lvi);
            }

            // Grows or shrinks the list to its row count, so the auto-sized table row moves the
            // sections below it.
            ResizeListViewToFit(listViewFieldWorkOrderSeedRates);
        }
        /// <summary>
        /// Each row shows the operation's end timestamp as a local short date, the literal text
        /// "Status", the operator's full name and the acres. Its Tag holds the FieldOperation that
        /// the edit, delete and selection handlers read back.
        /// </summary>
        private void RefreshFieldWorkOrderOperations(FieldWorkOrder fieldworkorder)
        {
            listViewFieldOperations.Items.Clear();

            List<FieldOperation> fieldoperations = FieldWorkOrder_Manager.FieldOperations(fieldworkorder);
            foreach(FieldOperation fieldoperation in fieldoperations)
            {
                ListViewItem lvi;
                DateTime enddate = fieldoperation.EndTimeStamp;
                enddate = enddate.ToLocalTime();
                lvi = new ListViewItem(enddate.ToShortDateString());
                lvi.Tag = fieldoperation;
                lvi.SubItems.Add(new ListViewItem.ListViewSubItem(lvi, "Status"));
                lvi.SubItems.Add(new ListViewItem.ListViewSubItem(lvi, fieldoperation.FarmContact.Contact.FullName));
                lvi.SubItems.Add(new ListViewItem.ListViewSubItem(lvi, fieldoperation.Acres.ToString()));
                listViewFieldOperations.Items.Add(lvi);            
            }

            ResizeListViewToFit(listViewFieldOperations);
        }
        /// <summary>
        /// Each row shows the prescription date converted to a local short date and the creator's
        /// full name. Its Tag holds the VariableRatePrescription that the double-click and delete
        /// handlers read back.
        /// </summary>
        private void RefreshVariableRatePrescriptions(FieldWorkOrder fieldworkorder)
        {
            listViewVariableRatePrescriptions.Items.Clear();

            List<VariableRatePrescription> vrps = FieldWorkOrder_Manager.VariableRatePrescriptions(fieldworkorder);
            foreach (VariableRatePrescription vrp in vrps)
            {
                ListViewItem lvi;
                DateTime enddate = vrp.PrescriptionDate;
                enddate = enddate.ToLocalTime();
                lvi = new ListViewItem(enddate.ToShortDateString());
                lvi.Tag = vrp;
                lvi.SubItems.Add(new ListViewItem.ListViewSubItem(lvi, vrp.FarmContact.Contact.FullName));
                listViewVariableRatePrescriptions.Items.Add(lvi);
            }

            ResizeListViewToFit(listViewVariableRatePrescriptions);
        }
        /// <summary>
        /// Sets the list's height so every row shows without scrolling: header offset, plus row
        /// count times row height, plus a 10-pixel margin. With rows, the offset and height come
        /// from the first item's rectangle; an empty list uses 25 and 16, giving 25 + 0 + 10 = 35.
        /// Example: first item at top 25, 17 pixels high, 4 items gives 25 + 68 + 10 = 103.
        /// </summary>
        private void ResizeListViewToFit(ListView listview)
        {
            int itemcount = listview.Items.Count;
            int t = 25;
            int h = 16;
            if (listview.Items.Count > 0)
            {
                h = listview.GetItemRect(0).Height;
                t = listview.GetItemRect(0).Top;
            }
            int numheight = t + (itemcount * h) + 10;

            listview.Height = numheight;
        }
        /// <summary>
        /// Loads the window type and dates and shows only the pickers and labels that the type
        /// uses. Ready hides both, BeforeEndDate shows only the end, AfterStartDate only the start,
        /// and DateRange shows both. Stored times are converted to local before being put into
        /// Value2, and the save handlers convert back to UTC. Setting the combo Text and the picker
        /// values here can fire their handlers, so callers raise inhibitevents first.
        /// </summary>
        private void RefreshFieldWorkOrderWindows(FieldWorkOrder fieldWorkOrder)
        {
            seedwindowtype = fieldWorkOrder.FieldWorkOrderWindowType;
            dateTimePickerWindowStart.Value2 = fieldWorkOrder.WindowStart.ToLocalTime();
            dateTimePickerWindowEnd.Value2 = fieldWorkOrder.WindowEnd.ToLocalTime();

            switch (seedwindowtype)
            {
                // Unknown shows the same pickers and combo text as DateRange, so it is
                // displayed as "Date Range".
                case FieldWorkOrderWindowType.Unknown:
                    dateTimePickerWindowStart.Visible = true;
                    dateTimePickerWindowEnd.Visible = true;
                    labelWindowStart.Visible = true;
                    labelWindowEnd.Visible = true;
                    comboBoxSeedingWindowType.Text = "Date Range";
                    break;
                case FieldWorkOrderWindowType.Ready:
                    dateTimePickerWindowStart.Visible = false;
                    dateTimePickerWindowEnd.Visible = false;
                    labelWindowStart.Visible = false;
                    labelWindowEnd.Visible = false;
                    comboBoxSeedingWindowType.Text = "Ready";
                    break;
                case FieldWorkOrderWindowType.BeforeEndDate:
                    dateTimePickerWindowStart.Visible = false;
                    dateTimePickerWindowEnd.Visible = true;
                    labelWindowStart.Visible = false;
                    labelWindowEnd.Visible = true;
                    comboBoxSeedingWindowType.Text = "Before End Date";
                    break;
                case FieldWorkOrderWindowType.AfterStartDate:
                    dateTimePickerWindowStart.Visible = true;
                    dateTimePickerWindowEnd.Visible = false;
                    labelWindowStart.Visible = true;
                    labelWindowEnd.Visible = false;
                    comboBoxSeedingWindowType.Text = "After Start Date";
                    break;
                case FieldWorkOrderWindowType.DateRange:
                    dateTimePickerWindowStart.Visible = true;
                    dateTimePickerWindowEnd.Visible = true;
                    labelWindowStart.Visible = true;
                    labelWindowEnd.Visible = true;
                    comboBoxSeedingWindowType.Text = "Date Range";
                    break;
                // Any other enum value leaves the visibility and the combo text as they were.
                default:
                    break;

            }
        }
        /// <summary>
        /// Rebuilds the with-seed fertilizer list: fertilizer name, then rate and total quantity,
        /// each followed by a space and its unit. For example, rate 50 with unit text U shows "50
        /// U". Each row's Tag holds its FieldWorkOrderFertilizer.
        /// </summary>
        private void RefreshSeedWorkFertilizersWithSeed(FieldWorkOrder fieldworkorder)
        {
            listViewFertilizerWithSeed.Items.Clear();

            List<FieldWorkOrderFertilizer> fwofs = FieldWorkOrder_Manager.FieldWorkOrderFertilizers(fieldworkorder);
            foreach (FieldWorkOrderFertilizer fwrl in fwofs)
            {
                ListViewItem lvi = new ListViewItem(fwrl.Fertilizer.FertilizerName);
                lvi.Tag = fwrl;
                lvi.SubItems.Add(new ListViewItem.ListViewSubItem(lvi, fwrl.Rate.ToString() + " " + fwrl.RateUnit));
                lvi.SubItems.Add(new ListViewItem.ListViewSubItem(lvi, fwrl.TotalQuantityOfProduct.ToString() + " " + fwrl.TotalQuantityUnit));
                listViewFertilizerWithSeed.Items.Add(lvi);
            }
            ResizeListViewToFit(listViewFertilizerWithSeed);
        }
        /// <summary>
        /// Same layout as the with-seed list, but the first column is the blend's description and
        /// each Tag holds a FieldWorkOrderBlend.
        /// </summary>
        private void RefreshSeedWorkOrderFertilizersBlend(FieldWorkOrder fieldworkorder)
        {
            listViewFertilizerBlend.Items.Clear();

            List<FieldWorkOrderBlend> blends = FieldWorkOrder_Manager.FieldWorkOrderBlends(fieldworkorder);
            foreach (FieldWorkOrderBlend blend in blends)
            {
                ListViewItem lvi = new ListViewItem(blend.Blend.Description);
                lvi.Tag = blend;
                lvi.SubItems.Add(new ListViewItem.ListViewSubItem(lvi, blend.Rate.ToString() + " " + blend.RateUnit));
                lvi.SubItems.Add(new ListViewItem.ListViewSubItem(lvi, blend.TotalQuantityOfProduct.ToString() + " " + blend.TotalQuantityUnit));
                listViewFertilizerBlend.Items.Add(lvi);
            }
            ResizeListViewToFit(listViewFertilizerBlend);
        }
        private void panel1_Paint(object sender, PaintEventArgs e)
        {

        }
        /// <summary>
        /// Same height arithmetic as ResizeListViewToFit, fixed to the seed-rate list.
        /// </summary>
        private void ResizelistViewFieldWorkOrderSeedRates()
        {
            int itemcount = listViewFieldWorkOrderSeedRates.Items.Count;
            int t = 25;
            int h = 16;
            if (listViewFieldWorkOrderSeedRates.Items.Count > 0)
            {
                h = listViewFieldWorkOrderSeedRates.GetItemRect(0).Height;
                t = listViewFieldWorkOrderSeedRates.GetItemRect(0).Top;
            }
            int numheight = t + (itemcount * h) + 10;

            listViewFieldWorkOrderSeedRates.Height = numheight;
        }
        /// <summary>
        /// Maps the chosen text back to a FieldWorkOrderWindowType and passes it to SetWindowType.
        /// It saves only when SetWindowType reports a change, then redraws the window controls from
        /// that same object. The work order ID is taken from the navigation state without an empty
        /// check.
        /// </summary>
        private void comboBoxSeedingWindowType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!inhibitevents)
            {
                Guid cropplantingid = _App.NavigationState.CropPlantingID;
                CropRecordsClientDB.CropPlanting cp = new CropRecordsClientDB.CropPlanting(_App.NavigationState.dbinfo, cropplantingid);
                // Text that matches no case keeps Unknown.
                FieldWorkOrderWindowType newwindow = FieldWorkOrderWindowType.Unknown;
                switch (comboBoxSeedingWindowType.Text)
                {
                    case "Ready":
                        newwindow = FieldWorkOrderWindowType.Ready;
                        break;
                    case "Before End Date":
                        newwindow = FieldWorkOrderWindowType.BeforeEndDate;
                        break;
                    case "After Start Date":
                        newwindow = FieldWorkOrderWindowType.AfterStartDate;
                        break;
                    case "Date Range":
                        newwindow = FieldWorkOrderWindowType.DateRange;
                        break;
                    default:
                        break;
                }
                FieldWorkOrder selectedfieldworkorder = new FieldWorkOrder(_App.NavigationState.dbinfo, _App.NavigationState.FieldWorkOrderID);
                // SetWindowType's return value alone decides whether Save is needed.
                bool updated = selectedfieldworkorder.SetWindowType(newwindow);
                if (updated == true)
                {
                    selectedfieldworkorder.Save();
                }
                // Redrawing sets the combo Text again, which could re-enter this handler. The flag
                // stops that.
                inhibitevents = true;
                RefreshFieldWorkOrderWindows(selectedfieldworkorder);
                inhibitevents = false;
            }
        }
        /// <summary>
        /// Converts the picker's local Value2 to UTC, the form in which WindowStart is compared and
        /// stored, and saves only when it differs. It does nothing for an empty work order ID or
        /// while inhibitevents is raised.
        /// </summary>
        private void dateTimePickerWindowStart_ValueChanged(object sender, EventArgs e)
        {
            if (!inhibitevents)
            {
                Guid fieldworkorderid = _App.NavigationState.FieldWorkOrderID;
                if (fieldworkorderid != Guid.Empty)
                {
                    FieldWorkOrder selectedfieldworkorder = new FieldWorkOrder(_App.NavigationState.dbinfo, fieldworkorderid);
                    DateTime dt = dateTimePickerWindowStart.Value2.ToUniversalTime();
                    if (selectedfieldworkorder.WindowStart != dt)
                    {
                        selectedfieldworkorder.WindowStart = dt;
                        selectedfieldworkorder.Save();
                    }
                }
            }
        }
        /// <summary>
        /// Same as the start picker, for WindowEnd: local Value2 is converted to UTC, compared, and
        /// saved only on a difference.
        /// </summary>
        private void dateTimePickerWindowEnd_ValueChanged(object sender, EventArgs e)
        {
            if (!inhibitevents)
            {                
                Guid fieldworkorderid = _App.NavigationState.FieldWorkOrderID;
                if (fieldworkorderid != Guid.Empty)
                {
                    FieldWorkOrder selectedfieldworkorder = new FieldWorkOrder(_App.NavigationState.dbinfo, fieldworkorderid);
                    DateTime dt = dateTimePickerWindowEnd.Value2.ToUniversalTime();
                    if (selectedfieldworkorder.WindowEnd != dt)
                    {
                        selectedfieldworkorder.WindowEnd = dt;
                        selectedfieldworkorder.Save();
                    }
                }
            }
        }
        /// <summary>
        /// Wired to the window-details combo's Validated event. It saves the typed or picked text
        /// when it differs from the stored Window value.
        /// </summary>
        private void textBoxWindowDetails_Validated(object sender, EventArgs e)
        {
            if (!inhibitevents)
            {
                Guid fieldworkorderid = _App.NavigationState.FieldWorkOrderID;
                if (fieldworkorderid != Guid.Empty)
                {
                    FieldWorkOrder selectedfieldworkorder = new FieldWorkOrder(_App.NavigationState.dbinfo, fieldworkorderid);
                    string s = comboBoxWindowDetails.Text;
                    if (selectedfieldworkorder.Window != s)
                    {
                        selectedfieldworkorder.Window = s;
                        selectedfieldworkorder.Save();
                    }
                }
            }

        }
        /// <summary>
        /// Runs when focus leaves the notes box after validation. It saves the multiline text only
        /// when it differs from the stored notes.
        /// </summary>
        private void textBoxNotes_Validated(object sender, EventArgs e)
        {
            if (!inhibitevents)
            {
                Guid fieldworkorderid = _App.NavigationState.FieldWorkOrderID;
                if (fieldworkorderid != Guid.Empty)
                {
                    FieldWorkOrder selectedfieldworkorder = new FieldWorkOrder(_App.NavigationState.dbinfo, fieldworkorderid);
                    string s = textBoxNotes.Text;
                    if (selectedfieldworkorder.Notes != s)
                    {
                        selectedfieldworkorder.Notes = s;
                        selectedfieldworkorder.Save();
                    }
                }
            }
        }
        /// <summary>
        /// Opens the seed-rate dialog with Guid.Empty as the rate ID for a new rate. On OK only the
        /// rate list is rebuilt. The designer sets this Add button's Visible to false.
        /// </summary>
        private void toolStripButtonAddRate_Click(object sender, EventArgs e)
        {
            Guid fieldworkorderid = _App.NavigationState.FieldWorkOrderID;
            if (fieldworkorderid != Guid.Empty)
            {
                FieldWorkOrder fieldworkorder = new FieldWorkOrder(_App.NavigationState.dbinfo, fieldworkorderid);

                CropPlanting_AddEdit_FieldWorkOrderSeedRate myDialog = new CropPlanting_AddEdit_FieldWorkOrderSeedRate();
                myDialog.SetSeedWorderRate(_App, fieldworkorder.FieldWorkOrderID, Guid.Empty);
                DialogResult dr = myDialog.ShowDialog(_App.MainForm);
                if (dr == DialogResult.OK)
                {
                    inhibitevents = true;
                    RefreshFieldWorkOrderSeedRates(fieldworkorder);                    
                    inhibitevents = false;
                }


            }
        }
        /// <summary>
        /// Edits the first selected row, passing the row's own work order and rate IDs to the same
        /// dialog used for adding. After OK the list is rebuilt from a work order built from the
        /// rate's DBInfo and FieldWorkOrderID, not from the navigation state.
        /// </summary>
        private void toolStripButtonEditRate_Click(object sender, EventArgs e)
        {
            if (listViewFieldWorkOrderSeedRates.SelectedItems.Count > 0)
            {
                FieldWorkOrderSeedRate fieldworkorderseedrate = (FieldWorkOrderSeedRate)listViewFieldWorkOrderSeedRates.SelectedItems[0].Tag;

                CropPlanting_AddEdit_FieldWorkOrderSeedRate myDialog = new CropPlanting_AddEdit_FieldWorkOrderSeedRate();
                myDialog.SetSeedWorderRate(_App, fieldworkorderseedrate.FieldWorkOrderID, fieldworkorderseedrate.FieldWorkOrderSeedRateID);
                DialogResult dr = myDialog.ShowDialog(_App.MainForm);

                if (dr == DialogResult.OK)
                {
                    inhibitevents = true;
                    FieldWorkOrder fw = new FieldWorkOrder(fieldworkorderseedrate.DBInfo, fieldworkorderseedrate.FieldWorkOrderID);
                    RefreshFieldWorkOrderSeedRates(fw);                    
                    inhibitevents = false;
                }                
            }


        }
        /// <summary>
        /// Asks for confirmation, then deletes the first selected rate and rebuilds the list. The
        /// work order is constructed before the delete, and the list is read again after it.
        /// </summary>
        private void toolStripButtonDeleteRate_Click(object sender, EventArgs e)
        {
            if (listViewFieldWorkOrderSeedRates.SelectedItems.Count > 0)
            {
                FieldWorkOrderSeedRate fieldworkorderseedrate = (FieldWorkOrderSeedRate)listViewFieldWorkOrderSeedRates.SelectedItems[0].Tag;
                DialogResult dr = MessageBox.Show(_App.MainForm, "Are you sure you want to delete this rate", "Confirm Delete?", MessageBoxButtons.YesNo);
                if ( dr == DialogResult.Yes)
                {
                    inhibitevents = true;
                    FieldWorkOrder fw = new FieldWorkOrder(fieldworkorderseedrate.DBInfo, fieldworkorderseedrate.FieldWorkOrderID);
                    fieldworkorderseedrate.Delete();
                    RefreshFieldWorkOrderSeedRates(fw);                    
                    inhibitevents = false;
                }
            }
        }
        /// <summary>
        /// Double-click reaches the edit handler only while toolStripRates is enabled.
        /// CheckIfUserHasWriteAccess turns that strip off for completed jobs.
        /// </summary>
        private void listViewFieldWorkOrderSeedRates_DoubleClick(object sender, EventArgs e)
        {
            if (toolStripRates.Enabled == true)
            {
                toolStripButtonEditRate_Click(sender, e);
            }
        }
        /// <summary>
        /// Opens the fertilizer dialog with Guid.Empty as the fertilizer ID for a new entry. On OK
        /// the work order is reloaded, so the rebuilt list reflects what the dialog saved.
        /// </summary>
        private void toolStripButtonAddFertilizer_Click(object sender, EventArgs e)
        {
            Guid fieldworkorderid = _App.NavigationState.FieldWorkOrderID;
            if (fieldworkorderid != Guid.Empty)
            {
                FieldWorkOrder fieldworkorder = new FieldWorkOrder(_App.NavigationState.dbinfo, fieldworkorderid);

                CropPlanting_AddEdit_SeedWorkOrder_Fertilizer_Dialog myDialog = new CropPlanting_AddEdit_SeedWorkOrder_Fertilizer_Dialog();
                myDialog.SetFieldWorkOrderFertilizer(_App, fieldworkorder.FieldWorkOrderID, Guid.Empty);
                DialogResult dr = myDialog.ShowDialog(_App.MainForm);
                if (dr == DialogResult.OK)
                {
                    inhibitevents = true;
                    fieldworkorder.Reload();
                    RefreshSeedWorkFertilizersWithSeed(fieldworkorder);                                       
                    inhibitevents = false;
                }
            }

        }
        /// <summary>
        /// Opens the same dialog for the first selected fertilizer row's ID. It needs both a
        /// selection and a non-empty work order ID, and it reloads the work order before rebuilding
        /// the list.
        /// </summary>
        private void toolStripButtonEditFertilizer_Click(object sender, EventArgs e)
        {
            if (listViewFertilizerWithSeed.SelectedItems.Count > 0)
            {
                FieldWorkOrderFertilizer fieldworkorderfertilizer = (FieldWorkOrderFertilizer)listViewFertilizerWithSeed.SelectedItems[0].Tag;
                Guid fieldworkorderid = _App.NavigationState.FieldWorkOrderID;
                if (fieldworkorderid != Guid.Empty)
                {
                    FieldWorkOrder fieldworkorder = new FieldWorkOrder(_App.NavigationState.dbinfo, fieldworkorderid);

                    CropPlanting_AddEdit_SeedWorkOrder_Fertilizer_Dialog myDialog = new CropPlanting_AddEdit_SeedWorkOrder_Fertilizer_Dialog();
                    myDialog.SetFieldWorkOrderFertilizer(_App, fieldworkorder.FieldWorkOrderID, fieldworkorderfertilizer.FieldWorkOrderFertilizerID);
                    DialogResult dr = myDialog.ShowDialog(_App.MainForm);
                    if (dr == DialogResult.OK)
                    {
                        inhibitevents = true;
                        fieldworkorder.Reload();
                        RefreshSeedWorkFertilizersWithSeed(fieldworkorder);                        
                        inhibitevents = false;
                    }
                }


            }

        }
        /// <summary>
        /// Deletes the selected fertilizer after a Yes answer. If the work order then has no
        /// with-seed fertilizers and no blends, its IsFertilizerWorkOrder flag is cleared and
        /// saved. Example: one fertilizer, zero blends and the flag set give counts 0 and 0 after
        /// the delete, so the flag becomes false. Only the with-seed list is redrawn.
        /// </summary>
        private void toolStripButtonDeleteFertilizer_Click(object sender, EventArgs e)
        {
            if (listViewFertilizerWithSeed.SelectedItems.Count > 0)
            {
                FieldWorkOrderFertilizer f = (FieldWorkOrderFertilizer)listViewFertilizerWithSeed.SelectedItems[0].Tag;
                DialogResult dr = MessageBox.Show(_App.MainForm, "Are you sure you want to delete this Fertilizer?", "Confirm Delete?", MessageBoxButtons.YesNo);
                if (dr == DialogResult.Yes)
                {
                    // Deleting before the work order's lists are read makes the counts below
                    // exclude the row just removed.
                    f.Delete();

                    Guid fieldworkorderid = _App.NavigationState.FieldWorkOrderID;
                    if (fieldworkorderid != Guid.Empty)
                    {
                        FieldWorkOrder fieldworkorder = new FieldWorkOrder(_App.NavigationState.dbinfo, fieldworkorderid);

                        List<FieldWorkOrderFertilizer> fwofs = FieldWorkOrder_Manager.FieldWorkOrderFertilizers(fieldworkorder);
                        List<FieldWorkOrderBlend> blends = FieldWorkOrder_Manager.FieldWorkOrderBlends(fieldworkorder);
                        if (blends.Count == 0 && fwofs.Count == 0 & fieldworkorder.IsFertilizerWorkOrder == true)
                        {
                            fieldworkorder.IsFertilizerWorkOrder = false;
                            fieldworkorder.Save();
                        }

                        RefreshSeedWorkFertilizersWithSeed(fieldworkorder);
                    }
                }
            }
        }
        /// <summary>
        /// Opens the blend dialog with Guid.Empty as the blend ID for a new blend. On OK it reloads
        /// the work order and rebuilds only the blend list.
        /// </summary>
        private void toolStripButtonFertilizerBlend_Click(object sender, EventArgs e)
        {
            Guid fieldworkorderid = _App.NavigationState.FieldWorkOrderID;
            if (fieldworkorderid != Guid.Empty)
            {
                FieldWorkOrder fieldworkorder = new FieldWorkOrder(_App.NavigationState.dbinfo, fieldworkorderid);

                CropPlanting_AddEdit_SeedWorkOrder_Blend_Dialog myDialog = new CropPlanting_AddEdit_SeedWorkOrder_Blend_Dialog();
                myDialog.SetFieldWorkOrderBlend(_App, fieldworkorder.FieldWorkOrderID, Guid.Empty);
                DialogResult dr = myDialog.ShowDialog(_App.MainForm);
                if (dr == DialogResult.OK)
                {
                    inhibitevents = true;
                    fieldworkorder.Reload();
                    RefreshSeedWorkOrderFertilizersBlend(fieldworkorder);                   
                    inhibitevents = false;
                }
            }


        }
        /// <summary>
        /// Opens the blend dialog for the first selected blend's ID. It needs a selection and a
        /// non-empty work order ID, and it reloads before redrawing the blend list.
        /// </summary>
        private void toolStripButtonEditFertilizerBlend_Click(object sender, EventArgs e)
        {
            if (listViewFertilizerBlend.SelectedItems.Count > 0)
            {
                FieldWorkOrderBlend blend = (FieldWorkOrderBlend)listViewFertilizerBlend.SelectedItems[0].Tag;
                Guid fieldworkorderid = _App.NavigationState.FieldWorkOrderID;
                if (fieldworkorderid != Guid.Empty)
                {
                    FieldWorkOrder fieldworkorder = new FieldWorkOrder(_App.NavigationState.dbinfo, fieldworkorderid);

                    CropPlanting_AddEdit_SeedWorkOrder_Blend_Dialog myDialog = new CropPlanting_AddEdit_SeedWorkOrder_Blend_Dialog();
                    myDialog.SetFieldWorkOrderBlend(_App, fieldworkorder.FieldWorkOrderID, blend.FieldWorkOrderBlendID);
                    DialogResult dr = myDialog.ShowDialog(_App.MainForm);
                    if (dr == DialogResult.OK)
                    {
                        inhibitevents = true;
                        fieldworkorder.Reload();
                        RefreshSeedWorkOrderFertilizersBlend(fieldworkorder);                        
                        inhibitevents = false;
                    }
                }
            }
        }
        /// <summary>
        /// Mirror of the fertilizer delete for blends. After the delete, an empty fertilizer list
        /// plus an empty blend list clears IsFertilizerWorkOrder, and only the blend list is
        /// redrawn.
        /// </summary>
        private void toolStripButtonDeleteFertilizerBlend_Click(object sender, EventArgs e)
        {
            if (listViewFertilizerBlend.SelectedItems.Count > 0)
            {
                FieldWorkOrderBlend b = (FieldWorkOrderBlend)listViewFertilizerBlend.SelectedItems[0].Tag;
                DialogResult dr = MessageBox.Show(_App.MainForm, "Are you sure you want to delete this Blend?", "Confirm Delete?", MessageBoxButtons.YesNo);
                if (dr == DialogResult.Yes)
                {
                    b.Delete();

                    Guid fieldworkorderid = _App.NavigationState.FieldWorkOrderID;
                    if (fieldworkorderid != Guid.Empty)
                    {
                        FieldWorkOrder fieldworkorder = new FieldWorkOrder(_App.NavigationState.dbinfo, fieldworkorderid);

                        List<FieldWorkOrderFertilizer> fwofs = FieldWorkOrder_Manager.FieldWorkOrderFertilizers(fieldworkorder);
                        List<FieldWorkOrderBlend> blends = FieldWorkOrder_Manager.FieldWorkOrderBlends(fieldworkorder);
                        if (blends.Count == 0 && fwofs.Count == 0 & fieldworkorder.IsFertilizerWorkOrder == true)
                        {
                            fieldworkorder.IsFertilizerWorkOrder = false;
                            fieldworkorder.Save();
                        }

                        RefreshSeedWorkOrderFertilizersBlend(fieldworkorder);
                    }
                }
            }
        }
        /// <summary>
        /// Saves acres only when the text parses as a double under the current culture and differs
        /// from the stored value. For example, "abc" changes nothing and leaves the box text as
        /// typed, while "120.5" against a stored 120 saves 120.5.
        /// </summary>
        private void textBoxAcres_Validated(object sender, EventArgs e)
        {
            if (!inhibitevents)
            {
                Guid fieldworkorderid = _App.NavigationState.FieldWorkOrderID;
                if (fieldworkorderid != Guid.Empty)
                {
                    FieldWorkOrder fieldworkorder = new FieldWorkOrder(_App.NavigationState.dbinfo, fieldworkorderid);
                    double dvalue = 0.0;
                    bool ok = double.TryParse(textBoxAcres.Text, out dvalue);
                    if (ok && fieldworkorder.Acres != dvalue)
                    {
                        fieldworkorder.Acres = dvalue;
                        fieldworkorder.Save();
                    }
                }
            }
        }
        /// <summary>
        /// Saves the description when it differs from the stored value, using the same guard
        /// pattern as the notes and acres handlers.
        /// </summary>
        private void textBoxDescription_Validated(object sender, EventArgs e)
        {
            if (!inhibitevents)
            {
                Guid fieldworkorderid = _App.NavigationState.FieldWorkOrderID;
                if (fieldworkorderid != Guid.Empty)
                {
                    FieldWorkOrder selectedfieldworkorder = new FieldWorkOrder(_App.NavigationState.dbinfo, fieldworkorderid);
                    string s = textBoxDescription.Text;
                    if (selectedfieldworkorder.Description != s)
                    {
                        selectedfieldworkorder.Description = s;
                        selectedfieldworkorder.Save();
                    }
                }
            }
        }
        /// <summary>
        /// Saves the navigation state and switches to the new-seed-operation menu. The button is
        /// enabled only for open jobs, by RefreshData.
        /// </summary>
        private void toolStripButtonAddFieldOperation_Click(object sender, EventArgs e)
        {
            _App.SaveNavigationState();
            _App.Display_CropPlanting_View(CropPlanting_View_SubScreenType.NewSeedOperationMenu.ToString());
        }
        /// <summary>
        /// Double-click opens the fertilizer editor only while toolStripFertilizers is enabled, so
        /// completed jobs cannot be edited this way.
        /// </summary>
        private void listViewFertilizerWithSeed_DoubleClick(object sender, EventArgs e)
        {
            if (toolStripFertilizers.Enabled == true)
            {
                toolStripButtonEditFertilizer_Click(sender, e);
            }            
        }
        /// <summary>
        /// Double-click opens the blend editor only while toolStripBlends is enabled.
        /// </summary>
        private void listViewFertilizerBlend_DoubleClick(object sender, EventArgs e)
        {
            if (toolStripBlends.Enabled == true)
            {
                toolStripButtonEditFertilizerBlend_Click(sender, e);
            }
        }
        /// <summary>
        /// The toolbar button and the list double-click share EditFieldOperation_Click.
        /// </summary>
        private void toolStripButtonEditFieldOperation_Click(object sender, EventArgs e)
        {
            this.EditFieldOperation_Click();
        }
        /// <summary>
        /// Saves the navigation state, stores the first selected operation's FieldOperationID in
        /// it, then switches to the EditSeedOperation subscreen.
        /// </summary>
        private void EditFieldOperation_Click()
        {
            if (listViewFieldOperations.SelectedItems.Count > 0)
            {
                FieldOperation fieldoperation = (FieldOperation)listViewFieldOperations.SelectedItems[0].Tag;
                _App.SaveNavigationState();
                _App.NavigationState.FieldOperationID = fieldoperation.FieldOperationID;
                _App.Display_CropPlanting_View(CropPlanting_View_SubScreenType.EditSeedOperation.ToString());              
            }
        }
        /// <summary>
        /// Unlike the other lists, this double-click is not gated by a toolstrip's Enabled, so it
        /// opens operations on completed jobs as well.
        /// </summary>
        private void listViewFieldOperations_DoubleClick(object sender, EventArgs e)
        {
            this.EditFieldOperation_Click();
        }
        /// <summary>
        /// Approval saves immediately with no confirmation, and only when the checkbox differs from
        /// the stored flag.
        /// </summary>
        private void checkBoxApprovedByConsultant_CheckedChanged(object sender, EventArgs e)
        {
            if (!inhibitevents)
            {
                Guid fieldworkorderid = _App.NavigationState.FieldWorkOrderID;
                if (fieldworkorderid != Guid.Empty)
                {
                    FieldWorkOrder fieldworkorder = new FieldWorkOrder(_App.NavigationState.dbinfo, fieldworkorderid);
                    bool x = checkBoxApprovedByConsultant.Checked;
                    if (fieldworkorder.ApprovedByConsultant != x)
                    {
                        fieldworkorder.ApprovedByConsultant = x;
                        fieldworkorder.Save();
                    }
                }
            }
        }
        /// <summary>
        /// Farmer approval follows the same immediate compare-and-save pattern as the consultant
        /// approval.
        /// </summary>
        private void checkBoxApprovedByFarmer_CheckedChanged(object sender, EventArgs e)
        {
            if (!inhibitevents)
            {
                Guid fieldworkorderid = _App.NavigationState.FieldWorkOrderID;
                if (fieldworkorderid != Guid.Empty)
                {
                    FieldWorkOrder fieldworkorder = new FieldWorkOrder(_App.NavigationState.dbinfo, fieldworkorderid);
                    bool x = checkBoxApprovedByFarmer.Checked;
                    if (fieldworkorder.ApprovedByFarmer != x)
                    {
                        fieldworkorder.ApprovedByFarmer = x;
                        fieldworkorder.Save();
                    }
                }
            }
        }
        /// <summary>
        /// Cancelling asks for confirmation and saves only on Yes. Clearing a cancellation saves
        /// immediately without asking.
        /// </summary>
        private void checkBoxCancelledByConsultant_CheckedChanged(object sender, EventArgs e)
        {
            if (!inhibitevents)
            {
                Guid fieldworkorderid = _App.NavigationState.FieldWorkOrderID;
                if (fieldworkorderid != Guid.Empty)
                {
                    FieldWorkOrder fieldworkorder = new FieldWorkOrder(_App.NavigationState.dbinfo, fieldworkorderid);
                    bool x = checkBoxCancelledByConsultant.Checked;
                    if (fieldworkorder.CancelledByConsultant != x)
                    {
                        if (x == true)
                        {
                            DialogResult dr = MessageBox.Show(_App.MainForm, "Are you sure you want to cancel this seed job?", "Confirm Cancellation?", MessageBoxButtons.YesNo);
                            if (dr == DialogResult.Yes)
                            {
                                fieldworkorder.CancelledByConsultant = x;
                                fieldworkorder.Save();
                            }
                        } else
                        {
                            fieldworkorder.CancelledByConsultant = x;
                            fieldworkorder.Save();
                        }
                        
                    }
                }
            }
        }
        /// <summary>
        /// Same confirmation rule as the consultant cancellation, applied to CancelledByFarmer.
        /// </summary>
        private void checkBoxCancelledByFarmer_CheckedChanged(object sender, EventArgs e)
        {
            if (!inhibitevents)
            {
                Guid fieldworkorderid = _App.NavigationState.FieldWorkOrderID;
                if (fieldworkorderid != Guid.Empty)
                {
                    FieldWorkOrder fieldworkorder = new FieldWorkOrder(_App.NavigationState.dbinfo, fieldworkorderid);
                    bool x = checkBoxCancelledByFarmer.Checked;
                    if (fieldworkorder.CancelledByFarmer != x)
                    {
                        if (x == true)
                        {
                            DialogResult dr = MessageBox.Show(_App.MainForm, "Are you sure you want to cancel this seed job?", "Confirm Cancellation?", MessageBoxButtons.YesNo);
                            if (dr == DialogResult.Yes)
                            {
                                fieldworkorder.CancelledByFarmer = x;
                                fieldworkorder.Save();
                            }
                        }
                        else
                        {
                            fieldworkorder.CancelledByFarmer = x;
                            fieldworkorder.Save();
                        }

                    }
                }
            }
        }
        /// <summary>
        /// Derives the current status, testing CompletedWithChanges first, and passes it to the
        /// status dialog. A different choice on OK is applied: Complete and CompleteWithChanges
        /// both call FieldWorkOrder_Manager.SetCompleted, while Open clears both flags and saves.
        /// RefreshData then runs after every OK, redrawing the status label, the read-only state
        /// and the buttons.
        /// </summary>
        private void buttonEditFieldWorkOrderStatus_Click(object sender, EventArgs e)
        {
            var dbi = _App.NavigationState.dbinfo;
            Guid fieldworkorderid = _App.NavigationState.FieldWorkOrderID;
            if (fieldworkorderid != Guid.Empty)
            {

                FieldWorkOrder fieldworkorder = new FieldWorkOrder(dbi, fieldworkorderid);
                SeedJobStatus seedJobStatus = SeedJobStatus.Open;
                if (fieldworkorder.CompletedWithChanges == true)
                {
                    seedJobStatus = SeedJobStatus.CompleteWithChanges;
                } else if (fieldworkorder.Completed == true)
                {
                    seedJobStatus = SeedJobStatus.Complete;
                }
                CropPlanting_SeedJobStatus_Dialog myDialog = new CropPlanting_SeedJobStatus_Dialog();
                myDialog.SeedJobStatus = seedJobStatus;
                DialogResult dr = myDialog.ShowDialog(_App.MainForm);
                if (dr == DialogResult.OK)
                {
                    if (seedJobStatus != myDialog.SeedJobStatus)
                    {
                        switch (myDialog.SeedJobStatus)
                        {
                            case SeedJobStatus.Complete:
                                FieldWorkOrder_Manager.SetCompleted(fieldworkorder);
                                break;
                            case SeedJobStatus.CompleteWithChanges:
                                FieldWorkOrder_Manager.SetCompleted(fieldworkorder);
                                break;
                            case SeedJobStatus.Open:
                                fieldworkorder.Completed = false;
                                fieldworkorder.CompletedWithChanges = false;
                                fieldworkorder.Save();
                                break;
                        }

                    }

                    RefreshData();
                }

                
            }
        }

        /// <summary>
        /// Edit is enabled for any selection. Delete is enabled only when
        /// FieldOperation_Manager.DeleteableByFarmContact allows it for the current farm contact.
        /// With nothing selected, both are disabled.
        /// </summary>
        private void listViewFieldOperations_SelectedIndexChanged(object sender, EventArgs e)
        {
            bool ok = false;
            bool delok = false;
            if (listViewFieldOperations.SelectedItems.Count > 0)
            {
                delok = FieldOperation_Manager.DeleteableByFarmContact((FieldOperation)listViewFieldOperations.SelectedItems[0].Tag, _App.NavigationState.FarmContactID);
                ok = true;
            }
            toolStripButtonDeleteFieldOperation.Enabled = delok;
            toolStripButtonEditFieldOperation.Enabled = ok;
        }

        /// <summary>
        /// Asks FieldOperation_Manager to delete the first selected operation for the current farm
        /// contact. Success triggers a full RefreshData; a false result shows a warning and leaves
        /// the list as it was.
        /// </summary>
        private void toolStripButtonDeleteFieldOperation_Click(object sender, EventArgs e)
        {
            if (listViewFieldOperations.SelectedItems.Count > 0)
            {
                Guid farmcontactid = _App.NavigationState.FarmContactID;

                FieldOperation fieldoperation = (FieldOperation)listViewFieldOperations.SelectedItems[0].Tag;
                bool ok = FieldOperation_Manager.DeleteByFarmContact(fieldoperation, farmcontactid);
                if (ok == true)
                {
                    this.RefreshData();
                }
                else
                {
                    MessageBox.Show(_App.MainForm, "Could not delete seed operation", "Warning", MessageBoxButtons.OK );
                }
            }
        }

        /// <summary>
        /// Marks the work order as variable-rate if needed, then creates and saves a prescription
        /// linked to the work order, field, crop planting and current contact. The crop year falls
        /// back to 0 when CropPlanting is null. It offers the field's VR defaults, awaits the VR
        /// screen and reloads the whole editor. The designer's lambda awaits the returned Task.
        /// </summary>
        private async Task toolStripButtonAddVariableRatePrescription_Click(object sender, EventArgs e)
        {
            DBInfo dbInfo = _App.NavigationState.dbinfo;

            Guid fieldworkorderid = _App.NavigationState.FieldWorkOrderID;
            if (fieldworkorderid != Guid.Empty)
            {
                FieldWorkOrder fieldworkorder = new FieldWorkOrder(dbInfo, fieldworkorderid);

                if (fieldworkorder.IsVariableRateWorkOrder == false)
                {
                    fieldworkorder.IsVariableRateWorkOrder = true;
                    fieldworkorder.Save();
                }

                VariableRatePrescription newPrescription = new VariableRatePrescription(dbInfo);
                newPrescription.FieldWorkOrderID = fieldworkorderid;
                newPrescription.FieldID = fieldworkorder.CropPlanting.FieldID;
                newPrescription.CropPlantingID = fieldworkorder.CropPlantingID;
                newPrescription.NPKSTotalsCropYear = fieldworkorder.CropPlanting?.CropYear ?? 0;
                newPrescription.FarmContactID = _App.NavigationState.FarmContactID;

                // Saving comes before the defaults lookup and before the VR screen opens, so the
                // prescription exists in the database whether or not the defaults are applied.
                newPrescription.Save();

                FieldVRDefault fieldvrdefault = FieldManager.FieldVRDefault(newPrescription.Field);
                // The defaults prompt appears only when a FieldVRDefault record exists for the
                // prescription's field.
                if (fieldvrdefault.ExistsInDatabase == true)
                {
                    DialogResult dr = MessageBox.Show("Use default area and map? ", "Use defaults?", MessageBoxButtons.YesNo);
                    if (dr == DialogResult.Yes)
                    {
                        VariableRatePrescription_Manager.ApplyFieldDefaults(newPrescription, fieldvrdefault);
                    }
                }

                // The list is refreshed before the awaited VR screen opens. The full RefreshData
                // after the await picks up whatever that screen changed.
                RefreshVariableRatePrescriptions(fieldworkorder);

                await _App.DisplayVariableRatePrescriptionScreen(newPrescription, _App.NavigationState.ClientDeviceUser, _App.NavigationState.Farm);

                this.RefreshData();
            }
        }

        /// <summary>
        /// Opens the first selected prescription in the VR screen only while vrEnabled is true,
        /// then reloads the whole editor once the screen's task completes.
        /// </summary>
        private async Task listViewVariableRatePrescriptions_DoubleClick(object sender, EventArgs e)
        {
            if (listViewVariableRatePrescriptions.SelectedItems.Count > 0 && vrEnabled)
            {
                VariableRatePrescription vrp = (VariableRatePrescription)listViewVariableRatePrescriptions.SelectedItems[0].Tag;
                await _App.DisplayVariableRatePrescriptionScreen(vrp, _App.NavigationState.ClientDeviceUser, _App.NavigationState.Farm);
                this.RefreshData();
            }
        }

        /// <summary>
        /// Starts the double-click path without awaiting it, so that method's vrEnabled and
        /// selection checks also govern this button.
        /// </summary>
        private void toolStripButtonEditVariableRatePrescription_Click(object sender, EventArgs e)
        {
            _ = listViewVariableRatePrescriptions_DoubleClick(sender, e);
        }

        /// <summary>
        /// Offers delete or remove for the first selected prescription. Delete erases it; Remove
        /// sets FieldWorkOrderID to Guid.Empty and saves, so Add Existing can link it again later.
        /// Either way the row is dropped without a full refresh, and IsVariableRateWorkOrder is set
        /// to whether any prescriptions remain. Example: two linked, one removed gives a count of 1
        /// and the flag stays true; removing the last saves false.
        /// </summary>
        private void toolStripButtonDeleteVariableRatePrescription_Click(object sender, EventArgs e)
        {
            if (listViewVariableRatePrescriptions.SelectedItems.Count > 0)
            {
                ListViewItem lvi = listViewVariableRatePrescriptions.SelectedItems[0];
                VariableRatePrescription vrp = (VariableRatePrescription)lvi.Tag;

                CropPlanting_Remove_Delete_Dialog myDialog = new CropPlanting_Remove_Delete_Dialog();
                DialogResult dr = myDialog.ShowDialog(_App.MainForm);

                if (dr == DialogResult.OK)
                {
                    if (myDialog.DeletionResult == RemoveDeleteOptions.Delete)
                    {
                        vrp.Delete();
                        listViewVariableRatePrescriptions.Items.Remove(lvi);
                        ResizeListViewToFit(listViewVariableRatePrescriptions);

                        // Reload brings the cached work order up to date before its
                        // IsVariableRateWorkOrder flag is compared and possibly saved.
                        this._SelectedFieldWorkOrder.Reload();
                        List<VariableRatePrescription> vrps = FieldWorkOrder_Manager.VariableRatePrescriptions(this._SelectedFieldWorkOrder);
                        bool varval = vrps.Count > 0;
                        if (this._SelectedFieldWorkOrder.IsVariableRateWorkOrder != varval)
                        {
                            this._SelectedFieldWorkOrder.IsVariableRateWorkOrder = varval;
                            this._SelectedFieldWorkOrder.Save();
                        }
                    }
                    else if (myDialog.DeletionResult == RemoveDeleteOptions.Remove)
                    {
                        vrp.FieldWorkOrderID = Guid.Empty;
                        vrp.Save();
                        listViewVariableRatePrescriptions.Items.Remove(lvi);
                        ResizeListViewToFit(listViewVariableRatePrescriptions);

                        this._SelectedFieldWorkOrder.Reload();
                        List<VariableRatePrescription> vrps = FieldWorkOrder_Manager.VariableRatePrescriptions(this._SelectedFieldWorkOrder);
                        bool varval = vrps.Count > 0;
                        if (this._SelectedFieldWorkOrder.IsVariableRateWorkOrder != varval)
                        {
                            this._SelectedFieldWorkOrder.IsVariableRateWorkOrder = varval;
                            this._SelectedFieldWorkOrder.Save();
                        }
                    }
                }
            }
        }

        private void tableLayoutPanel1_Paint(object sender, PaintEventArgs e)
        {
        }

        /// <summary>
        /// Returns early when no work order is cached or the cache belongs to a different ID than
        /// the navigation state. On OK with a chosen prescription, it links that prescription to
        /// this work order, sets IsVariableRateWorkOrder if it was false, and reloads the whole
        /// screen.
        /// </summary>
        private void toolStripButtonAddExisting_Click(object sender, EventArgs e)
        {
            if (_SelectedFieldWorkOrder == null || _SelectedFieldWorkOrder.FieldWorkOrderID != _App.NavigationState.FieldWorkOrderID)
            {
                return;
            }
            CropRecordsClientDB.CropPlanting cropPlanting = _SelectedFieldWorkOrder.CropPlanting;
            CropPlanting_FertilizerWorkOrderEditor_AddExistingVR_Dialog dialog =
                new CropPlanting_FertilizerWorkOrderEditor_AddExistingVR_Dialog();
            
            dialog.SetCropPlanting(_App, cropPlanting);

            DialogResult result = dialog.ShowDialog(_App.MainForm);

            if (result == DialogResult.OK && dialog.SelectedPrescription != null)
            {
                VariableRatePrescription selectd = dialog.SelectedPrescription;
                selectd.FieldWorkOrderID = _SelectedFieldWorkOrder.FieldWorkOrderID;
                selectd.Save();

                _SelectedFieldWorkOrder.Reload();

                if (_SelectedFieldWorkOrder.IsVariableRateWorkOrder == false)
                {
                    _SelectedFieldWorkOrder.IsVariableRateWorkOrder = true;
                    _SelectedFieldWorkOrder.Save();
                }

                this.RefreshData();
            }
        }

        /// <summary>
        /// Starts the dialog from the stored WorkOrderDate with the local time zone. On OK it
        /// reloads the cached work order, stores the chosen date, saves, and rewrites only the date
        /// text box in the same long date and time format as RefreshData.
        /// </summary>
        private void buttonEditDateCreated_Click(object sender, EventArgs e)
        {
            CropRecordsClientDB.CropPlanting cp = _SelectedFieldWorkOrder.CropPlanting;
            Farm_Desktop farm = cp.Farm;
            DateAndTimePicker_Dialog dialog = new DateAndTimePicker_Dialog();
            dialog.SetDate(_SelectedFieldWorkOrder.WorkOrderDate, TimeZoneInfo.Local);
            DialogResult dr = dialog.ShowDialog(this._App.MainForm);
            if (dr == DialogResult.OK)
            {
                DateTime dt = dialog.SelectedDate;
                _SelectedFieldWorkOrder.Reload();
                _SelectedFieldWorkOrder.WorkOrderDate = dt;
                _SelectedFieldWorkOrder.Save();
                textBoxDateCreated.Text = _SelectedFieldWorkOrder.WorkOrderDateLocal.ToLongDateString() + " " + _SelectedFieldWorkOrder.WorkOrderDateLocal.ToLongTimeString();
            }
        }

        /// <summary>
        /// Passes the current user and the cached work order to the WPF viewer. The button is
        /// visible only when SetAPP found GlobalFlags.IsDebug true.
        /// </summary>
        private void buttonDisplayWPF_Click(object sender, EventArgs e)
        {
            _App.Display_FieldWorkOrderViewerWPF_View(_App.NavigationState.ClientDeviceUser, _SelectedFieldWorkOrder);
        }
    }
}
