/*
 * Opens the user file sync setup screen in a tab. A view model is resolved from the container,
 * linked to the tabbed view, and given the company and the file sync IPC client. It is then added
 * to the tabbed view.
 */
using Microsoft.Extensions.DependencyInjection;
using DalbeZo.Views.UserView.User_FileSyncSetup_WPF;
using System;
using CropRecordsClientDB;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    /// <summary>
    /// Tabed view zone for user file sync setup
    /// </summary>
    [CropRecordsPCL.SRDISingleton()]
    public class UserFileSyncSetup_Tab_Navigator
    {
        IServiceProvider serviceProvider;

        public UserFileSyncSetup_Tab_Navigator(IServiceProvider serviceProvider)
        {
            this.serviceProvider = serviceProvider;
        }

        
        public void DisplayUserFileSyncSetup(TabbedView_ViewModel tabbedView, Company company, IFileSyncService_IPCClient fileSyncService_Client)
        {
            User_FileSyncSetup_View_ViewModel viewModel = this.serviceProvider.GetRequiredService<User_FileSyncSetup_View_ViewModel>();
            viewModel.TabbedView = tabbedView;

            viewModel.SetApp(company, fileSyncService_Client);
            
            // The screen ID is null and no existence check comes first, so each call builds and
            // adds another view model.
            tabbedView.AddDocument(viewModel, null);
        }
    }
}
