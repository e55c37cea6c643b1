/*
 * Opens the admin details screen for one farm as a tab. The key joins the client device ID and
 * farm ID; a match only focuses the existing tab, and otherwise a resolved view model gets the
 * tabbed view, then SetApp with the App, farm ID and farm name, and is added under the key.
 */
using System;
using DalbeZo.Views.UserView.AdminSystemFarms;
using DalbeZo.Views.UserView.AdminSystemFarms.AdminFarmDetails;
using CropRecordsClientDB;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [SRDISingleton]
    public class AdminFarmDetails_TabNavigator
    {
        private IServiceProvider _serviceProvider;
        private ClientDeviceUser _clientDeviceUser;

        public AdminFarmDetails_TabNavigator(IServiceProvider serviceProvider, ClientDeviceUser clientDeviceUser)
        {
            _serviceProvider = serviceProvider;
            _clientDeviceUser = clientDeviceUser;
        }


        public void DisplayAdminFarmDetails(TabbedView_ViewModel tabbedView, Guid farmID, string farmName)
        {
            // The farm name is left out of the key, so a second call for the same farm with a
            // different name focuses the first tab.
            string screenID = $"AdminFarmDetails {_clientDeviceUser.ClientDeviceID} {farmID}";

            if (tabbedView.ScreenAlreadyExists(screenID))
            {
                tabbedView.FocusTab(screenID);
                return;
            }

            AdminFarmDetails_ViewModel viewModel = _serviceProvider.GetRequiredService<AdminFarmDetails_ViewModel>();
            viewModel.TabbedView = tabbedView;
            viewModel.SetApp(tabbedView.App, farmID, farmName);
            tabbedView.AddDocument(viewModel, screenID);

        }


    }
}
