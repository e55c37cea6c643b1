/*
 * Opens the database browser in the given tabbed view, but only while the injected device user has
 * a current user. The view model is resolved from the injected provider, linked to the tabbed
 * view, prepared with SetApp and then added without a screen key.
 */
using System;
using CropRecordsClientDB;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [SRDISingleton]
    public class DatabaseBrowser_TabNavigator
    {
        readonly ClientDeviceUser clientDeviceUser;
        readonly IServiceProvider serviceProvider;
        public DatabaseBrowser_TabNavigator(ClientDeviceUser clientDeviceUser, IServiceProvider serviceProvider)
        {
            this.clientDeviceUser = clientDeviceUser;
            this.serviceProvider = serviceProvider;
        }

        public void Display_DatabaseBrowser(TabbedView_ViewModel tabbedView)
        {
            // With no current user the method returns and opens nothing.
            if (clientDeviceUser.CurrentUser == null)
                return;

            var viewModel = serviceProvider.GetRequiredService<DatabaseBrowser_ViewModel>();
            viewModel.TabbedView = tabbedView;
            viewModel.SetApp();

            // No screen key is passed and nothing looks for an open browser, so every call that
            // gets this far reaches AddDocument.
            tabbedView.AddDocument(viewModel);
        }


    }
}
