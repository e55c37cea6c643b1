/*
 * Backs a single-note editor. SetNote loads a Note record into display fields, category choices
 * and attachment view models, and marks the note viewed for the current user. Changes to the
 * category and the text are written straight to the database: those setters reload the note and
 * save only when the value differs. Date edits, deletion and new attachments run through commands,
 * and after SubscribeEvents the attachment list follows NoteFile events for this note. SetNote
 * must run before the setters, the commands or SubscribeEvents are used, because they read the
 * note and the App it assigns.
 */
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Input;
using CropRecordsWPF.Helper;

namespace DalbeZo.Views.Notes
{
    [SRDITransient]
    public class NoteEditor_View_ViewModel : ViewModelBase
    {
        /// <summary>
        /// Creates one attachment view model per attached file, both in SetNote and when a Create
        /// event arrives.
        /// </summary>
        readonly IServiceProvider _services;
        readonly ILogger<NoteEditor_View_ViewModel> _logger;
        /// <summary>
        /// Supplies the user ID used to mark the note viewed, and is passed on to each attachment
        /// view model.
        /// </summary>
        readonly ClientDeviceUser _clientDeviceUser;
        /// <summary>
        /// The record being edited. It is null until SetNote runs, so the NoteCategory and NoteText
        /// setters and the commands all depend on SetNote having run first.
        /// </summary>
        Note note;
        /// <summary>
        /// Copied from the note in SetNote; On_NoteFile_Event ignores events while it is still
        /// null.
        /// </summary>
        DBInfo dbinfo;

        public NoteEditor_View_ViewModel(IServiceProvider serviceProvider, ILogger<NoteEditor_View_ViewModel> logger,
            ClientDeviceUser clientDeviceUser)
        {
            _services = serviceProvider;
            _logger = logger;
            _clientDeviceUser = clientDeviceUser;
            // Backing fields start empty rather than null, so bound controls show blank text
            // before a note is loaded.
            _noteType = "";
            _noteCategory = "";
            noteDate = "";
            createdBy = "";
            noteSource = "";
            noteText = "";
            viewableBy = "";
            Categories = new BindingList<UnLinkedComboBoxTextViewModel>();
            Attachments = new BindingList<NoteEditor_Attachment_View_ViewModel>();
        }

        public override Type WPFViewType()
        {
            return typeof(NoteEditor_View);
        }

        string _noteType;
        public string NoteType
        {
            get { return _noteType; }
            set { _noteType = value; RaisePropertyChanged("NoteType"); }
        }
        string _noteCategory;
        public string NoteCategory
        {
            get { return _noteCategory; }
            // Writes through to the database. Reloading first picks up the stored row, and Save is
            // skipped when the stored category already equals the new value, so choosing the same
            // category again causes no write.
            set
            {
                _noteCategory = value;
                RaisePropertyChanged("NoteCategory");
                note.Reload();
                if (note.NoteCategory != _noteCategory)
                {
                    note.NoteCategory = _noteCategory;
                    note.Save();
                }
            }
        }
        string noteDate;
        public string NoteDate
        {
            get { return noteDate; }
            set { noteDate = value; RaisePropertyChanged("NoteDate"); }
        }
        string createdBy;
        public string CreatedBy
        {
            get { return createdBy; }
            set { createdBy = value; RaisePropertyChanged("CreatedBy"); }
        }
        string noteSource;
        public string NoteSource
        {
            get { return noteSource; }
            set { noteSource = value; RaisePropertyChanged("NoteSource"); }
        }
        string noteText;
        public string NoteText
        {
            get { return noteText; }
            // Follows the same write-through rule as NoteCategory: each change reloads the note
            // and saves only if the stored text differs, so every edit made through the binding is
            // kept.
            set
            {
                noteText = value;
                RaisePropertyChanged("NoteText");
                note.Reload();
                if (note.NoteText != noteText)
                {
                    note.NoteText = noteText;
                    note.Save();
                }
            }
        }
        string viewableBy;
        public string ViewableBy
        {
            get { return viewableBy; }
            set { viewableBy = value; RaisePropertyChanged("ViewableBy"); }
        }
        public BindingList<UnLinkedComboBoxTextViewModel> Categories { get; set; }
        public BindingList<NoteEditor_Attachment_View_ViewModel> Attachments { get; set; }
        /// <summary>
        /// Display values are written to backing fields and announced with RaisePropertyChanged by
        /// hand. Assigning NoteText or NoteCategory through their setters would reload and save the
        /// note while it is only being loaded.
        /// </summary>
        public void SetNote(CropRecordsApp app, Note note)
        {
            App = app;
            this.note = note;
            dbinfo = note.DBInfo;

            // Only field and farm notes get a source name; for every other note type it stays
            // empty.
            noteSource = "";
            switch (note.NoteType)
            {
                case CropRecordsPCL.Models.NoteType.Undefined:
                    _noteType = "Error";
                    break;
                case CropRecordsPCL.Models.NoteType.FieldNote:
                    _noteType = "Field Note";
                    {
                        // The parent row is looked up by ParentRowID; if it is not found in the
                        // database, the source name stays empty.
                        var field = new Field(note.DBInfo, note.ParentRowID);
                        if (field.ExistsInDatabase)
                        {
                            noteSource = field.FieldName;
                        }

                        break;
                    }

                case CropRecordsPCL.Models.NoteType.FarmNote:
                    _noteType = "Farm Note";
                    {
                        var f = new Farm_Desktop(note.DBInfo, note.ParentRowID);
                        if (f.ExistsInDatabase)
                        {
                            noteSource = f.FarmName;
                        }
                    }

                    break;
                case CropRecordsPCL.Models.NoteType.FieldOperationNote:
                    _noteType = "FieldOperationNote";
                    break;
                case CropRecordsPCL.Models.NoteType.FieldWorkOrderNote:
                    _noteType = "FieldWorkOrderNote";
                    break;
                case CropRecordsPCL.Models.NoteType.EquipmentNote:
                    _noteType = "EquipmentNote";
                    break;
                case CropRecordsPCL.Models.NoteType.VariableRatePrescriptionNote:
                    _noteType = "VR Prescription Note";
                    break;
                case CropRecordsPCL.Models.NoteType.CropPlantingNote:
                    _noteType = "CropPlanting Note";
                    break;
                case CropRecordsPCL.Models.NoteType.StorageLocationNote:
                    _noteType = "Storage Location Note";
                    break;
                case CropRecordsPCL.Models.NoteType.WeedObservationNote:
                    _noteType = "Weed Observation Note";
                    break;
                case CropRecordsPCL.Models.NoteType.PlantStandObservationNote:
                    _noteType = "PlantStand Observation Note";
                    break;
                case CropRecordsPCL.Models.NoteType.VRZoneObservationNote:
                    _noteType = "VRZone Observation Note";
                    break;
            }

            RaisePropertyChanged("NoteType");

            // The creator name stays empty when the note has no farm contact or that contact has
            // no contact record.
            createdBy = "";
            var fc = note.FarmContact;
            if (fc != null)
            {
                var c = fc.Contact;
                if (c != null)
                {
                    createdBy = c.FullName;
                }
            }
            RaisePropertyChanged("CreatedBy");
            noteText = note.NoteText;
            RaisePropertyChanged("NoteText");
            _noteCategory = note.NoteCategory;
            RaisePropertyChanged("NoteCategory");
            noteDate = note.DateCreated.ToLocalTime().ToLongDateString();
            RaisePropertyChanged("NoteDate");
            // Joins the type and the source with a hyphen. For example, a farm note whose farm is
            // found gives "Farm Note-" followed by the farm name, while an equipment note gives
            // "EquipmentNote-" with nothing after it.
            HeaderText = NoteType + "-" + NoteSource;

            // Records that the current device user has opened this note; the check skips writing
            // the viewed mark when it already exists.
            if (!Note_Manager.Viewed(note, _clientDeviceUser.UserID))
            {
                Note_Manager.SetViewed(note, _clientDeviceUser.UserID);
            }


            // Both lists are cleared before they are refilled, so calling SetNote again does not
            // duplicate entries.
            ViewModelBase_Manager.ClearBindingList(Categories);
            var categories = Note_Manager.GetAllCategoryNames(note);
            foreach (var category in categories)
                Categories.Add(new UnLinkedComboBoxTextViewModel(category));

            ViewModelBase_Manager.ClearBindingList(Attachments);
            var attachments = Note_Manager.Attachments(note);

            foreach (var attachment in attachments)
            {
                // A separate view model is resolved for each attachment and given the same
                // TabbedView as this editor.
                var attachment_ViewModel = _services.GetRequiredService<NoteEditor_Attachment_View_ViewModel>();
                attachment_ViewModel.SetNoteFile(App, _clientDeviceUser, attachment, dbinfo);
                attachment_ViewModel.TabbedView = this.TabbedView;
                Attachments.Add(attachment_ViewModel);
            }
            BindingListHelper.Sort(Attachments);

            // A non-empty company ID limits who can view the note, shown as the company name
            // followed by " internal note"; an empty ID leaves ViewableBy blank.
            if (note.CompanyID != Guid.Empty)
            {
                var c = new Company(note.DBInfo, note.CompanyID);
                if (c != null)
                    ViewableBy = c.CompanyName + " internal note";
                else
                    ViewableBy = "single company only";
            }
            else
            {
                this.ViewableBy = "";
            }
        }
        /// <summary>
        /// Each read of this property builds a new command. It acts only on an
        /// UnLinkedComboBoxTextViewModel argument and assigns that item's text to NoteCategory,
        /// which saves the change.
        /// </summary>
        public ICommand SelectNoteCategoryCommand
        {
            get
            {
                return new RelayCommand<ViewModelBaseWPF>(
                    async (noteCategoryVM) =>
                    {
                        if (noteCategoryVM is not null)
                        {
                            if (noteCategoryVM is UnLinkedComboBoxTextViewModel)
                            {
                                var newCategory = (UnLinkedComboBoxTextViewModel)(noteCategoryVM);
                                NoteCategory = newCategory.Text;
                            }
                        }
                    });
            }
        }
        /// <summary>
        /// On Yes the note is deleted from the database and the editor's tab is closed; any other
        /// answer leaves both unchanged.
        /// </summary>
        public ICommand DeleteNoteCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    if (System.Windows.MessageBox.Show("Confirm Delete", "Are you sure you want to delete this note?", System.Windows.MessageBoxButton.YesNo) == System.Windows.MessageBoxResult.Yes)
                    {
                        note.Delete();
                        CloseTab();
                    }
                });
            }
        }
        /// <summary>
        /// Opens a file picker filtered to common image, map, document and spreadsheet types, with
        /// an all-files option. A chosen file that exists is attached to the note through
        /// Note_Manager. Attachments is not changed here; its entries are added only in SetNote and
        /// On_NoteFile_Event. A missing file is logged, but an empty file name is not.
        /// </summary>
        public ICommand AddAttachmentCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    var ofd = new Microsoft.Win32.OpenFileDialog();
                    ofd.Filter = "Files|*.bmp;*.jpg;*.jpeg;*.kml;*.kmz;*.jgw;*.pdf;*.xls;*.xlsx;*.doc;*.docx|All Files(*.*)|*.*";
                    ofd.FileName = "";
                    if (ofd.ShowDialog() == true)
                    {
                        var filename = ofd.FileName;
                        if (System.IO.File.Exists(filename))
                        {
                            if (note != null)
                            {
                                Note_Manager.AttachFile(note, filename);
                            }
                        }
                        else
                        {
                            if (filename != "")
                                _logger?.LogError("NoteEditor_View_ViewModel AddAttachmentCommand File does not exist " + filename);
                        }
                    }
                });
            }
        }
        /// <summary>
        /// Registers through WeakEventManager, so the notification source holds only a weak
        /// reference to this view model. The handler is added only while SubscribedToEvents is
        /// false, and App must already be set by SetNote.
        /// </summary>
        public override void SubscribeEvents()
        {

            if (!SubscribedToEvents)
            {
                WeakEventManager<CREventSource, NoteFile_EventArgs>.AddHandler(App.crNotificationSource, "NoteFile_Event", On_NoteFile_Event);
            }
            base.SubscribeEvents();
        }
        /// <summary>
        /// Removes the handler only while SubscribedToEvents is true, mirroring SubscribeEvents.
        /// </summary>
        public override void UnsubscribeEvents()
        {
            if (SubscribedToEvents)
            {
                WeakEventManager<CREventSource, NoteFile_EventArgs>.RemoveHandler(App.crNotificationSource, "NoteFile_Event", On_NoteFile_Event);
            }
            base.UnsubscribeEvents();
        }
        /// <summary>
        /// Keeps Attachments in step with changes to this note's files; events for other notes are
        /// ignored. On Create it loads the new NoteFile row, copies its ID, file reference ID and
        /// file name into a stub, adds a view model for that stub and sorts again. On Update or
        /// Destroy it refreshes or removes the entries matching the event's NoteFileID.
        /// </summary>
        public void On_NoteFile_Event(object Source, NoteFile_EventArgs args)
        {
            if (dbinfo != null)
            {
                if (args.NoteID == note.NoteID)
                {
                    if (args.EventTypeVerb == CREventTypeVerb.Create) //not worried about event source
                    {
                        var noteFile = new NoteFile(this.dbinfo, args.NoteFileID);
                        var nfs = new NoteAttachmentStub();
                        nfs.NoteFileID = noteFile.NoteFileID;
                        nfs.FileReferenceID = noteFile.FileReferenceID;
                        nfs.FileName = noteFile.FileReference.FileName;
                        var attachment_ViewModel = _services.GetRequiredService<NoteEditor_Attachment_View_ViewModel>();
                        attachment_ViewModel.SetNoteFile(App, _clientDeviceUser, nfs, dbinfo);
                        attachment_ViewModel.TabbedView = this.TabbedView;
                        Attachments.Add(attachment_ViewModel);
                        BindingListHelper.Sort(Attachments);
                    }
                    else if (args.EventTypeVerb == CREventTypeVerb.Update) //not worried about event source
                    {
                        ViewModelBase_Manager.RefreshMatchingItems(Attachments, args.NoteFileID);
                    }
                    else if (args.EventTypeVerb == CREventTypeVerb.Destroy) //not worried about event source
                    {
                        ViewModelBase_Manager.RemoveMatchingItems(Attachments, args.NoteFileID);
                    }
                }
            }
        }
        /// <summary>
        /// Passes the editor's TabbedView down to every attachment view model so they share it.
        /// </summary>
        public override void RefreshChildTabbedViews()
        {
            foreach (var vm in Attachments)
            {
                vm.TabbedView = TabbedView;
            }
            base.RefreshChildTabbedViews();
        }

        /// <summary>
        /// Shows a date and time picker owned by the main form, seeded with the stored creation
        /// date in local time. On OK the note is reloaded so the new date is saved onto the latest
        /// stored row. NoteDate is then set through its property, so the display refreshes as a
        /// long local date.
        /// </summary>
        public ICommand EditDateCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    var d = new DateAndTimePicker_Dialog();
                    d.SetDate(note.DateCreated, TimeZoneInfo.Local);
                    if (d.ShowDialog(App.MainForm) == DialogResult.OK)
                    {
                        var dt = d.SelectedDate;
                        note.Reload();
                        note.DateCreated = dt;
                        note.Save();
                        NoteDate = note.DateCreated.ToLocalTime().ToLongDateString();
                    }
                });
            }
        }
        /// <summary>
        /// Empties both child lists before base disposal.
        /// </summary>
        public override void Dispose()
        {
            ViewModelBase_Manager.ClearBindingList(Categories);
            ViewModelBase_Manager.ClearBindingList(Attachments);
            base.Dispose();
        }
    }
}
