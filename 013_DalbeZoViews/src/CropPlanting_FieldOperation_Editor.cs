/*
 * Shows one field operation, the one whose id is in _App.NavigationState.FieldOperationID, and
 * edits it in place. RefreshData loads the record and fills the creator, the start and end times
 * in local time, the notes and the acres. It then fills three list views: seed rates, fertilizers
 * applied with the seed, and fertilizer blends. Changes to notes and acres are written back from
 * Validated handlers, which reload the record by id and save only when the value differs. The add,
 * edit and delete buttons open dialogs or ask for confirmation, then rebuild only the affected
 * list. SetAPP must run before any handler, because they all read _App.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

using CropRecordsClientDB;
using CropRecordsPCL.Models;


namespace DalbeZo.Views
{
    /// <summary>
    /// Display the details of a field operation
    /// </summary>
    public partial class CropPlanting_FieldOperation_Editor : CropPlanting_UserControl
    {
        /// <summary>
        /// Host application object, supplied by SetAPP; it stays null until then, so any handler
        /// run earlier throws a NullReferenceException when it reads NavigationState.
        /// </summary>
        CropRecordsApp _App;

        /// <summary>
        /// True while the screen is being filled from data; textBoxNotes_Validated and
        /// textBoxAcres_Validated check it and skip saving while it is set.
        /// </summary>
        bool inhibitevents = false;

        /// <summary>
        /// Set by RefreshData only when the navigation state holds a non-empty id; the two date
        /// buttons read and save through this instance rather than loading a new copy.
        /// </summary>
        CropRecordsClientDB.FieldOperation _SelectedFieldOperation;

        /// <summary>
        /// Builds the controls only; no data is shown until SetAPP supplies the application.
        /// </summary>
        public CropPlanting_FieldOperation_Editor()
        {
            InitializeComponent();
           
        }

        /// <summary>
        /// This must be called from the host form or dialog to supply the main form APP
        /// Note: This is not called DesignMode
        /// </summary>
        /// <param name="App"></param>
        public override void SetAPP(CropRecordsApp App)
        {
            _App = App;

            // Refreshes straight away, so NavigationState must already hold the planting and field
            // operation ids when the host calls this.
            RefreshData();
        }


        /// <summary>
        /// Navigate to the view screen of the parent planting window for field work Ops
        /// </summary>
        /// <returns></returns>
        public override bool UpButtonPressed()
        {
            // Navigation state is saved before switching screens, so the planting view can restore
            // where the user was.
            _App.SaveNavigationState();
            // Returns to the planting view on its EditSeedWorkOrder sub-screen; returning true
            // reports the up press as handled.
            _App.Display_CropPlanting_View(CropPlanting_View_SubScreenType.EditSeedWorkOrder.ToString());
            return true;
        }


        /// <summary>
        /// Reload the Data on the screen
        /// </summary>
        public override void RefreshData()
        {
            // Raised before any control is filled so the Validated handlers treat these
            // assignments as loads, not user edits.
            inhibitevents = true;

            var dbinfo = _App.NavigationState.dbinfo;
            var cropplantingid = _App.NavigationState.CropPlantingID;
            var cropplanting = new CropRecordsClientDB.CropPlanting(_App.NavigationState.dbinfo, cropplantingid);

            var fieldworkorderid = _App.NavigationState.FieldOperationID;
            // An empty id means no operation is selected; the fields and lists keep whatever they
            // showed before, and only the notes list below is reset.
            if (fieldworkorderid != Guid.Empty)
            {
                _SelectedFieldOperation = new CropRecordsClientDB.FieldOperation(dbinfo, fieldworkorderid);

                textBoxCreatedBy.Text = _SelectedFieldOperation.FarmContact.Contact.FullName;

                // Both stored timestamps are converted to local time before display; each box
                // shows the long date, a space, then the long time, in the current culture's
                // format.
                var et = _SelectedFieldOperation.EndTimeStamp.ToLocalTime();
                var st = _SelectedFieldOperation.StartTimeStamp.ToLocalTime();
                textBoxDateSeededStartDate.Text = st.ToLongDateString() + " " + st.ToLongTimeString();
                textBoxDateSeededEndDate.Text = et.ToLongDateString() + " " + et.ToLongTimeString();

                textBoxNotes.Text = _SelectedFieldOperation.Notes;

                // Written with the current culture, which is the same culture
                // textBoxAcres_Validated uses to parse the value back.
                textBoxAcres.Text = _SelectedFieldOperation.Acres.ToString();

                // Each list is rebuilt from the operation just loaded, and each resizes itself to
                // its row count.
                RefreshFieldOperationSeedRates(_SelectedFieldOperation);
                RefreshFieldOperationFertilizersWithSeed(_SelectedFieldOperation);
                RefreshFieldOperationFertilizersBlend(_SelectedFieldOperation);
            }
            // Cleared before the notes list is set up, so later edits to notes and acres are saved
            // again.
            inhibitevents = false;
            var deviceSelf = _App.NavigationState.ClientDeviceUser;
            // The comment list is tied to this operation's id as a FieldOperationNote, even when
            // the id is empty, together with the current device user.
            notes_DetailsList1.SetAPP(_App, CropRecordsPCL.Models.NoteType.FieldOperationNote, fieldworkorderid, "", deviceSelf);
        }

        /// <summary>
        /// Populate the listview with the FieldOperationSeedRates
        /// </summary>
        /// <param name="fieldoperation"></param>
        private void RefreshFieldOperationSeedRates(FieldOperation fieldoperation)
        {
            // Cleared first so calling this again replaces the rows instead of appending
            // duplicates.
            listViewFieldOperationSeedRates.Items.Clear();

            var rates = FieldOperation_Manager.FieldOperationSeedRates(fieldoperation);
            foreach (var rate in rates)
            {
                var item = new System.Windows.Forms.ListViewItem(rate.CropAndVarietyString);
                // The rate object rides on the row so the edit and delete handlers can cast it
                // back without a lookup.
                item.Tag = rate;
                // The second and third columns hold the rate number and its unit as separate
                // sub-items, matching the Rate and Rate Unit headers.
                item.SubItems.Add(new ListViewItem.ListViewSubItem(item, rate.Rate.ToString()));
                item.SubItems.Add(new ListViewItem.ListViewSubItem(item, rate.RateUnit));
                listViewFieldOperationSeedRates.Items.Add(item);
            }

            // Height is set after the rows exist, so the measured row size can be used.
            ResizeListViewToFit(listViewFieldOperationSeedRates);
        }

        /// <summary>
        /// Resize the list view to 'fit' the items in it
        /// Unfortunately, moving controls around doesn't work very efficiently
        /// when the listview isn't actually populated that means you have to guess
        /// about how much space to give it.   In this case -- Hard coding 25 works because there is one line 
        /// of text above the items in a listview before the items themnselves.   So the listini
        /// top + bottom bottom + the height of the items (16 in this case)
        /// </summary>
        /// <param name="listview"></param>
        private void ResizeListViewToFit(ListView listview)
        {
            // Height is the top offset of the first row, plus one row height per item, plus 10
            // pixels of padding.
            int itemcount = listview.Items.Count;
            int heightForTop = 25;
            int itemheight = 16;
            // With no rows there is nothing to measure, so the defaults of 25 and 16 stay; an
            // empty list gets 25 + 0 + 10 = 35 pixels.
            if (listview.Items.Count > 0)
            {
                // Measured from the first row. For example, 3 rows that are 17 pixels high, with
                // the first starting at 24, give 24 + 3 × 17 + 10 = 85.
                itemheight = listview.GetItemRect(0).Height;
                heightForTop = listview.GetItemRect(0).Top;
            }
            var height = heightForTop + (itemcount * itemheight)+10;
            listview.Height = height;
        }

        /// <summary>
        /// Refresh the Fertilizers assocaited with seed (physically seeded in)
        /// </summary>
        /// <param name="fieldoperation"></param>
        private void RefreshFieldOperationFertilizersWithSeed(FieldOperation fieldoperation)
        {
            // Cleared first so a refresh does not duplicate rows.
            listViewFertilizerWithSeed.Items.Clear();

            var fertilizers = FieldOperation_Manager.FieldOperationFertilizers(fieldoperation);
            foreach (var fertilizer in fertilizers)
            {
                var item = new System.Windows.Forms.ListViewItem(fertilizer.Fertilizer.FertilizerName);
                // Holds the FieldOperationFertilizer that the edit and delete handlers cast back.
                item.Tag = fertilizer;
                // Rate and unit share one column, separated by a space, so a rate of 100 with unit
                // "lb" shows as "100 lb".
                item.SubItems.Add(new ListViewItem.ListViewSubItem(item, fertilizer.Rate.ToString() + " " + fertilizer.RateUnit));

                listViewFertilizerWithSeed.Items.Add(item);
            }

            ResizeListViewToFit(listViewFertilizerWithSeed);
        }

        /// <summary>
        /// Refresh the Fertilizer Blends assocaited with a field operation.  
        /// This is dissolved into the soil or in fertigation
        /// </summary>
        /// <param name="fieldoperation"></param>
        private void RefreshFieldOperationFertilizersBlend(FieldOperation fieldoperation)
        {
            // Cleared first, as in the other two lists.
            listViewFertilizerBlend.Items.Clear();

            var blends = FieldOperation_Manager.FieldOperationBlends(fieldoperation);
            foreach (var blend in blends)
            {
                // The row text is the blend's Description, and the Tag carries the
                // FieldOperationBlend used by the edit and delete handlers.
                var item = new System.Windows.Forms.ListViewItem(blend.Blend.Description);
                item.Tag = blend;
                // Rate and unit are joined with a space into the single Rate column.
                item.SubItems.Add(new ListViewItem.ListViewSubItem(item, blend.Rate.ToString() + " " + blend.RateUnit));

                listViewFertilizerBlend.Items.Add(item);
            }

            ResizeListViewToFit(listViewFertilizerBlend);
        }

        /// <summary>
        /// Hooked to panel1's Paint event by the designer; it draws nothing extra.
        /// </summary>
        private void panel1_Paint(object sender, PaintEventArgs e)
        {

        }

        /// <summary>
        /// Resize the list view to 'fit' the items in it
        /// Unfortunately, moving controls around doesn't work very efficiently
        /// when the listview isn't actually populated that means you have to guess
        /// about how much space to give it.   In this case -- Hard coding 25 works because there is one line 
        /// of text above the items in a listview before the items themnselves.   So the listini
        /// top + bottom bottom + the height of the items (16 in this case)
        /// </summary>
        private void ResizelistViewFieldOperationSeedRates()
        {
            // Same arithmetic as ResizeListViewToFit, fixed to the seed rate list.
            int itemcount = listViewFieldOperationSeedRates.Items.Count;
            int heightForTop = 25;
            int itemheight = 16;
            if (listViewFieldOperationSeedRates.Items.Count > 0)
            {
                itemheight = listViewFieldOperationSeedRates.GetItemRect(0).Height;
                heightForTop = listViewFieldOperationSeedRates.GetItemRect(0).Top;
            }
            var height = heightForTop + (itemcount * itemheight) + 10;
            listViewFieldOperationSeedRates.Height = height;
        }

        /// <summary>
        /// Runs when the notes box loses focus after validation; skipped while the screen is being
        /// filled.
        /// </summary>
        private void textBoxNotes_Validated(object sender, EventArgs e)
        {
            if (inhibitevents == false)
            {
                var fieldoperationid = _App.NavigationState.FieldOperationID;
                if (fieldoperationid != Guid.Empty)
                {
                    // A fresh copy is loaded by id, so the save writes the current stored record
                    // with only its notes changed.
                    var fieldwokrorder = new FieldOperation(_App.NavigationState.dbinfo, fieldoperationid);
                    var text = textBoxNotes.Text;
                    // Saves only when the text really differs, so leaving the box without editing
                    // causes no write.
                    if (fieldwokrorder.Notes != text)
                    {
                        fieldwokrorder.Notes = text;
                        fieldwokrorder.Save();
                    }
                }
            }
        }

        private void toolStripButtonAddRate_Click(object sender, EventArgs e)
        {
            var fieldoperationid = _App.NavigationState.FieldOperationID;
            if (fieldoperationid != Guid.Empty)
            {

                var fieldwokrorder = new FieldOperation(_App.NavigationState.dbinfo, fieldoperationid);

                CropPlanting_AddEdit_FieldOperationSeedRate addedit = new CropPlanting_AddEdit_FieldOperationSeedRate();
                // Guid.Empty as the rate id puts the dialog in add mode for this operation.
                addedit.SetFieldOperationSeedRate(_App, fieldwokrorder.FieldOperationID, Guid.Empty);
                // The list is rebuilt only when the dialog returns OK; cancelling leaves it
                // untouched.
                if (addedit.ShowDialog(_App.MainForm) == DialogResult.OK)
                {
                    inhibitevents = true;

                    RefreshFieldOperationSeedRates(fieldwokrorder);

                    inhibitevents = false;
                }
            }
        }

        private void toolStripButtonEditRate_Click(object sender, EventArgs e)
        {
            // Does nothing without a selection; only the first selected row is used.
            if (listViewFieldOperationSeedRates.SelectedItems.Count > 0)
            {
                var rate = (FieldOperationSeedRate)listViewFieldOperationSeedRates.SelectedItems[0].Tag;

                CropPlanting_AddEdit_FieldOperationSeedRate addedit = new CropPlanting_AddEdit_FieldOperationSeedRate();
                // Passing the rate's own operation and rate ids opens the dialog on that existing
                // rate.
                addedit.SetFieldOperationSeedRate(_App, rate.FieldOperationID, rate.FieldOperationSeedRateID);
                if (addedit.ShowDialog(_App.MainForm) == DialogResult.OK)
                {
                    inhibitevents = true;

                    //now we need to refresh the screen 
                    var fieldoperation = new FieldOperation(rate.DBInfo, rate.FieldOperationID);
                    RefreshFieldOperationSeedRates(fieldoperation);
                    inhibitevents = false;
                }

            }
        }

        private void toolStripButtonDeleteRate_Click(object sender, EventArgs e)
        {
            if (listViewFieldOperationSeedRates.SelectedItems.Count > 0)
            {
                var rate = (FieldOperationSeedRate)listViewFieldOperationSeedRates.SelectedItems[0].Tag;
                // Nothing is deleted unless the user answers Yes.
                var result = MessageBox.Show(_App.MainForm, "Are you sure you want to delete this rate", "Confirm Delete?", MessageBoxButtons.YesNo);
                if (result == DialogResult.Yes)
                {
                    inhibitevents = true;
                    // The parent operation is built from the rate before the rate is deleted, and
                    // then used to rebuild the list.
                    var fieldoperation = new FieldOperation(rate.DBInfo, rate.FieldOperationID);
                    rate.Delete();
                    RefreshFieldOperationSeedRates(fieldoperation);
                    inhibitevents = false;

                }
            }
        }

        private void listViewFieldOperationSeedRates_DoubleClick(object sender, EventArgs e)
        {
            // Double-clicking a row is the same as pressing Edit, and it needs a selected row for
            // the same reason.
            toolStripButtonEditRate_Click(sender, e);
        }

        private void toolStripButtonAddFertilizer_Click(object sender, EventArgs e)
        {
            var fieldoperationid = _App.NavigationState.FieldOperationID;
            if (fieldoperationid != Guid.Empty)
            {

                var fieldwokrorder = new FieldOperation(_App.NavigationState.dbinfo, fieldoperationid);

                CropPlanting_AddEdit_FertilizerApplication_Fertilizer_Dialog addedit = new CropPlanting_AddEdit_FertilizerApplication_Fertilizer_Dialog();
                // Guid.Empty as the fertilizer id opens the dialog in add mode.
                addedit.SetFieldOperationFertilizer(_App, fieldwokrorder.FieldOperationID, Guid.Empty);
                if (addedit.ShowDialog(_App.MainForm) == DialogResult.OK)
                {
                    inhibitevents = true;
                    // The operation is reloaded after the dialog has saved, before the list is
                    // rebuilt from it.
                    fieldwokrorder.Reload();
                    RefreshFieldOperationFertilizersWithSeed(fieldwokrorder);
                    inhibitevents = false;
                }
            }
        }

        private void toolStripButtonEditFertilizer_Click(object sender, EventArgs e)
        {
            if (listViewFertilizerWithSeed.SelectedItems.Count > 0)
            {
                // The selected row's Tag is cast back to the fertilizer record that the dialog
                // will edit.
                var fertilizer = (FieldOperationFertilizer)listViewFertilizerWithSeed.SelectedItems[0].Tag;
                var fieldoperationid = _App.NavigationState.FieldOperationID;
                if (fieldoperationid != Guid.Empty)
                {

                    var fieldoperation = new FieldOperation(_App.NavigationState.dbinfo, fieldoperationid);

                    CropPlanting_AddEdit_FertilizerApplication_Fertilizer_Dialog addedit = new CropPlanting_AddEdit_FertilizerApplication_Fertilizer_Dialog();
                    // The existing fertilizer id puts the dialog in edit mode.
                    addedit.SetFieldOperationFertilizer(_App, fieldoperation.FieldOperationID, fertilizer.FieldOperationFertilizerID);
                    if (addedit.ShowDialog(_App.MainForm) == DialogResult.OK)
                    {
                        inhibitevents = true;
                        fieldoperation.Reload();
                        RefreshFieldOperationFertilizersWithSeed(fieldoperation);
                        inhibitevents = false;
                    }
                }
            }
        }

        private void toolStripButtonDeleteFertilizer_Click(object sender, EventArgs e)
        {
            if (listViewFertilizerWithSeed.SelectedItems.Count > 0)
            {
                var fert = (FieldOperationFertilizer)listViewFertilizerWithSeed.SelectedItems[0].Tag;
                var result = MessageBox.Show(_App.MainForm, "Are you sure you want to delete this Fertilizer?", "Confirm Delete?", MessageBoxButtons.YesNo);
                if (result == DialogResult.Yes)
                {
                    // The record is deleted first; the list is then rebuilt only if the navigation
                    // state still holds an operation id.
                    fert.Delete();

                    var fieldoperationid = _App.NavigationState.FieldOperationID;
                    if (fieldoperationid != Guid.Empty)
                    {
                        var fieldoperation = new FieldOperation(_App.NavigationState.dbinfo, fieldoperationid);
                        RefreshFieldOperationFertilizersWithSeed(fieldoperation);
                    }
                }
            }
        }

        private void toolStripButtonFertilizerBlend_Click(object sender, EventArgs e)
        {
            var fieldoperationid = _App.NavigationState.FieldOperationID;
            if (fieldoperationid != Guid.Empty)
            {

                var fieldoperation = new FieldOperation(_App.NavigationState.dbinfo, fieldoperationid);

                CropPlanting_AddEdit_FertilizerApplication_Blend_Dialog addedit = new CropPlanting_AddEdit_FertilizerApplication_Blend_Dialog();
                // Unlike the fertilizer dialog, the blend dialog also receives the farm contact id
                // from the navigation state.
                addedit.SetFieldOperationBlend(_App, fieldoperation.FieldOperationID, Guid.Empty, _App.NavigationState.FarmContactID);
                if (addedit.ShowDialog(_App.MainForm) == DialogResult.OK)
                {
                    inhibitevents = true;
                    fieldoperation.Reload();
                    RefreshFieldOperationFertilizersBlend(fieldoperation);
                    inhibitevents = false;
                }
            }
        }

        private void toolStripButtonEditFertilizerBlend_Click(object sender, EventArgs e)
        {
            if (listViewFertilizerBlend.SelectedItems.Count > 0)
            {
                var blend = (FieldOperationBlend)listViewFertilizerBlend.SelectedItems[0].Tag;
                var fieldoperationid = _App.NavigationState.FieldOperationID;
                if (fieldoperationid != Guid.Empty)
                {

                    var fieldoperation = new FieldOperation(_App.NavigationState.dbinfo, fieldoperationid);

                    CropPlanting_AddEdit_FertilizerApplication_Blend_Dialog addedit = new CropPlanting_AddEdit_FertilizerApplication_Blend_Dialog();
                    // The selected blend's id puts the dialog in edit mode, with the same farm
                    // contact as when adding.
                    addedit.SetFieldOperationBlend(_App, fieldoperation.FieldOperationID, blend.FieldOperationBlendID, _App.NavigationState.FarmContactID);
                    if (addedit.ShowDialog(_App.MainForm) == DialogResult.OK)
                    {
                        inhibitevents = true;
                        fieldoperation.Reload();
                        RefreshFieldOperationFertilizersBlend(fieldoperation);
                        inhibitevents = false;
                    }
                }
            }
        }

        private void toolStripButtonDeleteFertilizerBlend_Click(object sender, EventArgs e)
        {
            if (listViewFertilizerBlend.SelectedItems.Count > 0)
            {
                var blend = (FieldOperationBlend)listViewFertilizerBlend.SelectedItems[0].Tag;
                var result = MessageBox.Show(_App.MainForm, "Are you sure you want to delete this Blend?", "Confirm Delete?", MessageBoxButtons.YesNo);
                if (result == DialogResult.Yes)
                {
                    // Deleted before the list is rebuilt, so the removed blend no longer appears.
                    blend.Delete();

                    var fieldoperationid = _App.NavigationState.FieldOperationID;
                    if (fieldoperationid != Guid.Empty)
                    {
                        var fieldoperation = new FieldOperation(_App.NavigationState.dbinfo, fieldoperationid);
                        RefreshFieldOperationFertilizersBlend(fieldoperation);
                    }
                }
            }
        }

        /// <summary>
        /// Acres or the field worked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textBoxAcres_Validated(object sender, EventArgs e)
        {
            // Skipped while the screen is being filled, like the notes handler.
            if (inhibitevents == false)
            {
                var fieldoperationid = _App.NavigationState.FieldOperationID;
                if (fieldoperationid != Guid.Empty)
                {
                    var fieldoperation = new FieldOperation(_App.NavigationState.dbinfo, fieldoperationid);
                    // If TryParse fails, for example on "abc" or an empty box, nothing is saved
                    // and the box keeps the text the user typed.
                    double acres = 0;
                    // The inner if has no braces of its own and runs only when parsing succeeds;
                    // "12.5" in a culture using dot decimals saves 12.5 when the stored acres
                    // differ.
                    if (Double.TryParse(textBoxAcres.Text,out acres))
                    if (fieldoperation.Acres != acres)
                    {
                        fieldoperation.Acres = acres;
                        fieldoperation.Save();
                    }
                }
            }
        }

        private void listViewFertilizerWithSeed_DoubleClick(object sender, EventArgs e)
        {
            // Same as pressing Edit on the fertilizer list.
            toolStripButtonEditFertilizer_Click(sender, e);
        }

        private void listViewFertilizerBlend_DoubleClick(object sender, EventArgs e)
        {
            // Same as pressing Edit on the blend list.
            toolStripButtonEditFertilizerBlend_Click(sender, e);
        }

        private void buttonEditDateSeededStartDate_Click(object sender, EventArgs e)
        {
            var farm = _SelectedFieldOperation.CropPlanting.Farm;
            DateAndTimePicker_Dialog dlg = new DateAndTimePicker_Dialog();
            // The picker opens at the stored start time, read in the local time zone.
            dlg.SetDate(_SelectedFieldOperation.StartTimeStamp, TimeZoneInfo.Local);
            if (dlg.ShowDialog(_App.MainForm) == DialogResult.OK)
            {
                var ts = dlg.SelectedDate;
                 // Reload runs before the new time is assigned, so the object's other fields are
                 // refreshed and the picked time is applied last before the save.
                 _SelectedFieldOperation.Reload();
                _SelectedFieldOperation.StartTimeStamp = ts;
                _SelectedFieldOperation.Save();
                // The box is rebuilt from the saved value in local time, in the same format
                // RefreshData uses.
                var st = _SelectedFieldOperation.StartTimeStamp.ToLocalTime();
                textBoxDateSeededStartDate.Text = st.ToLongDateString() + " " + st.ToLongTimeString();
            }
        }

        private void buttonEditDateSeededEndDate_Click(object sender, EventArgs e)
        {
            var farm = _SelectedFieldOperation.CropPlanting.Farm;
            DateAndTimePicker_Dialog dlg = new DateAndTimePicker_Dialog();
            dlg.SetDate(_SelectedFieldOperation.StartTimeStamp, TimeZoneInfo.Local);
            if (dlg.ShowDialog(_App.MainForm) == DialogResult.OK)
            {
                var ts = dlg.SelectedDate;
                _SelectedFieldOperation.Reload();
                // Only the end timestamp changes; it goes through the same reload, assign and save
                // order as the start date.
                _SelectedFieldOperation.EndTimeStamp = ts;
                _SelectedFieldOperation.Save();

                // Displayed in local time, in the same long date and time format RefreshData uses.
                var et = _SelectedFieldOperation.EndTimeStamp.ToLocalTime();
                textBoxDateSeededEndDate.Text = et.ToLongDateString() + " " + et.ToLongTimeString();

            }
        }
    }
}
