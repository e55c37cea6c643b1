/*
 * Opens a new crop settings tab for one crop, passing the injected device user along with the
 * company, crop, optional grower and a flag for showing the grower. No screen id is used, so every
 * call adds a tab.
 */
using DalbeZo.Views.UserView.CropSettings;
using CropRecordsClientDB;
using CropRecordsPCL;

using Microsoft.Extensions.DependencyInjection;

using System;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [SRDISingleton()]
    public class CropSettingsView_TabNavigator
    {
        /// <summary>
        /// Device user supplied by the constructor and fixed for this instance's lifetime; every
        /// crop settings tab opened here receives the same user.
        /// </summary>
        ClientDeviceUser clientDeviceUser;
        IServiceProvider services;

        public CropSettingsView_TabNavigator(ClientDeviceUser clientDeviceUser, IServiceProvider serviceProvider)
        {
            this.clientDeviceUser = clientDeviceUser;
            this.services = serviceProvider;
        }

        public void DisplayCropSettingsView(TabbedView_ViewModel tabbedView, CropRecordsClientDB.Company company, CropRecordsClientDB.Crop crop, CropRecordsClientDB.Company? grower, bool showGrower)
        {
            var clientDeviceUser = this.clientDeviceUser;

            var viewModel = services.GetRequiredService<CropSettingsView_ViewModel>();
            viewModel.TabbedView = tabbedView;
            // The grower may be null, and it is passed through unchanged together with showGrower;
            // how the view model handles a null grower is left to SetCrop.
            viewModel.SetCrop(tabbedView.App, clientDeviceUser, company, crop, grower, showGrower);
            tabbedView.AddDocument(viewModel);
        }
    }
}
