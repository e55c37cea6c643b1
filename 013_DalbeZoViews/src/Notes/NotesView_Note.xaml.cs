/*
 * Pairs a note list item control, whose code-behind only loads its XAML, with the view model
 * behind one entry in the notes list. The view model copies a Note's creator, local date, text and
 * category into bindable properties and exposes the note ID as its ID. It also offers delete and
 * edit commands, and Refresh reloads the note and applies those values again.
 */
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Windows.Controls;
using System.Windows.Input;

namespace DalbeZo.Views.Notes
{
    /// <summary>
    /// Interaction logic for NotesView_Note.xaml
    /// </summary>
    public partial class NotesView_Note : UserControl
    {
        public NotesView_Note()
        {
            InitializeComponent();
        }
    }
    [SRDITransient]
    public class NotesView_Note_ViewModel : ViewModelBase
    {
        readonly IClientDeviceUser _clientDeviceUser;
        Note note;
        public NotesView_Note_ViewModel(IClientDeviceUser clientDeviceUser)
        {
            _clientDeviceUser = clientDeviceUser;
            noteID = Guid.Empty;
        }
        /// <summary>
        /// Stays empty until SetNote runs; NotesView_ViewModel passes note IDs to its refresh and
        /// remove helpers for these items.
        /// </summary>
        public override Guid ID { get { return noteID; } }
        string noteDate;
        public string NoteDate
        {
            get { return noteDate; }
            set { noteDate = value; OnPropertyChanged("NoteDate"); }
        }
        string createdBy;
        public string CreatedBy
        {
            get { return createdBy; }
            set { createdBy = value; OnPropertyChanged("CreatedBy"); }
        }
        string noteCategory;
        public string NoteCategory
        {
            get { return noteCategory; }
            set { noteCategory = value; OnPropertyChanged("NoteCategory"); }
        }
        string noteText;
        public string NoteText
        {
            get { return noteText; }
            set { noteText = value; OnPropertyChanged("NoteText"); }
        }
        Guid noteID;

        /// <summary>
        /// Assigns through the properties so each value raises a change notification. The creator
        /// line assumes the note has a farm contact with a contact record.
        /// </summary>
        public void SetNote(CropRecordsApp app, Note note)
        {
            this.App = app;
            this.note = note;
            noteID = note.NoteID;
            CreatedBy = note.FarmContact.Contact.FullName;
            NoteDate = note.DateCreated.ToLocalTime().ToLongDateString();
            NoteText = note.NoteText;
            NoteCategory = note.NoteCategory;
        }
        /// <summary>
        /// Reloads the stored row and sends it back through SetNote, so every displayed value is
        /// rebuilt.
        /// </summary>
        public override void Refresh()
        {
            note.Reload();
            SetNote(App, note);
        }
        public ICommand DeleteCommand
        {
            get
            {
                // Deletes the stored note at once, without asking for confirmation.
                return new DelegateCommand(async () =>
                {
                    this.note.Delete();
                });
            }
        }
        public ICommand EditCommand
        {
            get
            {
                // Does nothing until SetNote has set a non-empty note ID. After that, it opens the
                // add/edit form as a modal dialog over the main form, for this note and its parent
                // row.
                return new DelegateCommand(async () =>
                {
                    //edit note
                    if (noteID != Guid.Empty)
                    {
                        var f = new Form_AddEdit_Note();
                        f.SetNote(App, noteID, note.RowID(), note.NoteType, _clientDeviceUser);
                        f.ShowDialog(App.MainForm);
                    }
                });
            }
        }
    }
}
