using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using CropRecordsWPF.Helper;
namespace DalbeZo.Views.Notes;

/// <summary>
/// The farm's notes, shown in the notes viewer: SetFarm, then SetNotes fills the list. New notes
/// are farm notes of this farm, for all farm users or for the user's company only.
/// </summary>
[SRDITransient]
public class FarmNotesViewer_View_ViewModel : ViewModelBase
{
    readonly NoteEditor_View_Tab_Navigator _noteEditorView_TabNavigator;
    readonly IServiceProvider _serviceProvider;
    ClientDeviceUser clientDeviceUser;
    Farm_Desktop _farm;

    public FarmNotesViewer_View_ViewModel(NoteEditor_View_Tab_Navigator noteEditorViewTabNavigator, IServiceProvider serviceProvider)
    {
        _noteEditorView_TabNavigator = noteEditorViewTabNavigator;
        _serviceProvider = serviceProvider;
    }

    public override Type WPFViewType()
    {
        // This viewer reuses the field notes view, and its rows are the field viewer's row view
        // models.
        return typeof(FieldNotesViewer_View);
    }

    public BindingList<FieldNotesViewer_Note_View_ViewModel> Notes { get; set; } = new BindingList<FieldNotesViewer_Note_View_ViewModel>();

    public string AddForAllFarmUsersButtonText { get; private set; } = "";
    public string AddForCompanyOnlyButtonText { get; private set; } = "";

    bool _showAddNewNotePopup;
    public bool ShowAddNewNotePopup
    {
        get { return _showAddNewNotePopup; }
        set { _showAddNewNotePopup = value; RaisePropertyChanged("ShowAddNewNotePopup"); }
    }

    /// <summary>
    /// Must run before SetNotes and AddNote, which use _farm without a null check;
    /// clientDeviceUser.Contact.Company must be set, for the button text names it.
    /// </summary>
    public void SetFarm(CropRecordsApp app, ClientDeviceUser clientDeviceUser, Farm_Desktop farm)
    {
        App = app;
        this.clientDeviceUser = clientDeviceUser;
        _farm = farm;
        HeaderText = "Farm Notes " + farm.FarmName;
        AddForAllFarmUsersButtonText = "Add Note For All Farm Users";
        AddForCompanyOnlyButtonText = "Add Note For " + clientDeviceUser.Contact.Company.CompanyName + " Only";
        RaisePropertyChanged("AddForAllFarmUsersButtonText");
        RaisePropertyChanged("AddForCompanyOnlyButtonText");
    }

    public void SetNotes()
    {
        // Clearing first means a second call refreshes the rows instead of duplicating them.
        ViewModelBase_Manager.ClearBindingList(Notes);
        foreach (Note note in _farm.FarmNotes())
        {
            AddNoteRow(note);
        }
    }

    void AddNoteRow(Note note)
    {
        // A new row view model for each note; GetRequiredService throws if the type is not
        // registered.
        var noteViewModel = _serviceProvider.GetRequiredService<FieldNotesViewer_Note_View_ViewModel>();
        noteViewModel.SetNote(App, clientDeviceUser, note);
        noteViewModel.TabbedView = TabbedView;
        Notes.Add(noteViewModel);
    }

    /// <summary>
    /// The add button only toggles the popup; the popup's two buttons do the adding.
    /// </summary>
    public ICommand AddNoteCommand => new DelegateCommand(() => { ShowAddNewNotePopup = !ShowAddNewNotePopup; });

    public ICommand AddNoteForAllFarmUsersCommand => new DelegateCommand(() => AddNote(false));

    public ICommand AddNoteForThisCompanyOnlyCommand => new DelegateCommand(() => AddNote(true));

    void AddNote(bool companyOnly)
    {
        ShowAddNewNotePopup = false;
        FarmContact farmContact = Farm_Manager.GetFarmContact(_farm, clientDeviceUser.Contact);
        // A user with no saved farm contact on this farm cannot add a note; the command then does
        // nothing.
        if (farmContact == null || !farmContact.ExistsInDatabase) return;

        Note note = new Note(_farm.DBInfo);
        note.NoteType = CropRecordsPCL.Models.NoteType.FarmNote;
        note.ParentRowID = _farm.FarmID;
        note.FarmContactID = farmContact.FarmContactID;
        // Without a CompanyID the note is for all farm users; with one, only for that company.
        if (companyOnly) note.CompanyID = farmContact.Contact.CompanyID;
        // Saved before the editor opens, so the editor gets a stored note.
        note.Save();
        _noteEditorView_TabNavigator.ShowNoteEditor_Screen(TabbedView, note);
    }

    public override void RefreshChildTabbedViews()
    {
        // Rows keep their own TabbedView reference, so the current one is handed down.
        foreach (FieldNotesViewer_Note_View_ViewModel viewModel in Notes)
        {
            viewModel.TabbedView = this.TabbedView;
        }
        base.RefreshChildTabbedViews();
    }

    public override void SubscribeEvents()
    {
        // The flag keeps a second call from adding the handlers twice.
        if (!SubscribedToEvents)
        {
            // Weak handlers keep the notification source from holding this view model alive.
            WeakEventManager<CREventSource, Note_EventArgs>.AddHandler(App.crNotificationSource, "Note_Event", On_Note_Event);
            WeakEventManager<CREventSource, UserNote_EventArgs>.AddHandler(App.crNotificationSource, "UserNote_Event", On_UserNote_Event);
        }
        base.SubscribeEvents();
    }

    public override void UnsubscribeEvents()
    {
        if (SubscribedToEvents)
        {
            WeakEventManager<CREventSource, Note_EventArgs>.RemoveHandler(App.crNotificationSource, "Note_Event", On_Note_Event);
            WeakEventManager<CREventSource, UserNote_EventArgs>.RemoveHandler(App.crNotificationSource, "UserNote_Event", On_UserNote_Event);
        }
        base.UnsubscribeEvents();
    }

    /// <summary>
    /// The current user's read or unread change refreshes the note's row, so its bold style follows.
    /// </summary>
    public void On_UserNote_Event(object? Source, UserNote_EventArgs args)
    {
        // Only the current user's read or unread changes matter to this list.
        if (args.UserID == clientDeviceUser.UserID)
        {
            ViewModelBase_Manager.RefreshMatchingItems<FieldNotesViewer_Note_View_ViewModel>(Notes, args.NoteID);
        }
    }

    public void On_Note_Event(object? Source, Note_EventArgs args)
    {
        // Only farm notes of this farm apply; events arriving before SetFarm are ignored.
        if (_farm == null || args.NoteType != (int)CropRecordsPCL.Models.NoteType.FarmNote || args.ParentRowID != _farm.FarmID) return;
        if (args.EventTypeVerb == CREventTypeVerb.Create)
        {
            AddNoteRow(new Note(_farm.DBInfo, args.NoteID));
            // The new row is appended, then the list is sorted again so it lands in order.
            BindingListHelper.Sort(Notes);
        }
        else if (args.EventTypeVerb == CREventTypeVerb.Update)
        {
            ViewModelBase_Manager.RefreshMatchingItems(Notes, args.NoteID);
        }
        else if (args.EventTypeVerb == CREventTypeVerb.Destroy)
        {
            ViewModelBase_Manager.RemoveMatchingItems(Notes, args.NoteID);
        }
    }

    public override void Dispose()
    {
        // Rows are cleared before the base dispose.
        ViewModelBase_Manager.ClearBindingList(Notes);
        base.Dispose();
    }
}
