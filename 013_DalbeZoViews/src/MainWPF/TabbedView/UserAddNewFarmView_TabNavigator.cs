/*
 * Opens a new add farm tab: the view model is resolved, given the tabbed view, told to set its
 * device user, and added as a document.
 */
using DalbeZo.Views.UserView.User_AddNewFarm;

using Microsoft.Extensions.DependencyInjection;

using System;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [CropRecordsPCL.SRDISingleton()]
    public class UserAddNewFarmView_TabNavigator
    {
        IServiceProvider services;

        public UserAddNewFarmView_TabNavigator(IServiceProvider serviceProvider)
        {
            services = serviceProvider;
        }

        public void Display_UserAddNewFarmView(TabbedView_ViewModel tabbedView)
        {
            var viewModel = services.GetRequiredService<User_AddNewFarm2_View_ViewModel>();
            viewModel.TabbedView = tabbedView;
            // Takes no arguments here, unlike the app and company setters used elsewhere; it runs
            // after TabbedView is assigned.
            viewModel.SetClientDeviceUser();
            tabbedView.AddDocument(viewModel);
        }
    }
}
