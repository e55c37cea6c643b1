/*
 * Edits one weed observation record and the detail rows attached to it, and shows them to a WPF
 * view as bindable properties and BindingLists of child view models. LoadWeedObservation must run
 * first. It stores the app and database info, fills the header fields through
 * SetWeedObservationInfo, and builds one child view model per weed, insect, disease and
 * crop-health detail and per note. The scalar setters write straight into the held WeedObservation
 * and call Save only when the value actually differs. Commands open editor windows, file dialogs
 * or popups. Change events received through weak subscriptions reload the record or add, reload or
 * drop child rows, and Dispose empties every list, disposing each item it removes.
 */
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsWPF;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace DalbeZo.Views.Observations.WeedObservationEditorWPF
{
    /// <summary>
    /// The view model behind the WeedObservationEditor2 view.
    /// </summary>
    public class WeedObservationEditor2_ViewModel : ViewModelBase
    {
        /// <summary>
        /// Farm that owns the observation's crop planting. SetWeedObservationInfo assigns it, and
        /// the time conversions use it. It is null until then, and in that case the
        /// WeedObservationDate setter falls back to the machine's own time zone.
        /// </summary>
        CropRecordsClientDB.Farm_Desktop farm;
        /// <summary>
        /// Database handle copied from the app's navigation state in LoadWeedObservation.
        /// SetWeedObservationInfo reads it to fetch the rating and stage lookups and to construct
        /// new crop stage records, so it must be set before that method runs.
        /// </summary>
        CropRecordsClientDB.DBInfo dbinfo;

        // Button popup controls
        bool _ShowNotesPopup = false;
        /// <summary>
        /// Popup flags are view state only. Their setters never touch the observation record or
        /// call Save.
        /// </summary>
        bool _ShowDatePopup = false;

        // Map controls
        bool _MapIsAttached = false;
        /// <summary>
        /// True when the observation has a field map. It is recomputed from the manager on load, on
        /// refresh and in UpdateWeedObservationMap, and forced to true after a map is picked or
        /// attached.
        /// </summary>
        bool _ShowMapPopup = false;

        // Image controls
        bool _ShowImagePopup = false;

        // CropPlanting controls
        bool _CropPlantingDeleted = false;
        /// <summary>
        /// Drives the popup that lists OtherCropPlantings. SetCropPlantingID closes it after a
        /// planting is chosen.
        /// </summary>
        bool _ShowAssignCropPlantingPopup = false;

        /// <summary>
        /// The record being edited. It stays null until LoadWeedObservation, and almost every
        /// setter, command and event handler dereferences it, so none of them may run before
        /// loading.
        /// </summary>
        CropRecordsClientDB.WeedObservation _WeedObservation = null;

        // Comment controls
        bool _ShowCommentPopup = false;
        /// <summary>
        /// Note currently shown in the comment popup. EditNote and AddComment set it, and Dispose
        /// disposes it after emptying Comments.
        /// </summary>
        WeedObservationEditor2_Note_ViewModel _selectedComment = null;

        /// <summary>
        /// Lets the base class find the view type that pairs with this view model.
        /// </summary>
        public override Type WPFViewType()
        {
            return typeof(WeedObservationEditor2);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WeedObservationEditor2_ViewModel"/> class.
        /// </summary>
        public WeedObservationEditor2_ViewModel() : base()
        {
            // Placeholder only; SetWeedObservationInfo replaces it with the farm-local observation
            // date once a record is loaded.
            _WeedObservationDate = DateTime.UtcNow;
            // The string fields start empty rather than null so that the first comparisons in
            // SetWeedObservationInfo have a value to compare against.
            ObservationDate = "";
            _ReportType = "";
            _WeedRating = "";
            _VolunteerRating = "";
            _Notes = "";
            MapPath = "";
            MapIsAttached = false;
            CreatedBy = "";

            // Every collection is created here so that LoadWeedObservation, the UpdateOrAdd
            // methods and Dispose can use them without null checks.
            CropStages = new BindingList<WeedObservationEditor2_CropAndStage_ViewModel>();
            Weeds = new BindingList<WeedObservationEditor2_Weed_ViewModel>();
            CropHealths = new BindingList<WeedObservationEditor2_CropHealth_ViewModel>();
            Diseases = new BindingList<WeedObservationEditor2_Disease_ViewModel>();
            Insects = new BindingList<WeedObservationEditor2_Insect_ViewModel>();
            Comments = new BindingList<WeedObservationEditor2_Note_ViewModel>();
            OtherCropPlantings = new BindingList<WeedObservationEditor2_CropPlanting_ViewModel>();

            // These are plain Lists, not BindingLists, so clearing and refilling them in
            // SetWeedObservationInfo raises no collection change notification by itself.
            ReportTypes = new List<string>();
            OverallRatings = new List<string>();
        } // constructor

        /// <summary>
        /// Fills the editor from a record. The detail and comment lists are appended to here and
        /// never cleared, so calling this twice on the same instance adds every row a second time.
        /// </summary>
        public void LoadWeedObservation(CropRecordsApp app, CropRecordsClientDB.WeedObservation weedObservation)
        {
            App = app;
            // Must be set before SetWeedObservationInfo, which reads dbinfo for the lookup lists
            // and for new crop stage records.
            dbinfo = app.NavigationState.dbinfo;

            _WeedObservation = weedObservation;

            // When hosted in a tabbed view, the built-in Done footer button is hidden.
            ShowFooter = TabbedView is null;

            // Runs before the detail rows are built. It sets farm, the header text and the crop
            // stage rows, and does not depend on the detail lists.
            SetWeedObservationInfo(_WeedObservation);

            // Set the rows for the contained tables
            foreach (WeedObservationDetail wod in WeedObservation_Manager.WeedObservationDetails(_WeedObservation))
            {
                // Each child receives this view model as its parent, so it can call back into it,
                // for example RemoveInsect or ViewNoteFile.
                WeedObservationEditor2_Weed_ViewModel weedViewModel = new WeedObservationEditor2_Weed_ViewModel(App, wod, this);
                Weeds.Add(weedViewModel);
            }
            foreach (InsectObservationDetail iod in WeedObservation_Manager.InsectObservationDetails(_WeedObservation))
            {
                WeedObservationEditor2_Insect_ViewModel insectViewModel = new WeedObservationEditor2_Insect_ViewModel(App, iod, this);
                Insects.Add(insectViewModel);
            }
            foreach (DiseaseObservationDetail dod in WeedObservation_Manager.DiseaseObservationDetails(_WeedObservation))
            {
                WeedObservationEditor2_Disease_ViewModel diseaseViewModel = new WeedObservationEditor2_Disease_ViewModel(App, dod, this);
                Diseases.Add(diseaseViewModel);
            }
            foreach (CropHealthObservationDetail chod in WeedObservation_Manager.CropHealthObservationDetails(_WeedObservation))
            {
                WeedObservationEditor2_CropHealth_ViewModel crophealthViewModel = new WeedObservationEditor2_CropHealth_ViewModel(App, chod, this);
                CropHealths.Add(crophealthViewModel);
            }

            // Order the comments with newest at the beginning of collection
            List<CropRecordsClientDB.Note> comments = CropRecordsClientDB.WeedObservation_Manager.Notes(_WeedObservation);
            // Reverses the order the manager returns. A manager list of A, B, C becomes C, B, A in
            // Comments. Notes added later through UpdateOrAddNote or AttachPicture are appended at
            // the end instead of the front.
            comments.Reverse();

            foreach (CropRecordsClientDB.Note note in comments)
            {
                WeedObservationEditor2_Note_ViewModel noteViewModel = new WeedObservationEditor2_Note_ViewModel(this, note);
                Comments.Add(noteViewModel);
            }
        } // public void LoadWeedObservation(CropRecordsClientDB.WeedObservation weedObservation)

        /// <summary>
        /// Copies the record's values into the backing fields and raises PropertyChanged only for
        /// values that changed. It writes the fields directly because the public setters would call
        /// Save on the record. The crop planting is read from _WeedObservation, while the other
        /// values come from the parameter; every shown caller passes _WeedObservation itself. Runs
        /// on load and again on each matching WeedObservation_Event.
        /// </summary>
        private void SetWeedObservationInfo(CropRecordsClientDB.WeedObservation weedObservation)
        {
            CropRecordsClientDB.CropPlanting cropplanting = _WeedObservation.CropPlanting;
            CropRecordsClientDB.Field field = cropplanting.Field;

            // Each stale row is removed from the list before it is disposed, so the bound list
            // never holds a disposed row.
            while (OtherCropPlantings.Count > 0)
            {
                WeedObservationEditor2_CropPlanting_ViewModel dump = OtherCropPlantings[0];
                OtherCropPlantings.RemoveAt(0);
                dump.Dispose();
            }

            {
                // The year comes from the stored ObservationDate, which the date setter writes in
                // UTC, before any conversion to farm-local time.
                int year = weedObservation.ObservationDate.Year;
                List<CropRecordsClientDB.CropPlanting> cps = CropRecordsClientDB.FieldManager.CropPlantingsForYear(field, year);
                foreach (CropRecordsClientDB.CropPlanting cp in cps)
                {
                    WeedObservationEditor2_CropPlanting_ViewModel vm = new WeedObservationEditor2_CropPlanting_ViewModel();
                    // The "0.##" format keeps at most two decimals and drops trailing zeros: 40
                    // gives "40 acres", 12.5 gives "12.5 acres" and 3.456 gives "3.46 acres".
                    vm.Acres = cp.Acres.ToString("0.##") + " acres";
                    vm.CropsAndVarieties = cp.CropsAndVarietiesPlantedString();
                    vm.CropYear = cp.CropYear.ToString();
                    // The ID lets SetCropPlantingAction reassign the observation when this row is
                    // chosen.
                    vm.CropPlantingID = cp.CropPlantingID;
                    OtherCropPlantings.Add(vm);
                }
            }

            CurrentCropPlantingCrops = cropplanting.CropsAndVarietiesPlantedString();

            // Must be assigned before the local-time conversions below, which all take this farm.
            farm = cropplanting.Farm;

            FieldName = field.FieldName;
            // HeaderText is set through the base class; the field name is also kept separately in
            // FieldName.
            HeaderText = "Observation " + field.FieldName;

            {
                // The flag becomes true when the planting is missing from the database or is
                // marked deleted. A saved, undeleted planting gives tmp 0 and false; a planting
                // with Deleted set gives tmp 1 and true.
                int tmp = 0;
                if ((cropplanting.ExistsInDatabase == true) && (cropplanting.Deleted == false))
                {
                    tmp = 0;
                }
                else
                {
                    tmp = 1;
                }
                CropPlantingDeleted = (tmp != 0);
            }

            // Get the farm-local userfriendly current datetime
            {
                // Converts the stored date to farm-local time and formats it as abbreviated month,
                // unpadded day and four-digit year.
                string tmp = IFarm_Manager.ToFarmLocalTime(weedObservation.ObservationDate, farm).ToString("MMM d, yyyy");
                if (ObservationDate != tmp)
                {
                    ObservationDate = IFarm_Manager.ToFarmLocalTime(weedObservation.ObservationDate, farm).ToString("MMM d, yyyy");
                    // ObservationDate is an auto-property, so the change notification must be
                    // raised here by hand.
                    RaisePropertyChanged("ObservationDate");
                }
            }
            {
                DateTime tmp = IFarm_Manager.ToFarmLocalTime(weedObservation.ObservationDate, farm);
                if (_WeedObservationDate != tmp)
                {
                    // Writing the field instead of the WeedObservationDate property avoids that
                    // setter converting the value back to UTC and saving the record.
                    _WeedObservationDate = IFarm_Manager.ToFarmLocalTime(weedObservation.ObservationDate, farm);
                    RaisePropertyChanged("WeedObservationDate");
                }
            }
            // WeedRating is backed by the record's Severity column.
            if (_WeedRating != weedObservation.Severity)
            {
                _WeedRating = weedObservation.Severity;
                RaisePropertyChanged("WeedRating");
            }
            // ReportType is backed by the record's ObservationType column.
            if (_ReportType != weedObservation.ObservationType)
            {
                _ReportType = weedObservation.ObservationType;
                RaisePropertyChanged("ReportType");
            }
            // VolunteerRating is backed by the record's FieldVolunteerRating column.
            if (_VolunteerRating != weedObservation.FieldVolunteerRating)
            {
                _VolunteerRating = weedObservation.FieldVolunteerRating;
                RaisePropertyChanged("VolunteerRating");
            }
            if (_Notes != weedObservation.Notes)
            {
                _Notes = weedObservation.Notes;
                RaisePropertyChanged("Notes");
            }
            // The display text is ToShortText of the linked location when a location ID is set,
            // and "none" when the ID is Guid.Empty.
            string gpslocation = "None";
            if (weedObservation.GPSLocationID != Guid.Empty)
            {
                gpslocation = weedObservation.GPSLocation.ToShortText();
            }
            else
            {
                gpslocation = "none";
            }
            if (_GPSLocation != gpslocation)
            {
                _GPSLocation = gpslocation;
                RaisePropertyChanged("GPSLocation");
            }

            // The MapIsAttached setter only raises PropertyChanged, so setting the property here
            // does not write anything back.
            MapIsAttached = CropRecordsClientDB.WeedObservation_Manager.MapIsAttached(weedObservation);
            // CreatedBy is an auto-property, so this change raises no notification of its own.
            CreatedBy = weedObservation.FarmContact.Contact.FullName;

            // mappath stays empty when the map file reference is not in the database, so MapPath
            // is cleared in that case. UpdateWeedObservationMap, by contrast, leaves MapPath
            // unchanged.
            string mappath = "";
            CropRecordsClientDB.FileReference fr = weedObservation.FieldMapFileReference;
            if (fr.ExistsInDatabase)
            {
                mappath = CropRecordsClientDB.FileReference_Manager.GetLocalFilePath(fr);
            }
            if (_MapPath != mappath)
            {
                _MapPath = mappath;
                RaisePropertyChanged("MapPath");
            }

            // The planting's varieties decide which crop stage rows appear. Existing stage records
            // are matched to them by CropPlantingVarietyID.
            List<CropRecordsClientDB.CropPlantingVariety> cropvarieties = CropRecordsClientDB.CropPlantingManager.Varieties(cropplanting);
            List<CropRecordsClientDB.WeedObservationCropStage> wocss = CropRecordsClientDB.WeedObservation_Manager.WeedObservationCropStages(_WeedObservation);

            OverallRatings.Clear();
            // The overall rating choices are the Rating strings of each lookup row.
            foreach (CropRecordsClientDB.OverallRating overallrating in CropRecordsClientDB.Common.OverallRatings(dbinfo))
            {
                OverallRatings.Add(overallrating.Rating);
            }
            ReportTypes.Clear();
            // The report type choices are filled from the crop stage lookup's Stage names.
            foreach (CropRecordsClientDB.CropStage cropstage in CropRecordsClientDB.Common.CropStages(dbinfo))
            {
                ReportTypes.Add(cropstage.Stage);
            }

            // Old crop stage rows are removed and disposed before new ones are built, the same way
            // as the planting rows above.
            while (CropStages.Count > 0)
            {
                WeedObservationEditor2_CropAndStage_ViewModel dump = CropStages[0];
                CropStages.RemoveAt(0);
                dump.Dispose();
            }
            foreach (CropRecordsClientDB.CropPlantingVariety cropplantingvariety in cropvarieties)
            {
                WeedObservationEditor2_CropAndStage_ViewModel vm = new WeedObservationEditor2_CropAndStage_ViewModel();
                vm.CropName = cropplantingvariety.CropAndVarietyPlantedString;

                // If several stage records share a variety, First picks the first one in the
                // manager's order.
                if (wocss.Any(t => t.CropPlantingVarietyID == cropplantingvariety.CropPlantingVarietyID))
                {
                    CropRecordsClientDB.WeedObservationCropStage wocs = wocss.First(t => t.CropPlantingVarietyID == cropplantingvariety.CropPlantingVarietyID);
                    vm.weedObservationCropStage = wocs;
                    vm.CropStage = wocs.CropStage;
                }
                else
                {
                    // Varieties without a stage record get a new in-memory record linked to the
                    // variety and to this observation. It is not saved here.
                    CropRecordsClientDB.WeedObservationCropStage wocs = new CropRecordsClientDB.WeedObservationCropStage(dbinfo);
                    vm.weedObservationCropStage = wocs;
                    wocs.CropPlantingVarietyID = cropplantingvariety.CropPlantingVarietyID;
                    wocs.CropVarietyID = cropplantingvariety.CropVarietyID;
                    wocs.CropVarietyName = cropplantingvariety.CropVarietyName;
                    wocs.WeedObservationID = weedObservation.WeedObservationID;
                }

                CropStages.Add(vm);
            }
        } // private void SetWeedObservationInfo(WeedObservation weedObservation)

        /// <summary>
        /// Re-reads the attachment state and local map path from the record. When the file
        /// reference is absent, the old MapPath is kept.
        /// </summary>
        public void UpdateWeedObservationMap()
        {
            MapIsAttached = CropRecordsClientDB.WeedObservation_Manager.MapIsAttached(_WeedObservation);

            CropRecordsClientDB.FileReference fr = _WeedObservation.FieldMapFileReference;
            if (fr.ExistsInDatabase)
            {
                string mappath = CropRecordsClientDB.FileReference_Manager.GetLocalFilePath(fr);
                MapPath = mappath;
            }
        } // public void UpdateWeedObservationMap()

        /// <summary>
        /// Matches rows by WeedObservationDetailID. The first match is refreshed with UpdateData;
        /// otherwise a new row is appended.
        /// </summary>
        public void UpdateOrAddWeedObservationDetail(CropRecordsClientDB.WeedObservationDetail wod)
        {
            bool existing = false;
            List <WeedObservationEditor2_Weed_ViewModel> weedviewmodels = Weeds.Where(t => t.WeedObservationDetailID == wod.WeedObservationDetailID).ToList();
            if ((weedviewmodels != null) && (weedviewmodels.Count > 0))
            {
                weedviewmodels[0].UpdateData(wod);
                existing = true;
            }

            if (!existing)
            {
                WeedObservationEditor2_Weed_ViewModel weedViewModel = new WeedObservationEditor2_Weed_ViewModel(App, wod, this);
                Weeds.Add(weedViewModel);
            }
        } // public void UpdateOrAddWeedObservationDetail(CropRecordsClientDB.WeedObservationDetail wod)

        /// <summary>
        /// Same match-or-append logic as for weeds, keyed on InsectObservationDetailID.
        /// </summary>
        public void UpdateOrAddInsectObservationDetail(CropRecordsClientDB.InsectObservationDetail iod)
        {
            bool existing = false;
            List<WeedObservationEditor2_Insect_ViewModel> insectviewmodels = Insects.Where(t => t.InsectObservationDetailID == iod.InsectObservationDetailID).ToList();
            if ((insectviewmodels != null) && (insectviewmodels.Count > 0))
            {
                insectviewmodels[0].UpdateData(iod);
                existing = true;
            }

            if (!existing)
            {
                WeedObservationEditor2_Insect_ViewModel insectViewModel = new WeedObservationEditor2_Insect_ViewModel(App, iod, this);
                Insects.Add(insectViewModel);
            }
        } // public void UpdateOrAddInsectObservationDetail(CropRecordsClientDB.InsectObservationDetail wod)

        /// <summary>
        /// Same match-or-append logic, keyed on DiseaseObservationDetailID.
        /// </summary>
        public void UpdateOrAddDiseaseObservationDetail(CropRecordsClientDB.DiseaseObservationDetail wod)
        {
            bool existing = false;
            List<WeedObservationEditor2_Disease_ViewModel> diseaseviewmodels = Diseases.Where(t => t.DiseaseObservationDetailID == wod.DiseaseObservationDetailID).ToList();
            if ((diseaseviewmodels != null) && (diseaseviewmodels.Count > 0))
            {
                diseaseviewmodels[0].UpdateData(wod);
                existing = true;
            }

            if (!existing)
            {
                WeedObservationEditor2_Disease_ViewModel diseaseViewModel = new WeedObservationEditor2_Disease_ViewModel(App, wod, this);
                Diseases.Add(diseaseViewModel);
            }
        } // public void UpdateOrAddDiseaseObservationDetail(CropRecordsClientDB.DiseaseObservationDetail wod)

        /// <summary>
        /// Same match-or-append logic, keyed on CropHealthObservationDetailID.
        /// </summary>
        public void UpdateOrAddCropHealthObservationDetail(CropRecordsClientDB.CropHealthObservationDetail wod)
        {
            bool existing = false;
            List<WeedObservationEditor2_CropHealth_ViewModel> crophealthviewmodels = CropHealths.Where(t => t.CropHealthObservationDetailID == wod.CropHealthObservationDetailID).ToList();
            if ((crophealthviewmodels != null) && (crophealthviewmodels.Count > 0))
            {
                crophealthviewmodels[0].UpdateData(wod);
                existing = true;
            }

            if (!existing)
            {
                WeedObservationEditor2_CropHealth_ViewModel crophealthViewModel = new WeedObservationEditor2_CropHealth_ViewModel(App, wod, this);
                CropHealths.Add(crophealthViewModel);
            }
        } // public void UpdateOrAddCropHealthObservationDetail(CropRecordsClientDB.CropHealthObservationDetail wod)

        /// <summary>
        /// Updates an existing note's viewmodel if there is one, or adds it if it doesn't.
        /// </summary>
        /// <param name="note">the note for which to update the view model.</param>
        public WeedObservationEditor2_Note_ViewModel UpdateOrAddNote(CropRecordsClientDB.Note note)
        {
            // Returns the row it refreshed or the row it appended, so one of the two branches
            // always sets the result. A new note is appended at the end of Comments.
            WeedObservationEditor2_Note_ViewModel retval = null;
            bool existing = false;
            List<WeedObservationEditor2_Note_ViewModel> noteViewModels = Comments.Where(t => t.NoteID == note.NoteID).ToList();
            if ((noteViewModels != null) && (noteViewModels.Count > 0))
            {
                WeedObservationEditor2_Note_ViewModel existingnote = noteViewModels[0];
                existingnote.UpdateData(note);
                existing = true;
                retval = existingnote;
            }

            if (!existing)
            {
                WeedObservationEditor2_Note_ViewModel noteViewModel = new WeedObservationEditor2_Note_ViewModel(this, note);
                Comments.Add(noteViewModel);
                retval = noteViewModel;
            }

            return retval;
        } // public void UpdateOrAddNote(CropRecordsClientDB.Note note)

        /// <summary>
        /// SelectedComment is set before the popup opens so the popup binds to the right note.
        /// Setting ShowCommentPopup to true, rather than toggling it, keeps the popup open on
        /// repeated calls.
        /// </summary>
        public void EditNote(WeedObservationEditor2_Note_ViewModel noteviewmodel)
        {
            SelectedComment = noteviewmodel;
            ShowCommentPopup = true;
        }

        #region Varied_Binding_Properties

        /// <summary>
        /// Auto-property set by SetWeedObservationInfo; it raises no change notification.
        /// </summary>
        public string FieldName { get; set; }

        /// <summary>
        /// Display string of the farm-local observation date. SetWeedObservationInfo sets it and
        /// raises its notification by hand.
        /// </summary>
        public string ObservationDate { get; set; }

        private string _ReportType = "";
        /// <summary>
        /// Set/Get the report type.
        /// </summary>
        public string ReportType
        {
            get { return _ReportType; }
            set
            {
                // SetProperty updates the field first, and the record is saved only if its
                // ObservationType differs. Assigning the value already stored therefore causes no
                // Save.
                SetProperty(ref _ReportType, value, () => ReportType);
                if (_WeedObservation.ObservationType != _ReportType)
                {
                    _WeedObservation.ObservationType = _ReportType;
                    _WeedObservation.Save();
                }
            }
        }

        /// <summary>
        /// This initial value is replaced in the constructor with the UTC time, and again on load.
        /// </summary>
        private DateTime _WeedObservationDate = DateTime.Now;
        public DateTime WeedObservationDate
        {
            get { return _WeedObservationDate; }
            set
            {
                // Drops the incoming Kind and anything below whole seconds, so the value is
                // treated as farm-local wall-clock time. For example, 14:30:05.7 Local becomes
                // 14:30:05 Unspecified.
                DateTime tmpval = new DateTime(value.Year, value.Month, value.Day, value.Hour, value.Minute, value.Second, DateTimeKind.Unspecified);
                SetProperty(ref _WeedObservationDate, tmpval, () => WeedObservationDate);
                // Fallback when no farm is known yet: ToUniversalTime treats an Unspecified value
                // as the machine's local time.
                DateTime utcdt = _WeedObservationDate.ToUniversalTime();
                if (farm != null)
                {
                    // With a farm known, the farm-local value is converted to UTC using that farm.
                    utcdt = IFarm_Manager.FarmLocalTimeToUtc(_WeedObservationDate, farm);
                }
                // The record stores UTC, and Save runs only when the converted value differs from
                // what is stored.
                if (_WeedObservation.ObservationDate != utcdt)
                {
                    _WeedObservation.ObservationDate = utcdt;
                    _WeedObservation.Save();
                }
            }
        }

        private string _WeedRating = "";
        /// <summary>
        /// Set/Get the rating of the monitored crop and growth state.
        /// </summary>
        public string WeedRating
        {
            get { return _WeedRating; }
            set
            {
                // Writes through to Severity on the record and saves only on change.
                SetProperty(ref _WeedRating, value, () => WeedRating);
                if (_WeedObservation.Severity != _WeedRating)
                {
                    _WeedObservation.Severity = _WeedRating;
                    _WeedObservation.Save();
                }
            }
        }

        private string _VolunteerRating = "";
        /// <summary>
        /// Set/Get the volunteer rating.
        /// </summary>
        public string VolunteerRating
        {
            get { return _VolunteerRating; }
            set
            {
                // Writes through to FieldVolunteerRating on the record and saves only on change.
                SetProperty(ref _VolunteerRating, value, () => VolunteerRating);
                if (_WeedObservation.FieldVolunteerRating != _VolunteerRating)
                {
                    _WeedObservation.FieldVolunteerRating = _VolunteerRating;
                    _WeedObservation.Save();
                }
            }
        }

        private string _Notes = "";
        /// <summary>
        /// Set/Get the notes.
        /// </summary>
        public string Notes
        {
            get { return _Notes; }
            set
            {
                // Writes through to the record's Notes column and saves only on change.
                SetProperty(ref _Notes, value, () => Notes);
                if (_WeedObservation.Notes != _Notes)
                {
                    _WeedObservation.Notes = _Notes;
                    _WeedObservation.Save();
                }
            }
        }

        public bool ShowNotesPopup
        {
            get { return _ShowNotesPopup; }
            set { SetProperty(ref _ShowNotesPopup, value, () => ShowNotesPopup); }
        }

        public bool ShowDatePopup
        {
            get { return _ShowDatePopup; }
            set { SetProperty(ref _ShowDatePopup, value, () => ShowDatePopup); }
        }

        /// <summary>
        /// Local file path of the map file. It is empty when no map file reference exists in the
        /// database.
        /// </summary>
        private string _MapPath = "";
        /// <summary>
        /// Set/Get the File on local disk from which to load the map.
        /// </summary>
        public string MapPath
        {
            get { return _MapPath; }
            set { SetProperty(ref _MapPath, value, () => MapPath); }
        }

        public bool MapIsAttached
        {
            get { return _MapIsAttached; }
            set { SetProperty(ref _MapIsAttached, value, () => MapIsAttached); }
        }

        public bool ShowMapPopup
        {
            get { return _ShowMapPopup; }
            set { SetProperty(ref _ShowMapPopup, value, () => ShowMapPopup); }
        }

        /// <summary>
        /// Short display text for the observation's location. GetGPSLocation and
        /// SetWeedObservationInfo set it.
        /// </summary>
        private string _GPSLocation = "none";
        public string GPSLocation
        {
            get { return _GPSLocation; }
            set { SetProperty(ref _GPSLocation, value, () => GPSLocation); }
        }

        /// <summary>
        /// Set/Get the File on local disk from which to load the image.
        /// </summary>
        private string _ImagePath = "";
        /// <summary>
        /// Path of the note file shown in the image popup. Only the string overload of
        /// ToggleShowImagePopup sets it.
        /// </summary>
        public string ImagePath
        {
            get { return _ImagePath; }
            set { SetProperty(ref _ImagePath, value, () => ImagePath); }
        }
        public bool ShowImagePopup
        {
            get { return _ShowImagePopup; }
            set { SetProperty(ref _ShowImagePopup, value, () => ShowImagePopup); }
        }

        /// <summary>
        /// True when the assigned planting is missing or deleted. SetWeedObservationInfo computes
        /// it.
        /// </summary>
        public bool CropPlantingDeleted
        {
            get { return _CropPlantingDeleted; }
            set { SetProperty(ref _CropPlantingDeleted, value, () => CropPlantingDeleted); }
        }

        public bool ShowAssignCropPlantingPopup
        {
            get { return _ShowAssignCropPlantingPopup; }
            set { SetProperty(ref _ShowAssignCropPlantingPopup, value, () => ShowAssignCropPlantingPopup); }
        }

        /// <summary>
        /// Get the report creator.
        /// </summary>
        public string CreatedBy { get; set; }

        /// <summary>
        /// Get the collection of crop and stage combos
        /// </summary>
        public BindingList<WeedObservationEditor2_CropAndStage_ViewModel> CropStages { get; set; }

        /// <summary>
        /// Get the collection of weeds
        /// </summary>
        public BindingList<WeedObservationEditor2_Weed_ViewModel> Weeds { get; set; }
        /// <summary>
        /// Get the collection of crophealths
        /// </summary>
        public BindingList<WeedObservationEditor2_CropHealth_ViewModel> CropHealths { get; set; }

        /// <summary>
        /// Get the collection of diseases
        /// </summary>
        public BindingList<WeedObservationEditor2_Disease_ViewModel> Diseases { get; set; }

        /// <summary>
        /// Get the collection of insects
        /// </summary>
        public BindingList<WeedObservationEditor2_Insect_ViewModel> Insects { get; set; }

        /// <summary>
        /// Get the collection of comments
        /// </summary>
        public BindingList<WeedObservationEditor2_Note_ViewModel> Comments { get; set; }

        /// <summary>
        /// List of report types.
        /// </summary>
        public List<string> ReportTypes { get; set; }

        /// <summary>
        /// List of overall ratings.
        /// </summary>
        public List<string> OverallRatings { get; set; }

        /// <summary>
        /// Crops and varieties of the planting the observation is assigned to.
        /// SetWeedObservationInfo refreshes it.
        /// </summary>
        private string _CurrentCropPlantingCrops = "";
        public string CurrentCropPlantingCrops
        {
            get { return _CurrentCropPlantingCrops; }
            set { SetProperty(ref _CurrentCropPlantingCrops, value, () => CurrentCropPlantingCrops); }
        }
        /// <summary>
        /// One row per crop planting on the field for the observation's year.
        /// SetWeedObservationInfo rebuilds the list, and its rows are the choices passed to
        /// SetCropPlantingCommand.
        /// </summary>
        public BindingList<WeedObservationEditor2_CropPlanting_ViewModel> OtherCropPlantings { get; set; }


        /// <summary>
        /// Visibility of the comment editor popup. EditNote, AddComment and ShowCommentPopupCommand
        /// set it.
        /// </summary>
        public bool ShowCommentPopup
        {
            get { return _ShowCommentPopup; }
            set { SetProperty(ref _ShowCommentPopup, value, () => ShowCommentPopup); }
        }

        /// <summary>
        /// The setter only swaps the reference. Both the previous and the new note stay in
        /// Comments.
        /// </summary>
        public WeedObservationEditor2_Note_ViewModel SelectedComment
        {
            get { return _selectedComment; }
            set { SetProperty(ref _selectedComment, value, () => SelectedComment); }
        }

        /// <summary>
        /// Whether to render the built-in Done footer button. False when this VM is hosted
        /// in a tabbed view.
        /// </summary>
        private bool showFooter = true;
        /// <summary>
        /// LoadWeedObservation sets this from TabbedView being null.
        /// </summary>
        public bool ShowFooter
        {
            get { return showFooter; }
            set { SetProperty(ref showFooter, value, () => ShowFooter); }
        }
        #endregion // Varied_Binding_Properties

        #region Button_Action_Commands

        /// <summary>
        /// Each command is created on first access and the same instance is returned afterwards.
        /// </summary>
        ICommand _useLatestMapCommand;
        public ICommand UseLatestMapCommand
        {
            get
            {
                return _useLatestMapCommand ??
                  (_useLatestMapCommand = new DelegateCommand(UseLatestMap));
            }
        }

        /// <summary>
        /// Does nothing when the field has no recent map (Guid.Empty) or that map is already
        /// attached. Otherwise it saves the new reference and refreshes the map display.
        /// MapIsAttached is set to true directly rather than by asking the manager.
        /// </summary>
        private void UseLatestMap()
        {
            Guid recentmapid = CropRecordsClientDB.FieldManager.GetMostRecentWeedObservationMap(_WeedObservation.CropPlanting.Field);

            if ((recentmapid != Guid.Empty) && (_WeedObservation.FieldMapFileReferenceID != recentmapid))
            {
                _WeedObservation.FieldMapFileReferenceID = recentmapid;
                _WeedObservation.Save();

                if (MapIsAttached == false)
                {
                    MapIsAttached = true;
                }

                CropRecordsClientDB.FileReference fr = _WeedObservation.FieldMapFileReference;
                if (fr.ExistsInDatabase)
                {
                    string mappath = CropRecordsClientDB.FileReference_Manager.GetLocalFilePath(fr);
                    if (MapPath != mappath)
                    {
                        MapPath = mappath;
                    }
                }
            }
        } // private void UseLatestMap()

        ICommand _useExistingMapCommand;
        public ICommand UseExistingMapCommand
        {
            get
            {
                return _useExistingMapCommand ??
                  (_useExistingMapCommand = new DelegateCommand(UseExistingMap));
            }
        }

        private void UseExistingMap()
        {
            // The window size defaults to 800 by 800. With a parent window, each dimension is the
            // parent's minus 40, capped at 1200 wide and 800 high. A 1500 by 900 parent gives 1200
            // by 800, and a 1000 by 700 parent gives 960 by 660.
            int width = 800;
            int height = 800;
            if (ParentWindow != null)
            {
                // Convert.ToInt32 rounds a double to the nearest integer, with halves going to the
                // even neighbour, before the 40 is subtracted.
                width = Convert.ToInt32(ParentWindow.Width) - 40;
                if (width > 1200)
                {
                    width = 1200;
                }
                height = Convert.ToInt32(ParentWindow.Height) - 40;
                if (height > 800)
                {
                    height = 800;
                }
            }
            // The picker gets the app and the record itself, so whatever it chooses acts on the
            // same WeedObservation this view model edits.
            WeedObservation_MapPicker_ViewModel vm = new WeedObservation_MapPicker_ViewModel();
            vm.SetWeedObservation(App, _WeedObservation);

            App.DisplayWPFWindow(null, true, "Select Map",
                                 System.Windows.ResizeMode.CanResizeWithGrip,
                                 new WeedObservation_MapPicker_Control(), vm, width, height);
        }

        ICommand _attachMapCommand;
        public ICommand AttachMapCommand
        {
            get
            {
                return _attachMapCommand ??
                  (_attachMapCommand = new DelegateCommand(AttachMap));
            }
        }

        /// <summary>
        /// Lets the user pick an image from disk and stores it as the observation's map. Cancelling
        /// the dialog does nothing. A path that no longer exists shows a message box, and the
        /// record is left as it was.
        /// </summary>
        private void AttachMap()
        {
            OpenFileDialog openfiledialog = new OpenFileDialog();
            openfiledialog.Filter = "Image Files|*.bmp;*.jpg;*.jpeg|All Files(*.*)|*.*";
            openfiledialog.FileName = "";

            // Show open file dialog box
            if (openfiledialog.ShowDialog() == true)
            {
                string filename = openfiledialog.FileName;
                if (System.IO.File.Exists(filename))
                {
                    CropRecordsClientDB.FileReference fr = new CropRecordsClientDB.FileReference(_WeedObservation.DBInfo);
                    // The manager stores the chosen file on the record. The map reference read
                    // just below is the one the manager left on the observation.
                    CropRecordsClientDB.WeedObservation_Manager.SetImageBitmap(_WeedObservation, filename);
                    if (MapIsAttached == false)
                    {
                        MapIsAttached = true;
                    }
                    fr = _WeedObservation.FieldMapFileReference;
                    if (fr.ExistsInDatabase)
                    {
                        string mappath = CropRecordsClientDB.FileReference_Manager.GetLocalFilePath(fr);
                        if (MapPath != mappath)
                        {
                            MapPath = mappath;
                        }
                    }
                }
                else
                {
                    // The message box comes from Windows Forms, although the rest of this class
                    // uses WPF.
                    System.Windows.Forms.MessageBox.Show("Could Not Find File: " + filename);
                }
            }
        } // private void AttachMap()

        ICommand _ShowDatePopupCommand;
        public ICommand ShowDatePopupCommand
        {
            get
            {
                return _ShowDatePopupCommand ??
                  (_ShowDatePopupCommand = new DelegateCommand(ToggleShowDatePopup));
            }
        }

        private void ToggleShowDatePopup()
        {
            // Each toggle just flips its flag. Calling it twice restores the original state.
            ShowDatePopup = !ShowDatePopup;
        } // private void ToggleShowDatePopup()

        ICommand _ShowNotesPopupCommand;
        public ICommand ShowNotesPopupCommand
        {
            get
            {
                return _ShowNotesPopupCommand ??
                  (_ShowNotesPopupCommand = new DelegateCommand(ToggleShowNotesPopup));
            }
        }

        private void ToggleShowNotesPopup()
        {
            ShowNotesPopup = !ShowNotesPopup;
        } // private void ToggleShowNotesPopup()

        ICommand _ShowMapPopupCommand;
        public ICommand ShowMapPopupCommand
        {
            get
            {
                return _ShowMapPopupCommand ??
                  (_ShowMapPopupCommand = new DelegateCommand(ToggleShowMapPopup));
            }
        }

        private void ToggleShowMapPopup()
        {
            ShowMapPopup = !ShowMapPopup;
        } // private void ToggleShowMapPopup()


        ICommand _ShowAssignCropPlantingPopupCommand;
        public ICommand ShowAssignCropPlantingPopupCommand
        {
            get
            {
                return _ShowAssignCropPlantingPopupCommand ??
                  (_ShowAssignCropPlantingPopupCommand = new DelegateCommand(ToggleShowAssignCropPlantingPopup));
            }
        }

        private void ToggleShowAssignCropPlantingPopup()
        {
            ShowAssignCropPlantingPopup = !ShowAssignCropPlantingPopup;
        } // private void ToggleShowAssignCropPlantingPopup()

        ICommand _addWeedCommand;
        /// <summary>
        /// The Command gor Add button
        /// </summary>
        public ICommand AddWeedCommand
        {
            get
            {
                return _addWeedCommand ??
                  (_addWeedCommand = new DelegateCommand(AddWeedAction));
            }
        }

        /// <summary>
        /// Launch a popup to add weed to the weed observation
        /// </summary>
        private void AddWeedAction()
        {
            // The new detail is linked to this observation by ID before the editor opens. No row
            // is added here; rows for details appear through UpdateOrAddWeedObservationDetail or
            // On_WeedObservationDetail_Event.
            WeedObservationDetail wod = new WeedObservationDetail(_WeedObservation.DBInfo);
            wod.WeedObservationID = _WeedObservation.WeedObservationID;

            // Same sizing rule as UseExistingMap: the parent's size minus 40, capped at 1200 by
            // 800, or 800 by 800 with no parent.
            int width = 800;
            int height = 800;
            if (ParentWindow != null)
            {
                width = Convert.ToInt32(ParentWindow.Width) - 40;
                if (width > 1200)
                {
                    width = 1200;
                }
                height = Convert.ToInt32(ParentWindow.Height) - 40;
                if (height > 800)
                {
                    height = 800;
                }
            }
            WeedObservation_WeedEditor_ViewModel vm = new WeedObservation_WeedEditor_ViewModel();
            // Unlike the insect, disease and crop-health editors, this one is given only the
            // detail and not the app.
            vm.SetWeedObservationDetail(wod);

            App.DisplayWPFWindow(null, true, "Add Weed",
                                 System.Windows.ResizeMode.CanResizeWithGrip,
                                 new WeedObservation_WeedEditor_Control(), vm, width, height);
        } // private void AddWeedAction()
        #endregion // Button_Action_Commands

        #region Button_Action_Commands4

        ICommand _addInsectCommand;
        /// <summary>
        /// The Command gor Add button
        /// </summary>
        public ICommand AddInsectCommand
        {
            get
            {
                return _addInsectCommand ??
                  (_addInsectCommand = new DelegateCommand(AddInsect));
            }
        }

        /// <summary>
        /// Launch a popup to add insect to the weed observation
        /// </summary>
        private void AddInsect()
        {
            // The new insect detail is linked to this observation by ID before the editor opens;
            // the list row is added elsewhere.
            InsectObservationDetail wod = new InsectObservationDetail(_WeedObservation.DBInfo);
            wod.WeedObservationID = _WeedObservation.WeedObservationID;

            int width = 800;
            int height = 800;
            if (ParentWindow != null)
            {
                width = Convert.ToInt32(ParentWindow.Width) - 40;
                if (width > 1200)
                {
                    width = 1200;
                }
                height = Convert.ToInt32(ParentWindow.Height) - 40;
                if (height > 800)
                {
                    height = 800;
                }
            }
            WeedObservation_InsectEditor_ViewModel vm = new WeedObservation_InsectEditor_ViewModel();
            // The editor view model receives the app and the unsaved detail.
            vm.SetInsectObservationDetail(App, wod);

            App.DisplayWPFWindow(null, true, "Add Insect",
                                 System.Windows.ResizeMode.CanResizeWithGrip,
                                 new WeedObservation_InsectEditor_Control(), vm, width, height);
        }

        /// <summary>
        /// Removes the row from the list only. It does not dispose the row or touch the database,
        /// and removing a row that is not in the list does nothing.
        /// </summary>
        public void RemoveInsect(WeedObservationEditor2_Insect_ViewModel insect)
        {
            if (Insects.Contains(insect))
            {
                Insects.Remove(insect);
            }
        }
        #endregion // Button_Action_Commands4

        #region Button_Action_Commands6

        ICommand _addDiseaseCommand;
        /// <summary>
        /// The Command gor Add button
        /// </summary>
        public ICommand AddDiseaseCommand
        {
            get
            {
                return _addDiseaseCommand ??
                  (_addDiseaseCommand = new DelegateCommand(AddDisease));
            }
        }

        /// <summary>
        /// Launch a popup to add disease to the weed observation
        /// </summary>
        private void AddDisease()
        {
            // The new disease detail is linked to this observation by ID before the editor opens.
            DiseaseObservationDetail wod = new DiseaseObservationDetail(_WeedObservation.DBInfo);
            wod.WeedObservationID = _WeedObservation.WeedObservationID;

            int width = 800;
            int height = 800;
            if (ParentWindow != null)
            {
                width = Convert.ToInt32(ParentWindow.Width) - 40;
                if (width > 1200)
                {
                    width = 1200;
                }
                height = Convert.ToInt32(ParentWindow.Height) - 40;
                if (height > 800)
                {
                    height = 800;
                }
            }
            WeedObservation_DiseaseEditor_ViewModel vm = new WeedObservation_DiseaseEditor_ViewModel();
            vm.SetDiseaseObservationDetail(App, wod);

            App.DisplayWPFWindow(null, true, "Add Disease",
                                 System.Windows.ResizeMode.CanResizeWithGrip,
                                 new WeedObservation_DiseaseEditor_Control(), vm, width, height);
        }

        /// <summary>
        /// Removes the row from the list only; the row is not disposed and the database is left
        /// unchanged.
        /// </summary>
        public void RemoveDisease(WeedObservationEditor2_Disease_ViewModel disease)
        {
            if (Diseases.Contains(disease))
            {
                Diseases.Remove(disease);
            }
        }
        #endregion // Button_Action_Commands6

        #region Button_Action_Commands8

        ICommand _addCropHealthCommand;
        /// <summary>
        /// The Command gor Add button
        /// </summary>
        public ICommand AddCropHealthCommand
        {
            get
            {
                return _addCropHealthCommand ??
                  (_addCropHealthCommand = new DelegateCommand(AddCropHealth));
            }
        }

        /// <summary>
        /// Launch a popup to add crophealth to the weed observation
        /// </summary>
        private void AddCropHealth()
        {
            // The new crop-health detail is linked to this observation by ID before the editor
            // opens.
            CropHealthObservationDetail wod = new CropHealthObservationDetail(_WeedObservation.DBInfo);
            wod.WeedObservationID = _WeedObservation.WeedObservationID;

            int width = 800;
            int height = 800;
            if (ParentWindow != null)
            {
                width = Convert.ToInt32(ParentWindow.Width) - 40;
                if (width > 1200)
                {
                    width = 1200;
                }
                height = Convert.ToInt32(ParentWindow.Height) - 40;
                if (height > 800)
                {
                    height = 800;
                }
            }
            WeedObservation_CropHealthEditor_ViewModel vm = new WeedObservation_CropHealthEditor_ViewModel();
            vm.SetCropHealthObservationDetail(App, wod);

            App.DisplayWPFWindow(null, true, "Add CropHealth",
                                 System.Windows.ResizeMode.CanResizeWithGrip,
                                 new WeedObservation_CropHealthEditor_Control(), vm, width, height);
        }

        /// <summary>
        /// Removes the row from the list only; the row is not disposed and the database is left
        /// unchanged.
        /// </summary>
        public void RemoveCropHealth(WeedObservationEditor2_CropHealth_ViewModel crophealth)
        {
            if (CropHealths.Contains(crophealth))
            {
                CropHealths.Remove(crophealth);
            }
        }
        #endregion // Button_Action_Commands8

        #region Button_Action_Commands2

        /// <summary>
        /// Closes the planting popup, then reassigns the observation to the chosen planting and
        /// saves. The header and planting rows are rebuilt only when On_WeedObservation_Event later
        /// runs SetWeedObservationInfo for this observation.
        /// </summary>
        public void SetCropPlantingID(Guid cropPlantingID)
        {
            ShowAssignCropPlantingPopup = false;

            _WeedObservation.CropPlantingID = cropPlantingID;

            _WeedObservation.Save();
        } // public void SetCropPlantingID(Guid cropPlantingID)

        ICommand _addCommentCommand;
        /// <summary>
        /// The Command for Add Comment button
        /// </summary>
        public ICommand AddCommentCommand
        {
            get
            {
                return _addCommentCommand ??
                  (_addCommentCommand = new DelegateCommand(AddComment));
            }
        }

        /// <summary>
        /// Creates a new comment and opens it in the comment popup
        /// </summary>
        private void AddComment()
        {
            // The note is typed as a weed observation note, tied to the current farm contact and
            // parented by ID to this observation. It is saved before its view model is built.
            Note note = new Note(_WeedObservation.DBInfo);
            note.FarmContactID = App.NavigationState.FarmContactID;
            note.NoteType = NoteType.WeedObservationNote;
            note.ParentRowID = _WeedObservation.WeedObservationID;
            note.Save();

            // A brand-new NoteID matches no existing row, so UpdateOrAddNote appends it and
            // returns the new row.
            WeedObservationEditor2_Note_ViewModel newnote = UpdateOrAddNote(note);
            if (newnote != null)
            {
                SelectedComment = newnote;
                // This toggles rather than sets, so if the comment popup is already open this call
                // closes it.
                ToggleShowCommentPopup();
            }
        }

        /// <summary>
        /// Removes the row from the list only; the row is not disposed and the database is left
        /// unchanged.
        /// </summary>
        public void RemoveComment(WeedObservationEditor2_Note_ViewModel note)
        {
            if (Comments.Contains(note))
            {
                Comments.Remove(note);
            }
        }

        ICommand _takePictureCommand;
        public ICommand TakePictureCommand
        {
            get
            {
                return _takePictureCommand ??
                  (_takePictureCommand = new DelegateCommand(TakePicture));
            }
        }

        private void TakePicture()
        {
            // not currently used
        }

        ICommand _attachPictureCommand;
        public ICommand AttachPictureCommand
        {
            get
            {
                return _attachPictureCommand ??
                  (_attachPictureCommand = new DelegateCommand(AttachPicture));
            }
        }

        /// <summary>
        /// Lets the user pick a picture file, which the manager attaches to the observation as a
        /// note from the current farm contact. A null note adds nothing. The new row is appended
        /// directly, not through UpdateOrAddNote, so no NoteID match is checked.
        /// </summary>
        private void AttachPicture()
        {
            OpenFileDialog openfiledialog = new OpenFileDialog();
            openfiledialog.Filter = "Image Files|*.bmp;*.jpg;*.jpeg|All Files(*.*)|*.*";
            openfiledialog.FileName = "";

            // Show open file dialog box
            if (openfiledialog.ShowDialog() == true)
            {
                string filename = openfiledialog.FileName;
                if (System.IO.File.Exists(filename))
                {
                    CropRecordsClientDB.FileReference fr = new CropRecordsClientDB.FileReference(_WeedObservation.DBInfo);
                    CropRecordsClientDB.Note note = CropRecordsClientDB.WeedObservation_Manager.AttachPicture(_WeedObservation, filename, App.NavigationState.FarmContactID);
                    if (note != null)
                    {
                        WeedObservationEditor2_Note_ViewModel weednoteViewModel = new WeedObservationEditor2_Note_ViewModel(this, note);
                        Comments.Add(weednoteViewModel);
                    }
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show("Could Not Find File: " + filename);
                }
            }
        } // private void AttachPicture()

        ICommand _ShowCommentPopupCommand;
        public ICommand ShowCommentPopupCommand
        {
            get
            {
                return _ShowCommentPopupCommand ??
                  (_ShowCommentPopupCommand = new DelegateCommand(ToggleShowCommentPopup));
            }
        }

        /// <summary>
        /// Flips the comment popup. AddComment uses it as well as the command.
        /// </summary>
        private void ToggleShowCommentPopup()
        {
            ShowCommentPopup = !ShowCommentPopup;
        } // private void ToggleShowCommentPopup()


        ICommand _ShowImagePopupCommand;
        public ICommand ShowImagePopupCommand
        {
            get
            {
                return _ShowImagePopupCommand ??
                  (_ShowImagePopupCommand = new DelegateCommand(ToggleShowImagePopup));
            }
        }

        private void ToggleShowImagePopup()
        {
            ShowImagePopup = !ShowImagePopup;
        } // private void ToggleShowImagePopup()

        /// <summary>
        /// An empty path is ignored. A null path is not empty, so it is stored in ImagePath and the
        /// popup still toggles.
        /// </summary>
        private void ToggleShowImagePopup(string imagepath)
        {
            if (imagepath != "")
            {
                ImagePath = imagepath;
                ShowImagePopup = !ShowImagePopup;
            }
        } // private void ToggleShowImagePopup()

        /// <summary>
        /// Entry point for child note file rows. It shows the file at the row's FilePath in the
        /// image popup.
        /// </summary>
        public void ViewNoteFile(WeedObservationEditor2_NoteFile_ViewModel notefile)
        {
            ToggleShowImagePopup(notefile.FilePath);
        } // public void ViewNoteFile(WeedObservationEditor2_NoteFile_ViewModel notefile)

        #endregion // Button_Action_Commands2

        #region Button_Action_CommandsGPS

        ICommand _GetGPSLocationCommand;
        public ICommand GetGPSLocationCommand
        {
            get
            {
                return _GetGPSLocationCommand ??
                  (_GetGPSLocationCommand = new DelegateCommand(GetGPSLocation));
            }
        }

        /// <summary>
        /// A null location leaves everything unchanged. Otherwise the location ID is saved on the
        /// record before the display text is updated.
        /// </summary>
        private void GetGPSLocation()
        {
            CropRecordsClientDB.GPSLocation loc = DalbeZo.GPS.CRGPS_Windows.getGPSLocation(_WeedObservation.DBInfo);
            if (loc != null)
            {
                _WeedObservation.GPSLocationID = loc.GPSLocationID;
                _WeedObservation.Save();
                GPSLocation = loc.ToShortText();
            }
        }
        #endregion // Button_Action_CommandsGPS


        /// <summary>
        /// When we subscribe to the event we want to respond after the Managers
        /// otherwise we will mark this viewmodel for deletion :(
        /// </summary>
        public override void SubscribeEvents()
        {
            // Handlers are added only when SubscribedToEvents is false, so repeated calls do not
            // attach twice. base.SubscribeEvents runs in every case. WeakEventManager holds the
            // handlers weakly, so the notification source alone does not keep this view model
            // alive.
            if (!SubscribedToEvents)
            {
                //Event Subscribed only when the ViewModel is visible on the UI
                WeakEventManager<CropRecordsClientDB.CREventSource,
                        CropRecordsClientDB.WeedObservation_EventArgs>.AddHandler(
                            App.crNotificationSource, "WeedObservation_Event",
                            On_WeedObservation_Event);

                WeakEventManager<CropRecordsClientDB.CREventSource,
                        CropRecordsClientDB.WeedObservationDetail_EventArgs>.AddHandler(
                            App.crNotificationSource, "WeedObservationDetail_Event",
                            On_WeedObservationDetail_Event);
                WeakEventManager<CropRecordsClientDB.CREventSource,
                        CropRecordsClientDB.InsectObservationDetail_EventArgs>.AddHandler(
                            App.crNotificationSource, "InsectObservationDetail_Event",
                            On_InsectObservationDetail_Event);
                WeakEventManager<CropRecordsClientDB.CREventSource,
                        CropRecordsClientDB.CropHealthObservationDetail_EventArgs>.AddHandler(
                            App.crNotificationSource, "CropHealthObservationDetail_Event",
                            On_CropHealthObservationDetail_Event);
                WeakEventManager<CropRecordsClientDB.CREventSource,
                        CropRecordsClientDB.EventArguments.DiseaseObservationDetail_EventArgs>.AddHandler(
                            App.crNotificationSource, "DiseaseObservationDetail_Event",
                            On_DiseaseObservationDetail_Event);
            }
            base.SubscribeEvents();
        }

        public override void UnsubscribeEvents()
        {
            // Mirrors SubscribeEvents and removes the same five handlers only while subscribed,
            // then always calls the base method.
            if (SubscribedToEvents)
            {
                WeakEventManager<CropRecordsClientDB.CREventSource,
                        CropRecordsClientDB.WeedObservation_EventArgs>.RemoveHandler(
                            App.crNotificationSource, "WeedObservation_Event",
                            On_WeedObservation_Event);
                WeakEventManager<CropRecordsClientDB.CREventSource,
                        CropRecordsClientDB.WeedObservationDetail_EventArgs>.RemoveHandler(
                            App.crNotificationSource, "WeedObservationDetail_Event",
                            On_WeedObservationDetail_Event);
                WeakEventManager<CropRecordsClientDB.CREventSource,
                        CropRecordsClientDB.InsectObservationDetail_EventArgs>.RemoveHandler(
                            App.crNotificationSource, "InsectObservationDetail_Event",
                            On_InsectObservationDetail_Event);
                WeakEventManager<CropRecordsClientDB.CREventSource,
                        CropRecordsClientDB.CropHealthObservationDetail_EventArgs>.RemoveHandler(
                            App.crNotificationSource, "CropHealthObservationDetail_Event",
                            On_CropHealthObservationDetail_Event);
                WeakEventManager<CropRecordsClientDB.CREventSource,
                       CropRecordsClientDB.EventArguments.DiseaseObservationDetail_EventArgs>.RemoveHandler(
                           App.crNotificationSource, "DiseaseObservationDetail_Event",
                           On_DiseaseObservationDetail_Event);
            }
            base.UnsubscribeEvents();
        }

        /// <summary>
        /// Reloads weed observations and user notes if the change was related
        /// </summary>
        /// <param name="Source"></param>
        /// <param name="args"></param>
        public void On_WeedObservation_Event(Object Source, CropRecordsClientDB.WeedObservation_EventArgs args)
        {
            // Events for other observations are ignored. For this one, the record is reloaded from
            // the database before SetWeedObservationInfo, so the header and crop stage rows
            // reflect the stored values.
            if (args.WeedObservationID == _WeedObservation.WeedObservationID)
            {
                _WeedObservation.Reload();
                SetWeedObservationInfo(_WeedObservation);
            }
        } // public void On_WeedObservation_Event(Object Source, WeedObservation_EventArgs args)

        /// <summary>
        /// Reloads the weed observation detail if the change is related
        /// </summary>
        /// <param name="Source"></param>
        /// <param name="args"></param>
        public void On_WeedObservationDetail_Event(Object Source, CropRecordsClientDB.WeedObservationDetail_EventArgs args)
        {
            // For each row whose detail ID matches, Destroy removes and disposes it, Update
            // reloads it, and any other verb leaves it alone but still counts as found. Removing
            // inside the loop is allowed because it walks a ToList copy. With no matching row, the
            // detail is loaded by ID and appended only if it exists in the database, so a Destroy
            // for an unknown row adds nothing.
            bool foundChanged = false;
            if (args.WeedObservationID == _WeedObservation.WeedObservationID)
            {
                List<WeedObservationEditor2_Weed_ViewModel> weedviewmodels = Weeds.Where(t => t.WeedObservationDetailID == args.WeedObservationDetailID).ToList();
                if (weedviewmodels != null)
                {
                    foreach (WeedObservationEditor2_Weed_ViewModel weedviewmodel in weedviewmodels)
                    {
                        if (args.EventTypeVerb == CropRecordsClientDB.CREventTypeVerb.Destroy)
                        {
                            Weeds.Remove(weedviewmodel);
                            weedviewmodel.Dispose();
                        }
                        else if (args.EventTypeVerb == CropRecordsClientDB.CREventTypeVerb.Update)
                        {
                            weedviewmodel.Reload();
                        }
                        else if (args.EventTypeVerb == CropRecordsClientDB.CREventTypeVerb.Update)
                        {
                            weedviewmodel.Reload();
                        }
                        foundChanged = true;
                    }
                }
                if (!foundChanged)
                {
                    CropRecordsClientDB.WeedObservationDetail wod = new CropRecordsClientDB.WeedObservationDetail(_WeedObservation.DBInfo, args.WeedObservationDetailID);
                    if (wod.ExistsInDatabase == true)
                    {
                        WeedObservationEditor2_Weed_ViewModel weedViewModel = new WeedObservationEditor2_Weed_ViewModel(App, wod, this);
                        Weeds.Add(weedViewModel);
                    }
                }
            }
        } // public void On_WeedObservationDetail_Event(Object Source, WeedObservationDetail_EventArgs args)

        /// <summary>
        /// Reloads the insect observation detail if the change is related
        /// </summary>
        /// <param name="Source"></param>
        /// <param name="args"></param>
        public void On_InsectObservationDetail_Event(Object Source, CropRecordsClientDB.InsectObservationDetail_EventArgs args)
        {
            // Same handling as the weed detail event, applied to Insects and keyed on
            // InsectObservationDetailID.
            bool foundChanged = false;
            if (args.WeedObservationID == _WeedObservation.WeedObservationID)
            {
                List<WeedObservationEditor2_Insect_ViewModel> insectviewmodels = Insects.Where(t => t.InsectObservationDetailID == args.InsectObservationDetailID).ToList();
                if (insectviewmodels != null)
                {
                    foreach (WeedObservationEditor2_Insect_ViewModel insectviewmodel in insectviewmodels)
                    {
                        if (args.EventTypeVerb == CropRecordsClientDB.CREventTypeVerb.Destroy)
                        {
                            Insects.Remove(insectviewmodel);
                            insectviewmodel.Dispose();
                        }
                        else if (args.EventTypeVerb == CropRecordsClientDB.CREventTypeVerb.Update)
                        {
                            insectviewmodel.Reload();
                        }
                        else if (args.EventTypeVerb == CropRecordsClientDB.CREventTypeVerb.Update)
                        {
                            insectviewmodel.Reload();
                        }
                        foundChanged = true;
                    }
                }
                if (!foundChanged)
                {
                    CropRecordsClientDB.InsectObservationDetail wod = new CropRecordsClientDB.InsectObservationDetail(_WeedObservation.DBInfo, args.InsectObservationDetailID);
                    if (wod.ExistsInDatabase == true)
                    {
                        WeedObservationEditor2_Insect_ViewModel insectViewModel = new WeedObservationEditor2_Insect_ViewModel(App, wod, this);
                        Insects.Add(insectViewModel);
                    }
                }
            }
        } // public void On_InsectObservationDetail_Event(Object Source, InsectObservationDetail_EventArgs args)

        /// <summary>
        /// Reloads the crophealth observation detail if the change is related
        /// </summary>
        /// <param name="Source"></param>
        /// <param name="args"></param>
        public void On_CropHealthObservationDetail_Event(Object Source, CropRecordsClientDB.CropHealthObservationDetail_EventArgs args)
        {
            // Same handling as the weed detail event, applied to CropHealths and keyed on
            // CropHealthObservationDetailID.
            bool foundChanged = false;
            if (args.WeedObservationID == _WeedObservation.WeedObservationID)
            {
                List<WeedObservationEditor2_CropHealth_ViewModel> crophealthviewmodels = CropHealths.Where(t => t.CropHealthObservationDetailID == args.CropHealthObservationDetailID).ToList();
                if (crophealthviewmodels != null)
                {
                    foreach (WeedObservationEditor2_CropHealth_ViewModel crophealthviewmodel in crophealthviewmodels)
                    {
                        if (args.EventTypeVerb == CropRecordsClientDB.CREventTypeVerb.Destroy)
                        {
                            CropHealths.Remove(crophealthviewmodel);
                            crophealthviewmodel.Dispose();
                        }
                        else if (args.EventTypeVerb == CropRecordsClientDB.CREventTypeVerb.Update)
                        {
                            crophealthviewmodel.Reload();
                        }
                        else if (args.EventTypeVerb == CropRecordsClientDB.CREventTypeVerb.Update)
                        {
                            crophealthviewmodel.Reload();
                        }
                        foundChanged = true;
                    }
                }
                if (!foundChanged)
                {
                    CropRecordsClientDB.CropHealthObservationDetail wod = new CropRecordsClientDB.CropHealthObservationDetail(_WeedObservation.DBInfo, args.CropHealthObservationDetailID);
                    if (wod.ExistsInDatabase == true)
                    {
                        WeedObservationEditor2_CropHealth_ViewModel crophealthViewModel = new WeedObservationEditor2_CropHealth_ViewModel(App, wod, this);
                        CropHealths.Add(crophealthViewModel);
                    }
                }
            }
        } // public void On_CropHealthObservationDetail_Event(Object Source, CropHealthObservationDetail_EventArgs args)

        /// <summary>
        /// Reloads the disease observation detail if the change is related
        /// </summary>
        /// <param name="Source"></param>
        /// <param name="args"></param>
        public void On_DiseaseObservationDetail_Event(Object Source, CropRecordsClientDB.EventArguments.DiseaseObservationDetail_EventArgs args)
        {
            // Same handling as the weed detail event, applied to Diseases and keyed on
            // DiseaseObservationDetailID.
            bool foundChanged = false;
            if (args.WeedObservationID == _WeedObservation.WeedObservationID)
            {
                List<WeedObservationEditor2_Disease_ViewModel> diseaseviewmodels = Diseases.Where(t => t.DiseaseObservationDetailID == args.DiseaseObservationDetailID).ToList();
                if (diseaseviewmodels != null)
                {
                    foreach (WeedObservationEditor2_Disease_ViewModel diseaseviewmodel in diseaseviewmodels)
                    {
                        if (args.EventTypeVerb == CropRecordsClientDB.CREventTypeVerb.Destroy)
                        {
                            Diseases.Remove(diseaseviewmodel);
                            diseaseviewmodel.Dispose();
                        }
                        else if (args.EventTypeVerb == CropRecordsClientDB.CREventTypeVerb.Update)
                        {
                            diseaseviewmodel.Reload();
                        }
                        else if (args.EventTypeVerb == CropRecordsClientDB.CREventTypeVerb.Update)
                        {
                            diseaseviewmodel.Reload();
                        }
                        foundChanged = true;
                    }
                }
                if (!foundChanged)
                {
                    CropRecordsClientDB.DiseaseObservationDetail wod = new CropRecordsClientDB.DiseaseObservationDetail(_WeedObservation.DBInfo, args.DiseaseObservationDetailID);
                    if (wod.ExistsInDatabase == true)
                    {
                        WeedObservationEditor2_Disease_ViewModel diseaseViewModel = new WeedObservationEditor2_Disease_ViewModel(App, wod, this);
                        Diseases.Add(diseaseViewModel);
                    }
                }
            }
        } // public void On_DiseaseObservationDetail_Event(Object Source, DiseaseObservationDetail_EventArgs args)

        /// <summary>
        /// Unlike the other commands, this one takes the clicked planting row as its parameter.
        /// </summary>
        private RelayCommand<WeedObservationEditor2_CropPlanting_ViewModel> _SetCropPlantingCommand;
        public RelayCommand<WeedObservationEditor2_CropPlanting_ViewModel> SetCropPlantingCommand
        {
            get
            {
                return _SetCropPlantingCommand
                    ?? (_SetCropPlantingCommand = new RelayCommand<WeedObservationEditor2_CropPlanting_ViewModel>(SetCropPlantingAction));
            }
        }

        /// <summary>
        /// A row with an empty planting ID is ignored; any other row reassigns the observation
        /// through SetCropPlantingID.
        /// </summary>
        async Task SetCropPlantingAction(WeedObservationEditor2_CropPlanting_ViewModel cropPlantingRow)
        {
            if (cropPlantingRow.CropPlantingID != Guid.Empty)
            {
                SetCropPlantingID(cropPlantingRow.CropPlantingID);
            }
        } // async Task SetCropPlantingAction(WeedObservationEditor2_CropPlanting_ViewModel cropPlantingRow)

        /// <summary>
        /// The Command for Done button
        /// </summary>
        ICommand _CloseCommand;
        public ICommand CloseCommand
        {
            get
            {
                return _CloseCommand ??
                  (_CloseCommand = new DelegateCommand(CloseAction));
            }
        }

        /// <summary>
        /// Closes the hosting window through the base class.
        /// </summary>
        private void CloseAction()
        {
            CloseParentWindow();
        } // private void CloseAction()

        /// <summary>
        /// Empties every collection front to back, taking each item out before disposing it, then
        /// disposes the selected comment and finally the base. The lists themselves stay allocated
        /// but empty.
        /// </summary>
        public override void Dispose()
        {
            while (CropStages.Count > 0)
            {
                WeedObservationEditor2_CropAndStage_ViewModel dump = CropStages[0];
                CropStages.RemoveAt(0);
                dump.Dispose();
            }
            while (Weeds.Count > 0)
            {
                WeedObservationEditor2_Weed_ViewModel dump = Weeds[0];
                Weeds.RemoveAt(0);
                dump.Dispose();
            }
            while (CropHealths.Count > 0)
            {
                WeedObservationEditor2_CropHealth_ViewModel dump = CropHealths[0];
                CropHealths.RemoveAt(0);
                dump.Dispose();
            }
            while (Diseases.Count > 0)
            {
                WeedObservationEditor2_Disease_ViewModel dump = Diseases[0];
                Diseases.RemoveAt(0);
                dump.Dispose();
            }
            while (Insects.Count > 0)
            {
                WeedObservationEditor2_Insect_ViewModel dump = Insects[0];
                Insects.RemoveAt(0);
                dump.Dispose();
            }
            while (Comments.Count > 0)
            {
                WeedObservationEditor2_Note_ViewModel dump = Comments[0];
                Comments.RemoveAt(0);
                dump.Dispose();
            }

            while (OtherCropPlantings.Count > 0)
            {
                WeedObservationEditor2_CropPlanting_ViewModel dump = OtherCropPlantings[0];
                OtherCropPlantings.RemoveAt(0);
                dump.Dispose();
            }

            if (_selectedComment != null)
            {
                _selectedComment.Dispose();
            }
            base.Dispose();
        }
    } // public class WeedObservationEditor2_ViewModel : ViewModelBase
} // namespace DalbeZo.Views.Observations.WeedObservationEditorWPF
