/*
 * Holds the list of notes attached to one parent row of a given note type. SetApp stores the app,
 * note type, row ID and description, then fills Notes with one resolved item view model per note
 * returned by Note_Manager. After SubscribeEvents, note events for the same parent row add,
 * refresh or remove items.
 */
using CropRecordsClientDB;
using CropRecordsPCL.Models;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;

namespace DalbeZo.Views.Notes
{
    public class NotesView_ViewModel : ViewModelBase
    {
        public override Type WPFViewType()
        {
            return typeof(NotesView);
        }
        /// <summary>
        /// Initialized where it is declared, so the view can bind to it before SetApp fills it.
        /// </summary>
        public BindingList<NotesView_Note_ViewModel> Notes { get; set; } = new BindingList<NotesView_Note_ViewModel>();
        NoteType noteType;
        DBInfo dbinfo;
        IClientDeviceUser _clientDeviceUser;
        Guid rowID = Guid.Empty;
        string rowDescription = "";

        public NotesView_ViewModel()
        {
        }
        /// <summary>
        /// Must run before SubscribeEvents, which reads App.
        /// </summary>
        public void SetApp(CropRecordsApp app, NoteType noteType, Guid rowID, string rowDescription, IClientDeviceUser clientDeviceUser)
        {
            App = app;
            dbinfo = app.NavigationState.dbinfo;
            this.noteType = noteType;
            this.rowID = rowID;
            this.rowDescription = rowDescription;
            _clientDeviceUser = clientDeviceUser;
            this.RefreshData();
        }
        /// <summary>
        /// Clears the list, then loads the notes for the parent row. If the client device user has
        /// no current user, the list stays empty; otherwise each item view model comes from that
        /// user's service provider.
        /// </summary>
        private void RefreshData()
        {
            ViewModelBase_Manager.ClearBindingList(this.Notes);
            var notes = Note_Manager.GetNotes(App.NavigationState.dbinfo, noteType, rowID);
            var user = _clientDeviceUser.CurrentUser;
            if (user == null)
                return;
            IServiceProvider serviceProvider = user.ServiceProvider;
            foreach (var note in notes)
            {
                var noteVM = serviceProvider.GetRequiredService<NotesView_Note_ViewModel>();
                noteVM.SetNote(App, note);
                this.Notes.Add(noteVM);
            }
        }
        /// <summary>
        /// Built once and cached, unlike the editor's commands, so bindings keep the same instance.
        /// </summary>
        ICommand addCommand;
        public ICommand AddCommand
        {
            get
            {
                return addCommand ?? (addCommand = new DelegateCommand(AddAction));
            }
        }
        /// <summary>
        /// Opens the shared add/edit form with an empty note ID for this row and note type, whereas
        /// the item edit command passes an existing note ID.
        /// </summary>
        public void AddAction()
        {
            //add note
            var f = new Form_AddEdit_Note();
            f.SetNote(App, Guid.Empty, rowID, noteType, _clientDeviceUser);
            f.ShowDialog(App.MainForm);
        }

        /// <summary>
        /// The SubscribedToEvents check means the handler is added only once, and WeakEventManager
        /// keeps just a weak reference to this list.
        /// </summary>
        public override void SubscribeEvents()
        {

            if (!SubscribedToEvents)
            {
                WeakEventManager<CREventSource, Note_EventArgs>.AddHandler(App.crNotificationSource, "Note_Event", On_Note_Event);
            }
            base.SubscribeEvents();
        }
        public override void UnsubscribeEvents()
        {
            if (SubscribedToEvents)
            {
                WeakEventManager<CREventSource, Note_EventArgs>.RemoveHandler(App.crNotificationSource, "Note_Event", On_Note_Event);
            }
            base.UnsubscribeEvents();
        }

        /// <summary>
        /// Handles only events whose parent row matches this list. Create loads the note through
        /// the stored dbinfo and appends its view model at the end without sorting; it is skipped
        /// when there is no current user. Update and Destroy refresh or remove the items matching
        /// the note ID.
        /// </summary>
        public void On_Note_Event(object Source, Note_EventArgs args)
        {
            if (args.ParentRowID == rowID) //not worried about event source
            {
                if (args.EventTypeVerb == CREventTypeVerb.Create) //not worried about event source
                {
                    //load vm and add to list
                    var user = App.NavigationState.ClientDeviceUser.CurrentUser;
                    if (user == null)
                        return;
                    var serviceProvider = user.ServiceProvider;

                    var note = new Note(dbinfo, args.NoteID);
                    var vm = serviceProvider.GetRequiredService<NotesView_Note_ViewModel>();
                    vm.SetNote(App, note);
                    this.Notes.Add(vm);
                }
                else if (args.EventTypeVerb == CREventTypeVerb.Update) //not worried about event source
                {
                    ViewModelBase_Manager.RefreshMatchingItems(this.Notes, args.NoteID);
                }
                else if (args.EventTypeVerb == CREventTypeVerb.Destroy) //not worried about event source
                {
                    ViewModelBase_Manager.RemoveMatchingItems(this.Notes, args.NoteID);
                }
            }
        }
        /// <summary>
        /// Empties the note list before base disposal.
        /// </summary>
        public override void Dispose()
        {
            ViewModelBase_Manager.ClearBindingList(this.Notes);
            base.Dispose();
        }
    }
}
