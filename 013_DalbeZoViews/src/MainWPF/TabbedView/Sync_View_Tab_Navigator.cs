/*
 * Opens the sync screen once per client device user: an open tab under that key is focused,
 * otherwise a resolved view model is configured and added.
 */
using System;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [SRDISingleton]
    public class Sync_View_Tab_Navigator
    {
        private CropRecordsClientDB.ClientDeviceUser _clientDeviceUser;
        private IServiceProvider _serviceProvider;
        public Sync_View_Tab_Navigator(CropRecordsClientDB.ClientDeviceUser clientDeviceUser, IServiceProvider serviceProvider)
        {
            _clientDeviceUser = clientDeviceUser;
            _serviceProvider = serviceProvider;
        }

        public void ShowSync_Screen(TabbedView_ViewModel tabbedView, bool autoStartSync)
        {
            var screenIdentifier = $"Sync {_clientDeviceUser.ClientDeviceUserID}";
            if (tabbedView.ScreenAlreadyExists(screenIdentifier))
            {
                tabbedView.FocusTab(screenIdentifier);
                return;
            }

            var syncView = _serviceProvider.GetRequiredService<SyncView_ViewModel>();
            syncView.TabbedView = tabbedView;
            // The auto-start flag reaches the view model only when a new tab is made. If a sync
            // tab is already open, it is focused and the flag is ignored.
            syncView.SetApp(autoStartSync);
            tabbedView.AddDocument(syncView, screenIdentifier);

        }
    }
}
