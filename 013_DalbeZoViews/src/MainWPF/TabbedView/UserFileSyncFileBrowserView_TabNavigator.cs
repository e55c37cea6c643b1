/*
 * Opens a new file sync file browser tab for a company: the view model is resolved, given the
 * tabbed view, then the company and the caller's file sync IPC client, and added.
 */
using DalbeZo.Views.UserView.User_FileSync_View;

using CropRecordsClientDB;

using Microsoft.Extensions.DependencyInjection;

using System;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [CropRecordsPCL.SRDISingleton()]
    public class UserFileSyncFileBrowserView_TabNavigator
    {
        IServiceProvider services;

        public UserFileSyncFileBrowserView_TabNavigator(IServiceProvider serviceProvider)
        {
            services = serviceProvider;
        }

        public void DisplayUserFileSyncFileBrowserView(TabbedView_ViewModel tabbedView, Company company, IFileSyncService_IPCClient fileSyncService_Client)
        {
            var viewModel = services.GetRequiredService<FileSync_FileBrowser_View_ViewModel>();
            viewModel.TabbedView = tabbedView;
            // Unlike most of these navigators, SetApp here gets no App; it gets just the company
            // and client.
            viewModel.SetApp(company, fileSyncService_Client);
            tabbedView.AddDocument(viewModel);
        }
    }
}
