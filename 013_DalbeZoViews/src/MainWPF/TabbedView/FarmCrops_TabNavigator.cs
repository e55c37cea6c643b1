/*
 * Opens the crops screen for a farm and crop year as a tab. If a tab with the same farm-based ID
 * is already open, that tab is focused instead.
 */
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [SRDISingleton]
    public class FarmCrops_TabNavigator
    {
        private IServiceProvider serviceProvider;

        public FarmCrops_TabNavigator(IServiceProvider serviceProvider)
        {
            this.serviceProvider = serviceProvider;
        }
        public void DisplayFarmCrops(TabbedView_ViewModel tabbedView, Farm_Desktop farm, int cropYear)
        {
            // Keyed on farm ID only, so a call for another crop year of an open farm focuses the
            // existing tab without calling SetFarm.
            var screenID = $"FarmCrops {farm.FarmID}";
            if (tabbedView.ScreenAlreadyExists(screenID))
            {
                tabbedView.FocusTab(screenID);
                return;
            }

            var viewModel = this.serviceProvider.GetRequiredService<FarmView.Crops.FarmCrops_ViewModel>();
            viewModel.TabbedView = tabbedView;
            viewModel.SetFarm(farm, cropYear);
            tabbedView.AddDocument(viewModel, screenID);

        }
    }
}
