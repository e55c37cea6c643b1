/*
 * Opens the admin crop records pricing screen as a tab keyed by the client device ID. Instead of
 * asking a service provider, it builds the view model with new, handing it the same
 * ClientDeviceUser this class received, then sets TabbedView, runs SetApp and adds it under the
 * key.
 */
using DalbeZo.Views.UserView.AdminCropRecordsPricing;
using CropRecordsClientDB;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [SRDISingleton]
    public class AdminCropRecordsPricing_TabNavigator
    {

        /// <summary>
        /// Used both for the screen key and as the view model's constructor argument.
        /// </summary>
        private ClientDeviceUser _clientDeviceUser;

        public AdminCropRecordsPricing_TabNavigator(ClientDeviceUser clientDeviceUser)
        {
            _clientDeviceUser = clientDeviceUser;
        }


        public void DisplayAdminCropRecordsPricing(TabbedView_ViewModel tabbedView)
        {
            string screenID = $"AdminCropRecordsPricing {_clientDeviceUser.ClientDeviceID}";

            if (tabbedView.ScreenAlreadyExists(screenID))
            {
                tabbedView.FocusTab(screenID);
                return;
            }

            AdminCropRecordsPricing_ViewModel viewModel = new AdminCropRecordsPricing_ViewModel(_clientDeviceUser);

            viewModel.TabbedView = tabbedView;
            viewModel.SetApp(tabbedView.App);
            tabbedView.AddDocument(viewModel, screenID);

        }


    }
}
