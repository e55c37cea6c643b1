/*
 * Opens the overview screen for a farm as a tab, one per pairing of client device user and farm.
 * Repeat calls focus the existing tab.
 */
using DalbeZo.Views.FarmView.FarmOverview;
using CropRecordsClientDB;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [SRDISingleton]
    public class FarmOverviewView_TabNavigator
    {
        private IServiceProvider serviceProvider;
        private ClientDeviceUser clientDeviceUser;

        public FarmOverviewView_TabNavigator(IServiceProvider serviceProvider, ClientDeviceUser clientDeviceUser)
        {
            this.serviceProvider = serviceProvider;
            this.clientDeviceUser = clientDeviceUser;
        }
        public void DisplayFarmOverviewView(TabbedView_ViewModel tabbedView, Farm_Desktop farm)
        {
            // The user ID and farm ID are joined with no separator; for example, user 7 and farm
            // 12 give "FarmOverview 712".
            var screenID = $"FarmOverview {clientDeviceUser.ClientDeviceUserID}{farm.FarmID}";
            if (tabbedView.ScreenAlreadyExists(screenID))
            {
                tabbedView.FocusTab(screenID);
                return;
            }

            var viewModel = this.serviceProvider.GetRequiredService<FarmOverviewView_ViewModel>();
            viewModel.TabbedView = tabbedView;
            // SetFarm receives the app from the tabbed view, not a separately injected app.
            viewModel.SetFarm(tabbedView.App, farm);
            tabbedView.AddDocument(viewModel, screenID);

        }
    }
}
