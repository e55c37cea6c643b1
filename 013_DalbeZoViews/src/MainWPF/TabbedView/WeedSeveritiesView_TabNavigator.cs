/*
 * Opens the weed severities editor as a tab keyed on the client device ID, and focuses the
 * existing tab when the same ID is open.
 */
using DalbeZo.Views.EditDropDowns.WeedSeverities;
using CropRecordsClientDB;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Windows;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [SRDISingleton]
    public class WeedSeveritiesView_TabNavigator
    {
        ClientDeviceUser clientDeviceUser;
        IServiceProvider serviceProvider;

        public WeedSeveritiesView_TabNavigator(ClientDeviceUser clientDeviceUser, IServiceProvider serviceProvider)
        {
            this.clientDeviceUser = clientDeviceUser;
            this.serviceProvider = serviceProvider;
        }
        public void DisplayWeedSeveritiesView(TabbedView_ViewModel tabbedView)
        {
            // The ID string begins with a space and is compared exactly as written; for example,
            // device 11 gives " WeedSeverities 11". Changing the string would stop tabs opened
            // with the old one from matching.
            var screenID = $" WeedSeverities {this.clientDeviceUser.ClientDeviceID}";
            if (tabbedView.ScreenAlreadyExists(screenID))
            {
                tabbedView.FocusTab(screenID);
                return;
            }

            var viewModel = serviceProvider.GetRequiredService<WeedSeveritiesView_ViewModel>();
            viewModel.TabbedView = tabbedView;

            // The view model is given the tabbed view's app before AddDocument receives it.
            viewModel.SetApp(tabbedView.App);

            tabbedView.AddDocument(viewModel, screenID);

        }

    }
}
