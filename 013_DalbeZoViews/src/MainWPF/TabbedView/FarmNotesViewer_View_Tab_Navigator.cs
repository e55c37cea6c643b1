/*
 * Opens a notes viewer tab for one farm, keyed by the farm's ID so that each farm has at most one
 * such tab in this tabbed view. A new view model from the service provider gets the App, the
 * injected ClientDeviceUser and the farm. It is then added, and its notes are set.
 */
using DalbeZo.Views.Notes;
using CropRecordsClientDB;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [SRDISingleton]
    public class FarmNotesViewer_View_Tab_Navigator
    {
        private readonly IServiceProvider _serviceProvider;
        ClientDeviceUser _clientDeviceUser;

        public FarmNotesViewer_View_Tab_Navigator(IServiceProvider serviceProvider, ClientDeviceUser clientDeviceUser)
        {
            _serviceProvider = serviceProvider;
            _clientDeviceUser = clientDeviceUser;
        }

        public void ShowFarmNotesViewer_Screen(TabbedView_ViewModel tabbedView, Farm_Desktop farm)
        {
            // For FarmID 12 the key is "FarmNotes 12"; asking again for farm 12 only focuses that
            // tab.
            var screenId = $"FarmNotes {farm.FarmID}";
            if (tabbedView.ScreenAlreadyExists(screenId))
            {
                tabbedView.FocusTab(screenId);
                return;
            }

            var screenView_ViewModel = _serviceProvider.GetRequiredService<FarmNotesViewer_View_ViewModel>();
            screenView_ViewModel.TabbedView = tabbedView;
            screenView_ViewModel.SetFarm(tabbedView.App, _clientDeviceUser, farm);

            tabbedView.AddDocument(screenView_ViewModel, screenId);
            // SetNotes runs after AddDocument, so the notes are loaded into a view model that is
            // already a document of the tabbed view.
            screenView_ViewModel.SetNotes();
        }
    }
}
