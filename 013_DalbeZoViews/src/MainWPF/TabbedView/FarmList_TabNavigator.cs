/*
 * Opens the farm list as a tab, one per client device user ID, and focuses the existing tab when
 * that ID is already open.
 */
using CropRecordsClientDB;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [SRDISingleton]
    public class FarmList_TabNavigator
    {
        ClientDeviceUser clientDeviceUser;
        IServiceProvider serviceProvider;

        public FarmList_TabNavigator(ClientDeviceUser clientDeviceUser, IServiceProvider serviceProvider)
        {
            this.clientDeviceUser = clientDeviceUser;
            this.serviceProvider = serviceProvider;
        }
        public void DisplayFarmListView(TabbedView_ViewModel tabbedView)
        {
            // Keyed on the injected client device user rather than on any farm; for example, user
            // ID 3 gives "FarmList 3".
            var screenID = $"FarmList {this.clientDeviceUser.ClientDeviceUserID}";
            if (tabbedView.ScreenAlreadyExists(screenID))
            {
                tabbedView.FocusTab(screenID);
                return;
            }

            // The view model gets the tabbed view first, then the app, before it is added.
            var viewModel = this.serviceProvider.GetRequiredService<FarmList.FarmList_ViewModel>();
            viewModel.TabbedView = tabbedView;

            viewModel.SetApp(tabbedView.App);

            tabbedView.AddDocument(viewModel, screenID);

        }

    }
}
