/*
 * Opens the admin climate field view as a document in a tabbed view. DisplayAdminClimateFieldView
 * either focuses a tab already holding its screen key, or resolves a new view model, points it at
 * the tabbed view, runs SetApp with the tabbed view's App and adds it under that key.
 */
using System;
using DalbeZo.Views.UserView.AdminClimateFieldView;
using CropRecordsClientDB;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [SRDISingleton]
    public class AdminClimateFieldView_TabNavigator
    {
        private IServiceProvider _serviceProvider;
        private ClientDeviceUser _clientDeviceUser;

        public AdminClimateFieldView_TabNavigator(IServiceProvider serviceProvider, ClientDeviceUser clientDeviceUser)
        {
            _serviceProvider = serviceProvider;
            _clientDeviceUser = clientDeviceUser;
        }


        public void DisplayAdminClimateFieldView(TabbedView_ViewModel tabbedView)
        {
            // For a device ID D the key reads "AdminClimateFieldView D"; it has no other part.
            string screenID = $"AdminClimateFieldView {_clientDeviceUser.ClientDeviceID}";

            if (tabbedView.ScreenAlreadyExists(screenID))
            {
                tabbedView.FocusTab(screenID);
                return;
            }

            AdminClimateFieldView_ViewModel viewModel = _serviceProvider.GetRequiredService<AdminClimateFieldView_ViewModel>();
            viewModel.TabbedView = tabbedView;
            viewModel.SetApp(tabbedView.App);
            tabbedView.AddDocument(viewModel, screenID);

        }


    }
}
