/*
 * Opens a new file sync configuration editor tab for a company, handing the view model the app,
 * the company and the IPC client of the file sync service passed in by the caller.
 */
using DalbeZo.Views.UserView.User_FileSync_View;

using CropRecordsClientDB;

using Microsoft.Extensions.DependencyInjection;

using System;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [CropRecordsPCL.SRDISingleton()]
    public class UserFileSyncEditConfigurationView_TabNavigator
    {
        IServiceProvider services;

        public UserFileSyncEditConfigurationView_TabNavigator(IServiceProvider serviceProvider)
        {
            services = serviceProvider;
        }

        public void DisplayUserFileSyncEditConfigurationView(TabbedView_ViewModel tabbedView, Company company, IFileSyncService_IPCClient fileSyncService_Client)
        {
            var viewModel = services.GetRequiredService<User_FileSync_EditConfiguration_View_ViewModel>();
            viewModel.TabbedView = tabbedView;
            // The IPC client is passed straight through from the caller, so the view model uses
            // the caller's client rather than resolving one of its own.
            viewModel.SetApp(tabbedView.App, company, fileSyncService_Client);
            tabbedView.AddDocument(viewModel);
        }
    }
}
