/*
 * A WPF view model for editing one VR zone observation. LoadVRZoneObservation stores the app and
 * the observation, and SetVRZoneObservationInfo copies the observation's crop planting, field,
 * farm-local date, notes, GPS text, creator and six image paths into bindable properties without
 * saving anything. The ObservationDate and Notes setters write back to the observation and call
 * Save when the value differs. Commands toggle popups, attach images through the injected manager
 * eau, add notes, fetch a GPS fix and export the image shown in the shared resizable popup.
 * LoadVRZoneObservation must run before those setters or commands, because they read
 * _VRZoneObservation and App.
 */
namespace DalbeZo.Views.VRZones;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;

using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsWPF;

/// <summary>
/// Each instance wraps at most one loaded observation: Comments is only appended to while loading,
/// and Dispose empties it.
/// </summary>
[SRDITransient]
public class VRZoneObservationEditor_ViewModel : ViewModelBase
{
    /// <summary>
    /// Manager passed in through the constructor; the only call into it here is SetZoneImage in
    /// AttachImageAction.
    /// </summary>
    VRZoneObservationManager2 eau;

    // vars
    private Farm_Desktop farm;
    private DBInfo dbinfo;

    // properties
    // -- info

    public string ObservationDateString { get; set; } = "";

    /// <summary>
    /// Plain auto-property with no change notification, so it must be set before the view binds to
    /// it.
    /// </summary>
    public string FieldName { get; set; }
    /// <summary>
    /// After load this holds the observation time in farm local time, converted from the stored UTC
    /// ticks.
    /// </summary>
    private DateTime _ObservationDate = DateTime.UtcNow;
    public DateTime ObservationDate
    {
        get
        {
            return _ObservationDate;
        }

        set
        {
            // Drops the sub-second part and sets Kind to Unspecified, so a picked value of
            // 10:15:30.750 is stored as 10:15:30 and compares equal to a reloaded value with whole
            // seconds.
            var x = new DateTime(value.Year, value.Month, value.Day, value.Hour, value.Minute, value.Second, DateTimeKind.Unspecified);
            SetProperty(ref _ObservationDate, x, () => ObservationDate);

            // With no farm, ToUniversalTime treats the Unspecified value as machine local time.
            var xUTC = _ObservationDate.ToUniversalTime();
            if (farm != null)
            {
                // With a farm known, the farm-local value is converted to UTC using the farm's
                // zone.
                xUTC = IFarm_Manager.FarmLocalTimeToUtc(_ObservationDate, farm);
            }

            // The observation is saved only when the UTC ticks actually change, so setting the
            // same time again does not write.
            if (_VRZoneObservation.ObservationDateTicks != xUTC.Ticks)
            {
                _VRZoneObservation.ObservationDateTicks = xUTC.Ticks;
                _VRZoneObservation.Save();
            }
        }
    }
    /// <summary>
    /// Mirrors the observation's Notes; load fills this field directly so that loading does not
    /// trigger a save.
    /// </summary>
    private string _notes = "";
    public string Notes
    {
        get
        {
            return _notes;
        }

        set
        {
            // The observation is saved only when the text differs from what it already holds.
            SetProperty(ref _notes, value, () => Notes);

            if (_VRZoneObservation.Notes != _notes)
            {
                _VRZoneObservation.Notes = _notes;
                _VRZoneObservation.Save();
            }
        }
    }

    /// <summary>
    /// The popup flags below are pure view state and never touch the observation.
    /// </summary>
    private bool _ShowNotesPopup;
    public bool ShowNotesPopup
    {
        get
        {
            return _ShowNotesPopup;
        }
        set
        {
            SetProperty(ref _ShowNotesPopup, value, () => ShowNotesPopup);
        }
    }

    private bool _ShowDatePopup;

    public bool ShowDatePopup
    {
        get
        {
            return _ShowDatePopup;
        }
        set
        {
            SetProperty(ref _ShowDatePopup, value, () => ShowDatePopup);
        }
    }

    // -- field image
    private string _FieldImagePath = "";

    public string FieldImagePath
    {
        get
        {
            return _FieldImagePath;
        }
        set
        {
            SetProperty(ref _FieldImagePath, value, () => FieldImagePath);
        }
    }

    private bool _FieldImageIsAttached;

    public bool FieldImageIsAttached
    {
        get
        {
            return _FieldImageIsAttached;
        }
        set
        {
            SetProperty(ref _FieldImageIsAttached, value, () => FieldImageIsAttached);
        }
    }

    private bool _ShowFieldImagePopup;

    public bool ShowFieldImagePopup
    {
        get
        {
            return _ShowFieldImagePopup;
        }
        set
        {
            SetProperty(ref _ShowFieldImagePopup, value, () => ShowFieldImagePopup);
        }
    }

    // -- Zone1 image
    private string _Zone1ImagePath = "";

    public string Zone1ImagePath
    {
        get
        {
            return _Zone1ImagePath;
        }
        set
        {
            SetProperty(ref _Zone1ImagePath, value, () => Zone1ImagePath);
        }
    }

    private bool _Zone1IImageIsAttached;

    public bool Zone1ImageIsAttached
    {
        get
        {
            return _Zone1IImageIsAttached;
        }
        set
        {
            SetProperty(ref _Zone1IImageIsAttached, value, () => Zone1ImageIsAttached);
        }
    }

    private bool _ShowZone1ImagePopup;

    public bool ShowZone1ImagePopup
    {
        get
        {
            return _ShowZone1ImagePopup;
        }
        set
        {
            SetProperty(ref _ShowZone1ImagePopup, value, () => ShowZone1ImagePopup);
        }
    }

    // -- Zone2 image
    private string _Zone2ImagePath = "";

    public string Zone2ImagePath
    {
        get
        {
            return _Zone2ImagePath;
        }
        set
        {
            SetProperty(ref _Zone2ImagePath, value, () => Zone2ImagePath);
        }
    }

    private bool _Zone2IImageIsAttached;

    public bool Zone2ImageIsAttached
    {
        get
        {
            return _Zone2IImageIsAttached;
        }
        set
        {
            SetProperty(ref _Zone2IImageIsAttached, value, () => Zone2ImageIsAttached);
        }
    }

    private bool _ShowZone2ImagePopup;

    public bool ShowZone2ImagePopup
    {
        get
        {
            return _ShowZone2ImagePopup;
        }
        set
        {
            SetProperty(ref _ShowZone2ImagePopup, value, () => ShowZone2ImagePopup);
        }
    }

    // -- Zone3 image
    private string _Zone3ImagePath = "";

    public string Zone3ImagePath
    {
        get
        {
            return _Zone3ImagePath;
        }
        set
        {
            SetProperty(ref _Zone3ImagePath, value, () => Zone3ImagePath);
        }
    }

    private bool _Zone3IImageIsAttached;

    public bool Zone3ImageIsAttached
    {
        get
        {
            return _Zone3IImageIsAttached;
        }
        set
        {
            SetProperty(ref _Zone3IImageIsAttached, value, () => Zone3ImageIsAttached);
        }
    }

    private bool _ShowZone3ImagePopup;

    public bool ShowZone3ImagePopup
    {
        get
        {
            return _ShowZone3ImagePopup;
        }
        set
        {
            SetProperty(ref _ShowZone3ImagePopup, value, () => ShowZone3ImagePopup);
        }
    }

    // -- Zone4 image
    private string _Zone4ImagePath = "";

    public string Zone4ImagePath
    {
        get
        {
            return _Zone4ImagePath;
        }
        set
        {
            SetProperty(ref _Zone4ImagePath, value, () => Zone4ImagePath);
        }
    }

    private bool _Zone4IImageIsAttached;

    public bool Zone4ImageIsAttached
    {
        get
        {
            return _Zone4IImageIsAttached;
        }
        set
        {
            SetProperty(ref _Zone4IImageIsAttached, value, () => Zone4ImageIsAttached);
        }
    }

    private bool _ShowZone4ImagePopup;

    public bool ShowZone4ImagePopup
    {
        get
        {
            return _ShowZone4ImagePopup;
        }
        set
        {
            SetProperty(ref _ShowZone4ImagePopup, value, () => ShowZone4ImagePopup);
        }
    }

    // -- Zone5 image
    private string _Zone5ImagePath = "";

    public string Zone5ImagePath
    {
        get
        {
            return _Zone5ImagePath;
        }
        set
        {
            SetProperty(ref _Zone5ImagePath, value, () => Zone5ImagePath);
        }
    }

    private bool _Zone5IImageIsAttached;

    public bool Zone5ImageIsAttached
    {
        get
        {
            return _Zone5IImageIsAttached;
        }
        set
        {
            SetProperty(ref _Zone5IImageIsAttached, value, () => Zone5ImageIsAttached);
        }
    }

    private bool _ShowZone5ImagePopup;

    public bool ShowZone5ImagePopup
    {
        get
        {
            return _ShowZone5ImagePopup;
        }
        set
        {
            SetProperty(ref _ShowZone5ImagePopup, value, () => ShowZone5ImagePopup);
        }
    }

    /// <summary>
    /// "none" is also the text load uses when the observation has no GPS location.
    /// </summary>
    private string _GPSLocation = "none";
    public string GPSLocation
    {
        get
        {
            return _GPSLocation;
        }
        set
        {
            SetProperty(ref _GPSLocation, value, () => GPSLocation);
        }
    }

    private string _ImagePath = "";
    public string ImagePath
    {
        get
        {
            return _ImagePath;
        }
        set
        {
            SetProperty(ref _ImagePath, value, () => ImagePath);
        }
    }

    public string CreatedBy { get; set; } = "";

    private bool _CropPlantingDeleted;
    public bool CropPlantingDeleted
    {
        get
        {
            return _CropPlantingDeleted;
        }
        set
        {
            SetProperty(ref _CropPlantingDeleted, value, () => CropPlantingDeleted);
        }
    }

    private bool _ShowAssignCropPlantingPopup;
    public bool ShowAssignCropPlantingPopup
    {
        get
        {
            return _ShowAssignCropPlantingPopup;
        }
        set
        {
            SetProperty(ref _ShowAssignCropPlantingPopup, value, () => ShowAssignCropPlantingPopup);
        }
    }


    /// <summary>
    /// Wrappers for the observation's notes, each built with this view model as its parent;
    /// AddComment and UpdateOrAddNote append to it, and Dispose disposes each one.
    /// </summary>
    public BindingList<VRZoneObservationEditor_Note_ViewModel> Comments { get; set; } = new BindingList<VRZoneObservationEditor_Note_ViewModel>();
    public List<string> ReportTypes { get; set; } = new List<string>();
    public List<string> OverallRatings { get; set; } = new List<string>();

    private string _CurrentCropPlantingCrops = "";

    public string CurrentCropPlantingCrops
    {
        get
        {
            return _CurrentCropPlantingCrops;
        }
        set
        {
            SetProperty(ref _CurrentCropPlantingCrops, value, () => CurrentCropPlantingCrops);
        }
    }

    private bool _ShowCommentPopup = false;
    public bool ShowCommentPopup
    {
        get
        {
            return _ShowCommentPopup;
        }
        set
        {
            SetProperty(ref _ShowCommentPopup, value, () => ShowCommentPopup);
        }
    }

    private VRZoneObservationEditor_Note_ViewModel _SelectedComment;

    public VRZoneObservationEditor_Note_ViewModel SelectedComment
    {
        get
        {
            return _SelectedComment;
        }
        set
        {
            SetProperty(ref _SelectedComment, value, () => SelectedComment);
        }
    }


    /// <summary>
    /// The record being edited; it stays null until LoadVRZoneObservation runs.
    /// </summary>
    private VRZoneObservation _VRZoneObservation;

    /// <summary>
    /// Only stores the manager; no data is loaded until LoadVRZoneObservation is called.
    /// </summary>
    public VRZoneObservationEditor_ViewModel(VRZoneObservationManager2 vrZoneObservationManager2)
    {
        eau = vrZoneObservationManager2;
    }

    /// <summary>
    /// App is set first because AddComment and SubscribeEvents read App.NavigationState and
    /// App.crNotificationSource.
    /// </summary>
    public void LoadVRZoneObservation(CropRecordsApp app, VRZoneObservation vrZoneObservation)
    {
        this.App = app;

        this.dbinfo = app.NavigationState.dbinfo;
        this._VRZoneObservation = vrZoneObservation;

        // Fills the bindable properties from the observation before any notes are wrapped.
        SetVRZoneObservationInfo(this._VRZoneObservation);

        // Comments is not cleared here, so each call appends a wrapper for every note again.
        var d = VRZoneObservationManager.Notes(this._VRZoneObservation);
        // The wrappers are created and added in the order d holds after this Reverse call.
        d.Reverse();

        foreach (var n in d)
        {
            var x = new VRZoneObservationEditor_Note_ViewModel(this, n);

            Comments.Add(x);
        }
    }

    /// <summary>
    /// Reads the crop planting from the _VRZoneObservation field and everything else from the
    /// parameter; LoadVRZoneObservation passes the same object for both. Backing fields are written
    /// directly and PropertyChanged is raised by hand, which bypasses the saving setters of
    /// ObservationDate and Notes.
    /// </summary>
    private void SetVRZoneObservationInfo(VRZoneObservation vrZoneObservation)
    {
        var cp = _VRZoneObservation.CropPlanting;
        var f = cp.Field;

        CurrentCropPlantingCrops = cp.CropsAndVarietiesPlantedString();

        // farm must be set before the date conversions below, which take it as an argument.
        farm = cp.Farm;

        FieldName = f.FieldName;

        // This is false only when the planting exists in the database and is not flagged deleted.
        // Either condition failing makes it true.
        CropPlantingDeleted = !(cp.ExistsInDatabase && !cp.Deleted);

        // The stored ticks are UTC; they are shown as the farm-local date in "MMM d, yyyy" form,
        // with no time part.
        var obsdate = IFarm_Manager.ToFarmLocalTime(new DateTime(vrZoneObservation.ObservationDateTicks, DateTimeKind.Utc), farm).ToString("MMM d, yyyy");
        if (this.ObservationDateString != obsdate)
        {
            // Notification is raised only when the text changes, so a reload with the same date
            // does not refresh the binding.
            this.ObservationDateString = IFarm_Manager.ToFarmLocalTime(new DateTime(vrZoneObservation.ObservationDateTicks, DateTimeKind.Utc), farm).ToString("MMM d, yyyy");
            base.RaisePropertyChanged("ObservationDateString");
        }

        var obstime = IFarm_Manager.ToFarmLocalTime(new DateTime(vrZoneObservation.ObservationDateTicks, DateTimeKind.Utc), farm);
        // This compares farm-local values, so the setter's UTC conversion and save are not
        // triggered by loading.
        if (_ObservationDate != obstime)
        {
            _ObservationDate = IFarm_Manager.ToFarmLocalTime(new DateTime(vrZoneObservation.ObservationDateTicks, DateTimeKind.Utc), farm);
            base.RaisePropertyChanged("ObservationDate");

        }

        if (_notes != vrZoneObservation.Notes)
        {
            _notes = vrZoneObservation.Notes;
            base.RaisePropertyChanged("Notes");
        }

        // This local variable shadows the property. A Guid.Empty ID means no location, which gives
        // "none"; otherwise the linked location's short text is used.
        string GPSLocation = "None";
        if (vrZoneObservation.GPSLocationID != Guid.Empty)
        {
            GPSLocation = vrZoneObservation.GPSLocation.ToShortText();
        }
        else
        {
            GPSLocation = "none";
        }
        if (this._GPSLocation != GPSLocation)
        {
            this._GPSLocation = GPSLocation;
            base.RaisePropertyChanged("GPSLocation");
        }

        // Plain auto-property with no notification; it is taken from the creating farm contact's
        // full name.
        CreatedBy = vrZoneObservation.FarmContact.Contact.FullName;

        // field image
        this.FieldImageIsAttached = VRZoneObservationManager.FieldImageIsAttached(vrZoneObservation);
        {
            // The attached flag comes from VRZoneObservationManager, while the path comes from the
            // file reference. The path stays "" when that reference is not in the database, and it
            // is resolved to a local file path otherwise.
            var fr = vrZoneObservation.FieldFileReference;
            var p = "";
            if (fr.ExistsInDatabase) p = FileReference_Manager.GetLocalFilePath(fr);
            if (this._FieldImagePath != p)
            {
                this._FieldImagePath = p;
                base.RaisePropertyChanged("FieldImagePath");
            }
        }

        // Zone1 image
        this.Zone1ImageIsAttached = VRZoneObservationManager.Zone1ImageIsAttached(vrZoneObservation);
        {
            // Zone1 pairs with FileReferenceZone1 and, in AttachImageAction, with the Zone1_2
            // image type; Zone2 to Zone5 follow the same pattern with the next pair of zones.
            var fr = vrZoneObservation.FileReferenceZone1;
            var p = "";
            if (fr.ExistsInDatabase) p = FileReference_Manager.GetLocalFilePath(fr);
            if (this._Zone1ImagePath != p)
            {
                this._Zone1ImagePath = p;
                base.RaisePropertyChanged("Zone1ImagePath");
            }
        }

        // Zone2 image
        this.Zone2ImageIsAttached = VRZoneObservationManager.Zone2ImageIsAttached(vrZoneObservation);
        {
            var fr = vrZoneObservation.FileReferenceZone2;
            var p = "";
            if (fr.ExistsInDatabase) p = FileReference_Manager.GetLocalFilePath(fr);
            if (this._Zone2ImagePath != p)
            {
                this._Zone2ImagePath = p;
                base.RaisePropertyChanged("Zone2ImagePath");
            }
        }

        // Zone3 image
        this.Zone3ImageIsAttached = VRZoneObservationManager.Zone3ImageIsAttached(vrZoneObservation);
        {
            var fr = vrZoneObservation.FileReferenceZone3;
            var p = "";
            if (fr.ExistsInDatabase) p = FileReference_Manager.GetLocalFilePath(fr);
            if (this._Zone3ImagePath != p)
            {
                this._Zone3ImagePath = p;
                base.RaisePropertyChanged("Zone3ImagePath");
            }
        }

        // Zone4 image
        this.Zone4ImageIsAttached = VRZoneObservationManager.Zone4ImageIsAttached(vrZoneObservation);
        {
            var fr = vrZoneObservation.FileReferenceZone4;
            var p = "";
            if (fr.ExistsInDatabase) p = FileReference_Manager.GetLocalFilePath(fr);
            if (this._Zone4ImagePath != p)
            {
                this._Zone4ImagePath = p;
                base.RaisePropertyChanged("Zone4ImagePath");
            }
        }

        // Zone5 image
        this.Zone5ImageIsAttached = VRZoneObservationManager.Zone5ImageIsAttached(vrZoneObservation);
        {
            var fr = vrZoneObservation.FileReferenceZone5;
            var p = "";
            if (fr.ExistsInDatabase) p = FileReference_Manager.GetLocalFilePath(fr);
            if (this._Zone5ImagePath != p)
            {
                this._Zone5ImagePath = p;
                base.RaisePropertyChanged("Zone5ImagePath");
            }
        }
    }

    // updates note in collection, or adds new note
    public VRZoneObservationEditor_Note_ViewModel UpdateOrAddNote(Note note)
    {
        VRZoneObservationEditor_Note_ViewModel result = null;

        var updated = false;
        var x = (from t in Comments where t.NoteID == note.NoteID select t).ToList();
        if (x != null && (x.Count > 0))
        {
            var n = x[0];
            n.UpdateData(note);
            updated = true;
            result = n;
        }

        if (!updated)
        {
            var n = new VRZoneObservationEditor_Note_ViewModel(this, note);
            Comments.Add(n);
            result = n;
        }

        return result;
    }

    /// <summary>
    /// Only selects the wrapper; it does not open the comment popup.
    /// </summary>
    public void EditNote(VRZoneObservationEditor_Note_ViewModel noteviewmodel)
    {
        SelectedComment = noteviewmodel;
    }

    #region Commands

    private ICommand _ShowDatePopupCommand;
    public ICommand ShowDatePopupCommand
    {
        get
        {
            // The command is created on first read and cached, so bindings always get the same
            // instance.
            return _ShowDatePopupCommand ?? (_ShowDatePopupCommand = new DelegateCommand(ToggleShowDatePopup, null));
        }
    }
    private void ToggleShowDatePopup()
    {
        this.ShowDatePopup = !this.ShowDatePopup;
    }

    private ICommand _ShowNotesPopupCommand;
    public ICommand ShowNotesPopupCommand
    {
        get
        {
            return _ShowNotesPopupCommand ?? (_ShowNotesPopupCommand = new DelegateCommand(ToggleShowNotesPopup, null));
        }
    }
    private void ToggleShowNotesPopup()
    {
        ShowNotesPopup = !ShowNotesPopup;
    }

    // show field image popup
    private ICommand _ShowFieldImagePopupCommand;
    public ICommand ShowFieldImagePopupCommand
    {
        get
        {
            return _ShowFieldImagePopupCommand ?? (_ShowFieldImagePopupCommand = new DelegateCommand(ToggleShowFieldImagePopup, null));
        }
    }
    /// <summary>
    /// Flips the field-image flag and also opens the shared resizable popup. The zone toggles below
    /// open only the shared popup.
    /// </summary>
    private void ToggleShowFieldImagePopup()
    {
        ShowFieldImagePopup = !ShowFieldImagePopup;

        ResizableImagePopupHeader = "Field Image";
        // The popup shows whatever path the property holds, which may be "" when no image is
        // stored.
        ResizableImagePopupImagePath = this.FieldImagePath;
        ResizableImagePopupShow = true;
    }

    // attach field image
    private ICommand _attachFieldImageCommand;
    public ICommand AttachFieldImageCommand
    {
        get
        {
            return _attachFieldImageCommand ?? (_attachFieldImageCommand = new DelegateCommand(AttachFieldImageAction, null));
        }
    }
    private void AttachFieldImageAction()
    {
        AttachImageAction(VRZoneObserationImageType.Field);
    }



    // show Zone1 image popup
    private ICommand _ShowZone1ImagePopupCommand;
    public ICommand ShowZone1ImagePopupCommand
    {
        get
        {
            return _ShowZone1ImagePopupCommand ?? (_ShowZone1ImagePopupCommand = new DelegateCommand(ToggleShowZone1ImagePopup, null));
        }
    }
    private void ToggleShowZone1ImagePopup()
    {
        // The header names two zones because each zone image slot stands for a pair of zones.
        ResizableImagePopupHeader = "Zone 1-2 Picture";
        ResizableImagePopupImagePath = this.Zone1ImagePath;
        ResizableImagePopupShow = true;
    }

    // attach Zone1 image
    private ICommand _attachZone1ImageCommand;
    public ICommand AttachZone1ImageCommand
    {
        get
        {
            return _attachZone1ImageCommand ?? (_attachZone1ImageCommand = new DelegateCommand(AttachZone1ImageAction, null));
        }
    }
    private void AttachZone1ImageAction()
    {
        AttachImageAction(VRZoneObserationImageType.Zone1_2);
    }

    // show Zone2 image popup
    private ICommand _ShowZone2ImagePopupCommand;
    public ICommand ShowZone2ImagePopupCommand
    {
        get
        {
            return _ShowZone2ImagePopupCommand ?? (_ShowZone2ImagePopupCommand = new DelegateCommand(ToggleShowZone2ImagePopup, null));
        }
    }
    private void ToggleShowZone2ImagePopup()
    {
        ResizableImagePopupHeader = "Zone 3-4 Picture";
        ResizableImagePopupImagePath = this.Zone2ImagePath;
        ResizableImagePopupShow = true;
    }

    // attach Zone2 image
    private ICommand _attachZone2ImageCommand;
    public ICommand AttachZone2ImageCommand
    {
        get
        {
            return _attachZone2ImageCommand ?? (_attachZone2ImageCommand = new DelegateCommand(AttachZone2ImageAction, null));
        }
    }
    private void AttachZone2ImageAction()
    {
        AttachImageAction(VRZoneObserationImageType.Zone3_4);
    }

    // show Zone3 image popup
    private ICommand _ShowZone3ImagePopupCommand;
    public ICommand ShowZone3ImagePopupCommand
    {
        get
        {
            return _ShowZone3ImagePopupCommand ?? (_ShowZone3ImagePopupCommand = new DelegateCommand(ToggleShowZone3ImagePopup, null));
        }
    }
    private void ToggleShowZone3ImagePopup()
    {
        ResizableImagePopupHeader = "Zone 5-6 Picture";
        ResizableImagePopupImagePath = this.Zone3ImagePath;
        ResizableImagePopupShow = true;
    }

    // attach Zone3 image
    private ICommand _attachZone3ImageCommand;
    public ICommand AttachZone3ImageCommand
    {
        get
        {
            return _attachZone3ImageCommand ?? (_attachZone3ImageCommand = new DelegateCommand(AttachZone3ImageAction, null));
        }
    }
    private void AttachZone3ImageAction()
    {
        AttachImageAction(VRZoneObserationImageType.Zone5_6);
    }

    // show Zone4 image popup
    private ICommand _ShowZone4ImagePopupCommand;
    public ICommand ShowZone4ImagePopupCommand
    {
        get
        {
            return _ShowZone4ImagePopupCommand ?? (_ShowZone4ImagePopupCommand = new DelegateCommand(ToggleShowZone4ImagePopup, null));
        }
    }
    private void ToggleShowZone4ImagePopup()
    {
        ResizableImagePopupHeader = "Zone 7-8 Picture";
        ResizableImagePopupImagePath = this.Zone4ImagePath;
        ResizableImagePopupShow = true;
    }

    // attach Zone4 image
    private ICommand _attachZone4ImageCommand;
    public ICommand AttachZone4ImageCommand
    {
        get
        {
            return _attachZone4ImageCommand ?? (_attachZone4ImageCommand = new DelegateCommand(AttachZone4ImageAction, null));
        }
    }
    private void AttachZone4ImageAction()
    {
        AttachImageAction(VRZoneObserationImageType.Zone7_8);
    }

    // show Zone5 image popup
    private ICommand _ShowZone5ImagePopupCommand;
    public ICommand ShowZone5ImagePopupCommand
    {
        get
        {
            return _ShowZone5ImagePopupCommand ?? (_ShowZone5ImagePopupCommand = new DelegateCommand(ToggleShowZone5ImagePopup, null));
        }
    }
    private void ToggleShowZone5ImagePopup()
    {
        ResizableImagePopupHeader = "Zone 9-10 Picture";
        ResizableImagePopupImagePath = this.Zone5ImagePath;
        ResizableImagePopupShow = true;
    }

    // attach Zone5 image
    private ICommand _attachZone5ImageCommand;
    public ICommand AttachZone5ImageCommand
    {
        get
        {
            return _attachZone5ImageCommand ?? (_attachZone5ImageCommand = new DelegateCommand(AttachZone5ImageAction, null));
        }
    }
    private void AttachZone5ImageAction()
    {
        AttachImageAction(VRZoneObserationImageType.Zone9_10);
    }

    /// <summary>
    /// Asks the user for a file and gives it to eau.SetZoneImage. It then marks the slot for this
    /// type as attached and reads the observation's file reference back to refresh that slot's
    /// local path. Cancelling the dialog leaves everything unchanged.
    /// </summary>
    private void AttachImageAction(VRZoneObserationImageType vrZoneObservationImageType)
    {
        var openFileDialog1 = new Microsoft.Win32.OpenFileDialog();
        // The first filter offers bmp and jpeg files; the second allows any file.
        openFileDialog1.Filter = "Image Files|*.bmp;*.jpg;*.jpeg|All Files(*.*)|*.*";
        openFileDialog1.FileName = "";
        if (openFileDialog1.ShowDialog() == true)
        {
            var filename = openFileDialog1.FileName;

            // file exists?
            var fi = new System.IO.FileInfo(filename);
            // A file that no longer exists gets a message box and nothing is stored.
            if (fi.Exists == true)
            {
                var fr = new FileReference(_VRZoneObservation.DBInfo);

                // The x and y limits are swapped between types: the Field image gets 1024 by 576,
                // and every zone image gets 576 by 1024.
                long maxx = vrZoneObservationImageType == VRZoneObserationImageType.Field ? 1024 : 576;
                long maxy = vrZoneObservationImageType == VRZoneObserationImageType.Field ? 576 : 1024;

                // Both the file length and the size limits are passed on; the stored image is then
                // read back through the observation's file reference.
                eau.SetZoneImage(_VRZoneObservation, vrZoneObservationImageType, filename, fi.Length, 409600, maxx, maxy);

                // mark the image as attached
                if (vrZoneObservationImageType == VRZoneObserationImageType.Field)
                {
                    // The flag is set after SetZoneImage returns, whether or not the path lookup
                    // below finds a reference in the database.
                    if (FieldImageIsAttached != true)
                    {
                        FieldImageIsAttached = true;
                    }
                }
                else if (vrZoneObservationImageType == VRZoneObserationImageType.Zone1_2)
                {
                    if (Zone1ImageIsAttached != true)
                    {
                        Zone1ImageIsAttached = true;
                    }
                }
                else if (vrZoneObservationImageType == VRZoneObserationImageType.Zone3_4)
                {
                    if (Zone2ImageIsAttached != true)
                    {
                        Zone2ImageIsAttached = true;
                    }
                }
                else if (vrZoneObservationImageType == VRZoneObserationImageType.Zone5_6)
                {
                    if (Zone3ImageIsAttached != true)
                    {
                        Zone3ImageIsAttached = true;
                    }
                }
                else if (vrZoneObservationImageType == VRZoneObserationImageType.Zone7_8)
                {
                    if (Zone4ImageIsAttached != true)
                    {
                        Zone4ImageIsAttached = true;
                    }
                }
                else if (vrZoneObservationImageType == VRZoneObserationImageType.Zone9_10)
                {
                    if (Zone5ImageIsAttached != true)
                    {
                        Zone5ImageIsAttached = true;
                    }
                }

                // The reference is read from the observation again rather than built here, so the
                // path shown matches what SetZoneImage linked to the record.
                FileReference fileReference = null;

                if (vrZoneObservationImageType == VRZoneObserationImageType.Field)
                {
                    fileReference = _VRZoneObservation.FieldFileReference;
                }
                else if (vrZoneObservationImageType == VRZoneObserationImageType.Zone1_2)
                {
                    fileReference = _VRZoneObservation.FileReferenceZone1;
                }
                else if (vrZoneObservationImageType == VRZoneObserationImageType.Zone3_4)
                {
                    fileReference = _VRZoneObservation.FileReferenceZone2;
                }
                else if (vrZoneObservationImageType == VRZoneObserationImageType.Zone5_6)
                {
                    fileReference = _VRZoneObservation.FileReferenceZone3;
                }
                else if (vrZoneObservationImageType == VRZoneObserationImageType.Zone7_8)
                {
                    fileReference = _VRZoneObservation.FileReferenceZone4;
                }
                else if (vrZoneObservationImageType == VRZoneObserationImageType.Zone9_10)
                {
                    fileReference = _VRZoneObservation.FileReferenceZone5;
                }
                if (fileReference != null)
                {

                    // A reference not in the database leaves the previous path in place.
                    if (fileReference.ExistsInDatabase == true)
                    {
                        var p = FileReference_Manager.GetLocalFilePath(fileReference);

                        if (vrZoneObservationImageType == VRZoneObserationImageType.Field)
                        {
                            // Changing the path through the property raises PropertyChanged, so a
                            // bound image refreshes.
                            if (this.FieldImagePath != p)
                            {
                                FieldImagePath = p;
                            }
                        }
                        else if (vrZoneObservationImageType == VRZoneObserationImageType.Zone1_2)
                        {
                            if (this.Zone1ImagePath != p)
                            {
                                Zone1ImagePath = p;
                            }
                        }
                        else if (vrZoneObservationImageType == VRZoneObserationImageType.Zone3_4)
                        {
                            if (this.Zone2ImagePath != p)
                            {
                                Zone2ImagePath = p;
                            }
                        }
                        else if (vrZoneObservationImageType == VRZoneObserationImageType.Zone5_6)
                        {
                            if (this.Zone3ImagePath != p)
                            {
                                Zone3ImagePath = p;
                            }
                        }
                        else if (vrZoneObservationImageType == VRZoneObserationImageType.Zone7_8)
                        {
                            if (this.Zone4ImagePath != p)
                            {
                                Zone4ImagePath = p;
                            }
                        }
                        else if (vrZoneObservationImageType == VRZoneObserationImageType.Zone9_10)
                        {
                            if (this.Zone5ImagePath != p)
                            {
                                Zone5ImagePath = p;
                            }
                        }
                    }
                }

            }
            else
            {
                // Reached only when the chosen file is not on disk.
                System.Windows.Forms.MessageBox.Show("Could Not Find File: " + filename);
            }
        }
    }



    // add comment
    private ICommand _addCommentCommand;
    public ICommand AddCommentCommand
    {
        get
        {
            return _addCommentCommand ?? (_addCommentCommand = new DelegateCommand(AddComment, null));
        }
    }
    /// <summary>
    /// The note is saved before it is wrapped, so it exists in the database even if the popup is
    /// then closed without text. It is parented to this observation and attributed to the current
    /// farm contact from navigation state.
    /// </summary>
    private void AddComment()
    {
        var n = new Note(_VRZoneObservation.DBInfo);
        n.FarmContactID = App.NavigationState.FarmContactID;
        n.NoteType = NoteType.VRZoneObservationNote;
        n.ParentRowID = _VRZoneObservation.VRZoneObservationID;
        n.Save();

        // A fresh note has no wrapper yet, so this appends a new one to Comments.
        var note = UpdateOrAddNote(n);

        if (note != null)
        {
            SelectedComment = note;
            // The popup is toggled, not forced open, so if it was already showing this call closes
            // it.
            ToggleShowCommentPopup();
        }
    }

    /// <summary>
    /// Only removes the wrapper from Comments; it neither disposes the wrapper nor deletes the
    /// note.
    /// </summary>
    public void RemoveComment(VRZoneObservationEditor_Note_ViewModel note)
    {
        if (Comments.Contains(note))
        {
            Comments.Remove(note);
        }
    }

    // show comment popup
    private ICommand _ShowCommentPopupCommand;
    public ICommand ShowCommentPopupCommand
    {
        get
        {
            return _ShowCommentPopupCommand ?? (_ShowCommentPopupCommand = new DelegateCommand(ToggleShowCommentPopup, null));
        }
    }
    /// <summary>
    /// Flips the flag; the same method serves the command and AddComment.
    /// </summary>
    private void ToggleShowCommentPopup()
    {
        ShowCommentPopup = !ShowCommentPopup;
    }



    private ICommand _GetGPSLocationCommand;
    public ICommand GetGPSLocationCommand
    {
        get
        {
            return _GetGPSLocationCommand ?? (_GetGPSLocationCommand = new DelegateCommand(GetGPSLocation, null));
        }
    }
    /// <summary>
    /// A null result from the GPS call leaves the observation and the text untouched. Otherwise the
    /// location ID is saved and the shown text is set through the property so that bindings update.
    /// </summary>
    private void GetGPSLocation()
    {
        var gl = DalbeZo.GPS.CRGPS_Windows.getGPSLocation(this._VRZoneObservation.DBInfo);
        if (gl != null)
        {
            _VRZoneObservation.GPSLocationID = gl.GPSLocationID;
            _VRZoneObservation.Save();
            this.GPSLocation = gl.ToShortText();
        }
    }

    /// <summary>
    /// The handler is added only while SubscribedToEvents is false, and base.SubscribeEvents runs
    /// in either case. WeakEventManager keeps the event source from holding this view model alive.
    /// </summary>
    public override void SubscribeEvents()
    {
        if (!SubscribedToEvents)
        {
            WeakEventManager<CREventSource, VRZoneObservation_EventArgs>.AddHandler(App.crNotificationSource, "VRZoneObservation_Event", On_VRZoneObservation_Event);
        }
        base.SubscribeEvents();
    }
    /// <summary>
    /// Removes the handler only when SubscribedToEvents is true, then lets the base class finish.
    /// </summary>
    public override void UnsubscribeEvents()
    {
        if (SubscribedToEvents)
        {
            WeakEventManager<CREventSource, VRZoneObservation_EventArgs>.RemoveHandler(App.crNotificationSource, "VRZoneObservation_Event", On_VRZoneObservation_Event);
        }
        base.UnsubscribeEvents();
    }

    public void On_VRZoneObservation_Event(object Source, VRZoneObservation_EventArgs args)
    {
    }

    #endregion

    #region Close Command

    private ICommand _CloseCommand;
    public ICommand CloseCommand
    {
        get
        {
            return _CloseCommand ?? (_CloseCommand = new DelegateCommand(CloseAction, null));
        }
    }
    /// <summary>
    /// Closes the hosting window through the base class; edits are already saved by the setters and
    /// commands.
    /// </summary>
    private void CloseAction()
    {
        CloseParentWindow();
    }

    #endregion

    /// <summary>
    /// Wrappers are removed from index 0 until the list is empty, and each is disposed after
    /// removal, so listeners see every removal before its wrapper is disposed.
    /// </summary>
    public override void Dispose()
    {
        while (Comments.Count > 0)
        {
            var n = Comments[0];
            Comments.RemoveAt(0);
            n.Dispose();
        }

        base.Dispose();
    }

    /// <summary>
    /// A new command is built on every read; closing the popup only clears the show flag.
    /// </summary>
    public ICommand ResizableImagePopupCloseCommand
    {
        get
        {
            return new DelegateCommand(delegate
            {
                ResizableImagePopupShow = false;
            }, null);
        }
    }

    /// <summary>
    /// Hides the popup while the save dialog is open and shows it again afterwards, whether the
    /// copy succeeded, failed or was cancelled. The file extension comes from the shown image path,
    /// so "a.jpg" gives ".jpg" and the filter "Image (.jpg )|*.jpg". The header text becomes the
    /// default file name.
    /// </summary>
    public ICommand ResizableImagePopupExportCommand
    {
        get
        {
            return new DelegateCommand(delegate
            {
                ResizableImagePopupShow = false;
                var sfd = new Microsoft.Win32.SaveFileDialog();
                sfd.FileName = ResizableImagePopupHeader;
                string Extension = System.IO.Path.GetExtension(ResizableImagePopupImagePath);
                sfd.DefaultExt = Extension;
                sfd.OverwritePrompt = true;
                sfd.Filter = "Image (" + Extension + " )|*" + Extension;
                if (sfd.ShowDialog() == true)
                {
                    try
                    {
                        // true allows overwriting; the dialog has already asked the user to
                        // confirm that.
                        System.IO.File.Copy(ResizableImagePopupImagePath, sfd.FileName, true);
                    }
                    catch (Exception ex)
                    {
                        System.Windows.MessageBox.Show("Unable to copy file due to error: " + ex.Message);
                    }
                }

                ResizableImagePopupShow = true;
            }, null);
        }
    }

    /// <summary>
    /// These three setters raise PropertyChanged on every assignment, even when the value is
    /// unchanged, so reopening with the same image still notifies the view.
    /// </summary>
    private bool resizableImagePopupShow;        
    public bool ResizableImagePopupShow
    {
        get
        {
            return resizableImagePopupShow;
        }
        set
        {
            resizableImagePopupShow = value;
            RaisePropertyChanged("ResizableImagePopupShow");
        }
    }
    private string resizableImagePopupHeader = string.Empty;
    public string ResizableImagePopupHeader
    {
        get
        {
            return resizableImagePopupHeader;
        }
        set
        {
            resizableImagePopupHeader = value;
            RaisePropertyChanged("ResizableImagePopupHeader");
        }
    }
    private string resizableImagePopupImagePath = string.Empty;
    public string ResizableImagePopupImagePath
    {
        get
        {
            return resizableImagePopupImagePath;
        }
        set
        {
            resizableImagePopupImagePath = value;
            RaisePropertyChanged("ResizableImagePopupImagePath");
        }
    }
}
