/*
 * Opens the sharing screen for a farm as a tab, giving the view model the tabbed view's app and
 * the farm. No screen ID is passed, so every call adds a new tab.
 */
using DalbeZo.Views.FarmView.FarmSharing;
using CropRecordsClientDB;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [SRDISingleton]
    public class FarmSharingView_TabNavigator
    {
        private IServiceProvider serviceProvider;

        public FarmSharingView_TabNavigator(IServiceProvider serviceProvider)
        {
            this.serviceProvider = serviceProvider;
        }
        public void DisplayFarmSharingView(TabbedView_ViewModel tabbedView, Farm_Desktop farm)
        {

            var parameterViewModel = this.serviceProvider.GetRequiredService<FarmSharing_ViewModel>();
            parameterViewModel.TabbedView = tabbedView;
            parameterViewModel.SetApp(tabbedView.App, farm);
            tabbedView.AddDocument(parameterViewModel);

        }
    }
}
