/*
 * Shows and edits one spray field operation of a crop planting. RefreshData reads the operation ID
 * and database info from the app's navigation state, loads the operation, and fills the read-only
 * creator and date boxes, the editable notes and acres boxes, and the products list. Changes are
 * written back at once: notes and acres when their boxes are validated, start and end times
 * through a date picker dialog, and products through an add/edit dialog or a confirmed delete.
 * Each handler loads a fresh FieldOperation from the navigation state instead of keeping one, and
 * does nothing with it when the ID is Guid.Empty. SetAPP must be called before anything else,
 * because every member reads _App.
 */
using CropRecordsClientDB;

namespace DalbeZo.Views
{
    public partial class CropPlanting_SprayApplication_Editor : CropPlanting_UserControl
    {
        /// <summary>
        /// Set only by SetAPP; until then it is null and any handler that reads NavigationState
        /// throws a NullReferenceException.
        /// </summary>
        private CropRecordsApp _App;
        /// <summary>
        /// While true, the notes and acres Validated handlers return without saving; it is raised
        /// only around code that refills the controls.
        /// </summary>
        private bool inhibitevents = false;

        public CropPlanting_SprayApplication_Editor()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Stores the app and loads the data at once, so this call also works as the control's
        /// first refresh.
        /// </summary>
        public override void SetAPP(CropRecordsApp App)
        {
            _App = App;
            RefreshData();
        }

        /// <summary>
        /// Saves the current navigation state before switching the crop planting view to the spray
        /// work order subscreen; it always returns true.
        /// </summary>
        public override bool UpButtonPressed()
        {
            _App.SaveNavigationState();
            _App.Display_CropPlanting_View(CropPlanting_View_SubScreenType.EditSprayWorkOrder.ToString());
            return true;
        }

        /// <summary>
        /// Holds inhibitevents for the whole refresh. When FieldOperationID is Guid.Empty, the
        /// boxes and the list keep whatever they showed before.
        /// </summary>
        public override void RefreshData()
        {
            inhibitevents = true;

            DBInfo dbinfo = _App.NavigationState.dbinfo;
            System.Guid cropplantingID = _App.NavigationState.CropPlantingID;
            CropPlanting cropplanting = new CropPlanting(
            _App.NavigationState.dbinfo, cropplantingID);
            System.Guid sprayworkorderID = _App.NavigationState.FieldOperationID;

            if (sprayworkorderID != System.Guid.Empty)
            {
                FieldOperation sprayworkorder = new FieldOperation(dbinfo, sprayworkorderID);
                textBoxCreatedBy.Text = sprayworkorder.FarmContact.Contact.FullName;
                // Stored timestamps are converted to local time before display; the same long
                // date, space, long time format is used again by both date buttons.
                System.DateTime dd = sprayworkorder.StartTimeStamp.ToLocalTime();
                System.DateTime de = sprayworkorder.EndTimeStamp.ToLocalTime();
                textBoxSprayedFrom.Text = dd.ToLongDateString() + " " + dd.ToLongTimeString();
                textBoxSprayedTo.Text = de.ToLongDateString() + " " + de.ToLongTimeString();
                textBoxNotes.Text = sprayworkorder.Notes;
                // Acres is formatted with the current culture, which matches the culture-dependent
                // double.TryParse calls that read this box back.
                textBoxAcres.Text = sprayworkorder.Acres.ToString();
                RefreshFieldOperationProducts(sprayworkorder);
            }

            inhibitevents = false;
        }

        /// <summary>
        /// Height is the top of the first row (the header area) plus one row height per item plus
        /// 30. With 3 rows of height 17 starting at 20 that is 20 + 51 + 30 = 101; an empty list
        /// uses the defaults 25 and 16, giving 25 + 0 + 30 = 55.
        /// </summary>
        private void ResizeListViewToFit(System.Windows.Forms.ListView listview)
        {
            int rows = listview.Items.Count;
            int topBuffer = 25;
            int itemHeight = 16;

            if (listview.Items.Count > 0)
            {
                itemHeight = listview.GetItemRect(0).Height; //gets then height of the item in the list
                topBuffer = listview.GetItemRect(0).Top;
            }

            int height = topBuffer + (rows * itemHeight) + 30;
            listview.Height = height;
        }


        /// <summary>
        /// Rebuilds the list from FieldOperation_Manager. Each item's Tag holds its
        /// FieldOperationProduct, which the edit and delete handlers cast back, so the Tag must
        /// stay set. The subitems must follow the column order: product, rate, hours rainfast,
        /// herbicide group, notes.
        /// </summary>
        private void RefreshFieldOperationProducts(FieldOperation fieldoperation)
        {
            listProducts.Items.Clear();
            System.Collections.Generic.List<FieldOperationProduct> fielloperationproducts = FieldOperation_Manager.FieldOperationProducts(fieldoperation);
            foreach (FieldOperationProduct fieldoperationproduct in fielloperationproducts)
            {
                System.Windows.Forms.ListViewItem lvi = new System.Windows.Forms.ListViewItem(fieldoperationproduct.HerbicideName);
                lvi.Tag = fieldoperationproduct;
                // The rate and its rate type are joined by a space, so a rate of 2.5 shows as
                // "2.5" followed by the rate type text.
                lvi.SubItems.Add(new System.Windows.Forms.ListViewItem.ListViewSubItem(lvi, fieldoperationproduct.Rate.ToString() + " " + fieldoperationproduct.RateType));
                lvi.SubItems.Add(new System.Windows.Forms.ListViewItem.ListViewSubItem(lvi, fieldoperationproduct.HoursRainFast));
                lvi.SubItems.Add(new System.Windows.Forms.ListViewItem.ListViewSubItem(lvi, fieldoperationproduct.HerbicideGroup));
                lvi.SubItems.Add(new System.Windows.Forms.ListViewItem.ListViewSubItem(lvi, fieldoperationproduct.Notes));
                listProducts.Items.Add(lvi);
            }

            ResizeListViewToFit(listProducts);
        }

        private void panel1_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {

        }

        /// <summary>
        /// Reloads the operation and saves only when the text differs from the stored notes, so
        /// leaving the box unchanged writes nothing.
        /// </summary>
        private void textBoxNotes_Validated(object sender, System.EventArgs e)
        {
            if (!inhibitevents)
            {
                System.Guid sprayworkorderID = _App.NavigationState.FieldOperationID;
                if (sprayworkorderID != System.Guid.Empty)
                {
                    FieldOperation sprayworkorder = new FieldOperation(_App.NavigationState.dbinfo, sprayworkorderID);
                    string notes = textBoxNotes.Text;
                    if (sprayworkorder.Notes != notes)
                    {
                        sprayworkorder.Notes = notes;
                        sprayworkorder.Save();
                    }
                }
            }
        }

        /// <summary>
        /// Acres comes from the text box rather than the stored record; if the text does not parse,
        /// TryParse leaves 0. Guid.Empty goes in the product ID slot, where the edit handler passes
        /// the selected product's ID. On OK the list is rebuilt from the reloaded operation while
        /// events are inhibited.
        /// </summary>
        private void toolStripButtonAddProduct_Click(object sender, System.EventArgs e)
        {
            System.Guid sprayworkorderID = _App.NavigationState.FieldOperationID;
            if (sprayworkorderID != System.Guid.Empty)
            {
                FieldOperation sprayworkorder = new FieldOperation(_App.NavigationState.dbinfo, sprayworkorderID);

                double acres = 0;
                double.TryParse(textBoxAcres.Text, out acres);

                CropPlanting_AddEdit_SprayApplication_Product_Dialog d = new CropPlanting_AddEdit_SprayApplication_Product_Dialog();
                d.SetFieldOperationProduct(_App, sprayworkorder.FieldOperationID, System.Guid.Empty, sprayworkorder.CropPlantingID, acres);
                if (d.ShowDialog(_App.MainForm) == System.Windows.Forms.DialogResult.OK)
                {
                    inhibitevents = true;
                    sprayworkorder.Reload();
                    RefreshFieldOperationProducts(sprayworkorder);
                    inhibitevents = false;
                }                
            }
        }


        /// <summary>
        /// Acts only on the first selected item and reads its FieldOperationProduct from the Tag
        /// set by RefreshFieldOperationProducts; with no selection it does nothing.
        /// </summary>
        private void toolStripButtonEditProduct_Click(object sender, System.EventArgs e)
        {
            if (listProducts.SelectedItems.Count > 0)
            {
                FieldOperationProduct fieldoperationproduct = (FieldOperationProduct)listProducts.SelectedItems[0].Tag;
                System.Guid sprayworkorderID = _App.NavigationState.FieldOperationID;
                if (sprayworkorderID != System.Guid.Empty)
                {
                    FieldOperation sprayworkorder = new FieldOperation(_App.NavigationState.dbinfo, sprayworkorderID);

                    double acres = 0;
                    double.TryParse(textBoxAcres.Text, out acres);

                    CropPlanting_AddEdit_SprayApplication_Product_Dialog d = new CropPlanting_AddEdit_SprayApplication_Product_Dialog();
                    d.SetFieldOperationProduct(_App, sprayworkorder.FieldOperationID, fieldoperationproduct.FieldOperationProductID, sprayworkorder.CropPlantingID, acres);
                    if (d.ShowDialog(_App.MainForm) == System.Windows.Forms.DialogResult.OK)
                    {
                        inhibitevents = true;
                        sprayworkorder.Reload();
                        RefreshFieldOperationProducts(sprayworkorder);
                        inhibitevents = false;
                    }
                }               
            }
        }

        /// <summary>
        /// The product is deleted only after the user answers Yes. The list is rebuilt from a newly
        /// loaded operation, so no Reload call is needed. If the operation ID is empty, the delete
        /// still runs but the list is not refreshed.
        /// </summary>
        private void toolStripButtonDeleteProduct_Click(object sender, System.EventArgs e)
        {
            if (listProducts.SelectedItems.Count > 0)
            {
                FieldOperationProduct fieldoperationproduct = (FieldOperationProduct)listProducts.SelectedItems[0].Tag;
                if (System.Windows.Forms.MessageBox.Show(_App.MainForm,"Are you sure you want to delete this Product?", "Confirm Delete?", System.Windows.Forms.MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
                {
                    fieldoperationproduct.Delete();
                    System.Guid sprayworkorderID = _App.NavigationState.FieldOperationID;
                    if (sprayworkorderID != System.Guid.Empty)
                    {
                        FieldOperation sprayworkorder = new FieldOperation(_App.NavigationState.dbinfo, sprayworkorderID);
                        RefreshFieldOperationProducts(sprayworkorder);
                    }
                }
            }
        }

        /// <summary>
        /// Unparsable text is ignored: nothing is saved and the box keeps the text. For example,
        /// "12.5" saves 12.5 when it differs from the stored acres, while "abc" changes nothing.
        /// </summary>
        private void textBoxAcres_Validated(object sender, System.EventArgs e)
        {
            if (!inhibitevents)
            {
                System.Guid sprayworkorderID = _App.NavigationState.FieldOperationID;
                if (sprayworkorderID != System.Guid.Empty)
                {
                    FieldOperation sprayworkorder = new FieldOperation(_App.NavigationState.dbinfo, sprayworkorderID);
                    double acres = 0;
                    if (double.TryParse(textBoxAcres.Text, out acres))
                    {
                        if (sprayworkorder.Acres != acres)
                        {
                            sprayworkorder.Acres = acres;
                            sprayworkorder.Save();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Double-clicking a row behaves exactly like pressing Edit and uses the current selection.
        /// </summary>
        private void listViewProducts_DoubleClick(object sender, System.EventArgs e)
        {
            toolStripButtonEditProduct_Click(sender, e);
        }

        /// <summary>
        /// The picker starts at the stored start time in the local time zone. On OK the new value
        /// is saved, then the stored value is shown again in local time. Only the "from" box is
        /// updated.
        /// </summary>
        private void buttonEditSprayStartDate_Click(object sender, System.EventArgs e)
        {
            System.Guid sprayworkorderID = _App.NavigationState.FieldOperationID;
            if (sprayworkorderID != System.Guid.Empty)
            {
                FieldOperation sprayworkorder = new FieldOperation(_App.NavigationState.dbinfo, sprayworkorderID);
                DateAndTimePicker_Dialog d = new DateAndTimePicker_Dialog();
                d.SetDate(sprayworkorder.StartTimeStamp, System.TimeZoneInfo.Local);
                if (d.ShowDialog(_App.MainForm) == System.Windows.Forms.DialogResult.OK)
                {
                    System.DateTime selecteddate = d.SelectedDate;
                    sprayworkorder.StartTimeStamp = selecteddate;
                    sprayworkorder.Save();
                    System.DateTime dd = sprayworkorder.StartTimeStamp.ToLocalTime();
                    textBoxSprayedFrom.Text = dd.ToLongDateString() + " " + dd.ToLongTimeString();
                }
            }
        }

        /// <summary>
        /// Mirrors the start date handler for EndTimeStamp and updates only the "to" box.
        /// </summary>
        private void buttonEditSprayEndDate_Click(object sender, System.EventArgs e)
        {
            System.Guid sprayworkorderID = _App.NavigationState.FieldOperationID;
            if (sprayworkorderID != System.Guid.Empty)
            {
                FieldOperation sprayworkorder = new FieldOperation(_App.NavigationState.dbinfo, sprayworkorderID);
                DateAndTimePicker_Dialog d = new DateAndTimePicker_Dialog();
                d.SetDate(sprayworkorder.EndTimeStamp, System.TimeZoneInfo.Local);
                if (d.ShowDialog(_App.MainForm) == System.Windows.Forms.DialogResult.OK)
                {
                    System.DateTime selecteddate = d.SelectedDate;
                    sprayworkorder.EndTimeStamp = selecteddate;
                    sprayworkorder.Save();
                    System.DateTime dd = sprayworkorder.EndTimeStamp.ToLocalTime();
                    textBoxSprayedTo.Text = dd.ToLongDateString() + " " + dd.ToLongTimeString();
                }
            }
        }
    }
}
