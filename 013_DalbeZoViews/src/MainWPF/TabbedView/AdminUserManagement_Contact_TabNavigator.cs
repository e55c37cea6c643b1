/*
 * Opens a tab for one contact record, keyed by contact ID. A second request for the same contact
 * focuses the existing tab, and different contacts get separate tabs. The user ID goes to the view
 * model but takes no part in the key.
 */
using DalbeZo;
using DalbeZo.Views.UserView.AdminUserManagement;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace DalbeZo.Views.MainWPF.TabbedView {
    [CropRecordsPCL.SRDISingleton]
    public class AdminUserManagement_Contact_TabNavigator {
        private IServiceProvider _serviceProvider;

        public AdminUserManagement_Contact_TabNavigator(
            IServiceProvider serviceProvider) {
            _serviceProvider = serviceProvider;
        }

        public void DisplayAdminUserManagement_Contact(
            TabbedView_ViewModel tabbedView,
            Guid contactID,
            Guid userID) {
            // Two calls with the same contact and different user IDs map to one tab, and the
            // second call's user ID is not applied.
            var screenID = $"DisplayAdminUserManagement_Contact {contactID}";

            if (tabbedView.ScreenAlreadyExists(screenID)) {
                tabbedView.FocusTab(screenID);
                return;
            }

            var viewModel = _serviceProvider.GetRequiredService<AdminUserManagement_Contact_ViewModel>();
            viewModel.TabbedView = tabbedView;
            viewModel.SetApp(tabbedView.App, contactID, userID);

            // The document is added under its screen key.
            tabbedView.AddDocument(viewModel, screenID);
        }
    }
}
