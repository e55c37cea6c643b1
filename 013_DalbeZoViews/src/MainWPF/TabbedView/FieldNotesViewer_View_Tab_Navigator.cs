/*
 * Opens a notes viewer tab for one field, keyed by that field's ID. If the key is already open,
 * that tab is focused. Otherwise a view model from the service provider receives the App, the
 * injected ClientDeviceUser, the farm and the field, and is added.
 */
using DalbeZo.Views.Notes;
using CropRecordsClientDB;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [SRDISingleton]
    public class FieldNotesViewer_View_Tab_Navigator
    {
        private readonly IServiceProvider _serviceProvider;
        ClientDeviceUser _clientDeviceUser;

        public FieldNotesViewer_View_Tab_Navigator(IServiceProvider serviceProvider, ClientDeviceUser clientDeviceUser)
        {
            _serviceProvider = serviceProvider;
            _clientDeviceUser = clientDeviceUser;
        }

        public void ShowFieldNotesViewer_Screen(TabbedView_ViewModel tabbedView, Farm_Desktop farm, Field field)
        {
            // Only the field ID forms the key: FieldID 40 gives "FieldNotes 40", whatever farm is
            // passed alongside it.
            var screenId = $"FieldNotes {field.FieldID}";
            if (tabbedView.ScreenAlreadyExists(screenId))
            {
                tabbedView.FocusTab(screenId);
                return;
            }

            var screenView_ViewModel = _serviceProvider.GetRequiredService<FieldNotesViewer_View_ViewModel>();
            screenView_ViewModel.TabbedView = tabbedView;
            // Unlike the farm notes navigator, no separate notes-loading call follows here.
            screenView_ViewModel.SetField(tabbedView.App, _clientDeviceUser, farm, field);

            tabbedView.AddDocument(screenView_ViewModel, screenId);
        }
    }
}
