/*
 * Opens one tab per zone water estimate for this client device. The key joins the device ID with
 * the estimate's unique ID. A matching tab is focused. Otherwise a resolved view model is added
 * and then loaded with that estimate.
 */
using System;
using DalbeZo.Views.QualeVex;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.WaterModel.WaterEstimates;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [SRDISingleton]
    public class ZoneQualeVexEstimateView_TabNavigator
    {
        private IClientDeviceUser _clientDeviceUser;
        IServiceProvider _serviceProvider;
        public ZoneQualeVexEstimateView_TabNavigator(IClientDeviceUser clientDeviceUser, IServiceProvider serviceProvider)
        {
            _clientDeviceUser = clientDeviceUser;
            _serviceProvider = serviceProvider;
        }

        public void DisplayZoneQualeVexEstimateView(TabbedView_ViewModel tabbedView, ZoneWaterEstimate zoneWaterEstimate)
        {
            // The estimate must be non-null because its unique ID is read here. Two different
            // estimates give two keys and so two tabs.
            var screenIdentifier = $"DisplayZoneQualeVexEstimateView {_clientDeviceUser.ClientDeviceID} {zoneWaterEstimate.UniqueID}";
            if (tabbedView.ScreenAlreadyExists(screenIdentifier))
            {
                tabbedView.FocusTab(screenIdentifier);
                return;
            }

            var screen = _serviceProvider.GetRequiredService<ZoneQualeVexEstimate_ViewModel>();
            screen.TabbedView = tabbedView;
            tabbedView.AddDocument(screen, screenIdentifier);

            // The estimate is passed to LoadData only after the tab is added, so a repeat call for
            // the same estimate just focuses the tab and loads nothing again.
            screen.LoadData(zoneWaterEstimate);
        }
    }
}
