/*
 * Opens a tab showing the Swat maps overview for a farm, resolving the view model from the service
 * provider. No screen ID is passed, so repeated calls each add a tab.
 */
using DalbeZo.Views.FarmView;
using CropRecordsClientDB;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [SRDISingleton]
    public class FarmSwatMapsOverviewView_TabNavigator
    {
        private IServiceProvider serviceProvider;

        public FarmSwatMapsOverviewView_TabNavigator(IServiceProvider serviceProvider)
        {
            this.serviceProvider = serviceProvider;
        }
        public void DisplayFarmSwatMapsOverviewView(TabbedView_ViewModel tabbedView, Farm_Desktop farm)
        {
            var viewModel = this.serviceProvider.GetRequiredService<FarmSwatMapsOverviewView_ViewModel>();
            viewModel.TabbedView = tabbedView;
            // SetApp here receives only the farm, not the app.
            viewModel.SetApp(farm);
            tabbedView.AddDocument(viewModel);
        }


    }
}
