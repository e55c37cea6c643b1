/*
 * Opens the SWAT maps workflow screen in a tab keyed by the client device user ID. An open tab
 * under that key is focused. Otherwise the screen is built only when the client device user has a
 * current user.
 */
using System;
using DalbeZo.Views.SWATMaps.SWATMapsWorkFlow;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [SRDISingleton]
    public class SWATMapsWorkFlow_TabNavigator
    {
        private CropRecordsClientDB.ClientDeviceUser _clientDeviceUser;
        private IServiceProvider _serviceProvider;
        public SWATMapsWorkFlow_TabNavigator(CropRecordsClientDB.ClientDeviceUser clientDeviceUser, IServiceProvider serviceProvider)
        {
            _clientDeviceUser = clientDeviceUser;
            _serviceProvider = serviceProvider;
        }

        public void DisplaySwatMapsWorkFlow(TabbedView_ViewModel tabbedView)
        {
            var screenIdentifier = $"SWATMapsWorkFlow {_clientDeviceUser.ClientDeviceUserID}";
            if (tabbedView.ScreenAlreadyExists(screenIdentifier))
            {
                tabbedView.FocusTab(screenIdentifier);
                return;
            }

            // The key check runs first, so an open tab is focused even when there is no current
            // user. With no user and no open tab, the method returns without opening anything and
            // gives the caller no signal.
            if (_clientDeviceUser.CurrentUser == null)
            {
                return;
            }

            var screen = _serviceProvider.GetRequiredService<SWATMapsWorkFlow_ViewModel>();
            screen.TabbedView = tabbedView;
            screen.SetApp(tabbedView.App);
            tabbedView.AddDocument(screen, screenIdentifier);

        }
    }
}
