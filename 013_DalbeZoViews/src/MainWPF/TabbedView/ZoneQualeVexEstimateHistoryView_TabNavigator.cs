/*
 * Opens the zone estimate history screen once per client device. A null tabbed view makes the call
 * return with nothing shown. An open tab under the device key is focused. Otherwise a resolved
 * view model is wired to the tabbed view, added, and then told to load its data.
 */
using System;
using DalbeZo.Views.QualeVex;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [SRDISingleton]
    public class ZoneQualeVexEstimateHistoryView_TabNavigator
    {
        private IClientDeviceUser _clientDeviceUser;
        IServiceProvider _serviceProvider;
        public ZoneQualeVexEstimateHistoryView_TabNavigator(IClientDeviceUser clientDeviceUser, IServiceProvider serviceProvider)
        {
            _clientDeviceUser = clientDeviceUser;
            _serviceProvider = serviceProvider;
        }

        public void DisplayZoneQualeVexEstimateHistoryView(TabbedView_ViewModel? tabbedView)
        {
            if (tabbedView == null)
            {
                return;
            }

            var screenIdentifier = $"DisplayZoneQualeVexEstimateHistoryView {_clientDeviceUser.ClientDeviceID}";
            if (tabbedView.ScreenAlreadyExists(screenIdentifier))
            {
                tabbedView.FocusTab(screenIdentifier);
                return;
            }

            var screen = _serviceProvider.GetRequiredService<ZoneQualeVexEstimateHistory_ViewModel>();
            screen.TabbedView = tabbedView;
            tabbedView.AddDocument(screen, screenIdentifier);

            // Loading runs after AddDocument, so the tab is already in the tabbed view while its
            // data is fetched.
            screen.LoadData();
        }
    }
}
