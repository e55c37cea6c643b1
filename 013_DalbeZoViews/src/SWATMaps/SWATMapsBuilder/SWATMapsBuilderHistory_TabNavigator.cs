/*
 * Opens the builder history screen as a tab in the given tabbed view, or focuses that tab if it is
 * already open. The tab key is a fixed prefix plus the device's ClientDeviceID, so the view holds
 * at most one history tab per device. A new view model is resolved from the container, linked to
 * the tabbed view and loaded through SetApp before it is added.
 */
using System.Windows;
using Microsoft.Extensions.DependencyInjection;
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.ServerConnection;

namespace DalbeZo.Views.SWATMaps.SWATMapsBuilder
{
    [SRDISingleton]
    public class SWATMapsBuilderHistory_TabNavigator
    {
        private readonly IServiceProvider _serviceProvider;
        private readonly ClientDeviceUser _clientDeviceUser;

        public SWATMapsBuilderHistory_TabNavigator(IServiceProvider serviceProvider, ClientDeviceUser clientDeviceUser)
        {
            _serviceProvider = serviceProvider;
            _clientDeviceUser = clientDeviceUser;
        }

        public void DisplaySwatMapsBuilderHistory(TabbedView_ViewModel tabbedView)
        {
            string uniqueViewString = "SWATMapsBuilderHistory " + _clientDeviceUser.ClientDeviceID.ToString();
            if (tabbedView.ScreenAlreadyExists(uniqueViewString))
            {
                tabbedView.FocusTab(uniqueViewString);
                return;
            }

            SWATMapsBuilderHistory_ViewModel newViewModel = _serviceProvider.GetRequiredService<SWATMapsBuilderHistory_ViewModel>();
            newViewModel.TabbedView = tabbedView;
            // SetApp starts the first history load before the tab is shown. It is not awaited.
            newViewModel.SetApp();

            tabbedView.AddDocument(newViewModel, uniqueViewString);
        }

    }
}
