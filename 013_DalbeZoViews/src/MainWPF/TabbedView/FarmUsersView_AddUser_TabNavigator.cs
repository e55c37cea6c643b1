/*
 * Opens an add-user screen for a farm as a tab, giving the view model the tabbed view's app and
 * the farm. Without a screen ID, each call adds another tab.
 */
using DalbeZo.Views.FarmView.FarmUsers;
using CropRecordsClientDB;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [SRDISingleton]
    public class FarmUsersView_AddUser_TabNavigator
    {
        private IServiceProvider serviceProvider;

        public FarmUsersView_AddUser_TabNavigator(IServiceProvider serviceProvider)
        {
            this.serviceProvider = serviceProvider;
        }
        public void DisplayFarmUsersAddUserView(TabbedView_ViewModel tabbedView, Farm_Desktop farm)
        {
            var viewModel = this.serviceProvider.GetRequiredService<FarmUsers_AddUser_ViewModel>();
            viewModel.TabbedView = tabbedView;
            // Set up before AddDocument, so the tab is added with its farm already assigned.
            viewModel.SetFarm(tabbedView.App, farm);
            tabbedView.AddDocument(viewModel);

        }


    }
}
