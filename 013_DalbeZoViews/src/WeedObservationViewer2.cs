/*
 * Shows one saved observation for a crop planting: header text boxes, up to three crop varieties
 * with their stages, and a grouped list of weed, insect, disease and crop-health details.
 * SetCropPlanting chooses the observation to show and passes it to SetWeedObservation.
 * SetWeedObservation fills the text boxes and then calls GetObservationDetails to rebuild the
 * list. The pick button opens a WeedObservationPickerDialog below itself. When an entry in that
 * dialog is clicked, the choice goes back through SetWeedObservation and the dialog is closed.
 */
using DalbeZo.Views.Observations;
using System;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using CropRecordsClientDB;
using CropRecordsPCL.Models;

namespace DalbeZo.Views
{
    public partial class WeedObservationViewer2 : UserControl
    {
        /// <summary>
        /// The observation now on screen; GetObservationDetails reads it and the picker is seeded
        /// with it.
        /// </summary>
        WeedObservation _WeedObservation = null;
        Farm_Desktop _Farm = null;
        CropRecordsApp _App = null;
        CropPlanting _CropPlanting = null;
        DBInfo _dbinfo = null;
        /// <summary>
        /// These map variety slots 1 to 3 to CropPlantingVariety IDs, so that each crop-stage
        /// record lands in the stage box beside its crop; Guid.Empty marks an unfilled slot.
        /// </summary>
        Guid CropPlantingVarietyID1 = Guid.Empty;
        Guid CropPlantingVarietyID2 = Guid.Empty;
        Guid CropPlantingVarietyID3 = Guid.Empty;




        /// <summary>
        /// Kept in a field so the click callback can close the dialog that raised it.
        /// </summary>
        WeedObservationPickerDialog _WeedObservationPickerDialog = null;
        /// <summary>
        /// The four groups are created once and reused; InitializeObservationDetailListView
        /// re-registers these same objects with the list.
        /// </summary>
        ListViewGroup _WeedsGroup = new ListViewGroup("Weeds");
        ListViewGroup _InsectsGroup = new ListViewGroup("Insects");
        ListViewGroup _DiseasesGroup = new ListViewGroup("Diseases");
        ListViewGroup _CropHealthGroup = new ListViewGroup("Crop Health");

        public WeedObservationViewer2()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Clears items and groups and then adds the same four group objects back, so repeated
        /// calls never stack duplicate groups. It also attaches imageList1, which the ImageIndex
        /// values set in the Add methods index into.
        /// </summary>
        public void InitializeObservationDetailListView()
        {
            this.listViewDetails.Items.Clear();
            this.listViewDetails.Groups.Clear();
            this.listViewDetails.Groups.Add(_WeedsGroup);
            this.listViewDetails.Groups.Add(_InsectsGroup);
            this.listViewDetails.Groups.Add(_DiseasesGroup);
            this.listViewDetails.Groups.Add(_CropHealthGroup);
            this.listViewDetails.SmallImageList = imageList1;
        }

        /// <summary>
        /// A null planting skips the lookup, so w stays null and SetWeedObservation blanks the
        /// view.
        /// </summary>
        public void SetCropPlanting(CropRecordsApp App, CropPlanting CropPlanting)
        {
            _App = App;
            this._CropPlanting = CropPlanting;
            WeedObservation w = null;

            if (_CropPlanting != null)
            {
                InitializeObservationDetailListView();
                // The planting's most recent observation is preferred; when there is none, the
                // first observation recorded for the planting's field is used instead.
                w = CropPlantingManager.MostRecentWeedObservation(_CropPlanting);
                if (w == null)
                {
                    var plantingWeedObservations = FieldManager.WeedObservations(_CropPlanting.Field);
                    if (plantingWeedObservations.Count > 0)
                        w = plantingWeedObservations[0];
                }
            }

            SetWeedObservation(w);
        }

        private void RefreshData()
        {

        }



        private void BuildWeedObservationsList()
        {

        }

        /// <summary>
        /// An observation that is null or not yet in the database is shown as empty fields. The
        /// button is enabled for any non-null observation, including an unsaved one.
        /// </summary>
        private void SetWeedObservation(WeedObservation weedObservation)
        {
            var blnNoObservation = false;
            // Disabled when there is nothing to show, so the picker cannot open without an
            // observation.
            buttonPickWeedObservations.Enabled = (weedObservation != null);
            _WeedObservation = weedObservation;

            if (_WeedObservation != null)
            {
                if (!_WeedObservation.ExistsInDatabase)
                {
                    blnNoObservation = true;
                }
            }
            else
            {
                blnNoObservation = true;
            }

            if (blnNoObservation)
            {
                textBoxObservationDate.Text = "";
                textBoxReportType.Text = "";
                textBoxVolunteerRating.Text = "";
                textBoxWeedRating.Text = "";
                textBoxNotes.Text = "";
                textBoxCrop1.Text = "";
                textBoxCrop2.Text = "";
                textBoxCrop3.Text = "";
                textBoxCropStage1.Text = "";
                textBoxCropStage2.Text = "";
                textBoxCropStage3.Text = "";
                // With no observation, the button carries a prompt instead of a date.
                buttonPickWeedObservations.Text = "Pick Weed Observation";
            }
            else
            {
                _dbinfo = _WeedObservation.DBInfo;
                _Farm = _WeedObservation.CropPlanting.Farm;
                // The stored date is converted to the farm's local time and formatted as
                // abbreviated month, day and four-digit year.
                textBoxObservationDate.Text = _WeedObservation.ObservationDate.ToFarmLocalTime(_Farm).ToString("MMM d, yyyy");
                textBoxReportType.Text = _WeedObservation.ObservationType;
                textBoxVolunteerRating.Text = _WeedObservation.FieldVolunteerRating;
                textBoxWeedRating.Text = _WeedObservation.Severity;
                textBoxNotes.Text = _WeedObservation.Notes;
                // The button caption mirrors the date, so the button also shows which observation
                // is selected.
                buttonPickWeedObservations.Text = textBoxObservationDate.Text;
                textBoxCrop1.Text = "";
                textBoxCrop2.Text = "";
                textBoxCrop3.Text = "";
                textBoxCropStage1.Text = "";
                textBoxCropStage2.Text = "";
                textBoxCropStage3.Text = "";
                // The slot IDs are reset so that stage records from this observation cannot match
                // varieties left over from the previous one.
                CropPlantingVarietyID1 = Guid.Empty;
                CropPlantingVarietyID2 = Guid.Empty;
                CropPlantingVarietyID3 = Guid.Empty;

                // Varieties come from a CropPlanting built from the observation's own
                // CropPlantingID, not from _CropPlanting. Only the first three fill slots;
                // varietyIndex keeps counting past 3, but those varieties are not shown.
                var plantingVarieties = CropPlantingManager.Varieties(new CropPlanting(_dbinfo, _WeedObservation.CropPlantingID));
                int varietyIndex = 1;
                foreach (CropPlantingVariety plantingVariety in plantingVarieties)
                {
                    CropVariety variety = new CropVariety(_dbinfo, plantingVariety.CropVarietyID);
                    if (varietyIndex == 1)
                    {
                        textBoxCrop1.Text = variety.CropAndVarietyString;
                        CropPlantingVarietyID1 = plantingVariety.CropPlantingVarietyID;
                    }

                    if (varietyIndex == 2)
                    {
                        textBoxCrop2.Text = variety.CropAndVarietyString;
                        CropPlantingVarietyID2 = plantingVariety.CropPlantingVarietyID;
                    }

                    if (varietyIndex == 3)
                    {
                        textBoxCrop3.Text = variety.CropAndVarietyString;
                        CropPlantingVarietyID3 = plantingVariety.CropPlantingVarietyID;
                    }
                    varietyIndex += 1;
                }

                // Each stage record is matched by variety ID to a slot. If several records share
                // one variety, the last one read wins.
                foreach (WeedObservationCropStage wocs in WeedObservation_Manager.WeedObservationCropStages(_WeedObservation))
                {
                    if (CropPlantingVarietyID1 == wocs.CropPlantingVarietyID) textBoxCropStage1.Text = wocs.CropStage;
                    if (CropPlantingVarietyID2 == wocs.CropPlantingVarietyID) textBoxCropStage2.Text = wocs.CropStage;
                    if (CropPlantingVarietyID3 == wocs.CropPlantingVarietyID) textBoxCropStage3.Text = wocs.CropStage;
                }
            }
            GetObservationDetails();
        }

        /// <summary>
        /// Items are cleared before the checks, so the list ends up empty for a null or unsaved
        /// observation. Otherwise rows are added in four passes (weeds, insects, diseases, crop
        /// health), each row tagged with its group.
        /// </summary>
        public void GetObservationDetails()
        {
            listViewDetails.Items.Clear();
            if (_WeedObservation != null)
            {
                if (_WeedObservation.ExistsInDatabase)
                {
                    foreach (WeedObservationDetail WOD in WeedObservation_Manager.WeedObservationDetails(_WeedObservation))
                    {
                        AddWeedObservationDetailtoList(WOD);
                    }

                    foreach (InsectObservationDetail IOD in WeedObservation_Manager.InsectObservationDetails(_WeedObservation))
                    {
                        AddInsectObservationDetailtoList(IOD);
                    }

                    foreach (DiseaseObservationDetail DOD in WeedObservation_Manager.DiseaseObservationDetails(_WeedObservation))
                    {
                        AddDiseaseObservationDetailtoList(DOD);
                    }

                    foreach (CropHealthObservationDetail CHOD in WeedObservation_Manager.CropHealthObservationDetails(_WeedObservation))
                    {
                        AddCropHealthObservationDetailtoList(CHOD);
                    }
                }
            }
        }

        /// <summary>
        /// The first column holds only the icon, so the item text is empty. The sub-items follow
        /// the column order: Observation, Stage, Severity, Distribution. Image 2 is the entry keyed
        /// "Plant16x16b.gif".
        /// </summary>
        public void AddWeedObservationDetailtoList(WeedObservationDetail WOD)
        {
            var item = new WeedObservationDetailListViewItem("");
            item.Group = _WeedsGroup;
            item.SubItems.Add(new ListViewItem.ListViewSubItem(item, WOD.WeedName));
            item.SubItems.Add(new ListViewItem.ListViewSubItem(item, WOD.WeedStage));
            item.SubItems.Add(new ListViewItem.ListViewSubItem(item, WOD.Severity));
            item.SubItems.Add(new ListViewItem.ListViewSubItem(item, WOD.Distribution));
            item.WeedObservationDetailID = WOD.WeedObservationDetailID;
            item.ImageIndex = 2;
            listViewDetails.Items.Add(item);
        }

        /// <summary>
        /// Insect details have no stage, so an empty sub-item keeps severity and distribution under
        /// their own columns. Image 0 is keyed "bug16x16.gif".
        /// </summary>
        public void AddInsectObservationDetailtoList(InsectObservationDetail IOD)
        {
            var item = new InsectObservationDetailListViewItem("");
            item.Group = _InsectsGroup;
            item.SubItems.Add(new ListViewItem.ListViewSubItem(item, IOD.InsectName));
            item.SubItems.Add(new ListViewItem.ListViewSubItem(item, ""));
            item.SubItems.Add(new ListViewItem.ListViewSubItem(item, IOD.Severity));
            item.SubItems.Add(new ListViewItem.ListViewSubItem(item, IOD.Distribution));
            item.InsectObservationDetailID = IOD.InsectObservationDetailID;
            item.ImageIndex = 0;
            listViewDetails.Items.Add(item);
        }
        /// <summary>
        /// The parameter is a disease detail despite its name. Image 1 is keyed "Disease16x16.gif",
        /// and the stage column is left blank as for insects.
        /// </summary>
        public void AddDiseaseObservationDetailtoList(DiseaseObservationDetail IOD)
        {
            var item = new DiseaseObservationDetailListViewItem("");
            item.Group = _DiseasesGroup;
            item.SubItems.Add(new ListViewItem.ListViewSubItem(item, IOD.DiseaseName));
            item.SubItems.Add(new ListViewItem.ListViewSubItem(item, ""));
            item.SubItems.Add(new ListViewItem.ListViewSubItem(item, IOD.Severity));
            item.SubItems.Add(new ListViewItem.ListViewSubItem(item, IOD.Distribution));
            item.DiseaseObservationDetailID = IOD.DiseaseObservationDetailID;
            item.ImageIndex = 1;
            listViewDetails.Items.Add(item);
        }
        /// <summary>
        /// Image 5 is keyed "RedCross16x16b.gif"; the stage column is left blank.
        /// </summary>
        public void AddCropHealthObservationDetailtoList(CropHealthObservationDetail CHOD)
        {
            var item = new CropHealthObservationDetailListViewItem("");
            item.Group = _CropHealthGroup;
            item.SubItems.Add(new ListViewItem.ListViewSubItem(item, CHOD.CropHealthName));
            item.SubItems.Add(new ListViewItem.ListViewSubItem(item, ""));
            item.SubItems.Add(new ListViewItem.ListViewSubItem(item, CHOD.Severity));
            item.SubItems.Add(new ListViewItem.ListViewSubItem(item, CHOD.Distribution));
            item.CropHealthObservationDetailID = CHOD.CropHealthObservationDetailID;
            item.ImageIndex = 5;
            listViewDetails.Items.Add(item);
        }


        private void labelWeedObservations_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The popup is centred under the button and capped at 400 by 400. With the designer sizes,
        /// height is 499 - 57 - 10 = 432, capped to 400; width is 972 - 10 = 962, capped to 400.
        /// The top is 8 + 57 + 2 = 67. The left is 343 + 5 + 275/2 - 400/2 = 343 + 5 + 137 - 200 =
        /// 285, using integer division. PointToScreen then converts this point to screen
        /// coordinates for the dialog's Location. Each click builds a new dialog, seeds it with the
        /// current app, planting and observation, shows it and then subscribes to its click event.
        /// </summary>
        private void buttonPickWeedObservations_Click(object sender, EventArgs e)
        {
            _WeedObservationPickerDialog = new WeedObservationPickerDialog();
            int maxHeight = 400;
            int maxWidth = 400;
            int popupHeight = this.Height - buttonPickWeedObservations.Bottom - 10;
            if (popupHeight > maxHeight) popupHeight = maxHeight;

            int popupWidth = this.Width - 10;
            if (popupWidth > maxWidth) popupWidth = maxWidth;

            int locY = this.panelWeedObservations.Top + this.buttonPickWeedObservations.Bottom + 2;
            int locX = this.panelWeedObservations.Left + this.buttonPickWeedObservations.Left 
                + this.buttonPickWeedObservations.Width / 2 - popupWidth / 2;
            _WeedObservationPickerDialog.Size = new Size(popupWidth, popupHeight);
            Point p = new Point(locX, locY);
            Point screenLocation = this.PointToScreen(p);
            _WeedObservationPickerDialog.Location = screenLocation;
            _WeedObservationPickerDialog.SetWeedObservation(_App, _CropPlanting, _WeedObservation);
            _WeedObservationPickerDialog.Show();

            _WeedObservationPickerDialog.WeedObservationClicked += new WeedObservationPickerDialog.WeedObservationClickedHandler(w_WeedObservationClicked);
        }

        /// <summary>
        /// The chosen observation is loaded first, and then the dialog stored by the last
        /// pick-button click is closed.
        /// </summary>
        void w_WeedObservationClicked(WeedObservation weedObservation)
        {
            SetWeedObservation(weedObservation);
            if (_WeedObservationPickerDialog != null) _WeedObservationPickerDialog.Close();
        }
    }
}
