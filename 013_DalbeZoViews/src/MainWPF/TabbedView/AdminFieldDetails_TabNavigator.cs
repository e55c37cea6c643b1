/*
 * Opens the admin details screen for one field of a farm. The key is built from the device ID,
 * farm ID and the FieldID read from fieldDto; a matching tab is focused, and otherwise, given a
 * current user, a resolved view model receives the App, farm ID, farm name and the whole fieldDto
 * through SetApp before being added.
 */
using System;
using DalbeZo.Views.UserView.AdminSystemFarms;
using DalbeZo.Views.UserView.AdminSystemFarms.AdminFieldDetails;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.ServerConnection;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [SRDISingleton]
    public class AdminFieldDetails_TabNavigator
    {
        private ClientDeviceUser _clientDeviceUser;
        private IServiceProvider _serviceProvider;

        public AdminFieldDetails_TabNavigator(ClientDeviceUser clientDeviceUser, IServiceProvider serviceProvider)
        {
            _clientDeviceUser = clientDeviceUser;
            _serviceProvider = serviceProvider;
        }


        public void DisplayAdminFieldDetails(TabbedView_ViewModel tabbedView, Guid farmID, string farmName, FarmAdminGetFieldsResult_Field_DTO fieldDto)
        {
            string screenID = $"AdminFieldDetails {_clientDeviceUser.ClientDeviceID} {farmID} {fieldDto.FieldID}";

            if (tabbedView.ScreenAlreadyExists(screenID))
            {
                tabbedView.FocusTab(screenID);
                return;
            }

            // This check follows the tab lookup, so an open tab is still focused with no current
            // user; with neither, the method adds nothing.
            if (_clientDeviceUser.CurrentUser == null)
                return;

            AdminFieldDetails_ViewModel viewModel = _serviceProvider.GetRequiredService<AdminFieldDetails_ViewModel>();
            viewModel.TabbedView = tabbedView;
            viewModel.SetApp(tabbedView.App, farmID, farmName, fieldDto);
            tabbedView.AddDocument(viewModel, screenID);
        }


    }
}
