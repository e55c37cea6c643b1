/*
 * Presents one field note as a bindable row. SetNote copies the note's creation date, category,
 * author and company visibility, plus the current user's viewed state, into change-notifying
 * properties. Refresh reloads the same note and runs SetNote again with the stored app and user.
 * Pressing the row opens the note in the editor through the injected navigator, using the
 * TabbedView the parent assigns. CompareTo orders rows newest first by creation date. SetNote must
 * run before Refresh, NotePressedCommand or CompareTo, since each of them reads the stored note.
 */
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Windows.Input;
namespace DalbeZo.Views.Notes;

[SRDITransient]
public class FieldNotesViewer_Note_View_ViewModel : ViewModelBase,IComparable<FieldNotesViewer_Note_View_ViewModel>
{

    NoteEditor_View_Tab_Navigator _noteEditorViewTabNavigator;
   

    /// <summary>
    /// Fields start empty so bindings show blank text, and ID stays Guid.Empty until SetNote fills
    /// them.
    /// </summary>
    public FieldNotesViewer_Note_View_ViewModel(NoteEditor_View_Tab_Navigator noteEditorViewTabNavigator) :base()
    {
        _noteEditorViewTabNavigator=noteEditorViewTabNavigator;

       
        _noteID = Guid.Empty;
        _noteDate = "";
        _noteType = "";
        _createdBy = "";
        _viewableBy = "";
    }


    ClientDeviceUser _clientDeviceUser;
    Guid _noteID;
    Note _note; 
    string _noteDate;
    string _noteType;
    string _createdBy;
    bool _viewed;
    string _viewableBy;

  

    public override Guid ID
    {
        get
        {
            return _noteID;
        }
    }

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

    public string CreatedBy
    {
        get
        {
            return _createdBy;
        }
        set
        {
            _createdBy = value;
            RaisePropertyChanged("CreatedBy");
        }
    }

    
    public bool Viewed
    {
        get
        {
            return _viewed;
        }
        set
        {
            _viewed = value;
            RaisePropertyChanged("Viewed");
            // UnViewed is derived from the same field and has no setter, so its notification is
            // raised here to keep bindings to either property in step.
            RaisePropertyChanged("UnViewed");
        }
    }

    public bool UnViewed
    {
        get
        { 
            return !_viewed;
        }
    }


    public string ViewableBy
    {
        get
        {
            return _viewableBy;
        }
        set
        {
            _viewableBy = value;
            RaisePropertyChanged("ViewableBy");
        }
    }


   


    public void SetNote(CropRecordsApp app,ClientDeviceUser clientDeviceUser, Note note)
    {
        App = app;
        _clientDeviceUser = clientDeviceUser;
        _note = note;

        _noteID = note.NoteID;

        // Viewed state is per user: it is computed for the stored client device user's UserID, not
        // from the note alone.
        Viewed = Note_Manager.Viewed(_note, _clientDeviceUser.UserID);

        DateTime createDT = note.DateCreated;
        // DateCreated is converted to local time before formatting, so the displayed day follows
        // the machine's time zone; ToLongDateString drops the time of day.
        createDT=createDT.ToLocalTime();
        NoteDate = createDT.ToLongDateString();
        NoteType = note.NoteCategory;

        CreatedBy = note.FarmContact.Contact.FullName;

        // A non-empty CompanyID marks a note limited to one company; an empty one leaves
        // ViewableBy blank.
        if (note.CompanyID != Guid.Empty)
        {
            Company company = new Company(note.DBInfo, note.CompanyID);
            if (company != null)
            {
                ViewableBy = company.CompanyName+ " internal note";
            }
            else
            {
                ViewableBy = "single company only";
            }
        }
        else
        {
            ViewableBy = "";
        }

       
    }

    /// <summary>
    /// Reloads the note in place and re-runs SetNote with the stored app and user, which raises
    /// change notifications for every displayed property.
    /// </summary>
    public override void Refresh()
    {
        _note.Reload();
        SetNote(App,_clientDeviceUser, _note);
    }

   

    /// <summary>
    /// A new DelegateCommand is built on each get and passes the current TabbedView, so the parent
    /// must set TabbedView before the row is pressed.
    /// </summary>
    public ICommand NotePressedCommand
    {
        get
        {
            return new DelegateCommand(() =>
            {
                _noteEditorViewTabNavigator.ShowNoteEditor_Screen(TabbedView, _note);
            });
        }
    }
    public override void Dispose()
    {
        base.Dispose();
    }

    /// <summary>
    /// The arguments are swapped so the later date sorts first. If this note is from the 5th and
    /// other is from the 3rd, the 3rd is compared with the 5th, giving a negative value, so this
    /// note goes ahead.
    /// </summary>
    public int CompareTo(FieldNotesViewer_Note_View_ViewModel other)
    {
        return other._note.DateCreated.CompareTo(_note.DateCreated);
    }
}
