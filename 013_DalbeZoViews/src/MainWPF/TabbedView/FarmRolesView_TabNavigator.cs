/*
 * Opens the roles screen for a farm as a tab, resolving the view model from the service provider
 * and setting its farm. No screen ID is passed, so repeated calls each add another tab.
 */
using DalbeZo.Views.FarmView.FarmRoles;
using CropRecordsClientDB;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [SRDISingleton]
    public class FarmRolesView_TabNavigator
    {
        IServiceProvider serviceProvider;
        public FarmRolesView_TabNavigator(IServiceProvider serviceProvider)
        {
            this.serviceProvider = serviceProvider;
        }
        public void DisplayFarmRolesView(TabbedView_ViewModel tabbedView, Farm_Desktop farm)
        {

            var parameterViewModel = this.serviceProvider.GetRequiredService<FarmRoles_View_ViewModel>();
            parameterViewModel.TabbedView = tabbedView;
            // Only the farm is passed; the app is not.
            parameterViewModel.SetFarm(farm);
            tabbedView.AddDocument(parameterViewModel);
        }

    }
}
