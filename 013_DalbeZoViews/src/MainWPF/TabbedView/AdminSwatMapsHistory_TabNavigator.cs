using System;
using DalbeZo.Views.SWATMaps.AdminSwatMapsHistory;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [SRDISingleton]
    public class AdminSwatMapsHistory_TabNavigator
    {
        private IServiceProvider _serviceProvider;
        private CropRecordsClientDB.ClientDeviceUser _clientDeviceUser;

        public AdminSwatMapsHistory_TabNavigator(IServiceProvider serviceProvider, CropRecordsClientDB.ClientDeviceUser clientDeviceUser)
        {
            _serviceProvider = serviceProvider;
            _clientDeviceUser = clientDeviceUser;
        }

        /// <summary>
        /// Reuses the admin history tab for this client device if one is open; otherwise builds and
        /// adds a new one.
        /// </summary>
        public void DisplayAdminSwatMapsHistory(TabbedView_ViewModel tabbedView)
        {
            // The key is the screen name plus the device ID, and the same text is what
            // ScreenAlreadyExists and FocusTab look up.
            var screenIdentifier = $"AdminSwatMapsHistory {_clientDeviceUser.ClientDeviceID}";
            if (tabbedView.ScreenAlreadyExists(screenIdentifier))
            {
                tabbedView.FocusTab(screenIdentifier);
                return;
            }

            // The view model gets the tabbed view and its app before AddDocument, so it is fully
            // wired by the time it is shown.
            var screen = _serviceProvider.GetRequiredService<AdminSwatMapsHistory_ViewModel>();
            screen.TabbedView = tabbedView;
            screen.SetApp(tabbedView.App);
            tabbedView.AddDocument(screen, screenIdentifier);

        }
    }
}
