/*
 * Opens the file sync troubleshooting screen in a tab. Its view model comes from the container and
 * gets the tabbed view and the caller's file sync IPC client. It is added with a null screen ID,
 * so no existing tab is looked up or focused.
 */
using DalbeZo.Views.UserView.User_FileSync_View;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    /// <summary>
    /// File Sync Trouble Shooting view tab navigator
    /// </summary>
    [CropRecordsPCL.SRDISingleton()]
    public class User_FileSync_TroubleShooting_View_TabNavigator
    {
        IServiceProvider serviceProvider;
        
        public User_FileSync_TroubleShooting_View_TabNavigator(IServiceProvider serviceProvider)
        {
            this.serviceProvider = serviceProvider;
        }

        public void Display_User_FileSync_TroubleShooting_View(TabbedView_ViewModel tabbedView, CropRecordsClientDB.IFileSyncService_IPCClient fileSyncService_Client)
        {
            User_FileSync_TroubleShooting_View_ViewModel viewModel = this.serviceProvider.GetRequiredService<User_FileSync_TroubleShooting_View_ViewModel>();

            viewModel.TabbedView = tabbedView;

            // Unlike the speed test screen, this view model receives the IPC client rather than
            // the App.
            viewModel.SetApp(fileSyncService_Client);

            tabbedView.AddDocument(viewModel, null);
        }
    }
}
