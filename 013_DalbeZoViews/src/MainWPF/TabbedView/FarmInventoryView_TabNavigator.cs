/*
 * Shows a farm's inventory either as a tab in a tabbed view or in a separate tabbed window opened
 * through the app. Both paths resolve the same view model type and give it the farm. Neither
 * checks for an open screen, so each call opens a new tab or window.
 */
using DalbeZo.Views.FarmView.FarmInventory;
using CropRecordsClientDB;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;
using Sentry;
using System;
using System.Windows;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [SRDISingleton]
    public class FarmInventoryView_TabNavigator
    {
        private IServiceProvider serviceProvider;
        private CropRecordsApp app;

        public FarmInventoryView_TabNavigator(IServiceProvider serviceProvider, CropRecordsApp app)
        {
            this.serviceProvider = serviceProvider;
            this.app = app;
        }
        public void DisplayFarmInventoryView(TabbedView_ViewModel tabbedView, Farm_Desktop farm)
        {
            var parameterViewModel = this.serviceProvider.GetRequiredService<FarmInventory_View_ViewModel>();
            parameterViewModel.TabbedView = tabbedView;
            parameterViewModel.SetFarm(farm);
            tabbedView.AddDocument(parameterViewModel);
        }
        /// <summary>
        /// Opens an 800 by 600 resizable window titled Inventory through the injected app, with
        /// showDialog false. The tab close button is hidden and no TabbedView is assigned.
        /// </summary>
        public void Display_Inventory_View_Dialog(Farm_Desktop farm)
        {
            var viewModel = this.serviceProvider.GetRequiredService<FarmInventory_View_ViewModel>();
            viewModel.ShowTabCloseButton = false;
            viewModel.SetFarm(farm);
            this.app.DisplayWPFTabbedWindow(showDialog: false, title: "Inventory", resizeMode: ResizeMode.CanResizeWithGrip,
            viewModel: viewModel, width: 800, height: 600);
        }
    }
}
