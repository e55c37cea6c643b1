/*
 * Opens the admin sync settings screen, keyed by the client device user ID rather than the device
 * ID, so the check for an open tab is per user. A new view model is resolved, wired to the tabbed
 * view and app, and added only when no tab matches.
 */
using System;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    /// <summary>
    /// Registered as transient, so each resolution gets a new navigator. Tab reuse still works
    /// because it rests on the key stored in the tabbed view, not on this instance.
    /// </summary>
    [SRDITransient]
    public class AdminSyncSettingsView_Tab_Navigator
    {
        private CropRecordsClientDB.ClientDeviceUser _clientDeviceUser;
        private IServiceProvider _serviceProvider;
        public AdminSyncSettingsView_Tab_Navigator(CropRecordsClientDB.ClientDeviceUser clientDeviceUser, IServiceProvider serviceProvider)
        {
            _clientDeviceUser = clientDeviceUser;
            _serviceProvider = serviceProvider;
        }

        public void ShowSync_Screen(TabbedView_ViewModel tabbedView)
        {
            var screenIdentifier = $"AdminSyncSettings {_clientDeviceUser.ClientDeviceUserID}";
            if (tabbedView.ScreenAlreadyExists(screenIdentifier))
            {
                tabbedView.FocusTab(screenIdentifier);
                return;
            }

            var syncView = _serviceProvider.GetRequiredService<AdminSyncSettingsView_ViewModel>();
            syncView.TabbedView = tabbedView;
            syncView.SetApp(tabbedView.App);
            tabbedView.AddDocument(syncView, screenIdentifier);

        }
    }
}
