/*
 * Opens the settings view model for the current device user as a tab, or focuses the tab already
 * open for that user. The user comes from the constructor, so every call through one instance
 * targets the same screen id.
 */
using DalbeZo.Views.UserView.UserSettings;

using CropRecordsClientDB;

using Microsoft.Extensions.DependencyInjection;

using System;
using System.Windows.Controls;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [CropRecordsPCL.SRDISingleton()]
    public class UserSettingsView_TabNavigator
    {
        /// <summary>
        /// Device user injected once; its UserID keys the settings tab.
        /// </summary>
        ClientDeviceUser clientDeviceUser;
        IServiceProvider services;

        public UserSettingsView_TabNavigator(ClientDeviceUser clientDeviceUser, IServiceProvider serviceProvider)
        {
            this.clientDeviceUser = clientDeviceUser;
            this.services = serviceProvider;
        }

        public void DisplayUserSettingsView(TabbedView_ViewModel tabbedView)
        {
            // Keyed on the user, e.g. UserID 17 gives "UserSettings 17", so at most one settings
            // tab is opened per user through this method.
            var screenID = $"UserSettings {this.clientDeviceUser.UserID}";
            if (tabbedView.ScreenAlreadyExists(screenID))
            {
                tabbedView.FocusTab(screenID);
                return;
            }

            var viewModel = services.GetRequiredService<UserSettingsView_ViewModel>();
            viewModel.TabbedView = tabbedView;
            // SetUser is given only the App; the user id shapes the screen id, not the view
            // model's input.
            viewModel.SetUser(tabbedView.App);
            tabbedView.AddDocument(viewModel, screenID);
        }
    }
}
