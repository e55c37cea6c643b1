/*
 * Opens the admin builder logistics screen as a tab keyed by the client device ID. If the tabbed
 * view already holds a screen under that key, it is focused and nothing new is built. Otherwise a
 * view model is resolved from the service provider and given the tabbed view and its app. It is
 * then added under the same key, so later calls from that device find it.
 */
using System;
using DalbeZo.Views.SWATMaps.AdminSwatMapsBuilderLogistics;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [SRDISingleton]
    public class AdminSwatMapsBuilderLogistics_TabNavigator
    {
        private IServiceProvider _serviceProvider;
        private CropRecordsClientDB.ClientDeviceUser _clientDeviceUser;

        public AdminSwatMapsBuilderLogistics_TabNavigator(IServiceProvider serviceProvider, CropRecordsClientDB.ClientDeviceUser clientDeviceUser)
        {
            _serviceProvider = serviceProvider;
            _clientDeviceUser = clientDeviceUser;
        }

        public void DisplayAdminSwatMapsBuilderLogistics(TabbedView_ViewModel tabbedView)
        {
            var screenIdentifier = $"AdminSwatMapsBuilderLogistics {_clientDeviceUser.ClientDeviceID}";
            if (tabbedView.ScreenAlreadyExists(screenIdentifier))
            {
                tabbedView.FocusTab(screenIdentifier);
                return;
            }

            // Resolution happens only after the key lookup fails, so a repeated request never
            // creates a second view model.
            var screen = _serviceProvider.GetRequiredService<AdminSwatMapsBuilderLogistics_ViewModel>();
            screen.TabbedView = tabbedView;
            screen.SetApp(tabbedView.App);
            tabbedView.AddDocument(screen, screenIdentifier);

        }
    }
}
