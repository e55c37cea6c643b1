/*
 * Opens a file-locks diagnostics tab for a farm and field, but only while the injected
 * ClientDeviceUser has a current user. The view model comes from the service provider and is
 * linked to the tabbed view. It receives the App, farm and field, and is added without a screen
 * key.
 */
using DalbeZo.Views.Main;
using CropRecordsClientDB;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [SRDISingleton]
    public class DiagnosticsFileLocks_TabNavigator
    {
        private readonly ClientDeviceUser _clientDeviceUser;
        private readonly IServiceProvider _serviceProvider;

        public DiagnosticsFileLocks_TabNavigator(
            ClientDeviceUser clientDeviceUser,
            IServiceProvider serviceProvider)
        {
            _clientDeviceUser = clientDeviceUser;
            _serviceProvider = serviceProvider;
        }

        public void Display_DiagnosticsFileLocks(
            TabbedView_ViewModel tabbedView,
            Farm_Desktop farm,
            Field field)
        {
            // When CurrentUser is null the call does nothing: no view model is resolved and no tab
            // is added.
            if (_clientDeviceUser.CurrentUser == null)
                return;

            var vm = _serviceProvider.GetRequiredService<DiagnosticsFileLocks_ViewModel>();
            vm.TabbedView = tabbedView;
            // The farm and field are passed straight through; neither is checked for null here.
            vm.SetApp(tabbedView.App, farm, field);
            tabbedView.AddDocument(vm, null);
        }
    }
}
