/*
 * View models for a read-only display of one VRZone observation. The main view model takes an
 * observation through SetVRZoneObservation. It copies into bindable properties the creator's name,
 * the farm-local observation date, the notes and the crop and variety text, plus an attached flag
 * and a local file path for the field image and each of five zone images. Once subscribed, it
 * listens through a weak event manager for VRZoneObservation_Event on the app's notification
 * source. For events that carry its own observation's ID, it reloads the observation and
 * recomputes every property. The note classes shape one note with its formatted date and
 * attachment list. Dispose drains and disposes the Comments list before the base cleanup.
 */
using System;
using System.Windows;
using System.ComponentModel;
using CropRecordsPCL.Models;
using CropRecordsClientDB;
using CropRecordsPCL.Enums;
using CropRecordsWPF;


namespace DalbeZo.Views.VRZones
{
    /// <summary>
    /// A plain holder for an attachment's name and path; both start as empty strings, so bindings
    /// see text rather than null unless a caller assigns null.
    /// </summary>
    public class VRZoneObservationViewOnly_NoteFile_ViewModel
    {
        public string FileName { get; set; } = "";
        public string FilePath { get; set; } = "";
    }
    /// <summary>
    /// A bindable view of one note: its ID, text, a short creation-date label and its attachments.
    /// </summary>
    public class VRZoneObservationViewOnly_Note_ViewModel : ViewModelBase
    {
        public Guid NoteID { get; set; }
        private string _noteText = "";
        public string NoteText
        {
            get
            {
                return _noteText;
            }
            set
            {
                _noteText = value;
                RaisePropertyChanged("NoteText");
            }
        }

        private string _noteDate = "";
        public string NoteDate
        {
            get
            {
                return _noteDate;
            }
            set
            {
                _noteDate = value;
                RaisePropertyChanged("NoteDate");
            }
        }

        public BindingList<VRZoneObservationViewOnly_NoteFile_ViewModel> NoteAttachments { get; set; } = new BindingList<VRZoneObservationViewOnly_NoteFile_ViewModel>();
        /// <summary>
        /// The app is stored because Reload reaches the database through
        /// App.NavigationState.dbinfo.
        /// </summary>
        public VRZoneObservationViewOnly_Note_ViewModel(CropRecordsApp app) : base()
        {
            App = app;
        }

        /// <summary>
        /// Loads the Note for the current NoteID from the app's database info, so NoteID must be
        /// set, usually through SetNote, before calling.
        /// </summary>
        public void Reload()
        {
            Note _note = new Note(App.NavigationState.dbinfo, NoteID);
        }

        /// <summary>
        /// Copies the ID and text, then converts DateCreated with ToLocalTime before formatting. A
        /// DateTime whose Kind is Unspecified is treated as UTC by that call, and one already Local
        /// is left unchanged.
        /// </summary>
        public void SetNote(Note note)
        {
            NoteID = note.NoteID;
            NoteText = note.NoteText;
            DateTime localTime = note.DateCreated;
            localTime = localTime.ToLocalTime();
            // The label uses the machine's local time zone, unlike ObservationDate, which uses the
            // farm's. A note created late in the UTC day can therefore show the next day's label
            // for a viewer east of UTC.
            NoteDate = localTime.ToString("MMM d");
        }

    }

    public class VRZoneObservationViewOnly_ViewModel : ViewModelBase
    {
        /// <summary>
        /// The observation being shown. It is null until SetVRZoneObservation runs;
        /// GetVRZoneObservationInfo and the event handler both do nothing while it is null.
        /// </summary>
        private VRZoneObservation _vrZoneObservation = null;

        private string _observationDate = "";
        public string ObservationDate
        {
            get
            {
                return _observationDate;
            }
            set
            {
                _observationDate = value;
                RaisePropertyChanged("ObservationDate");
            }
        }

        private string _cropAndVarietyPlantedString = "";
        public string CropAndVarietyPlantedString
        {
            get
            {
                return _cropAndVarietyPlantedString;
            }
            set
            {
                _cropAndVarietyPlantedString = value;
                RaisePropertyChanged("CropAndVarietyPlantedString");
            }
        }

        private string _vrZoneUnit = "";
        public string VRZoneUnit
        {
            get
            {
                return _vrZoneUnit;
            }
            set
            {
                _vrZoneUnit = value;
                RaisePropertyChanged("VRZoneUnit");
            }
        }

        private string _Notes = "";
        public string Notes { 
            get
            {
                return _Notes;
            }
            set
            {
                _Notes = value;
                RaisePropertyChanged("Notes");
            }
        }
                
        private string _CreatedBy = "";
        public string CreatedBy
        {
            get
            {
                return _CreatedBy;
            }
            set
            {
                _CreatedBy = value;
                RaisePropertyChanged("CreatedBy");
            }
        }

        /// <summary>
        /// Dispose empties this list from the front and disposes each note view model it removes.
        /// </summary>
        public BindingList<VRZoneObservationViewOnly_Note_ViewModel> Comments { get; set; } = new BindingList<VRZoneObservationViewOnly_Note_ViewModel>();
                
        private double _VRZoneAvg = 0.0;
        public double VRZoneAvg
        {
            get
            {
                return _VRZoneAvg;
            }
            set
            {
                SetProperty(ref _VRZoneAvg, value);
            }
        }

        /// <summary>
        /// The setter goes through SetProperty, but GetVRZoneObservationInfo writes the backing
        /// field directly and raises FieldImagePath itself, and only when the path changes.
        /// </summary>
        private string _fieldImagePath = "";
        public string FieldImagePath
        {
            get
            {
                return _fieldImagePath;
            }
            set
            {
                SetProperty(ref _fieldImagePath, value);
            }
        }

        /// <summary>
        /// Set from VRZoneObservationManager, separately from the path. The path depends only on
        /// whether the file reference exists in the database.
        /// </summary>
        private bool _fieldImageIsAttached = false;
        public bool FieldImageIsAttached
        {
            get
            {
                return _fieldImageIsAttached;
            }
            set
            {
                SetProperty(ref _fieldImageIsAttached, value);
            }
        }

        /// <summary>
        /// Zones 1 to 5 each have a path and attached-flag pair that follows the same rules as the
        /// field image pair.
        /// </summary>
        private string _zone1ImagePath = "";
        public string Zone1ImagePath
        {
            get
            {
                return _zone1ImagePath;
            }
            set
            {
                SetProperty(ref _zone1ImagePath, value);
            }
        }


        private bool _zone1IImageIsAttached = false;
        public bool Zone1ImageIsAttached
        {
            get
            {
                return _zone1IImageIsAttached;
            }
            set
            {
                SetProperty(ref _zone1IImageIsAttached, value);
            }
        }


        private string _zone2ImagePath = "";
        public string Zone2ImagePath
        {
            get
            {
                return _zone2ImagePath;
            }
            set
            {
                SetProperty(ref _zone2ImagePath, value);
            }
        }


        private bool _zone2IImageIsAttached = false;
        public bool Zone2ImageIsAttached
        {
            get
            {
                return _zone2IImageIsAttached;
            }
            set
            {
                SetProperty(ref _zone2IImageIsAttached, value);
            }
        }

        private string _zone3ImagePath = "";
        public string Zone3ImagePath
        {
            get
            {
                return _zone3ImagePath;
            }
            set
            {
                SetProperty(ref _zone3ImagePath, value);
            }
        }

        private bool _zone3IImageIsAttached = false;
        public bool Zone3ImageIsAttached
        {
            get
            {
                return _zone3IImageIsAttached;
            }
            set
            {
                SetProperty(ref _zone3IImageIsAttached, value);
            }
        }

        private string _zone4ImagePath = "";
        public string Zone4ImagePath
        {
            get
            {
                return _zone4ImagePath;
            }
            set
            {
                SetProperty(ref _zone4ImagePath, value);
            }
        }

        private bool _zone4IImageIsAttached = false;
        public bool Zone4ImageIsAttached
        {
            get
            {
                return _zone4IImageIsAttached;
            }
            set
            {
                SetProperty(ref _zone4IImageIsAttached, value);
            }
        }

        private string _zone5ImagePath = "";
        public string Zone5ImagePath
        {
            get
            {
                return _zone5ImagePath;
            }
            set
            {
                SetProperty(ref _zone5ImagePath, value);
            }
        }

        private bool _zone5IImageIsAttached = false;
        public bool Zone5ImageIsAttached
        {
            get
            {
                return _zone5IImageIsAttached;
            }
            set
            {
                SetProperty(ref _zone5IImageIsAttached, value);
            }
        }


        private Guid cropPlantingID = Guid.Empty;

        public VRZoneObservationViewOnly_ViewModel() : base()
        {
        }

        /// <summary>
        /// App is assigned before the refresh because GetVRZoneObservationInfo reads
        /// App.NavigationState.dbinfo. This method does not call SubscribeEvents.
        /// </summary>
        public void SetVRZoneObservation(CropRecordsApp app, VRZoneObservation vrZoneObservation)
        {
            App = app;
            _vrZoneObservation = vrZoneObservation;
            GetVRZoneObservationInfo();
        }

        /// <summary>
        /// Rebuilds every displayed value from _vrZoneObservation and can be called again at any
        /// time; the event handler does so after a reload. A null observation leaves all properties
        /// as they were.
        /// </summary>
        public void GetVRZoneObservationInfo()
        {
            if (_vrZoneObservation != null)
            {
                // CropPlanting, its Farm, and FarmContact.Contact are used without null checks, so
                // the observation must have all of them loaded.
                CropPlanting cropPlanting = _vrZoneObservation.CropPlanting;

                CropAndVarietyPlantedString = cropPlanting.CropsAndVarietiesPlantedString();

                Farm_Desktop farm = cropPlanting.Farm;

                FieldWorkOrder obsFWO = new FieldWorkOrder(App.NavigationState.dbinfo, _vrZoneObservation.FieldOperationID);

                CreatedBy = _vrZoneObservation.FarmContact.Contact.FullName;
                // The stored ticks are read as UTC and shifted to the farm's local time before
                // being formatted as "MMM d, yyyy". For example, a reading taken at 02:00 UTC
                // shows the previous day for a farm several hours behind UTC.
                ObservationDate = (new DateTime(_vrZoneObservation.ObservationDateTicks, DateTimeKind.Utc).ToFarmLocalTime(farm)).ToString("MMM d, yyyy");

                this.Notes = _vrZoneObservation.Notes;

                FieldImageIsAttached = VRZoneObservationManager.FieldImageIsAttached(_vrZoneObservation);
                // The path starts empty and stays empty when the file reference is not in the
                // database, so a refresh for an observation with no image clears the path shown
                // before.
                string fieldImagePath = "";
                FileReference fref = _vrZoneObservation.FieldFileReference;
                if (fref.ExistsInDatabase)
                {
                    fieldImagePath = FileReference_Manager.GetLocalFilePath(fref);
                }
                // Change notification is raised only when the path differs, so a refresh that
                // finds the same file leaves image bindings untouched.
                if (_fieldImagePath != fieldImagePath)
                {
                    _fieldImagePath = fieldImagePath;
                    RaisePropertyChanged("FieldImagePath");
                }

                // Zones 1 to 5 repeat the field-image steps, each with its own manager check and
                // file reference.
                Zone1ImageIsAttached = VRZoneObservationManager.Zone1ImageIsAttached(_vrZoneObservation);
                string zone1ImagePath = "";
                FileReference fref1 = _vrZoneObservation.FileReferenceZone1;
                if (fref1.ExistsInDatabase)
                {
                    zone1ImagePath = FileReference_Manager.GetLocalFilePath(fref1);
                }
                if (_zone1ImagePath != zone1ImagePath)
                {
                    _zone1ImagePath = zone1ImagePath;
                    RaisePropertyChanged("Zone1ImagePath");
                }


                Zone2ImageIsAttached = VRZoneObservationManager.Zone2ImageIsAttached(_vrZoneObservation);
                string zone2ImagePath = "";
                FileReference fref2 = _vrZoneObservation.FileReferenceZone2;
                if (fref2.ExistsInDatabase)
                {
                    zone2ImagePath = FileReference_Manager.GetLocalFilePath(fref2);
                }
                if (_zone2ImagePath != zone2ImagePath)
                {
                    _zone2ImagePath = zone2ImagePath;
                    RaisePropertyChanged("Zone2ImagePath");
                }

                Zone3ImageIsAttached = VRZoneObservationManager.Zone3ImageIsAttached(_vrZoneObservation);
                string zone3ImagePath = "";
                FileReference fref3 = _vrZoneObservation.FileReferenceZone3;
                if (fref3.ExistsInDatabase)
                {
                    zone3ImagePath = FileReference_Manager.GetLocalFilePath(fref3);
                }
                if (_zone3ImagePath != zone3ImagePath)
                {
                    _zone3ImagePath = zone3ImagePath;
                    RaisePropertyChanged("Zone3ImagePath");
                }

                Zone4ImageIsAttached = VRZoneObservationManager.Zone4ImageIsAttached(_vrZoneObservation);
                string zone4ImagePath = "";
                FileReference fref4 = _vrZoneObservation.FileReferenceZone4;
                if (fref4.ExistsInDatabase)
                {
                    zone4ImagePath = FileReference_Manager.GetLocalFilePath(fref4);
                }
                if (_zone4ImagePath != zone4ImagePath)
                {
                    _zone4ImagePath = zone4ImagePath;
                    RaisePropertyChanged("Zone4ImagePath");
                }

                Zone5ImageIsAttached = VRZoneObservationManager.Zone5ImageIsAttached(_vrZoneObservation);
                string zone5ImagePath = "";
                FileReference fref5 = _vrZoneObservation.FileReferenceZone5;
                if (fref5.ExistsInDatabase)
                {
                    zone5ImagePath = FileReference_Manager.GetLocalFilePath(fref5);
                }
                if (_zone5ImagePath != zone5ImagePath)
                {
                    _zone5ImagePath = zone5ImagePath;
                    RaisePropertyChanged("Zone5ImagePath");
                }
            }
        }

        /// <summary>
        /// The SubscribedToEvents guard stops the handler from being added twice; it relies on
        /// base.SubscribeEvents setting that flag afterwards. WeakEventManager holds the listener
        /// weakly, so the subscription alone does not keep this view model alive. The event name
        /// string must match the event declared on CREventSource.
        /// </summary>
        public override void SubscribeEvents()
        {
            if (!SubscribedToEvents)
            {
                WeakEventManager<CREventSource, VRZoneObservation_EventArgs>.AddHandler(App.crNotificationSource, "VRZoneObservation_Event", this.On_VRZoneObservation_Event);
            }
            
            base.SubscribeEvents();
        }

        /// <summary>
        /// Mirrors SubscribeEvents: the handler is removed only when the flag shows it was added,
        /// then the base clears its own state.
        /// </summary>
        public override void UnsubscribeEvents()
        {
            if(SubscribedToEvents)
            {
                WeakEventManager<CREventSource, VRZoneObservation_EventArgs>.RemoveHandler(App.crNotificationSource, "VRZoneObservation_Event", this.On_VRZoneObservation_Event);
            }            
            base.UnsubscribeEvents();
        }
        /// <summary>
        /// Events for other observations are ignored. For a match, the observation is reloaded from
        /// its store before the properties are rebuilt, so the display shows the saved state rather
        /// than the stale in-memory copy.
        /// </summary>
        public void On_VRZoneObservation_Event(Object Source, VRZoneObservation_EventArgs args)
        {
            if (_vrZoneObservation == null)
            {
                return;
            }

            if (args.VRZoneObservationID == _vrZoneObservation.VRZoneObservationID)
            {
                _vrZoneObservation.Reload();
                GetVRZoneObservationInfo();
            }
        }

        /// <summary>
        /// Notes are removed from the front one at a time and each is disposed. Any exception in
        /// that loop is swallowed, so base.Dispose still runs.
        /// </summary>
        override public void Dispose()
        {
            try
            {
                while(this.Comments.Count > 0)
                {
                    VRZoneObservationViewOnly_Note_ViewModel note = this.Comments[0];
                    this.Comments.RemoveAt(0);
                    note.Dispose();
                }
            }
            catch (Exception)
            {
            }
            base.Dispose();
        }

    }
}
