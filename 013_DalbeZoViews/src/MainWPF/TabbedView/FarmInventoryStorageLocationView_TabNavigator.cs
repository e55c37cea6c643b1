/*
 * Opens a tab for one storage location of a farm, giving the view model the app, the injected
 * client device user, the farm and the location. It makes no existing-tab check and passes no
 * screen ID, so repeated calls for the same location each add a tab.
 */
using DalbeZo.Views.FarmView.FarmInventory;
using CropRecordsClientDB;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Windows;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [SRDISingleton]
    public class FarmInventoryStorageLocationView_TabNavigator
    {
        private ClientDeviceUser clientDeviceUser;
        private IServiceProvider serviceProvider;

        public FarmInventoryStorageLocationView_TabNavigator(ClientDeviceUser clientDeviceUser, IServiceProvider serviceProvider)
        {
            this.clientDeviceUser = clientDeviceUser;
            this.serviceProvider = serviceProvider;
        }
        public void DisplayFarmInventoryStorageLocationView(TabbedView_ViewModel tabbedView, Farm_Desktop farm, StorageLocation storageLocation)
        {

            var parameterViewModel = this.serviceProvider.GetRequiredService<FarmInventory_StorageLocation_View_ViewModel>();
            parameterViewModel.TabbedView = tabbedView;
            // The client device user comes from the constructor, not from the caller.
            parameterViewModel.SetStorageLocation(tabbedView.App, clientDeviceUser, farm, storageLocation);
            tabbedView.AddDocument(parameterViewModel);
        }


    }
}
