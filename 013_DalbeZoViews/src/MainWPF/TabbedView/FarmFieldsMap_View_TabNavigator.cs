/*
 * Opens a fields map tab for a farm, but only when the injected client device user has a current
 * user. No screen ID is passed, so no existing-tab check is made and each call adds another tab.
 */
using DalbeZo.Views.FarmView;
using DalbeZo.Views.FarmView.FarmOverview;
using CropRecordsClientDB;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Windows;
using Microsoft.Extensions.Logging;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [SRDISingleton]
    public class FarmFieldsMap_View_TabNavigator
    {
        private ClientDeviceUser clientDeviceUser;
        private IServiceProvider serviceProvider;

        public FarmFieldsMap_View_TabNavigator(ClientDeviceUser clientDeviceUser, IServiceProvider serviceProvider)
        {
            this.clientDeviceUser = clientDeviceUser;
            this.serviceProvider = serviceProvider;
        }
        public void DisplayFarmFieldsMap_View(TabbedView_ViewModel tabbedView, Farm_Desktop farm)
        {
            // With no current user the call returns without adding a tab or reporting anything.
            if (this.clientDeviceUser.CurrentUser is null)
                return;

            var viewModel = this.serviceProvider.GetRequiredService<FarmFieldsMapView_ViewModel>();
            viewModel.TabbedView = tabbedView;
            viewModel.SetApp(tabbedView.App, farm);
            tabbedView.AddDocument(viewModel);
        }
    }
}
