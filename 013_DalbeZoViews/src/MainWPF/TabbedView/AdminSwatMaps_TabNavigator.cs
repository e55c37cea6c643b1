/*
 * Opens the admin maps screen once per client device: an existing tab under the device-based key
 * is focused, otherwise a newly resolved view model is wired to the tabbed view and app and added.
 */
using System;
using DalbeZo.Views.SWATMaps.AdminSwatMaps;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [SRDISingleton]
    public class AdminSwatMaps_TabNavigator
    {
        private IServiceProvider _serviceProvider;
        private CropRecordsClientDB.ClientDeviceUser _clientDeviceUser;

        public AdminSwatMaps_TabNavigator(IServiceProvider serviceProvider, CropRecordsClientDB.ClientDeviceUser clientDeviceUser)
        {
            _serviceProvider = serviceProvider;
            _clientDeviceUser = clientDeviceUser;
        }

        public void DisplayAdminSwatMaps(TabbedView_ViewModel tabbedView)
        {
            // Changing this text changes which open tab counts as the same screen, so it must stay
            // stable for reuse to work.
            var screenIdentifier = $"AdminSwatMaps {_clientDeviceUser.ClientDeviceID}";
            if (tabbedView.ScreenAlreadyExists(screenIdentifier))
            {
                tabbedView.FocusTab(screenIdentifier);
                return;
            }

            var screen = _serviceProvider.GetRequiredService<AdminSwatMaps_ViewModel>();
            screen.TabbedView = tabbedView;
            screen.SetApp(tabbedView.App);
            tabbedView.AddDocument(screen, screenIdentifier);

        }
    }
}
