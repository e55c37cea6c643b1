/*
 * Opens the admin QualeVex fields-with-maps-to-build screen as a tab keyed by the client device
 * ID. A tab already under that key is focused and the method stops; otherwise the view model is
 * resolved, linked to the tabbed view, added under the key and then told to LoadData, with no
 * SetApp step.
 */
using System;
using DalbeZo.Views.UserView.AdminQualeVex;
using CropRecordsClientDB;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;
using CropRecordsPCL.Models;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [SRDISingleton]
    public class AdminQualeVexFieldsWithMapsToBuild_TabNavigator
    {
        private IClientDeviceUser _clientDeviceUser;
        private IServiceProvider _serviceProvider;

        public AdminQualeVexFieldsWithMapsToBuild_TabNavigator(IClientDeviceUser clientDeviceUser, IServiceProvider serviceProvider)
        {
            _clientDeviceUser = clientDeviceUser;
            _serviceProvider = serviceProvider;
        }


        public void DisplayAdminQualeVexFieldsWithMapsToBuild(TabbedView_ViewModel tabbedView)
        {
            string screenID = $"AdminQualeVexFieldsWithMapsToBuild {_clientDeviceUser.ClientDeviceID}";

            if (tabbedView.ScreenAlreadyExists(screenID))
            {
                tabbedView.FocusTab(screenID);
                return;
            }

            AdminQualeVexFieldsWithMapsToBuild_ViewModel viewModel = _serviceProvider.GetRequiredService<AdminQualeVexFieldsWithMapsToBuild_ViewModel>();
            viewModel.TabbedView = tabbedView;
            tabbedView.AddDocument(viewModel, screenID);
            // LoadData runs after AddDocument, so the document is already in the tabbed view when
            // loading begins.
            viewModel.LoadData();
        }


    }
}
