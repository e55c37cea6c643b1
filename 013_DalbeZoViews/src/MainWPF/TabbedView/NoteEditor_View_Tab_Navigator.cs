/*
 * Opens an editor tab for one note, keyed by the note's ID. An existing tab for that key is
 * focused. Otherwise a view model from the service provider receives the App and the note through
 * SetNote, and is added.
 */
using DalbeZo.Views.Notes;
using CropRecordsClientDB;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [SRDISingleton]
    public class NoteEditor_View_Tab_Navigator
    {
        private readonly IServiceProvider _serviceProvider;

        public NoteEditor_View_Tab_Navigator(IServiceProvider serviceProvider, ClientDeviceUser clientDeviceUser)
        {
            _serviceProvider = serviceProvider;
        }


        public void ShowNoteEditor_Screen(TabbedView_ViewModel tabbedView, Note note)
        {
            // NoteID 31 gives "FarmNotes 31", which uses the same prefix as the farm notes viewer
            // keys.
            var screenId = $"FarmNotes {note.NoteID}";
            if (tabbedView.ScreenAlreadyExists(screenId))
            {
                tabbedView.FocusTab(screenId);
                return;
            }

            var screenView_ViewModel = _serviceProvider.GetRequiredService<NoteEditor_View_ViewModel>();
            screenView_ViewModel.TabbedView = tabbedView;
            // Only the App and the note are passed; the injected user is not stored or used.
            screenView_ViewModel.SetNote(tabbedView.App, note);

            tabbedView.AddDocument(screenView_ViewModel, screenId);
        }
    }
}
