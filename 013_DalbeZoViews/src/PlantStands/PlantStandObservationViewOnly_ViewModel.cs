/*
 * View models back the read-only observation display. PlantStandObservationViewOnly_ViewModel
 * copies an observation's crop, farm, creator, date, notes, average stand and five zone readings
 * into change-notifying properties, and resolves each attached image to a local file path.
 * SetPlantStandObservation must run first, because it stores the app and the observation that
 * every later refresh reads. Once the view model is subscribed, a PlantStandObservation_Event
 * carrying the same observation ID reloads the model and repeats the copy. The note and note-file
 * classes hold one comment and its attachments for the Comments list, which Dispose empties and
 * disposes.
 */
using System;
using System.ComponentModel;
using System.Linq;

using CropRecordsClientDB;
using CropRecordsPCL.Models;

namespace DalbeZo.Views.PlantStands
{
    /// <summary>
    /// Plain holder for one note attachment's display name and path; both start as empty strings
    /// rather than null.
    /// </summary>
    public class PlantStandObservationViewOnly_NoteFile_ViewModel
    {
        public string FileName { get; set; } = "";
        public string FilePath { get; set; } = "";

        public PlantStandObservationViewOnly_NoteFile_ViewModel()
        {
        }
    }

    /// <summary>
    /// One note shown in the comment list: its ID, display text, a shortened creation date and its
    /// attachments.
    /// </summary>
    public class PlantStandObservationViewOnly_Note_ViewModel : ViewModelBase
    {
        #region Model Data
        public Guid NoteID { get; set; }
        private string _noteText = "";
        public string NoteText
        {
            get { return _noteText; }
            set
            {
                _noteText = value;
                RaisePropertyChanged("NoteText");
            }
        }

        private string _noteDate = "";
        public string NoteDate
        {
            get { return _noteDate; }
            set
            {
                _noteDate = value;
                RaisePropertyChanged("NoteDate");
            }
        }
        /// <summary>
        /// Created at construction, so bindings always see a list, even for a note with no files.
        /// </summary>
        public BindingList<PlantStandObservationViewOnly_NoteFile_ViewModel> NoteAttachments { get; set; } = new BindingList<PlantStandObservationViewOnly_NoteFile_ViewModel>();
        #endregion

        /// <summary>
        /// The app is stored on the base class; Reload reads its NavigationState.dbinfo to look up
        /// the note by NoteID.
        /// </summary>
        public PlantStandObservationViewOnly_Note_ViewModel(CropRecordsApp app)
        {
            this.App = app;
        }

        public void Reload()
        {
            Note modelNote = new Note(App.NavigationState.dbinfo, this.NoteID);
        }

        /// <summary>
        /// Copies the ID, text and creation date from the model. The date is converted to local
        /// time and shortened to the abbreviated month and the day, with no year and no leading
        /// zero, so the 5th shows as "5".
        /// </summary>
        public void SetNote(Note note)
        {
            NoteID = note.NoteID;
            NoteText = note.NoteText;
            NoteDate = note.DateCreated.ToLocalTime().ToString("MMM d");
        }
    }

    /// <summary>
    /// Read-only view model for a single observation. All display properties start empty or zero
    /// and stay that way until SetPlantStandObservation supplies an observation.
    /// </summary>
    public class PlantStandObservationViewOnly_ViewModel : ViewModelBase
    {
        #region Model Data
        /// <summary>
        /// A public field rather than a property, so it raises no change notification itself.
        /// GetPlantStandObservationInfo reads it and returns early while it is null.
        /// </summary>
        public PlantStandObservation PlantStandObservation;
        #endregion

        #region View-Bound Properties
        private string _observationDate = "";
        public string ObservationDate
        {
            get { return _observationDate; }
            set
            {
                _observationDate = value;
                RaisePropertyChanged("ObservationDate");
            }
        }

        private string _cropAndVarietyPlantedString = "";
        public string CropAndVarietyPlantedString
        {
            get { return _cropAndVarietyPlantedString; }
            set
            {
                _cropAndVarietyPlantedString = value;
                RaisePropertyChanged("CropAndVarietyPlantedString");
            }
        }

        /// <summary>
        /// Created in the constructor and never replaced, so bindings attach to one list for the
        /// whole life of the view model; Dispose drains it.
        /// </summary>
        public BindingList<PlantStandObservationViewOnly_Note_ViewModel> Comments { get; set; }

        private string _plantStandUnit = "";
        public string PlantStandUnit
        {
            get { return _plantStandUnit; }
            set
            {
                _plantStandUnit = value;
                RaisePropertyChanged("PlantStandUnit");
            }
        }
        /// <summary>
        /// Average stand count copied from the observation; PlantStandUnit holds the unit text
        /// copied alongside it.
        /// </summary>
        private double _plantStandAvg = 0;
        public double PlantStandAvg
        {
            get { return _plantStandAvg; }
            set
            {
                SetProperty(ref _plantStandAvg, value, () => this.PlantStandAvg);
            }
        }

        private string _notes = "";
        public string Notes
        {
            get { return _notes; }
            set
            {
                _notes = value;
                RaisePropertyChanged("Notes");
            }
        }

        private string _createdBy = "";
        public string CreatedBy
        {
            get { return _createdBy; }
            set
            {
                _createdBy = value;
                RaisePropertyChanged("CreatedBy");
            }
        }

        private string _farmName = "";
        public string FarmName
        {
            get { return _farmName; }
            set
            {
                _farmName = value;
                RaisePropertyChanged("FarmName");
            }
        }

        #region Views
        //  Field

        #region Field View 1 Values
        #region plant_stand_unit_emerged

        /// <summary>
        /// If true, this view should display the image associated with the observation
        /// </summary>
        private bool _fieldImageIsAttached = false;
        /// <summary>
        /// Set from PlantStandObservationManager.FieldImageIsAttached, separately from
        /// FieldImagePath. A true flag can therefore pair with an empty path when the file
        /// reference does not exist in the database.
        /// </summary>
        public bool FieldImageIsAttached
        {
            get { return _fieldImageIsAttached; }
            set
            {
                SetProperty(ref _fieldImageIsAttached, value, () => this.FieldImageIsAttached);
            }
        }

        /// <summary>
        /// Image of the plant stand (optional).
        /// </summary>
        private string _fieldImagePath = "";
        /// <summary>
        /// Local path of the field image. GetPlantStandObservationInfo writes the backing field
        /// directly and raises the change itself, and only when the path differs.
        /// </summary>
        public string FieldImagePath
        {
            get { return _fieldImagePath; }
            set
            {
                SetProperty(ref _fieldImagePath, value, () => this.FieldImagePath);
            }
        }
        #endregion
        #endregion

        #region Field View 2
        /// <summary>
        /// Zones 1 to 5 each repeat the same trio: a stand reading, an attached-image flag and a
        /// local image path. All three are filled the same way as the field-level image.
        /// </summary>
        private double _plantStandZone1 = 0;
        public double PlantStandZone1
        {
            get { return _plantStandZone1; }
            set
            {
                SetProperty(ref _plantStandZone1, value, () => this.PlantStandZone1);
            }
        }

        private bool _zone1IImageIsAttached = false;
        public bool Zone1ImageIsAttached
        {
            get { return _zone1IImageIsAttached; }
            set
            {
                SetProperty(ref _zone1IImageIsAttached, value, () => this.Zone1ImageIsAttached);
            }
        }

        private string _zone1ImagePath = "";
        public string Zone1ImagePath
        {
            get { return _zone1ImagePath; }
            set
            {
                SetProperty(ref _zone1ImagePath, value, () => this.Zone1ImagePath);
            }
        }
        #endregion Field View 2

        #region Field View 3
        private double _plantStandZone2 = 0;
        public double PlantStandZone2
        {
            get { return _plantStandZone2; }
            set
            {
                SetProperty(ref _plantStandZone2, value, () => this.PlantStandZone2);
            }
        }
        private bool _zone2IImageIsAttached = false;
        public bool Zone2ImageIsAttached
        {
            get { return _zone2IImageIsAttached; }
            set
            {
                SetProperty(ref _zone2IImageIsAttached, value, () => this.Zone2ImageIsAttached);
            }
        }
        private string _zone2ImagePath = "";
        public string Zone2ImagePath
        {
            get { return _zone2ImagePath; }
            set
            {
                SetProperty(ref _zone2ImagePath, value, () => this.Zone2ImagePath);
            }
        }
        #endregion Field View 3

        #region Field View 4
        private double _plantStandZone3 = 0;
        public double PlantStandZone3
        {
            get { return _plantStandZone3; }
            set
            {
                SetProperty(ref _plantStandZone3, value, () => this.PlantStandZone3);
            }
        }
        private bool _zone3IImageIsAttached = false;
        public bool Zone3ImageIsAttached
        {
            get { return _zone3IImageIsAttached; }
            set
            {
                SetProperty(ref _zone3IImageIsAttached, value, () => this.Zone3ImageIsAttached);
            }
        }
        private string _zone3ImagePath = "";
        public string Zone3ImagePath
        {
            get { return _zone3ImagePath; }
            set
            {
                SetProperty(ref _zone3ImagePath, value, () => this.Zone3ImagePath);
            }
        }
        #endregion Field View 4

        #region Field View 5
        private double _plantStandZone4 = 0;
        public double PlantStandZone4
        {
            get { return _plantStandZone4; }
            set
            {
                SetProperty(ref _plantStandZone4, value, () => this.PlantStandZone4);
            }
        }
        private bool _zone4IImageIsAttached = false;
        public bool Zone4ImageIsAttached
        {
            get { return _zone4IImageIsAttached; }
            set
            {
                SetProperty(ref _zone4IImageIsAttached, value, () => this.Zone4ImageIsAttached);
            }
        }
        private string _zone4ImagePath = "";
        public string Zone4ImagePath
        {
            get { return _zone4ImagePath; }
            set
            {
                SetProperty(ref _zone4ImagePath, value, () => this.Zone4ImagePath);
            }
        }
        #endregion Field View 5

        #region Field View 6
        private double _plantStandZone5 = 0;
        public double PlantStandZone5
        {
            get { return _plantStandZone5; }
            set
            {
                SetProperty(ref _plantStandZone5, value, () => this.PlantStandZone5);
            }
        }
        private bool _zone5IImageIsAttached = false;
        public bool Zone5ImageIsAttached
        {
            get { return _zone5IImageIsAttached; }
            set
            {
                SetProperty(ref _zone5IImageIsAttached, value, () => this.Zone5ImageIsAttached);
            }
        }
        private string _zone5ImagePath = "";
        public string Zone5ImagePath
        {
            get { return _zone5ImagePath; }
            set
            {
                SetProperty(ref _zone5ImagePath, value, () => this.Zone5ImagePath);
            }
        }
        #endregion Field View 6

        #endregion

        #endregion

        #region Methods
        /// <summary>
        /// Creates the Comments list up front, so it is never null for bindings or for Dispose.
        /// </summary>
        public PlantStandObservationViewOnly_ViewModel()
        {
            this.Comments = new BindingList<PlantStandObservationViewOnly_Note_ViewModel>();
        }

        /// <summary>
        /// Loads a plant stand observation.
        /// </summary>
        /// <param name="app"></param>
        /// <param name="plantStandObservation"></param>
        public void SetPlantStandObservation(CropRecordsApp app, PlantStandObservation plantStandObservation)
        {
            // The app is stored before loading because SubscribeEvents later reaches
            // App.crNotificationSource through it.
            this.App = app;
            this.PlantStandObservation = plantStandObservation;

            GetPlantStandObservationInfo();
        }

        /// <summary>
        /// Pulls the latest values from the PlantStandObservation
        /// </summary>
        public void GetPlantStandObservationInfo()
        {
            // Nothing is cleared when no observation is set, so values from an earlier load stay
            // on screen.
            if (this.PlantStandObservation == null) return;

            // The farm comes from the crop planting. It is used both for the farm name and to
            // convert the observation time to the farm's local time.
            CropPlanting cropPlanting = this.PlantStandObservation.CropPlanting;
            Farm_Desktop farm = cropPlanting.Farm;

            this.CropAndVarietyPlantedString = cropPlanting.CropsAndVarietiesPlantedString();

            // The creator's name is reached through the observation's FarmContact and then its
            // Contact.
            this.CreatedBy = this.PlantStandObservation.FarmContact.Contact.FullName;
            this.FarmName = cropPlanting.Farm.FarmName;

            // ObservationDateTicks is read as UTC ticks, converted to the farm's local time, and
            // formatted as the abbreviated month, the day without a leading zero, a comma and the
            // four-digit year.
            this.ObservationDate = IFarm_Manager.ToFarmLocalTime(new DateTime(PlantStandObservation.ObservationDateTicks, DateTimeKind.Utc), farm).ToString("MMM d, yyyy");
            this.Notes = PlantStandObservation.Notes;

            #region field
            this.PlantStandAvg = PlantStandObservation.PlantStandAvg;
            this.PlantStandUnit = PlantStandObservation.PlantStandUnit;

            this.FieldImageIsAttached = PlantStandObservationManager.FieldImageIsAttached(PlantStandObservation);
            string fieldImagePath = "";
            // A path is resolved only when the reference exists in the database; otherwise the
            // path becomes empty, which clears any path left from an earlier load.
            FileReference fileReference = PlantStandObservation.FieldFileReference;
            if (fileReference.ExistsInDatabase)
            {
                fieldImagePath = FileReference_Manager.GetLocalFilePath(fileReference);
            }
            // Comparing against the backing field means a refresh that finds the same path raises
            // no change for FieldImagePath.
            if (_fieldImagePath != fieldImagePath)
            {
                _fieldImagePath = fieldImagePath;
                RaisePropertyChanged("FieldImagePath");
            }
            #endregion

            #region zone 1
            // Same steps as the field image, using PlantStandZone1, Zone1ImageIsAttached and
            // FileReferenceZone1.
            this.PlantStandZone1 = PlantStandObservation.PlantStandZone1;
            this.Zone1ImageIsAttached = PlantStandObservationManager.Zone1ImageIsAttached(PlantStandObservation);
            string zone1ImagePath = "";
            fileReference = PlantStandObservation.FileReferenceZone1;
            if (fileReference.ExistsInDatabase)
            {
                zone1ImagePath = FileReference_Manager.GetLocalFilePath(fileReference);
            }
            if (_zone1ImagePath != zone1ImagePath)
            {
                _zone1ImagePath = zone1ImagePath;
                RaisePropertyChanged("Zone1ImagePath");
            }
            #endregion

            #region zone 2
            // Zone 2 repeats the pattern with its own reading, flag and FileReferenceZone2.
            this.PlantStandZone2 = PlantStandObservation.PlantStandZone2;
            this.Zone2ImageIsAttached = PlantStandObservationManager.Zone2ImageIsAttached(PlantStandObservation);
            string zone2ImagePath = "";
            fileReference = PlantStandObservation.FileReferenceZone2;
            if (fileReference.ExistsInDatabase)
            {
                zone2ImagePath = FileReference_Manager.GetLocalFilePath(fileReference);
            }
            if (_zone2ImagePath != zone2ImagePath)
            {
                _zone2ImagePath = zone2ImagePath;
                RaisePropertyChanged("Zone2ImagePath");
            }
            #endregion

            #region zone 3
            // Zone 3 repeats the pattern with FileReferenceZone3.
            this.PlantStandZone3 = PlantStandObservation.PlantStandZone3;
            this.Zone3ImageIsAttached = PlantStandObservationManager.Zone3ImageIsAttached(PlantStandObservation);
            string zone3ImagePath = "";
            fileReference = PlantStandObservation.FileReferenceZone3;
            if (fileReference.ExistsInDatabase)
            {
                zone3ImagePath = FileReference_Manager.GetLocalFilePath(fileReference);
            }
            if (_zone3ImagePath != zone3ImagePath)
            {
                _zone3ImagePath = zone3ImagePath;
                RaisePropertyChanged("Zone3ImagePath");
            }
            #endregion

            #region zone 4
            // Zone 4 repeats the pattern with FileReferenceZone4.
            this.PlantStandZone4 = PlantStandObservation.PlantStandZone4;
            this.Zone4ImageIsAttached = PlantStandObservationManager.Zone4ImageIsAttached(PlantStandObservation);
            string zone4ImagePath = "";
            fileReference = PlantStandObservation.FileReferenceZone4;
            if (fileReference.ExistsInDatabase)
            {
                zone4ImagePath = FileReference_Manager.GetLocalFilePath(fileReference);
            }
            if (_zone4ImagePath != zone4ImagePath)
            {
                _zone4ImagePath = zone4ImagePath;
                RaisePropertyChanged("Zone4ImagePath");
            }
            #endregion

            #region zone 5
            // Zone 5 closes the refresh. Adding a zone means adding a matching trio of properties
            // and another block like this one.
            this.PlantStandZone5 = PlantStandObservation.PlantStandZone5;
            this.Zone5ImageIsAttached = PlantStandObservationManager.Zone5ImageIsAttached(PlantStandObservation);
            string zone5ImagePath = "";
            fileReference = PlantStandObservation.FileReferenceZone5;
            if (fileReference.ExistsInDatabase)
            {
                zone5ImagePath = FileReference_Manager.GetLocalFilePath(fileReference);
            }
            if (_zone5ImagePath != zone5ImagePath)
            {
                _zone5ImagePath = zone5ImagePath;
                RaisePropertyChanged("Zone5ImagePath");
            }
            #endregion
        }

        /// <summary>
        /// Subscribe to PlantStandObservation_Event notifications
        /// </summary>
        public override void SubscribeEvents()
        {
            // SubscribedToEvents is inherited from the base class and stops a repeat call from
            // adding the handler twice; base.SubscribeEvents runs either way. WeakEventManager
            // holds the handler weakly, so the notification source does not keep this view model
            // alive.
            if (this.SubscribedToEvents == false)
            {
                System.Windows.WeakEventManager<CREventSource, PlantStandObservation_EventArgs>.AddHandler(this.App.crNotificationSource, "PlantStandObservation_Event", On_PlantStandObservation_Event);
            }

            base.SubscribeEvents();
        }

        /// <summary>
        /// Unsubscribe from PlantStandObservation_Event notifications
        /// </summary>
        public override void UnsubscribeEvents()
        {
            // The handler is removed only when the flag says it was added; base.UnsubscribeEvents
            // runs either way.
            if (this.SubscribedToEvents)
            {
                System.Windows.WeakEventManager<CREventSource, PlantStandObservation_EventArgs>.RemoveHandler(this.App.crNotificationSource, "PlantStandObservation_Event", On_PlantStandObservation_Event);
            }

            base.UnsubscribeEvents();
        }

        /// <summary>
        /// Handle PlantStandObservation_Event notifications
        /// </summary>
        /// <param name="args">This is a PlantStandObservation_EventArgs event.</param>
        public void On_PlantStandObservation_Event(object Source, PlantStandObservation_EventArgs args)
        {
            // Events for other observations, or events that arrive before an observation is set,
            // are ignored.
            if (this.PlantStandObservation != null)
            {
                if (args.PlantStandObservationID == this.PlantStandObservation.PlantStandObservationID)
                {
                    // The model is reloaded before the copy, so the display picks up the changed
                    // values rather than the cached ones.
                    this.PlantStandObservation.Reload();
                    GetPlantStandObservationInfo();
                }
            }
        }

        public override void Dispose()
        {
            try
            {
                // Items are taken from the front one at a time and disposed after removal, so the
                // list never holds a disposed item. Any exception ends the loop silently, and
                // base.Dispose still runs.
                while (this.Comments.Count > 0)
                {
                    var item = this.Comments[0];
                    this.Comments.RemoveAt(0);
                    item.Dispose();
                }
            }
            catch (Exception)
            {
            }
            base.Dispose();
        }
        #endregion
    }
}
