/*
 * Opens an edit screen for one user of a farm as a tab, passing the app, the farm and the user
 * record of the server sync type to the view model. No existing-tab check is made, so opening the
 * same user twice adds two tabs.
 */
using DalbeZo.Views.FarmView.FarmUsers;
using CropRecordsClientDB;
using CropRecordsPCL;
using GeoLibrary.Model;
using Microsoft.Extensions.DependencyInjection;
using System;
using CropRecordsPCL.Sync;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [SRDISingleton]
    public class FarmUsersView_EditUser_TabNavigator
    {
        IServiceProvider serviceProvider;
        public FarmUsersView_EditUser_TabNavigator(IServiceProvider serviceProvider)
        {
            this.serviceProvider = serviceProvider;
        }
        public void DisplayFarmUsersEditUserView(TabbedView_ViewModel tabbedView, Farm_Desktop farm, ServerSync_GetUsersForFarm_User_V1 farmContact)
        {
            var viewModel = this.serviceProvider.GetRequiredService<FarmUsers_EditUser_ViewModel>();
            viewModel.TabbedView = tabbedView;
            viewModel.SetFarmContact(tabbedView.App, farm, farmContact);
            tabbedView.AddDocument(viewModel);
        }
    }
}
