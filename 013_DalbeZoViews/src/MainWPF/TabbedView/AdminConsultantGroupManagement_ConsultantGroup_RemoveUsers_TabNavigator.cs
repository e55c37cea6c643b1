/*
 * Opens the tab for removing users from one company's consultant group. A tab under the key of
 * device ID and company ID is focused if present; otherwise the view model is resolved, linked to
 * the tabbed view and given the App and company ID through SetApp, and only then added under that
 * key.
 */
using System;
using DalbeZo.Views.Admin.AdminConsultantGroups.RemoveUsers;
using CropRecordsClientDB;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [SRDISingleton]
    public class AdminConsultantGroupManagement_ConsultantGroup_RemoveUsers_TabNavigator
    {
        /// <summary>
        /// Resolves the removal view model each time a new tab is needed.
        /// </summary>
        private IServiceProvider _serviceProvider;
        /// <summary>
        /// Its ClientDeviceID is the first variable part of the screen key.
        /// </summary>
        private ClientDeviceUser _clientDeviceUser;
        public AdminConsultantGroupManagement_ConsultantGroup_RemoveUsers_TabNavigator(IServiceProvider serviceProvider, ClientDeviceUser clientDeviceUser)
        {
            _serviceProvider = serviceProvider;
            _clientDeviceUser = clientDeviceUser;
        }


        /// <summary>
        /// The key holds the device ID and the company ID. While a removal tab is open, a call
        /// for the same company only focuses that tab.
        /// </summary>
        public void DisplayAdminConsultantGroupManagement_UserRemoval(TabbedView_ViewModel tabbedView, Guid companyId)
        {
            string screenID = $"AdminConsultantGroupManagement_ConsultantGroup_RemoveUsers {_clientDeviceUser.ClientDeviceID} {companyId}";

            if (tabbedView.ScreenAlreadyExists(screenID))
            {
                tabbedView.FocusTab(screenID);
                return;
            }

            AdminConsultantGroupManagement_ConsultantGroup_RemoveUsers_ViewModel viewModel = _serviceProvider.GetRequiredService<AdminConsultantGroupManagement_ConsultantGroup_RemoveUsers_ViewModel>();
            viewModel.TabbedView = tabbedView;
            // SetApp runs before AddDocument, so the view model already has its App and company
            // when it enters the tabbed view.
            viewModel.SetApp(tabbedView.App, companyId);
            tabbedView.AddDocument(viewModel, screenID);
        }


    }
}
