/*
 * Opens a new file sync maintenance tab for a company, resolving the view model, giving it the
 * tabbed view, then the company and the caller's file sync IPC client, and adding it.
 */
using DalbeZo.Views.UserView.User_FileSync_View;

using CropRecordsClientDB;

using Microsoft.Extensions.DependencyInjection;

using System;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [CropRecordsPCL.SRDISingleton()]
    public class UserFileSyncMaintenanceView_TabNavigator
    {
        IServiceProvider services;

        public UserFileSyncMaintenanceView_TabNavigator(IServiceProvider serviceProvider)
        {
            services = serviceProvider;
        }

        public void DisplayUserFileSyncMaintenanceView(TabbedView_ViewModel tabbedView, Company company, IFileSyncService_IPCClient fileSyncService_Client)
        {
            var viewModel = services.GetRequiredService<User_FileSync_Maintenance_View_ViewModel>();
            viewModel.TabbedView = tabbedView;
            viewModel.SetApp(company, fileSyncService_Client);
            // Added without a screen id, so calling this again opens a second maintenance tab
            // rather than focusing the first.
            tabbedView.AddDocument(viewModel);
        }
    }
}
