/*
 * Opens the crop plantings report for a farm and crop year as a tab. It resolves the view model
 * from the service provider and passes it the app, the farm and the year.
 */
using DalbeZo.Views.FarmView.FarmCropPlantingsReport;
using CropRecordsClientDB;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [SRDISingleton]
    public class FarmCropPlantingsReport_TabNavigator
    {
        private IServiceProvider serviceProvider;

        public FarmCropPlantingsReport_TabNavigator(IServiceProvider serviceProvider)
        {
            this.serviceProvider = serviceProvider;
        }
        public void DisplayFarmCropPlantingsReport(TabbedView_ViewModel tabbedView, Farm_Desktop farm, int cropYear)
        {
            // The ID holds only the farm ID and not cropYear. If the farm's report tab is already
            // open, it is focused and the requested year is not applied.
            var screenID = $"FarmCropPlantinsReport {farm.FarmID}";
            if (tabbedView.ScreenAlreadyExists(screenID))
            {
                tabbedView.FocusTab(screenID);
                return;
            }

            var viewModel = this.serviceProvider.GetRequiredService<FarmCropPlantingsReport_ViewModel>();
            viewModel.TabbedView = tabbedView;
            viewModel.SetFarm(tabbedView.App, farm, cropYear);
            tabbedView.AddDocument(viewModel, screenID);
        }
    }
}
