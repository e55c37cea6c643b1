/*
 * Edits a single fertilizer-application field operation. RefreshData loads the operation named by
 * the host's navigation state into the header boxes and the two lists, and each handler writes
 * back one change and rebuilds only the list it affected. Fertilizer and blend rows are added and
 * edited through modal dialogs, and after OK the operation is reloaded and its list rebuilt. Notes
 * and acres are saved on Validated, guarded by inhibitevents so that text set by the control
 * itself is not saved back. SetAPP must run before any handler, because every handler reads _App.
 */
using System;
using System.Windows.Forms;

namespace DalbeZo.Views
{
    public partial class CropPlanting_FertilizerApplication_Editor : CropPlanting_UserControl
    {
        /// <summary>
        /// Host supplying the navigation state (database info and selected IDs), the main form that
        /// owns the dialogs, and screen navigation. It is null until SetAPP.
        /// </summary>
        CropRecordsApp _App;
        /// <summary>
        /// True while this control fills its own controls, so the Validated handlers skip saving
        /// during that time.
        /// </summary>
        bool inhibitevents = false;
        /// <summary>
        /// Operation loaded by the last RefreshData that found a non-empty FieldOperationID. Only
        /// the two date buttons use it; the other handlers load a fresh instance by ID.
        /// </summary>
        CropRecordsClientDB.FieldOperation _SelectedFieldOperation;

        public CropPlanting_FertilizerApplication_Editor()
        {
            InitializeComponent();


        }
 

        /// <summary>
        /// Stores the host and loads at once, so the host's navigation state must already point at
        /// the crop planting and operation.
        /// </summary>
        public override void SetAPP(CropRecordsApp App)
        {
            _App = App;
            RefreshData();
        }

        public override bool UpButtonPressed()
        {
            // Navigation state is saved before switching views, and the fertilizer work order
            // subscreen is passed by its enum name as a string.
            _App.SaveNavigationState();
            _App.Display_CropPlanting_View(CropPlanting_View_SubScreenType.EditFertilizerWorkOrder.ToString());
            return true;
        }

        public override void RefreshData()
        {
            // Set before any text box is written so that textBoxNotes_Validated and
            // textBoxAcres_Validated cannot save while the form is being filled. It is cleared at
            // the end.
            inhibitevents = true;
            var dbinfo = _App.NavigationState.dbinfo;
            var CropPlantingID = _App.NavigationState.CropPlantingID;
            var CropPlanting = new CropRecordsClientDB.CropPlanting(_App.NavigationState.dbinfo, CropPlantingID);

            var fertilizerappicationid = _App.NavigationState.FieldOperationID;
            // When no operation is selected, the boxes and lists keep whatever they showed before,
            // and _SelectedFieldOperation is not replaced.
            if (fertilizerappicationid != Guid.Empty)
            {
                _SelectedFieldOperation = new CropRecordsClientDB.FieldOperation(dbinfo, fertilizerappicationid);

                textBoxCreatedBy.Text = _SelectedFieldOperation.FarmContact.Contact.FullName;
                // Stored timestamps are converted to local time and shown as the long date
                // followed by the long time, in the current culture's format.
                DateTime EndDate = _SelectedFieldOperation.EndTimeStamp.ToLocalTime();

                DateTime StartDate = _SelectedFieldOperation.StartTimeStamp.ToLocalTime();
                textBoxStartDate.Text = StartDate.ToLongDateString() + " " + StartDate.ToLongTimeString();
                textBoxEndDate.Text = EndDate.ToLongDateString() + " " + EndDate.ToLongTimeString();
              
                textBoxNotes.Text = _SelectedFieldOperation.Notes;
                // Shown with the default double formatting, which textBoxAcres_Validated parses
                // back with double.TryParse.
                textBoxAcres.Text = _SelectedFieldOperation.Acres.ToString();
                RefreshFieldOperationFertilizers(_SelectedFieldOperation);
                RefreshFieldOperationBlends(_SelectedFieldOperation);
            }
            
            inhibitevents = false;
        }

        /// <summary>
        /// Sets the height so that every row shows without scrolling: the first row's top offset,
        /// plus rows times row height, plus a 10-pixel margin. For example, 3 rows with top 25 and
        /// height 17 give 25 + 51 + 10 = 86. An empty list falls back to 25 + 0 + 10 = 35.
        /// </summary>
        private void ResizeListViewToFit(ListView listview)
        {
            int numItems = listview.Items.Count;
            int height = 16;
            int top = 25;
            if (listview.Items.Count > 0)
            {
                // The first item is measured only when one exists, because GetItemRect(0) on an
                // empty list throws. Every row is assumed to share the first row's height.
                height = listview.GetItemRect(0).Height;
            }
            if (listview.Items.Count > 0)
            {
                top = listview.GetItemRect(0).Top;
            }
            var height2 = top + (numItems * height) + 10;
            listview.Height = height2;
        }

        /// <summary>
        /// Rebuilds the fertilizer list from the manager's rows for this operation. Each item shows
        /// the fertilizer name plus the rate and unit joined by a space, so Rate 2.5 with RateUnit
        /// X reads "2.5 X".
        /// </summary>
        private void RefreshFieldOperationFertilizers(CropRecordsClientDB.FieldOperation fertilizerapplication)
        {
            // Cleared first so that a repeated refresh does not duplicate rows.
            listViewFertilizerWithFertilizer.Items.Clear();

            var FieldOperationFertilizers = CropRecordsClientDB.FieldOperation_Manager.FieldOperationFertilizers(fertilizerapplication);

            foreach (var tp in FieldOperationFertilizers)
            {
                ListViewItem item = new(tp.Fertilizer.FertilizerName);
                // The row object is kept in Tag so that the edit and delete handlers can recover
                // it from the selection.
                item.Tag = tp;
                item.SubItems.Add(new ListViewItem.ListViewSubItem(item, tp.Rate.ToString() + " " + tp.RateUnit));
                listViewFertilizerWithFertilizer.Items.Add(item);
            }

            ResizeListViewToFit(listViewFertilizerWithFertilizer);
        }


        /// <summary>
        /// Same as the fertilizer list, but each item shows the blend's Description and its rate.
        /// </summary>
        private void RefreshFieldOperationBlends(CropRecordsClientDB.FieldOperation fertilizerapplication)
        {
            listViewFertilizerBlend.Items.Clear();
            var FieldOperationBlends = CropRecordsClientDB.FieldOperation_Manager.FieldOperationBlends(fertilizerapplication);

            foreach (var tp in FieldOperationBlends)
            {
                ListViewItem item = new(tp.Blend.Description);
                item.Tag = tp;
                item.SubItems.Add(new ListViewItem.ListViewSubItem(item, tp.Rate.ToString() + " " + tp.RateUnit));
                listViewFertilizerBlend.Items.Add(item);
            }

            ResizeListViewToFit(listViewFertilizerBlend);
        }
        private void panel1_Paint(object sender, PaintEventArgs e)
        {

        }

  

        /// <summary>
        /// Loads the operation fresh by ID and saves only when the text actually differs, so
        /// tabbing through the box without a change writes nothing.
        /// </summary>
        private void textBoxNotes_Validated(object sender, EventArgs e)
        {
            if (!inhibitevents)
            {
                var fertilizerappicationid = _App.NavigationState.FieldOperationID;

                if (fertilizerappicationid != Guid.Empty)
                {
                    CropRecordsClientDB.FieldOperation fertilizerapplication = new CropRecordsClientDB.FieldOperation(_App.NavigationState.dbinfo, fertilizerappicationid);

                    string notes = textBoxNotes.Text;
                    if (fertilizerapplication.Notes != notes)
                    {
                        fertilizerapplication.Notes = notes;
                        fertilizerapplication.Save();
                    }
                }
            }
        }

        /// <summary>
        /// Opens the fertilizer dialog and passes Guid.Empty where the edit handler passes the
        /// selected row's ID.
        /// </summary>
        private void toolStripButtonAddFertilizer_Click(object sender, EventArgs e)
        {
            var fertilizerappicationid = _App.NavigationState.FieldOperationID;

            if (fertilizerappicationid != Guid.Empty)
            {
                CropRecordsClientDB.FieldOperation fertilizerapplication = new CropRecordsClientDB.FieldOperation(_App.NavigationState.dbinfo, fertilizerappicationid);

                CropPlanting_AddEdit_FertilizerApplication_Fertilizer_Dialog fertilizerworkorder_blend_dialog = new CropPlanting_AddEdit_FertilizerApplication_Fertilizer_Dialog();
                fertilizerworkorder_blend_dialog.SetFieldOperationFertilizer(_App, fertilizerapplication.FieldOperationID, Guid.Empty); ;
                var res = fertilizerworkorder_blend_dialog.ShowDialog(_App.MainForm);

                // The list is rebuilt only on OK; the blend list and the header boxes are left as
                // they are.
                if (res == DialogResult.OK)
                {
                    inhibitevents = true;
                    fertilizerapplication.Reload();
                    RefreshFieldOperationFertilizers(fertilizerapplication);
                    inhibitevents = false;
                }
            }
        }

        /// <summary>
        /// Acts on the first selected row only, and does nothing when no row is selected.
        /// Double-clicking the list also runs this handler.
        /// </summary>
        private void toolStripButtonEditFertilizer_Click(object sender, EventArgs e)
        {
            if (listViewFertilizerWithFertilizer.SelectedItems.Count > 0)
            {
                var tp = (CropRecordsClientDB.FieldOperationFertilizer)listViewFertilizerWithFertilizer.SelectedItems[0].Tag;

                var fertilizerappicationid = _App.NavigationState.FieldOperationID;

                if (fertilizerappicationid != Guid.Empty)
                {
                    CropRecordsClientDB.FieldOperation fertilizerapplication = new CropRecordsClientDB.FieldOperation(_App.NavigationState.dbinfo, fertilizerappicationid);

                    CropPlanting_AddEdit_FertilizerApplication_Fertilizer_Dialog fertilizerworkorder_blend_dialog = new CropPlanting_AddEdit_FertilizerApplication_Fertilizer_Dialog();
                    fertilizerworkorder_blend_dialog.SetFieldOperationFertilizer(_App, fertilizerapplication.FieldOperationID, tp.FieldOperationFertilizerID);
                    var res = fertilizerworkorder_blend_dialog.ShowDialog(_App.MainForm);
                    if (res == DialogResult.OK)
                    {
                        inhibitevents = true;
                        fertilizerapplication.Reload();
                        RefreshFieldOperationFertilizers(fertilizerapplication);
                        inhibitevents = false;
                    }
                }
            }
        }

        /// <summary>
        /// After a Yes, the row is deleted through its Tag object, then the list is rebuilt from a
        /// freshly loaded operation.
        /// </summary>
        private void toolStripButtonDeleteFertilizer_Click(object sender, EventArgs e)
        {
            if (listViewFertilizerWithFertilizer.SelectedItems.Count > 0)
            {
                var tp = (CropRecordsClientDB.FieldOperationFertilizer)listViewFertilizerWithFertilizer.SelectedItems[0].Tag;

                var delres = MessageBox.Show(_App.MainForm, "Are you sure you want to delete this Fertilizer?", "Confirm Delete?", MessageBoxButtons.YesNo);

                if (delres == DialogResult.Yes)
                {
                    // The delete runs before the ID check, so the list is rebuilt only when the
                    // navigation state still holds an operation ID.
                    tp.Delete();

                    var fertilizerappicationid = _App.NavigationState.FieldOperationID;

                    if (fertilizerappicationid != Guid.Empty)
                    {
                        CropRecordsClientDB.FieldOperation fertilizerapplication = new CropRecordsClientDB.FieldOperation(_App.NavigationState.dbinfo, fertilizerappicationid);

                        RefreshFieldOperationFertilizers(fertilizerapplication);
                    }

                }
            }
        }
        /// <summary>
        /// Works like adding a fertilizer, but uses the blend dialog, which also receives the
        /// navigation state's FarmContactID.
        /// </summary>
        private void toolStripButtonBlend_Click(object sender, EventArgs e)
        {
            var fertilizerappicationid = _App.NavigationState.FieldOperationID;

            if (fertilizerappicationid != Guid.Empty)
            {
                CropRecordsClientDB.FieldOperation fertilizerapplication = new CropRecordsClientDB.FieldOperation(_App.NavigationState.dbinfo, fertilizerappicationid);

                CropPlanting_AddEdit_FertilizerApplication_Blend_Dialog fertilizerworkorder_blend_dialog = new CropPlanting_AddEdit_FertilizerApplication_Blend_Dialog();
                fertilizerworkorder_blend_dialog.SetFieldOperationBlend(_App, fertilizerapplication.FieldOperationID, Guid.Empty, _App.NavigationState.FarmContactID);
                var res = fertilizerworkorder_blend_dialog.ShowDialog(_App.MainForm);

                if (res == DialogResult.OK)
                {
                    inhibitevents = true;
                    fertilizerapplication.Reload();
                    RefreshFieldOperationBlends(fertilizerapplication);
                    inhibitevents = false;
                }
            }
        }

        /// <summary>
        /// Edits the first selected blend row; the dialog gets both the operation ID and that row's
        /// FieldOperationBlendID.
        /// </summary>
        private void toolStripButtonEditBlend_Click(object sender, EventArgs e)
        {
            if (listViewFertilizerBlend.SelectedItems.Count > 0)
            {
                var tp = (CropRecordsClientDB.FieldOperationBlend)listViewFertilizerBlend.SelectedItems[0].Tag;

                var fertilizerappicationid = _App.NavigationState.FieldOperationID;

                if (fertilizerappicationid != Guid.Empty)
                {
                    CropRecordsClientDB.FieldOperation fertilizerapplication = new CropRecordsClientDB.FieldOperation(_App.NavigationState.dbinfo, fertilizerappicationid);

                    CropPlanting_AddEdit_FertilizerApplication_Blend_Dialog fertilizerworkorder_blend_dialog = new CropPlanting_AddEdit_FertilizerApplication_Blend_Dialog();
                    fertilizerworkorder_blend_dialog.SetFieldOperationBlend(_App, fertilizerapplication.FieldOperationID, tp.FieldOperationBlendID, _App.NavigationState.FarmContactID);
                    var res = fertilizerworkorder_blend_dialog.ShowDialog(_App.MainForm);
                    if (res == DialogResult.OK)
                    {
                        inhibitevents = true;
                        fertilizerapplication.Reload();
                        RefreshFieldOperationBlends(fertilizerapplication);
                        inhibitevents = false;
                    }
                }
            }
        }

        /// <summary>
        /// Confirms, then deletes the selected blend through its Tag object and rebuilds the blend
        /// list when an operation ID is present.
        /// </summary>
        private void toolStripButtonDeleteBlend_Click(object sender, EventArgs e)
        {
            if (listViewFertilizerBlend.SelectedItems.Count > 0)
            {
                var tp = (CropRecordsClientDB.FieldOperationBlend)listViewFertilizerBlend.SelectedItems[0].Tag;

                var delres = MessageBox.Show(_App.MainForm, "Are you sure you want to delete this Blend?", "Confirm Delete?", MessageBoxButtons.YesNo);

                if (delres == DialogResult.Yes)
                {
                    tp.Delete();

                    var fertilizerappicationid = _App.NavigationState.FieldOperationID;

                    if (fertilizerappicationid != Guid.Empty)
                    {
                        CropRecordsClientDB.FieldOperation fertilizerapplication = new CropRecordsClientDB.FieldOperation(_App.NavigationState.dbinfo, fertilizerappicationid);

                        RefreshFieldOperationBlends(fertilizerapplication);
                    }

                }
            }
        }

        /// <summary>
        /// Saves only when the text parses as a double in the current culture and differs from the
        /// stored value. Text such as "abc" is left in the box and not saved.
        /// </summary>
        private void textBoxAcres_Validated(object sender, EventArgs e)
        {
            if (!inhibitevents)
            {
                var fertilizerappicationid = _App.NavigationState.FieldOperationID;

                if (fertilizerappicationid != Guid.Empty)
                {
                    CropRecordsClientDB.FieldOperation fertilizerapplication = new CropRecordsClientDB.FieldOperation(_App.NavigationState.dbinfo, fertilizerappicationid);

                    double acres = 0;
                    if (double.TryParse(textBoxAcres.Text, out acres))
                    {
                        if (fertilizerapplication.Acres != acres)
                        {
                            fertilizerapplication.Acres = acres;
                            fertilizerapplication.Save();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Double-click goes through the edit handler, which reads the current selection.
        /// </summary>
        private void listViewFertilizerWithFertilizer_DoubleClick(object sender, EventArgs e)
        {
            toolStripButtonEditFertilizer_Click(sender, e);
        }

        private void listViewFertilizerBlend_DoubleClick(object sender, EventArgs e)
        {
            toolStripButtonEditBlend_Click(sender, e);
        }

        /// <summary>
        /// Opens the picker seeded with the stored start timestamp and the local time zone.
        /// </summary>
        private void buttonEditStartDate_Click(object sender, EventArgs e)
        {
            var Farm = _SelectedFieldOperation.CropPlanting.Farm;
            var dlg = new DateAndTimePicker_Dialog();
            dlg.SetDate(_SelectedFieldOperation.StartTimeStamp, TimeZoneInfo.Local);
            var res = dlg.ShowDialog(this._App.MainForm);
            if (res == DialogResult.OK)
            {
                DateTime dt =  dlg.SelectedDate;
                // Reloaded before the new value is set because the notes, acres and row handlers
                // save through separate instances. Saving this older copy could otherwise
                // overwrite their changes.
                _SelectedFieldOperation.Reload();
                _SelectedFieldOperation.StartTimeStamp = dt;
                _SelectedFieldOperation.Save();
                // The box is redrawn from the saved value converted to local time, in the same
                // format RefreshData uses.
                DateTime opstarttimestamp = _SelectedFieldOperation.StartTimeStamp.ToLocalTime();
                textBoxStartDate.Text = opstarttimestamp.ToLongDateString() + " " + opstarttimestamp.ToLongTimeString();
            }
        }

        /// <summary>
        /// Mirrors buttonEditStartDate_Click for the end timestamp: seed the picker, reload, set,
        /// save, then redraw the end date box.
        /// </summary>
        private void buttonEditEndDate_Click(object sender, EventArgs e)
        {
            var Farm = _SelectedFieldOperation.CropPlanting.Farm;
            var dlg = new DateAndTimePicker_Dialog();
            dlg.SetDate(_SelectedFieldOperation.EndTimeStamp, TimeZoneInfo.Local);
            var res = dlg.ShowDialog(this._App.MainForm);
            if (res == DialogResult.OK)
            {
                DateTime dt = dlg.SelectedDate;
                _SelectedFieldOperation.Reload();
                _SelectedFieldOperation.EndTimeStamp = dt;
                _SelectedFieldOperation.Save();
                DateTime opendtimestamp = _SelectedFieldOperation.EndTimeStamp.ToLocalTime();
                textBoxEndDate.Text = opendtimestamp.ToLongDateString() + " " + opendtimestamp.ToLongTimeString();
            }
        }
    }
}
