/*
 * Opens the maps screen for a farm as a tab, or focuses the open tab whose ID matches the farm.
 */
using DalbeZo.Views.FarmView;
using DalbeZo.Views.FarmView.FarmMaps;
using CropRecordsClientDB;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Windows;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [SRDISingleton]
    public class FarmMapsView_TabNavigator
    {
        private IServiceProvider serviceProvider;

        public FarmMapsView_TabNavigator(IServiceProvider serviceProvider)
        {
            this.serviceProvider = serviceProvider;
        }
        public void DisplayFarmMapsView(TabbedView_ViewModel tabbedView, Farm_Desktop farm)
        {
            // For example, FarmID 9 gives "FarmMapsView 9".
            var screenID = $"FarmMapsView {farm.FarmID}";
            if (tabbedView.ScreenAlreadyExists(screenID))
            {
                tabbedView.FocusTab(screenID);
                return;
            }

            var viewModel = this.serviceProvider.GetRequiredService<FarmMaps_View_ViewModel>();
            viewModel.TabbedView = tabbedView;
            // Load takes the tabbed view's app along with the farm, and the view model is set up
            // before AddDocument receives it.
            viewModel.Load(tabbedView.App, farm);
            tabbedView.AddDocument(viewModel, screenID);

        }
    }
}
