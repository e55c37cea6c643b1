/*
 * Opens the EULA history tab for one contact. The key is built from the contact ID, so each
 * contact gets its own tab and a repeat request focuses it. The contact, user IDs and names go to
 * the view model through SetApp. After the tab is added, the view model's data load is awaited.
 */
using DalbeZo;
using DalbeZo.Views.UserView.AdminUserManagement;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Threading.Tasks;

namespace DalbeZo.Views.MainWPF.TabbedView {
    [CropRecordsPCL.SRDISingleton]
    public class AdminUserManagement_Contact_EulaHistory_TabNavigator {
        private IServiceProvider _serviceProvider;

        public AdminUserManagement_Contact_EulaHistory_TabNavigator(
            IServiceProvider serviceProvider) {
            _serviceProvider = serviceProvider;
        }

        public async Task DisplayAdminUserManagement_Contact_EulaHistory(
            TabbedView_ViewModel tabbedView,
            Guid contactID,
            Guid userID,
            string userName,
            string companyName) {
            // Keyed by contact rather than device, so the histories of different contacts can be
            // open side by side.
            var screenID = $"DisplayAdminUserManagement_Contact_EulaHistory {contactID}";

            if (tabbedView.ScreenAlreadyExists(screenID)) {
                tabbedView.FocusTab(screenID);
                return;
            }

            var viewModel = _serviceProvider.GetRequiredService<AdminUserManagement_Contact_EulaHistory_ViewModel>();
            viewModel.TabbedView = tabbedView;
            viewModel.SetApp(tabbedView.App, contactID, userID, userName, companyName);

            // The document is added under the screen key.
            tabbedView.AddDocument(viewModel, screenID);
            // Loading starts after AddDocument, so the tab is visible before its data arrives. The
            // returned task completes only when loading ends.
            await viewModel.LoadDataAsync();
        }
    }
}
