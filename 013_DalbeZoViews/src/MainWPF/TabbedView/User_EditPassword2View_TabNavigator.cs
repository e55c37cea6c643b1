/*
 * Opens a new password editing tab: the view model is resolved from the service provider, given
 * the tabbed view and then the tabbed view's App, and added as a document.
 */
using DalbeZo.Views.UserView.UserEditPassword;

using CropRecordsClientDB;
using CropRecordsPCL;

using Microsoft.Extensions.DependencyInjection;

using System;
using System.Windows.Controls;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [SRDISingleton()]
    public class User_EditPassword2View_TabNavigator
    {
        IServiceProvider services;

        public User_EditPassword2View_TabNavigator(IServiceProvider serviceProvider)
        {
            services = serviceProvider;
        }

        public void DisplayUser_EditPassword2View(TabbedView_ViewModel tabbedView, Farm_Desktop farm)
        {
            var viewModel = services.GetRequiredService<User_EditPassword2_View_ViewModel>();
            viewModel.TabbedView = tabbedView;
            // Only the App reaches the view model; the farm argument is not passed on, and no
            // screen id is used.
            viewModel.SetApp(tabbedView.App);
            tabbedView.AddDocument(viewModel);
        }
    }
}
