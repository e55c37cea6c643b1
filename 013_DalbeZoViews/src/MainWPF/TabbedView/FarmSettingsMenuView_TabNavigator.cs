/*
 * Shows the farm settings menu either as a tab in a tabbed view or in a separate tabbed window
 * sized from the app's main form. The tab path uses the tabbed view's app; the window path uses
 * the injected app and sets no TabbedView. Neither path checks for an open screen.
 */
using DalbeZo.Views.UserView.CompanySettings;
using CropRecordsClientDB;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Windows;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [SRDISingleton]
    public class FarmSettingsMenuView_TabNavigator
    {
        private IServiceProvider serviceProvider;
        private CropRecordsApp app;

        public FarmSettingsMenuView_TabNavigator(IServiceProvider serviceProvider, CropRecordsApp app)
        {
            this.serviceProvider = serviceProvider;
            this.app = app;
        }
        public void DisplayFarmSettingsMenuView(TabbedView_ViewModel tabbedView, Farm_Desktop farm)
        {
            var parameterViewModel = this.serviceProvider.GetRequiredService<FarmSettingsMenu_View_ViewModel>();
            parameterViewModel.TabbedView = tabbedView;
            parameterViewModel.SetApp(tabbedView.App, farm);
            tabbedView.AddDocument(parameterViewModel);
        }
        public void DisplayFarmSettingsMenuDialog(Farm_Desktop farm)
        {
            // The window is 50 smaller than the main form in each direction; for example, a 1200
            // by 800 form gives 1150 by 750.
            var width = this.app.MainForm.Width - 50;
            var height = this.app.MainForm.Height - 50;
            var viewModel = this.serviceProvider.GetRequiredService<FarmSettingsMenu_View_ViewModel>();
            viewModel.SetApp(this.app, farm);
            viewModel.ShowTabCloseButton = false;

            // Unlike the inventory and farm points windows, this passes showDialog true.
            this.app.DisplayWPFTabbedWindow(showDialog: true, title: "Farm Settings", resizeMode: ResizeMode.CanResizeWithGrip,
                viewModel: viewModel, width: width, height: height);
        }

    }
}
