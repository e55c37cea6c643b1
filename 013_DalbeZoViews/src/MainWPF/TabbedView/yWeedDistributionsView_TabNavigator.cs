/*
 * Opens the weed distributions editor as a tab, one per client device ID, and focuses the existing
 * tab when that ID is already open.
 */
using DalbeZo.Views.EditDropDowns.WeedDistributions;
using CropRecordsClientDB;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Windows;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [SRDISingleton]
    public class yWeedDistributionsView_TabNavigator
    {
        ClientDeviceUser clientDeviceUser;
        IServiceProvider serviceProvider;
        public yWeedDistributionsView_TabNavigator(ClientDeviceUser clientDeviceUser, IServiceProvider serviceProvider)
        {
            this.clientDeviceUser = clientDeviceUser;
            this.serviceProvider = serviceProvider;
        }
        public void DisplayWeedDistributionsView(TabbedView_ViewModel tabbedView)
        {
            // Unlike the weed severities, weed types and weeds editor IDs, this one has no leading
            // space; for example, device 11 gives "WeedDistributions 11".
            var screenID = $"WeedDistributions {this.clientDeviceUser.ClientDeviceID}";
            if (tabbedView.ScreenAlreadyExists(screenID))
            {
                tabbedView.FocusTab(screenID);
                return;
            }

            // The view model is given the tabbed view and then the app before AddDocument receives
            // it under the same ID.
            var parameterViewModel = serviceProvider.GetRequiredService<WeedDistributionsView_ViewModel>();
            parameterViewModel.TabbedView = tabbedView;

            parameterViewModel.SetApp(tabbedView.App);

            tabbedView.AddDocument(parameterViewModel, screenID);

        }
    }
}
