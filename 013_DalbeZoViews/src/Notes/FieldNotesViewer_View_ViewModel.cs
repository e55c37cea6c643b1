/*
 * Lists the notes of one field and keeps the list current. SetField stores the farm, field and
 * user, then rebuilds the rows with one service-provided row view model per note. It also labels
 * the two add-note buttons. The add commands save a new field note, optionally limited to the
 * user's company, and open it in the note editor. Note and user-note events from the app's
 * notification source add, refresh or remove rows for this field. SetField must run before
 * SubscribeEvents, which reads App.
 */
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;
using CropRecordsWPF.Helper;
namespace DalbeZo.Views.Notes;

[SRDITransient]
public class FieldNotesViewer_View_ViewModel : ViewModelBase
{

    NoteEditor_View_Tab_Navigator _noteEditorView_TabNavigator;
    IServiceProvider _serviceProvider;

    public FieldNotesViewer_View_ViewModel(NoteEditor_View_Tab_Navigator noteEditorViewTabNavigator, IServiceProvider serviceProvider) :base()
    {
        _noteEditorView_TabNavigator = noteEditorViewTabNavigator;
        _serviceProvider=serviceProvider;

        // Notes is a BindingList so bound controls are told as rows are added or removed.
        Notes = new BindingList<FieldNotesViewer_Note_View_ViewModel>();

        _noteType = "";
        _addForAllFarmUsersButtonText = "";
        _addForCompanyOnlyButtonText = "";
    }

   public override Type WPFViewType()
   {
        return typeof(FieldNotesViewer_View);
   }

    public BindingList<FieldNotesViewer_Note_View_ViewModel> Notes { get; set; }
 
   


    string _noteType;
    string _addForAllFarmUsersButtonText;
    string _addForCompanyOnlyButtonText;


    /// <summary>
    /// Toggled by AddNoteCommand and cleared by either add command; it drives the popup that offers
    /// the two note scopes.
    /// </summary>
    bool _showAddNewNotePopup;



    public string NoteType
    {
        get
        {
            return _noteType;
        }
        set
        {
            _noteType = value;
            RaisePropertyChanged("NoteType");
        }
    }


    public string AddForAllFarmUsersButtonText
    {
        get
        {
            return _addForAllFarmUsersButtonText;
        }
        set
        {
            _addForAllFarmUsersButtonText = value;
            RaisePropertyChanged("AddForAllFarmUsersButtonText");
        }
    }

    public string AddForCompanyOnlyButtonText
    {
        get
        {
            return _addForCompanyOnlyButtonText;
        }
        set
        {
            _addForCompanyOnlyButtonText = value;
            RaisePropertyChanged("AddForCompanyOnlyButtonText");
        }
    }

    public bool ShowAddNewNotePopup
    {
        get
        {
            return _showAddNewNotePopup;
        }
        set
        {
            _showAddNewNotePopup = value;
            RaisePropertyChanged("ShowAddNewNotePopup");
        }
    }





    CropRecordsClientDB.ClientDeviceUser clientDeviceUser;

    public void SetField(CropRecordsApp app, ClientDeviceUser clientDeviceUser,Farm_Desktop farm, Field field)
    {
        App = app;
        this.clientDeviceUser = clientDeviceUser;

        _farm = farm;
        _field = field;
        // DBInfo is cached here, and On_Note_Event ignores every event while it is still null,
        // that is, before SetField has run.
        _dbinfo = _farm.DBInfo;

        HeaderText = "Field Notes " + _field.FieldName;
        ViewModelBase_Manager.ClearBindingList<FieldNotesViewer_Note_View_ViewModel>(Notes);



        List<Note> foundNotes = FieldManager.FieldNotes(_field);

        foreach (Note note in foundNotes)
        {
            // Rows come from the service provider so each gets the navigator injected. SetNote
            // runs before the row joins Notes, so its bound text and ID are already filled.
            FieldNotesViewer_Note_View_ViewModel notesViewerNote_ViewModel = _serviceProvider.GetRequiredService<FieldNotesViewer_Note_View_ViewModel>();
            notesViewerNote_ViewModel.SetNote(app, clientDeviceUser, note);
            // Rows share this view model's TabbedView; RefreshChildTabbedViews reassigns it if it
            // changes later.
            notesViewerNote_ViewModel.TabbedView = TabbedView;
            Notes.Add(notesViewerNote_ViewModel);

        }




        AddForAllFarmUsersButtonText = "Add Note For All Field Users";
        // The company button is labelled with the company of the signed-in user's contact.
        AddForCompanyOnlyButtonText = "Add Note For " + clientDeviceUser.Contact.Company.CompanyName + " Only";




    }

    /** farm access for inserting notes into the database **/
    Farm_Desktop _farm;

    /** current field we are editing notes for **/
    Field _field;

    DBInfo _dbinfo;

    public ICommand AddNoteCommand
    {
        get
        {
            return new DelegateCommand(() =>
            {
                // Flips the popup's state, so a second press closes it.
                ShowAddNewNotePopup = !ShowAddNewNotePopup;

            });
        }
    }

    public ICommand AddNoteForAllFarmUsersCommand
    {
        get
        {
            return new DelegateCommand(() =>
            {
                ShowAddNewNotePopup = false;

                // The user must be a saved contact on this farm; otherwise nothing is created and
                // the popup simply closes.
                FarmContact farmContact=Farm_Manager.GetFarmContact(_farm, clientDeviceUser.Contact);

                if (farmContact != null && farmContact.ExistsInDatabase) { 


                    Note note = new Note(_farm.DBInfo);
                    note.NoteType = CropRecordsPCL.Models.NoteType.FieldNote;
                    note.ParentRowID = _field.FieldID;
                    note.FarmContactID = farmContact.FarmContactID;

                    // The note is saved before the editor opens, so the editor gets a stored note.
                    // This command adds no row to Notes itself; rows come only from SetField or
                    // On_Note_Event.
                    note.Save();


                    _noteEditorView_TabNavigator.ShowNoteEditor_Screen(TabbedView,  note);
                }
            });
        }
    }



    public ICommand AddNoteForThisCompanyOnlyCommand
    {
        get
        {
            return new DelegateCommand(() =>
            {
                ShowAddNewNotePopup = false;

                FarmContact farmContact = Farm_Manager.GetFarmContact(_farm, clientDeviceUser.Contact);

                if (farmContact != null && farmContact.ExistsInDatabase)
                {


                    Note note = new Note(_farm.DBInfo);
                    note.NoteType = CropRecordsPCL.Models.NoteType.FieldNote;
                    note.ParentRowID = _field.FieldID;
                    note.FarmContactID = farmContact.FarmContactID;

                    // This is the only difference from the all-users command: CompanyID is set to
                    // the contact's company, and the row then shows the note as that company's
                    // internal note.
                    note.CompanyID = farmContact.Contact.CompanyID;

                    note.Save();


                    _noteEditorView_TabNavigator.ShowNoteEditor_Screen(TabbedView, note);
                }
            });
        }
    }


    /// <summary>
    /// Pushes the current TabbedView to every row before the base update, so each row opens the
    /// editor in the right tabbed view.
    /// </summary>
    public override void RefreshChildTabbedViews()
    {
        foreach (FieldNotesViewer_Note_View_ViewModel viewModel in Notes)
        {
            viewModel.TabbedView = this.TabbedView;
        }

        base.RefreshChildTabbedViews();
    }



    public override void SubscribeEvents()
    {
        // The SubscribedToEvents guard keeps the handlers from being registered twice. Weak
        // handlers mean the notification source does not keep this view model alive.
        if (!SubscribedToEvents) { 

            WeakEventManager<CREventSource, Note_EventArgs>.AddHandler(App.crNotificationSource, "Note_Event", On_Note_Event);
            WeakEventManager<CREventSource, UserNote_EventArgs>.AddHandler(App.crNotificationSource, "UserNote_Event", On_UserNote_Event);
        }

        base.SubscribeEvents();
    }

    public override void UnsubscribeEvents()
    {
        if (SubscribedToEvents) { 

            WeakEventManager<CREventSource, Note_EventArgs>.RemoveHandler(App.crNotificationSource, "Note_Event", On_Note_Event);
            WeakEventManager<CREventSource, UserNote_EventArgs>.RemoveHandler(App.crNotificationSource, "UserNote_Event", On_UserNote_Event);

        }
        base.UnsubscribeEvents();
    }



    public void On_Note_Event(object? Source, Note_EventArgs args)
    {
        // Events are accepted only after SetField, and only for field notes whose ParentRowID is
        // this field's FieldID.
        if (_dbinfo != null && args.NoteType==(int)CropRecordsPCL.Models.NoteType.FieldNote && args.ParentRowID==_field.FieldID)
        {
            if (args.EventTypeVerb == CREventTypeVerb.Create)
            {
                // The created note is loaded by ID and added as a new row. BindingListHelper.Sort
                // is then called on Notes, whose rows compare newest first.
                Note newNote = new Note(_dbinfo, args.NoteID);
                FieldNotesViewer_Note_View_ViewModel notesViewerNote_ViewModel = _serviceProvider.GetRequiredService<FieldNotesViewer_Note_View_ViewModel>();
                notesViewerNote_ViewModel.SetNote(App, clientDeviceUser, newNote);
                notesViewerNote_ViewModel.TabbedView = TabbedView;
                Notes.Add(notesViewerNote_ViewModel);
                BindingListHelper.Sort(Notes);
            }
            else if (args.EventTypeVerb == CREventTypeVerb.Update)
            {

                ViewModelBase_Manager.RefreshMatchingItems<FieldNotesViewer_Note_View_ViewModel>(Notes, args.NoteID);

            }
            else if (args.EventTypeVerb == CREventTypeVerb.Destroy)
            {
                ViewModelBase_Manager.RemoveMatchingItems<FieldNotesViewer_Note_View_ViewModel>(Notes, args.NoteID);
            }
        }
    }

   

    public void On_UserNote_Event(object? Source, UserNote_EventArgs args)
    {

        // Viewed state is per user, so only events for the signed-in user refresh the matching
        // row.
        if(args.UserID == clientDeviceUser.UserID)
        {
            ViewModelBase_Manager.RefreshMatchingItems<FieldNotesViewer_Note_View_ViewModel>(Notes, args.NoteID);
        }

    }



    public override void Dispose()
    {
        ViewModelBase_Manager.ClearBindingList<FieldNotesViewer_Note_View_ViewModel>(Notes);

        base.Dispose();
    }

}
