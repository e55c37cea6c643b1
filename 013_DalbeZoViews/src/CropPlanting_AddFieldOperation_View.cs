/*
 * Builds and saves a new seeding field operation from the field work order named in the app's
 * navigation state. SetAPP stores the app and calls RefreshData. RefreshData creates a fresh
 * FieldOperation, copies the work order's acres, field, seed rates, fertilizers and blends into
 * in-memory lists, and fills the grid, list views and date boxes. The toolbar buttons and dialogs
 * change only those lists, and nothing is written until CreateNewWorkOrder runs, either from Save
 * or from the save prompt in OkToLeave. CreateNewWorkOrder saves the operation and then one child
 * row per list entry, and it may mark the work order complete and update the planting's seeding
 * percentage.
 */
using CropRecordsClientDB;
using System.Windows.Forms;
using static DalbeZo.Views.CropPlanting_View;

namespace DalbeZo.Views
{
    public partial class CropPlanting_AddFieldOperation_View : CropPlanting_UserControl
    {
        /// <summary>
        /// The record being built on this screen; RefreshData replaces it with a new instance each
        /// time it runs, so any earlier edits held in it are dropped.
        /// </summary>
        CropRecordsClientDB.FieldOperation fieldoperation;

        Guid _FarmContactID = Guid.Empty;
        CropRecordsApp _App;

        /// <summary>
        /// Seed rate rows bound to dataGridViewRates; cell edits to Rate and RateUnit are written
        /// back into these objects, and CreateNewWorkOrder saves one FieldOperationSeedRate per
        /// entry.
        /// </summary>
        List<FieldOperationSeedRateRow> fieldoperationseedraterows = new List<FieldOperationSeedRateRow>();

        /// <summary>
        /// Pending fertilizer and blend entries, held in memory until CreateNewWorkOrder turns each
        /// one into a saved row; list view items carry these same objects in their Tag.
        /// </summary>
        List<FieldOperation_Fertilizer_Unsaved> fieldoperationfertilizers = new List<FieldOperation_Fertilizer_Unsaved>();
        List<FertilizerApplication_Blend_Unsaved> fieldoperationblends = new List<FertilizerApplication_Blend_Unsaved>();

        /// <summary>
        /// Starts true, so leaving by any route other than Save or Cancel raises a prompt in
        /// OkToLeave even when nothing was edited.
        /// </summary>
        bool _UnsavedChangesExist = true;

        public override void SetAPP(CropRecordsApp App)
        {
            // The app must be stored before RefreshData, because RefreshData reads
            // _App.NavigationState for the database info and the IDs.
            _App = App;

            RefreshData();
        }

        public CropPlanting_AddFieldOperation_View()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Action to perform when the Up button is clicked from this navigation control
        /// </summary>
        /// <returns></returns>
        public override bool UpButtonPressed()
        {
            // Saves the navigation state before switching back to the planting view's
            // EditSeedWorkOrder sub-screen; returning true reports the press as handled.
            _App.SaveNavigationState();
            _App.Display_CropPlanting_View(CropPlanting_View_SubScreenType.EditSeedWorkOrder.ToString());

            return true;
        }

        private void CropPlanting_AddFieldWorkOrder_View_Load(object sender, EventArgs e)
        {
        }

        private void labelFertilizerWithSeed_Click(object sender, EventArgs e)
        {

        }

 

        private void labelFertilizerBlend_Click(object sender, EventArgs e)
        {

        }

        private void listView2_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void listView1_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // Cleared before navigating, so OkToLeave, if consulted on the way out, returns true
            // without a prompt and nothing is saved.
            _UnsavedChangesExist = false;
            _App.Display_CropPlanting_View(CropPlanting_View_SubScreenType.EditSeedWorkOrder.ToString());
        }

        public override bool OkToLeave(bool RequireClose)
        {
            bool returnvalue = false;
            // Three outcomes: no pending changes returns true; with RequireClose false the user
            // may cancel (OK gives true, Cancel gives false); with RequireClose true the view
            // always closes, saving first only on Yes.
            if (_UnsavedChangesExist)
            {
                if (RequireClose == false)
                {
                    if (MessageBox.Show(_App.MainForm, "Exit without saving changes?", "Warning - unsaved changes exist!", MessageBoxButtons.OKCancel) == DialogResult.OK)
                    {
                        returnvalue = true;
                    }
                }
                else
                {
                    if (MessageBox.Show(_App.MainForm, "Save changes before exiting?", "Warning - unsaved changes exist!", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        // Saves through the same path as the Save button, but _UnsavedChangesExist
                        // is left set here.
                        CreateNewWorkOrder();
                    }

                    returnvalue = true;
                }
            }
            else
            {
                returnvalue = true;
            }

            return returnvalue;
        }

        public override void RefreshData()
        {
            CropRecordsClientDB.DBInfo dbinfo = _App.NavigationState.dbinfo;

            Guid userID = _App.NavigationState.UserID;
            Guid farmID = _App.NavigationState.FarmID;

            // Sizes both list views before they are refilled; the refresh methods below resize
            // them again once they have items.
            ResizeListViewToFit(listViewFertilizerWithSeed);
            ResizeListViewToFit(listViewFertilizerBlend);

            // A new, unsaved operation linked to the farm contact, crop planting and work order
            // taken from navigation state.
            fieldoperation = new CropRecordsClientDB.FieldOperation(dbinfo);
            fieldoperation.FarmContactID = _App.NavigationState.FarmContactID;
            fieldoperation.CropPlantingID = _App.NavigationState.CropPlantingID;
            fieldoperation.FieldWorkOrderID = _App.NavigationState.FieldWorkOrderID;

            // With an empty work order ID none of the copying below runs: the lists keep whatever
            // they held before, the grid is not rebound, and acres show the new operation's own
            // value.
            if (fieldoperation.FieldWorkOrderID != Guid.Empty)
            {
                var fieldworkorder = fieldoperation.FieldWorkOrder;

                fieldoperation.Acres = fieldworkorder.Acres;
                fieldoperation.FieldID = fieldworkorder.FieldID;

                // Each work order seed rate becomes one editable row, and each row keeps
                // FieldWorkOrderSeedRateID so the saved operation rate can point back to it.
                fieldoperationseedraterows.Clear();
                var fieldworkorderseedrates = CropRecordsClientDB.FieldWorkOrder_Manager.FieldWorkOrderSeedRates(fieldworkorder);
                foreach (var seedrate in fieldworkorderseedrates)
                {
                    FieldOperationSeedRateRow newseedraterow = new FieldOperationSeedRateRow();
                    newseedraterow.Crop = seedrate.CropAndVarietyString;
                    newseedraterow.CropPlantingVarietyID = seedrate.CropPlantingVarietyID;
                    newseedraterow.CropVarietyID = seedrate.CropVarietyID;
                    newseedraterow.CropVarietyName = seedrate.CropVarietyName;

                    newseedraterow.Rate = seedrate.Rate;
                    newseedraterow.RateUnit = seedrate.RateUnit;
                    newseedraterow.FieldWorkOrderSeedRateID = seedrate.FieldWorkOrderSeedRateID;

                    fieldoperationseedraterows.Add(newseedraterow);
                }

                // Lists are cleared before copying, so a second RefreshData rebuilds them instead
                // of appending duplicates.
                fieldoperationfertilizers.Clear();
                var fieldworkorderfertilizers = CropRecordsClientDB.FieldWorkOrder_Manager.FieldWorkOrderFertilizers(fieldworkorder);
                foreach (var fieldorderfertilizer in fieldworkorderfertilizers)
                {
                    FieldOperation_Fertilizer_Unsaved row = new FieldOperation_Fertilizer_Unsaved();
                    row.FertilizerID = fieldorderfertilizer.FertilizerID;
                    row.Rate = fieldorderfertilizer.Rate;
                    row.RateUnit = fieldorderfertilizer.RateUnit;
                    row.FieldWorkOrderFertilizerID = fieldorderfertilizer.FieldWorkOrderFertilizerID;

                    fieldoperationfertilizers.Add(row);
                }
                RefreshSeedWorkFertilizersWithSeed();

                fieldoperationblends.Clear();
                var fieldworkorderblends = CropRecordsClientDB.FieldWorkOrder_Manager.FieldWorkOrderBlends(fieldworkorder);
                foreach (var fieldorderblend in fieldworkorderblends)
                {
                    FertilizerApplication_Blend_Unsaved row = new FertilizerApplication_Blend_Unsaved();
                    row.BlendID = fieldorderblend.BlendID;
                    row.Rate = fieldorderblend.Rate;
                    row.RateUnit = fieldorderblend.RateUnit;
                    row.FieldWorkOrderBlendID = fieldorderblend.FieldWorkOrderBlendID;

                    fieldoperationblends.Add(row);
                }
                RefreshSeedWorkFertilizersBlend();

                // AutoGenerateColumns is off, so only the designer's Crop, Rate and Rate Unit
                // columns appear, matched to row properties through DataPropertyName; Crop is
                // read-only.
                dataGridViewRates.AutoGenerateColumns = false;
                dataGridViewRates.DataSource = fieldoperationseedraterows;

            }

            textBoxAcres.Text = fieldoperation.Acres.ToString();
            textBoxCreatedBy.Text = fieldoperation.FarmContact.Contact.FullName;
            // Timestamps are converted with ToLocalTime and shown as a long date followed by a
            // long time.
            DateTime datevalue = fieldoperation.StartTimeStamp.ToLocalTime();
            textBoxDateSeededStartDate.Text = datevalue.ToLongDateString() + " " + datevalue.ToLongTimeString();

            datevalue = fieldoperation.EndTimeStamp.ToLocalTime();
            textBoxDateSeededEndDate.Text = datevalue.ToLongDateString() + " " + datevalue.ToLongTimeString();
        }

        private void buttonSave_Click(object sender, EventArgs e)
        {
            CreateNewWorkOrder();

            // Cleared only after CreateNewWorkOrder returns, so an exception thrown while saving
            // leaves the flag set and skips the navigation.
            _UnsavedChangesExist = false;
            _App.Display_CropPlanting_View(CropPlanting_View_SubScreenType.EditSeedWorkOrder.ToString());
        }

        private void CreateNewWorkOrder()
        {
            CropRecordsClientDB.DBInfo dbinfo = _App.NavigationState.dbinfo;

            double acresvalue = 0;
            // TryParse sets acresvalue to 0 when the text is not a number, so input such as "abc"
            // or an empty box saves as 0 acres rather than failing.
            double.TryParse(textBoxAcres.Text, out acresvalue);
            fieldoperation.Acres = acresvalue;
            fieldoperation.Notes = textBoxNotes.Text;
            // The operation is saved before any child row, and every child row reads
            // fieldoperation.FieldOperationID only after this call.
            fieldoperation.Save();

            foreach (FieldOperationSeedRateRow seedraterow in fieldoperationseedraterows)
            {
                CropRecordsClientDB.FieldOperationSeedRate newfieldoperationseedrate = new CropRecordsClientDB.FieldOperationSeedRate(_App.NavigationState.dbinfo);
                newfieldoperationseedrate.FieldOperationID = fieldoperation.FieldOperationID;
                newfieldoperationseedrate.FieldWorkOrderSeedRateID = seedraterow.FieldWorkOrderSeedRateID;
                newfieldoperationseedrate.CropPlantingVarietyID = seedraterow.CropPlantingVarietyID;
                newfieldoperationseedrate.CropVarietyID = seedraterow.CropVarietyID;
                newfieldoperationseedrate.CropVarietyName = seedraterow.CropVarietyName;
                newfieldoperationseedrate.Rate = seedraterow.Rate;
                newfieldoperationseedrate.RateUnit = seedraterow.RateUnit;
                newfieldoperationseedrate.Save();
            }

            // The work order is read once here; it is passed to SetCompleted and its CropPlanting
            // drives the seeding percentage update at the end.
            var fieldworkorder = fieldoperation.FieldWorkOrder;
            foreach (var fertilizer in fieldoperationfertilizers)
            {
                CropRecordsClientDB.FieldOperationFertilizer newfertingworkorderfertilizer = new CropRecordsClientDB.FieldOperationFertilizer(dbinfo);
                newfertingworkorderfertilizer.FieldOperationID = fieldoperation.FieldOperationID;
                newfertingworkorderfertilizer.FertilizerID = fertilizer.FertilizerID;
                newfertingworkorderfertilizer.Rate = fertilizer.Rate;
                newfertingworkorderfertilizer.RateUnit = fertilizer.RateUnit;
                newfertingworkorderfertilizer.FieldWorkOrderFertilizerID = fertilizer.FieldWorkOrderFertilizerID;

                newfertingworkorderfertilizer.Save();
            }

            foreach (var blend in fieldoperationblends)
            {

                CropRecordsClientDB.FieldOperationBlend newfieldoperationblend = new CropRecordsClientDB.FieldOperationBlend(dbinfo);
                newfieldoperationblend.FieldOperationID = fieldoperation.FieldOperationID;
                newfieldoperationblend.BlendID = blend.BlendID;
                newfieldoperationblend.Rate = blend.Rate;
                newfieldoperationblend.RateUnit = blend.RateUnit;
                newfieldoperationblend.FieldWorkOrderBlendID = blend.FieldWorkOrderBlendID;

                newfieldoperationblend.Save();
            }

            // The work order is changed only when "Seeding Job Is Complete" is chosen; the other
            // choice leaves it as it was.
            if (radioButtonSeedJobComplete.Checked)
            {
                CropRecordsClientDB.FieldWorkOrder_Manager.SetCompleted(fieldworkorder);
            }

            CropRecordsClientDB.CropPlanting planting = fieldworkorder.CropPlanting;

            // Completely seeded forces 100. Otherwise the estimate is clamped to 0..99, so an
            // estimate of 100 is stored as 99 and -5 as 0. In both branches the planting is saved
            // only when its value changes.
            if (radioButtonFieldCompletelySeeded.Checked)
            {
                if (planting.SeedingPercentComplete != 100)
                {
                    planting.SeedingPercentComplete = 100;
                    planting.Save();
                }
            }
            else
            {
                short seedingpercent = CropRecordsClientDB.CropPlantingManager.EstimateSeedingPercentComplete(planting);
                if (seedingpercent > 99) { seedingpercent = 99; }
                if (seedingpercent < 0) { seedingpercent = 0; }

                if (seedingpercent != planting.SeedingPercentComplete)
                {
                    planting.SeedingPercentComplete = seedingpercent;
                    planting.Save();
                }

            }
        }

        private void dataGridViewRates_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {

        }

        private void tableLayoutPanel1_Paint(object sender, PaintEventArgs e)
        {

        }

        private void ResizeListViewToFit(ListView listview)
        {
            // Height is the top of the first item, plus item count times item height, plus 10. An
            // empty list uses the defaults: 25 + 0 * 16 + 10 = 35. Three 17-pixel items starting
            // at 20 give 20 + 51 + 10 = 81.
            int numitems = listview.Items.Count;

            int start = 25;
            int itemheight = 16;
            if (listview.Items.Count > 0)
            {
                itemheight = listview.GetItemRect(0).Height;
                start = listview.GetItemRect(0).Top;
            }

            int newheight = start + (numitems * itemheight) + 10;

            listview.Height = newheight;

        }


        private void toolStripButtonAddFertilizer_Click(object sender, EventArgs e)
        {
            CropPlanting_AddEditNew_FieldOperation_Fertilizer_Dialog mydialog = new CropPlanting_AddEditNew_FieldOperation_Fertilizer_Dialog();
            // Only rows the dialog returns with OK are added; cancelling leaves the pending list
            // unchanged.
            mydialog.SetFertilizerOperationFertilizer(_App, isNew: true);
            if (mydialog.ShowDialog(_App.MainForm) == DialogResult.OK)
            {
                fieldoperationfertilizers.Add(mydialog.fertilizer);
                RefreshSeedWorkFertilizersWithSeed();
            }
        }

        private void RefreshSeedWorkFertilizersWithSeed()
        {
            // Rebuilds the list view from fieldoperationfertilizers; each item loads its
            // Fertilizer by ID to get the name, and the Tag holds the pending entry so edit and
            // delete can find it.
            listViewFertilizerWithSeed.Items.Clear();

            foreach (var fertilizer in fieldoperationfertilizers)
            {
                // Entries with an empty FertilizerID are left out of the view, but they stay in
                // the list and are still saved by CreateNewWorkOrder.
                if (fertilizer.FertilizerID != Guid.Empty)
                {
                    CropRecordsClientDB.Fertilizer fert = new CropRecordsClientDB.Fertilizer(_App.NavigationState.dbinfo, fertilizer.FertilizerID);

                    ListViewItem listviewitem = new ListViewItem(fert.FertilizerName);
                    listviewitem.Tag = fertilizer;
                    listviewitem.SubItems.Add(new ListViewItem.ListViewSubItem(listviewitem, fertilizer.Rate.ToString() + " " + fertilizer.RateUnit));
                    listViewFertilizerWithSeed.Items.Add(listviewitem);
                }
            }

            ResizeListViewToFit(listViewFertilizerWithSeed);
        }

        private void toolStripButtonEditFertilizer_Click(object sender, EventArgs e)
        {
            if (listViewFertilizerWithSeed.SelectedItems.Count > 0)
            {
                // Only the first selected item is used.
                FieldOperation_Fertilizer_Unsaved fertilizer = (FieldOperation_Fertilizer_Unsaved)listViewFertilizerWithSeed.SelectedItems[0].Tag;

                CropPlanting_AddEditNew_FieldOperation_Fertilizer_Dialog mydialog = new CropPlanting_AddEditNew_FieldOperation_Fertilizer_Dialog();
                // The pending entry itself is handed to the dialog and is never replaced in the
                // list, so after OK the redraw shows whatever that same object now holds.
                mydialog.fertilizer = fertilizer;
                mydialog.SetFertilizerOperationFertilizer(_App, isNew: false);
                if (mydialog.ShowDialog(_App.MainForm) == DialogResult.OK)
                {
                    RefreshSeedWorkFertilizersWithSeed();
                }
            }
        }

        private void listViewFertilizerWithSeed_DoubleClick(object sender, EventArgs e)
        {
            toolStripButtonEditFertilizer_Click(sender, e);
        }

        private void toolStripButtonDeleteFertilizer_Click(object sender, EventArgs e)
        {
            if (listViewFertilizerWithSeed.SelectedItems.Count > 0)
            {
                ListViewItem listviewitem = listViewFertilizerWithSeed.SelectedItems[0];
                FieldOperation_Fertilizer_Unsaved fertilizer = (FieldOperation_Fertilizer_Unsaved)listviewitem.Tag;

                // Removes the first entry in the pending list equal to the tagged object; the full
                // redraw afterwards rebuilds the view from the list.
                fieldoperationfertilizers.Remove(fertilizer);
                listViewFertilizerWithSeed.Items.Remove(listviewitem);

                RefreshSeedWorkFertilizersWithSeed();
            }
        }

        private void toolStripButtonAddFertilizerBlend_Click(object sender, EventArgs e)
        {
            CropPlanting_AddEditNew_FertilizerApplication_Blend_Dialog mydialog = new CropPlanting_AddEditNew_FertilizerApplication_Blend_Dialog();
            mydialog.SetFieldOperationBlend(_App, AddingNewBlend: true);
            if (mydialog.ShowDialog(_App.MainForm) == DialogResult.OK)
            {
                fieldoperationblends.Add(mydialog.blend);
                RefreshSeedWorkFertilizersBlend();
            }
        }

        private void RefreshSeedWorkFertilizersBlend()
        {
            // Works the same way as the fertilizer refresh, but reads each Blend by BlendID and
            // shows its Description; entries with an empty BlendID are hidden but are still saved.
            listViewFertilizerBlend.Items.Clear();

            foreach (var blend in fieldoperationblends)
            {
                if (blend.BlendID != Guid.Empty)
                {
                    CropRecordsClientDB.Blend blendrow = new CropRecordsClientDB.Blend(_App.NavigationState.dbinfo, blend.BlendID);

                    ListViewItem listviewitem = new ListViewItem(blendrow.Description);
                    listviewitem.Tag = blend;
                    listviewitem.SubItems.Add(new ListViewItem.ListViewSubItem(listviewitem, blend.Rate.ToString() + " " + blend.RateUnit));
                    listViewFertilizerBlend.Items.Add(listviewitem);
                }
            }

            ResizeListViewToFit(listViewFertilizerBlend);
        }

        private void toolStripButtonEditFertilizerBlend_Click(object sender, EventArgs e)
        {
            if (listViewFertilizerBlend.SelectedItems.Count > 0)
            {
                FertilizerApplication_Blend_Unsaved blend = (FertilizerApplication_Blend_Unsaved)listViewFertilizerBlend.SelectedItems[0].Tag;

                CropPlanting_AddEditNew_FertilizerApplication_Blend_Dialog mydialog = new CropPlanting_AddEditNew_FertilizerApplication_Blend_Dialog();
                // The selected pending blend object goes straight to the dialog, and an OK result
                // only triggers a redraw from the list.
                mydialog.blend = blend;
                mydialog.SetFieldOperationBlend(_App, AddingNewBlend: false);
                if (mydialog.ShowDialog(_App.MainForm) == DialogResult.OK)
                {
                    RefreshSeedWorkFertilizersBlend();
                }
            }
        }

        private void listViewFertilizerBlend_DoubleClick(object sender, EventArgs e)
        {
            toolStripButtonEditFertilizerBlend_Click(sender, e);
        }

        private void toolStripButtonDeleteFertilizerBlend_Click(object sender, EventArgs e)
        {
            if (listViewFertilizerBlend.SelectedItems.Count > 0)
            {
                ListViewItem listviewitem = listViewFertilizerBlend.SelectedItems[0];
                FertilizerApplication_Blend_Unsaved blend = (FertilizerApplication_Blend_Unsaved)listviewitem.Tag;

                // Both the pending entry and its item are removed before the view is rebuilt.
                fieldoperationblends.Remove(blend);
                listViewFertilizerBlend.Items.Remove(listviewitem);

                RefreshSeedWorkFertilizersBlend();
            }
        }

        private void buttonEditSeededStartDate_Click(object sender, EventArgs e)
        {
            var farm = fieldoperation.CropPlanting.Farm;

            var mydialog = new DateAndTimePicker_Dialog();
            // The picker starts at the current start time with the local time zone; only an OK
            // result changes the operation and the start date box.
            mydialog.SetDate(fieldoperation.StartTimeStamp, TimeZoneInfo.Local);
            if (mydialog.ShowDialog(_App.MainForm) == DialogResult.OK)
            {
                var newdatevalue = mydialog.SelectedDate;
                fieldoperation.StartTimeStamp = newdatevalue;

                DateTime datevalue = fieldoperation.StartTimeStamp.ToLocalTime();
                textBoxDateSeededStartDate.Text = datevalue.ToLongDateString() + " " + datevalue.ToLongTimeString();
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            var farm = fieldoperation.CropPlanting.Farm;

            var mydialog = new DateAndTimePicker_Dialog();
            // Handles the end date the same way as the start date button, writing to EndTimeStamp
            // and the "Seeded To" box.
            mydialog.SetDate(fieldoperation.EndTimeStamp, TimeZoneInfo.Local);
            if (mydialog.ShowDialog(_App.MainForm) == DialogResult.OK)
            {
                var newdatevalue = mydialog.SelectedDate;
                fieldoperation.EndTimeStamp = newdatevalue;

                DateTime datevalue = fieldoperation.EndTimeStamp.ToLocalTime();
                textBoxDateSeededEndDate.Text = datevalue.ToLongDateString() + " " + datevalue.ToLongTimeString();
            }
        }
    }
}
