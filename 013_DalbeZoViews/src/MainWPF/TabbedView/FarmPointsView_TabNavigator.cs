/*
 * Shows a farm's points either as a tab in a tabbed view or in a separate 800 by 600 tabbed window
 * opened through the injected app. Neither path checks for an open screen, so each call adds a new
 * tab or window.
 */
using DalbeZo.Views.FarmView.FarmPoints;
using CropRecordsClientDB;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Windows;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [SRDISingleton]
    public class FarmPointsView_TabNavigator
    {
        private IServiceProvider serviceProvider;
        private CropRecordsApp app;

        public FarmPointsView_TabNavigator(IServiceProvider serviceProvider, CropRecordsApp app)
        {
            this.serviceProvider = serviceProvider;
            this.app = app;
        }
        public void DisplayFarmPointsView(TabbedView_ViewModel tabbedView, Farm_Desktop farm)
        {
            var parameterViewModel = this.serviceProvider.GetRequiredService<FarmPoints_View_ViewModel>();
            parameterViewModel.TabbedView = tabbedView;
            parameterViewModel.SetFarm(farm);
            tabbedView.AddDocument(parameterViewModel);
        }
        public void DisplayFarmPointsDialog(Farm_Desktop farm)
        {
            var viewModel = this.serviceProvider.GetRequiredService<FarmPoints_View_ViewModel>();
            // On the window path the view model has no tabbed view and no close button. The window
            // is titled Farm Points, can be resized with a grip, and is opened with showDialog
            // false.
            viewModel.TabbedView = null;
            viewModel.ShowTabCloseButton = false;
            viewModel.SetFarm(farm);
            this.app.DisplayWPFTabbedWindow(showDialog: false, title: "Farm Points", resizeMode: ResizeMode.CanResizeWithGrip,
            viewModel: viewModel, width: 800, height: 600);
        }

    }
}
