/*
 * Opens the admin farm management screen for one grower company as a tab keyed by the company ID
 * alone. A matching tab is focused; otherwise an AdminFarmManagement_Grower_ViewModel is resolved,
 * linked to the tabbed view and given the App and company ID through SetApp before it is added.
 */
using DalbeZo.Views.UserView.AdminSystemFarms;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.ServerConnection;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [SRDISingleton]
    public class AdminSystemGrower_TabNavigator
    {
        private IServiceProvider _serviceProvider;

        public AdminSystemGrower_TabNavigator(IServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;
        }
        public void DisplayAdminSystemGrower(TabbedView_ViewModel tabbedView, Guid companyID)
        {
            // The key holds no device ID, so a company always maps to "DisplayAdminSystemGrower"
            // followed by its ID.
            string screenID = $"DisplayAdminSystemGrower {companyID}";

            if (tabbedView.ScreenAlreadyExists(screenID))
            {
                tabbedView.FocusTab(screenID);
                return;
            }
            AdminFarmManagement_Grower_ViewModel viewModel = _serviceProvider.GetRequiredService<AdminFarmManagement_Grower_ViewModel>();

            viewModel.TabbedView = tabbedView;
            viewModel.SetApp(tabbedView.App, companyID);
            // The document is added with the screen ID as its key, so the tabbed view can find it
            // again.
            tabbedView.AddDocument(viewModel, screenID);
        }
    }
}
