/*
 * Opens a new file sync server configuration tab: the view model is resolved from the service
 * provider, given the tabbed view and then the tabbed view's App, and added.
 */
using DalbeZo.Views.UserView.User_FileSync_View;

using Microsoft.Extensions.DependencyInjection;

using System;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [CropRecordsPCL.SRDISingleton()]

    public class UserFileSyncConfigureServerView_TabNavigator
    {
        IServiceProvider services;

        public UserFileSyncConfigureServerView_TabNavigator(IServiceProvider serviceProvider)
        {
            services = serviceProvider;
        }

        public void DisplayUserFileSyncConfigureServerView(TabbedView_ViewModel tabbedView)
        {
            var viewModel = services.GetRequiredService<User_FileSync_ConfigureServer_View_ViewModel>();
            viewModel.TabbedView = tabbedView;
            viewModel.SetApp(tabbedView.App);
            // Added without a screen id, so each call opens another configuration tab.
            tabbedView.AddDocument(viewModel);
        }
    }
}
