/*
 * Opens the admin QualeVex details screen for one field. The key holds the device ID, farm ID and
 * field ID; if a tab has it, that tab is focused, otherwise a resolved view model is linked to the
 * tabbed view, given the App, farm, field and company IDs through SetApp, and added under the key.
 */
using System;
using DalbeZo.Views.UserView.AdminSystemFarms;
using DalbeZo.Views.UserView.AdminSystemFarms.AdminFieldQualeVexDetails;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.ServerConnection;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [SRDISingleton]
    public class AdminFieldQualeVexDetails_TabNavigator
    {
        private ClientDeviceUser _clientDeviceUser;
        private IServiceProvider _serviceProvider;

        public AdminFieldQualeVexDetails_TabNavigator(ClientDeviceUser clientDeviceUser, IServiceProvider serviceProvider)
        {
            _clientDeviceUser = clientDeviceUser;
            _serviceProvider = serviceProvider;
        }


        public void DisplayAdminFieldQualeVexDetails(TabbedView_ViewModel tabbedView, Guid farmID, Guid fieldID, Guid companyID)
        {
            // The company ID is not in the key, so the same farm and field under another company
            // focuses the existing tab.
            string screenID = $"AdminFieldQualeVexDetails {_clientDeviceUser.ClientDeviceID} {farmID} {fieldID}";

            if (tabbedView.ScreenAlreadyExists(screenID))
            {
                tabbedView.FocusTab(screenID);
                return;
            }


            AdminFieldQualeVexDetails_ViewModel viewModel = _serviceProvider.GetRequiredService<AdminFieldQualeVexDetails_ViewModel>();
            viewModel.TabbedView = tabbedView;
            viewModel.SetApp(tabbedView.App, farmID, fieldID, companyID);
            tabbedView.AddDocument(viewModel, screenID);
        }


    }
}
