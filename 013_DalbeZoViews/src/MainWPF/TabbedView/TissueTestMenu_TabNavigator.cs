/*
 * Opens the tissue test menu for a farm and field in a new tab on every call. The view model is
 * resolved, then given the tabbed view's app, the client device user injected into this navigator,
 * and the farm and field.
 */
using System;
using DalbeZo.Views.TissueTests.TissueTestMenu;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [SRDISingleton]
    public class TissueTestMenu_TabNavigator
    {
        private IServiceProvider _serviceProvider;
        private CropRecordsClientDB.ClientDeviceUser _clientDeviceUser;
        public TissueTestMenu_TabNavigator(IServiceProvider serviceProvider, CropRecordsClientDB.ClientDeviceUser clientDeviceUser)
        {
            _serviceProvider = serviceProvider;
            _clientDeviceUser = clientDeviceUser;

        }
        public void DisplayTissueTestMenu(TabbedView_ViewModel tabbedView, CropRecordsClientDB.Farm_Desktop farm, CropRecordsClientDB.Field field)
        {
            var screen = _serviceProvider.GetRequiredService<TissueTestMenu_ViewModel>();
            screen.TabbedView = tabbedView;
            screen.SetField(tabbedView.App, _clientDeviceUser, farm, field);
            // The null key means a second call for the same field adds another tab rather than
            // focusing the first.
            tabbedView.AddDocument(screen, null);
        }
    }
}
