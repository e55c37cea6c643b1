/*
 * Builds the read-only display of one weed observation: summary strings and flags, plus child row
 * view models for crop varieties with their stages, weeds, insects, diseases, crop health entries
 * and notes with attachments. SetWeedObservation loads everything through the database managers.
 * After that, the change handlers that SubscribeEvents attaches to App.crNotificationSource patch
 * single rows in place rather than reloading whole lists. Each list is rebuilt by removing and
 * disposing its old rows first, and Dispose does the same for all six lists. Note attachments are
 * shown through a toggled image popup.
 */
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsWPF;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using CropRecordsClientDB.EventArguments;

namespace DalbeZo.Views.Observations.WeedObservationEditorWPF;

[SRDITransient]
public class WeedObservationViewOnly_ViewModel : ViewModelBase
{
    /// <summary>
    /// Only the insect detail handler uses it, and only to log exceptions it catches.
    /// </summary>
    private ILogger<WeedObservationViewOnly_ViewModel> _logger;

    /// <summary>
    /// Every string field starts empty and every list is created here, so bindings and the Get
    /// methods never meet a null collection before an observation is set.
    /// </summary>
    public WeedObservationViewOnly_ViewModel(ILogger<WeedObservationViewOnly_ViewModel> logger)
    {
        _logger = logger;
        _ObservationDate = "";
        _ReportType = "";
        _WeedRating = "";
        _VolunteerRating = "";
        _Notes = "";
        _MapPath = "";
        _CreatedBy = "";
        _JobStatus = "";
        _ImagePath = "";

        CropStages = new BindingList<WeedObservationViewOnly_CropAndStage_ViewModel>();
        Weeds = new BindingList<WeedObservationViewOnly_Weed_ViewModel>();
        CropHealths = new BindingList<WeedObservationViewOnly_CropHealth_ViewModel>();
        Diseases = new BindingList<WeedObservationViewOnly_Disease_ViewModel>();
        Insects = new BindingList<WeedObservationViewOnly_Insect_ViewModel>();
        Comments = new BindingList<WeedObservationViewOnly_Note_ViewModel>();
        cropPlantingID = System.Guid.Empty;
    }


    /// <summary>
    /// Null until SetWeedObservation is called. GetWeedObservationInfo, GetCropPlantingVarieties
    /// and the change handlers do nothing while it is null. The other list loaders are called only
    /// when it is set.
    /// </summary>
    WeedObservation _WeedObservation;

    /// <summary>
    /// This and the plain properties that follow raise PropertyChanged on every assignment, even
    /// when the value is the same.
    /// </summary>
    public string ObservationDate { get { return _ObservationDate; } set { _ObservationDate = value; RaisePropertyChanged(nameof(ObservationDate)); } }
    string _ObservationDate;

    public string ReportType { get { return _ReportType; } set { _ReportType = value; RaisePropertyChanged(nameof(ReportType)); } }
    string _ReportType;

    public string WeedRating { get { return _WeedRating; } set { _WeedRating = value; RaisePropertyChanged(nameof(WeedRating)); } }
    string _WeedRating;

    public string VolunteerRating { get { return _VolunteerRating; } set { _VolunteerRating = value; RaisePropertyChanged(nameof(VolunteerRating)); } }
    string _VolunteerRating;

    public string Notes { get { return _Notes; } set { _Notes = value; RaisePropertyChanged(nameof(Notes)); } }
    string _Notes;

    public string MapPath { get { return _MapPath; } set { _MapPath = value; RaisePropertyChanged(nameof(MapPath)); } }
    string _MapPath;

    public bool MapIsAttached { get { return _MapIsAttached; } set { _MapIsAttached = value; RaisePropertyChanged(nameof(MapIsAttached)); } }
    bool _MapIsAttached;

    public string CreatedBy { get { return _CreatedBy; } set { _CreatedBy = value; RaisePropertyChanged(nameof(CreatedBy)); } }
    string _CreatedBy;

    public bool CropPlantingDeleted { get { return _CropPlantingDeleted; } set { _CropPlantingDeleted = value; RaisePropertyChanged(nameof(CropPlantingDeleted)); } }
    bool _CropPlantingDeleted;

    public bool OnJob { get { return _OnJob; } set { _OnJob = value; RaisePropertyChanged(nameof(OnJob)); } }
    bool _OnJob;

    public string JobStatus { get { return _JobStatus; } set { _JobStatus = value; RaisePropertyChanged(nameof(JobStatus)); } }
    string _JobStatus;

    /// <summary>
    /// Unlike the properties above, ImagePath and ShowImagePopup go through SetProperty.
    /// </summary>
    public string ImagePath
    {
        get { return _ImagePath; }
        set { SetProperty(ref _ImagePath, value, () => ImagePath); }
    }
    string _ImagePath;

    public bool ShowImagePopup
    {
        get { return _ShowImagePopup; }
        set { SetProperty(ref _ShowImagePopup, value, () => ShowImagePopup); }
    }
    bool _ShowImagePopup;

    /// <summary>
    /// ID of the crop planting whose varieties are currently in CropStages. GetWeedObservationInfo
    /// compares against it to decide whether that list must be rebuilt.
    /// </summary>
    System.Guid cropPlantingID;
    public BindingList<WeedObservationViewOnly_CropAndStage_ViewModel> CropStages { get; set; }

    public BindingList<WeedObservationViewOnly_Weed_ViewModel> Weeds { get; set; }
    public BindingList<WeedObservationViewOnly_CropHealth_ViewModel> CropHealths { get; set; }
    public BindingList<WeedObservationViewOnly_Disease_ViewModel> Diseases { get; set; }
    public BindingList<WeedObservationViewOnly_Insect_ViewModel> Insects { get; set; }
    public BindingList<WeedObservationViewOnly_Note_ViewModel> Comments { get; set; }


    /// <summary>
    /// When the observation is null, the summary fields are left as they were and no list is
    /// reloaded, so every list keeps what it held before.
    /// </summary>
    public void SetWeedObservation(CropRecordsApp app, WeedObservation weedObservation)
    {
        App = app;
        _WeedObservation = weedObservation;
        GetWeedObservationInfo();
        if (_WeedObservation != null)
        {
            GetWeeds();
            GetInsects();
            GetDiseases();
            GetCropHealths();
            GetNotes();
        }
    }
    /// <summary>
    /// Recomputes the summary fields. It runs when an observation is set and again whenever the
    /// observation itself changes.
    /// </summary>
    public void GetWeedObservationInfo()
    {
        if (_WeedObservation != null)
        {
            var y = _WeedObservation.CropPlanting;
            // True when the crop planting record is missing from the database or is flagged
            // deleted.
            this.CropPlantingDeleted = !y.ExistsInDatabase || y.Deleted;
            var z = y.Farm;

            // The work order is looked up by the observation's field operation ID. If none exists,
            // JobStatus reads "Not on job". Otherwise it reads "Completed" when either completion
            // flag is set and "Open" when neither is.
            FieldWorkOrder job = new FieldWorkOrder(App.NavigationState.dbinfo, _WeedObservation.FieldOperationID);
            this.OnJob = job.ExistsInDatabase;
            if (this.OnJob)
            {
                this.JobStatus = (job.Completed || job.CompletedWithChanges) ? "Completed" : "Open";
            }
            else
            {
                this.JobStatus = "Not on job";
            }
            this.CreatedBy = _WeedObservation.FarmContact.Contact.FullName;
            // The stored date is converted to the local time of the planting's farm, then shown as
            // an abbreviated month, the day without a leading zero and a four-digit year.
            this.ObservationDate = _WeedObservation.ObservationDate.ToFarmLocalTime(z).ToString("MMM d, yyyy");

            this.WeedRating = this._WeedObservation.Severity;
            this.ReportType = this._WeedObservation.ObservationType;
            this.VolunteerRating = this._WeedObservation.FieldVolunteerRating;
            this.Notes = this._WeedObservation.Notes;

            this.MapIsAttached = WeedObservation_Manager.MapIsAttached(_WeedObservation);

            // MapPath changes only when the map file reference exists in the database. Otherwise
            // it keeps its previous value, which is empty for a new view model.
            FileReference fr = _WeedObservation.FieldMapFileReference;
            if (fr.ExistsInDatabase)
            {
                var path = FileReference_Manager.GetLocalFilePath(fr);
                MapPath = path;
            }

            // Varieties are rebuilt only when the observation points at a different crop planting
            // than last time. A reload of the same observation keeps the existing stage rows,
            // which the crop stage handler keeps current.
            if (this.cropPlantingID != y.CropPlantingID)
            {
                this.GetCropPlantingVarieties();
                // The cached ID is updated only after the rebuild has finished.
                this.cropPlantingID = y.CropPlantingID;
            }
        }
    }

    /// <summary>
    /// Produces one row per variety of the observation's crop planting, each paired with its stage
    /// record if there is one.
    /// </summary>
    public void GetCropPlantingVarieties()
    {
        if (_WeedObservation != null)
        {
            // Both lists are read before the old rows are cleared.
            List<CropPlantingVariety> cropplantingvarieties = CropPlantingManager.Varieties(_WeedObservation.CropPlanting);
            List<WeedObservationCropStage> cropstages = WeedObservation_Manager.WeedObservationCropStages(_WeedObservation);

            // Each old row is taken out of the list before it is disposed, so the bound list never
            // holds a disposed row. The same order is used by every rebuild below and by Dispose.
            while (CropStages.Count > 0)
            {
                var t = CropStages[0];
                CropStages.RemoveAt(0);
                t.Dispose();
            }

            foreach (CropPlantingVariety cropplantingvariety in cropplantingvarieties)
            {
                WeedObservationViewOnly_CropAndStage_ViewModel sivm = new WeedObservationViewOnly_CropAndStage_ViewModel(App);
                WeedObservationCropStage cropstage = null;
                // When several stages share the variety, the first in the manager's order is used.
                // When none matches, the row gets a null stage.
                if (cropstages.Any(t => t.CropPlantingVarietyID == cropplantingvariety.CropPlantingVarietyID))
                {
                    cropstage = cropstages.First(t => t.CropPlantingVarietyID == cropplantingvariety.CropPlantingVarietyID);

                }
                sivm.SetCropPlantingVarietyAndCropStage(cropplantingvariety, cropstage);
                this.CropStages.Add(sivm);
            }
        }
    }

    /// <summary>
    /// Rebuilds the weed rows from the manager's details for the current observation. It relies on
    /// the caller to ensure the observation is set.
    /// </summary>
    public void GetWeeds()
    {
        while (Weeds.Count > 0)
        {
            var t = Weeds[0];
            Weeds.RemoveAt(0);
            t.Dispose();
        }

        foreach (WeedObservationDetail x in WeedObservation_Manager.WeedObservationDetails(this._WeedObservation))
        {
            var weedvm = new WeedObservationViewOnly_Weed_ViewModel(App);
            weedvm.SetWeedObservationDetail(x);
            this.Weeds.Add(weedvm);
        }
    }
    /// <summary>
    /// Rebuilds the crop health rows the same way GetWeeds rebuilds the weed rows.
    /// </summary>
    public void GetCropHealths()
    {
        while (CropHealths.Count > 0)
        {
            var t = CropHealths[0];
            CropHealths.RemoveAt(0);
            t.Dispose();
        }


        foreach (CropHealthObservationDetail x in WeedObservation_Manager.CropHealthObservationDetails(this._WeedObservation))
        {
            var newdetail = new WeedObservationViewOnly_CropHealth_ViewModel(App);
            newdetail.SetCropHealthObservationDetail(x);
            this.CropHealths.Add(newdetail);
        }
    }

    /// <summary>
    /// Rebuilds the insect rows with the same remove, dispose and reload pattern.
    /// </summary>
    public void GetInsects()
    {
        while (Insects.Count > 0)
        {
            var t = Insects[0];
            Insects.RemoveAt(0);
            t.Dispose();
        }


        foreach (InsectObservationDetail x in WeedObservation_Manager.InsectObservationDetails(this._WeedObservation))
        {
            var newdetail = new WeedObservationViewOnly_Insect_ViewModel(App);
            newdetail.SetInsectObservationDetail(x);
            this.Insects.Add(newdetail);
        }

    }

    /// <summary>
    /// Rebuilds the disease rows with the same remove, dispose and reload pattern.
    /// </summary>
    public void GetDiseases()
    {
        while (Diseases.Count > 0)
        {
            var t = Diseases[0];
            Diseases.RemoveAt(0);
            t.Dispose();
        }


        foreach (DiseaseObservationDetail x in WeedObservation_Manager.DiseaseObservationDetails(this._WeedObservation))
        {
            var newdetail = new WeedObservationViewOnly_Disease_ViewModel(App);
            newdetail.SetDiseaseObservationDetail(x);
            this.Diseases.Add(newdetail);
        }


    }

    /// <summary>
    /// Notes are added in the reverse of the order the manager returns them.
    /// </summary>
    public void GetNotes()
    {
        List<Note> notes = WeedObservation_Manager.Notes(this._WeedObservation);
        notes.Reverse();



        foreach (var x in notes)
        {
            var noteitem = new WeedObservationViewOnly_Note_ViewModel(App);

            noteitem.SetNote(x);
            var notefileresources = Note_Manager.Attachments(x);
            foreach (var fileresource in notefileresources)
            {
                // An attachment with no stored path gets one from its file reference when that
                // reference exists in the database.
                if (fileresource.FilePath == "")
                {
                    FileReference fr = new FileReference(_WeedObservation.DBInfo, fileresource.FileReferenceID);
                    if (fr.ExistsInDatabase)
                    {
                        fileresource.FilePath = FileReference_Manager.GetLocalFilePath(fr);
                    }
                }

                // An attachment that still has no path is left off the note.
                if (fileresource.FilePath != "")
                {
                    var NoteFile_ViewModel = new WeedObservationViewOnly_NoteFile_ViewModel();
                    NoteFile_ViewModel.FileName = fileresource.FileName;
                    NoteFile_ViewModel.FilePath = fileresource.FilePath;
                    noteitem.NoteAttachments.Add(NoteFile_ViewModel);
                }

            }

            this.Comments.Add(noteitem);
        }

    }

    /// <summary>
    /// Handlers are attached through WeakEventManager, which holds this view model only weakly.
    /// They are attached only while SubscribedToEvents is false, but base.SubscribeEvents is called
    /// either way.
    /// </summary>
    public override void SubscribeEvents()
    {
        if (SubscribedToEvents == false)
        {
            WeakEventManager<CREventSource, WeedObservation_EventArgs>.AddHandler(App.crNotificationSource, "WeedObservation_Event", On_WeedObservation_Event);
            WeakEventManager<CREventSource, WeedObservationDetail_EventArgs>.AddHandler(App.crNotificationSource, "WeedObservationDetail_Event", On_WeedObservationDetail_Event);
            WeakEventManager<CREventSource, InsectObservationDetail_EventArgs>.AddHandler(App.crNotificationSource, "InsectObservationDetail_Event", On_InsectObservationDetail_Event);
            WeakEventManager<CREventSource, CropHealthObservationDetail_EventArgs>.AddHandler(App.crNotificationSource, "CropHealthObservationDetail_Event", On_CropHealthObservationDetail_Event);
            WeakEventManager<CREventSource, DiseaseObservationDetail_EventArgs>.AddHandler(App.crNotificationSource, "DiseaseObservationDetail_Event", On_DiseaseObservationDetail_Event);
            WeakEventManager<CREventSource, WeedObservationCropStage_EventArgs>.AddHandler(App.crNotificationSource, "WeedObservationCropStage_Event", On_WeedObservationCropStage_Event);

            WeakEventManager<CREventSource, Note_EventArgs>.AddHandler(App.crNotificationSource, "Note_Event", On_Note_Event);
            WeakEventManager<CREventSource, NoteFile_EventArgs>.AddHandler(App.crNotificationSource, "NoteFile_Event", On_NoteFile_Event);



        }
        base.SubscribeEvents();
    }

    /// <summary>
    /// Detaches the same eight handlers, only while SubscribedToEvents is true.
    /// base.UnsubscribeEvents is called either way.
    /// </summary>
    public override void UnsubscribeEvents()
    {
        if (SubscribedToEvents == true)
        {
            WeakEventManager<CREventSource, WeedObservation_EventArgs>.RemoveHandler(App.crNotificationSource, "WeedObservation_Event", On_WeedObservation_Event);
            WeakEventManager<CREventSource, WeedObservationDetail_EventArgs>.RemoveHandler(App.crNotificationSource, "WeedObservationDetail_Event", On_WeedObservationDetail_Event);
            WeakEventManager<CREventSource, InsectObservationDetail_EventArgs>.RemoveHandler(App.crNotificationSource, "InsectObservationDetail_Event", On_InsectObservationDetail_Event);
            WeakEventManager<CREventSource, CropHealthObservationDetail_EventArgs>.RemoveHandler(App.crNotificationSource, "CropHealthObservationDetail_Event", On_CropHealthObservationDetail_Event);
            WeakEventManager<CREventSource, DiseaseObservationDetail_EventArgs>.RemoveHandler(App.crNotificationSource, "DiseaseObservationDetail_Event", On_DiseaseObservationDetail_Event);
            WeakEventManager<CREventSource, WeedObservationCropStage_EventArgs>.RemoveHandler(App.crNotificationSource, "WeedObservationCropStage_Event", On_WeedObservationCropStage_Event);
            WeakEventManager<CREventSource, Note_EventArgs>.RemoveHandler(App.crNotificationSource, "Note_Event", On_Note_Event);
            WeakEventManager<CREventSource, NoteFile_EventArgs>.RemoveHandler(App.crNotificationSource, "NoteFile_Event", On_NoteFile_Event);

        }
        base.UnsubscribeEvents();
    }

    /// <summary>
    /// Only events for this observation count. The observation is reloaded from the database and
    /// the summary refreshed, which rebuilds the crop stage rows only if its crop planting changed.
    /// </summary>
    public void On_WeedObservation_Event(object? Source, WeedObservation_EventArgs args)
    {
        if (_WeedObservation != null)
        {
            if (args.WeedObservationID == _WeedObservation.WeedObservationID)
            {
                this._WeedObservation.Reload();
                this.GetWeedObservationInfo();
             }
        }

    }

    /// <summary>
    /// Rows are matched by detail ID. Destroy removes and disposes a match, and Update and Create
    /// reload it. Any other verb leaves the match alone but still counts as found. With no match,
    /// the detail is read from the database and added as a new row if it exists. So a Create for an
    /// unseen detail appends one row, while a Destroy for a detail already gone adds nothing.
    /// </summary>
    public void On_WeedObservationDetail_Event(object? Source, WeedObservationDetail_EventArgs args)
    {

        if (_WeedObservation != null)
        {
            if (args.WeedObservationID == _WeedObservation.WeedObservationID)
            {
                bool started = false;

                // ToList takes a snapshot, so removing from Weeds inside the loop doesn't disturb
                // the enumeration.
                var items = Weeds.Where(t => t.WeedObservationDetailID == args.WeedObservationDetailID).ToList();
                if (items != null)
                {
                    foreach (var x in items)
                    {
                        if (args.EventTypeVerb == CREventTypeVerb.Destroy)
                        {
                            Weeds.Remove(x);
                            x.Dispose();

                        }
                        else if (args.EventTypeVerb == CREventTypeVerb.Update)
                        {
                            x.Reload();
                        }
                        else if (args.EventTypeVerb == CREventTypeVerb.Create)
                        {
                            x.Reload();
                        }
                        started = true;
                    }
                }

                if (!started)
                {
                    // Reached for any verb whenever no existing row matched.
                    WeedObservationDetail detail = new WeedObservationDetail(_WeedObservation.DBInfo, args.WeedObservationDetailID);
                    if (detail.ExistsInDatabase)
                    {
                        var weedvm = new WeedObservationViewOnly_Weed_ViewModel(App);
                        weedvm.SetWeedObservationDetail(detail);
                        this.Weeds.Add(weedvm);
                    }

                }
            }
        }



    }

    public void On_InsectObservationDetail_Event(object? Source, InsectObservationDetail_EventArgs args)
    {
        // Uses the same matching and fallback as the weed detail handler. Any exception is caught
        // and logged instead of escaping to the event source.
        try
        {
            bool started = false;

            if (_WeedObservation != null)
            {
                if (args.WeedObservationID == _WeedObservation.WeedObservationID)
                {
                    var items = Insects.Where(t => t.InsectObservationDetailID == args.InsectObservationDetailID).ToList();
                    if (items != null)
                    {
                        foreach (var x in items)
                        {
                            if (args.EventTypeVerb == CREventTypeVerb.Destroy)
                            {
                                Insects.Remove(x);
                                x.Dispose();

                            }
                            else if (args.EventTypeVerb == CREventTypeVerb.Update)
                            {
                                x.Reload();
                            }
                            else if (args.EventTypeVerb == CREventTypeVerb.Create)
                            {
                                x.Reload();
                            }
                            started = true;
                        }
                    }

                    if (!started)
                    {
                        InsectObservationDetail detail = new InsectObservationDetail(_WeedObservation.DBInfo, args.InsectObservationDetailID);
                        if (detail.ExistsInDatabase)
                        {
                            var itemvm = new WeedObservationViewOnly_Insect_ViewModel(App);
                            itemvm.SetInsectObservationDetail(detail);
                            this.Insects.Add(itemvm);
                        }

                    }
                }
            }
        }
        catch (Exception ex)
        {
            _logger?.LogError(ex.ToString());
        }

    }
    /// <summary>
    /// Uses the same matching and fallback as the weed detail handler, applied to the crop health
    /// rows.
    /// </summary>
    public void On_CropHealthObservationDetail_Event(object? Source, CropHealthObservationDetail_EventArgs args)
    {
        if (_WeedObservation != null)
        {
            if (args.WeedObservationID == _WeedObservation.WeedObservationID)
            {

                bool started = false;

                var items = CropHealths.Where(t => t.CropHealthObservationDetailID == args.CropHealthObservationDetailID).ToList();
                if (items != null)
                {
                    foreach (var x in items)
                    {
                        if (args.EventTypeVerb == CREventTypeVerb.Destroy)
                        {
                            CropHealths.Remove(x);
                            x.Dispose();

                        }
                        else if (args.EventTypeVerb == CREventTypeVerb.Update)
                        {
                            x.Reload();
                        }
                        else if (args.EventTypeVerb == CREventTypeVerb.Create)
                        {
                            x.Reload();
                        }
                        started = true;
                    }
                }

                if (!started)
                {
                    CropHealthObservationDetail detail = new CropHealthObservationDetail(_WeedObservation.DBInfo, args.CropHealthObservationDetailID);
                    if (detail.ExistsInDatabase)
                    {
                        var itemvm = new WeedObservationViewOnly_CropHealth_ViewModel(App);
                        itemvm.SetCropHealthObservationDetail(detail);
                        this.CropHealths.Add(itemvm);
                    }

                }
            }
        }

    }

    /// <summary>
    /// Uses the same matching and fallback as the weed detail handler, applied to the disease rows.
    /// </summary>
    public void On_DiseaseObservationDetail_Event(object? Source, DiseaseObservationDetail_EventArgs args)
    {
        if (_WeedObservation != null)
        {
            if (args.WeedObservationID == _WeedObservation.WeedObservationID)
            {
                bool started = false;

                var items = Diseases.Where(t => t.DiseaseObservationDetailID == args.DiseaseObservationDetailID).ToList();
                if (items != null)
                {
                    foreach (var x in items)
                    {
                        if (args.EventTypeVerb == CREventTypeVerb.Destroy)
                        {
                            Diseases.Remove(x);
                            x.Dispose();

                        }
                        else if (args.EventTypeVerb == CREventTypeVerb.Update)
                        {
                            x.Reload();
                        }
                        else if (args.EventTypeVerb == CREventTypeVerb.Create)
                        {
                            x.Reload();
                        }
                        started = true;
                    }
                }

                if (!started)
                {
                    DiseaseObservationDetail detail = new DiseaseObservationDetail(_WeedObservation.DBInfo, args.DiseaseObservationDetailID);
                    if (detail.ExistsInDatabase)
                    {
                        var itemvm = new WeedObservationViewOnly_Disease_ViewModel(App);
                        itemvm.SetDiseaseObservationDetail(detail);
                        this.Diseases.Add(itemvm);
                    }

                }

            }
        }
    }

    /// <summary>
    /// Rows are matched by crop stage ID, and matches are handled as in the other handlers. Without
    /// a match, a new row is built from the event's variety. It is paired with the stage only if
    /// that stage exists, and nothing is added when the variety itself isn't found.
    /// </summary>
    public void On_WeedObservationCropStage_Event(object? Source, WeedObservationCropStage_EventArgs args)
    {
        if (_WeedObservation != null)
        {
            if (args.WeedObservationID == _WeedObservation.WeedObservationID)
            {
                bool started = false;
                var items = CropStages.Where(t => t.WeedObservationCropStageID == args.WeedObservationCropStageID).ToList();
                if (items != null)
                {
                    foreach (var x in items)
                    {
                        if (args.EventTypeVerb == CREventTypeVerb.Destroy)
                        {
                            CropStages.Remove(x);
                            x.Dispose();

                        }
                        else if (args.EventTypeVerb == CREventTypeVerb.Update)
                        {
                            x.Reload();
                        }
                        else if (args.EventTypeVerb == CREventTypeVerb.Create)
                        {
                            x.Reload();
                        }
                        started = true;
                    }
                }

                if (!started)
                {
                    WeedObservationCropStage cropstage = new WeedObservationCropStage(_WeedObservation.DBInfo, args.WeedObservationCropStageID);
                    CropPlantingVariety cropplantingvariety = new CropPlantingVariety(_WeedObservation.DBInfo, args.CropPlantingVarietyID);
                    if (!cropstage.ExistsInDatabase)
                    {
                        cropstage = null;
                    }
                    if (cropplantingvariety.ExistsInDatabase)
                    {
                        WeedObservationViewOnly_CropAndStage_ViewModel s = new WeedObservationViewOnly_CropAndStage_ViewModel(App);
                        s.SetCropPlantingVarietyAndCropStage(cropplantingvariety, cropstage);
                        this.CropStages.Add(s);

                    }

                }
            }

        }



    }


    public void On_Note_Event(object? Source, Note_EventArgs args)
    {
    }

    public void On_NoteFile_Event(object? Source, NoteFile_EventArgs args)
    {
    }


    public ICommand ShowImagePopupCommand
    {
        get
        {
            return _ShowImagePopupCommand
                 ?? (_ShowImagePopupCommand = new DelegateCommand(ToggleShowImagePopup));
        }
    }

    ICommand _ShowImagePopupCommand;
    /// <summary>
    /// Action of ShowImagePopupCommand: it flips the popup without changing ImagePath, which lets
    /// the popup be closed.
    /// </summary>
    void ToggleShowImagePopup()
    {
        this.ShowImagePopup = !this.ShowImagePopup;
    }

    /// <summary>
    /// An empty path does nothing. Otherwise the path is set before the popup flips, so a second
    /// call with a path closes the popup that the first call opened.
    /// </summary>
    void ToggleShowImagePopup(string imagepath)
    {
        if (imagepath != "")
        {
            this.ImagePath = imagepath;
            this.ShowImagePopup = !this.ShowImagePopup;
        }

    }


    public void ViewNoteFile(WeedObservationViewOnly_NoteFile_ViewModel notefile)
    {
        ToggleShowImagePopup(notefile.FilePath);
    }
    RelayCommand<WeedObservationViewOnly_NoteFile_ViewModel> viewNoteFileCommand;
    /// <summary>
    /// Created on first read. The async lambda awaits ViewNoteFileAction, which calls ViewNoteFile
    /// synchronously.
    /// </summary>
    public RelayCommand<WeedObservationViewOnly_NoteFile_ViewModel> ViewNoteFileCommand
    {
        get
        {
            return viewNoteFileCommand
                 ?? (viewNoteFileCommand = new RelayCommand<WeedObservationViewOnly_NoteFile_ViewModel>(
                     async (notefile) =>
                     {
                         await ViewNoteFileAction(notefile);
                     }
                     ));
        }
    }

    async Task ViewNoteFileAction(WeedObservationViewOnly_NoteFile_ViewModel notefile)
    {
        ViewNoteFile(notefile);
    }

    /// <summary>
    /// Each of the six lists is emptied and its rows disposed, in the same remove-then-dispose
    /// order. Any exception ends this clean-up and is discarded, so base.Dispose still runs.
    /// </summary>
    public override void Dispose()
    {
        try
        {
            while (CropStages.Count > 0)
            {
                var t = CropStages[0];
                CropStages.RemoveAt(0);
                t.Dispose();
            }

            while (Weeds.Count > 0)
            {
                var t = Weeds[0];
                Weeds.RemoveAt(0);
                t.Dispose();
            }

            while (CropHealths.Count > 0)
            {
                var t = CropHealths[0];
                CropHealths.RemoveAt(0);
                t.Dispose();
            }

            while (Diseases.Count > 0)
            {
                var t = Diseases[0];
                Diseases.RemoveAt(0);
                t.Dispose();
            }

            while (Insects.Count > 0)
            {
                var t = Insects[0];
                Insects.RemoveAt(0);
                t.Dispose();
            }

            while (Comments.Count > 0)
            {
                var t = Comments[0];
                Comments.RemoveAt(0);
                t.Dispose();
            }
        }
        catch
        {

        }

        base.Dispose();
    }
}
