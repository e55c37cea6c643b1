/*
 * Opens or refocuses the soil test sample ID search screen, one tab for each device user ID. A new
 * view model is linked to the tabbed view, prepared with SetApp and then added under the key.
 */
using System;
using DalbeZo.Views.SoilTests.SoilTestSampleIDs.SoilTestSampleIDSearchWPF;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [SRDISingleton]
    public class SoilTestSampleIDSearchScreen_TabNavigator
    {
        readonly CropRecordsClientDB.ClientDeviceUser clientDeviceUser;
        readonly IServiceProvider serviceProvider;

        public SoilTestSampleIDSearchScreen_TabNavigator(
            CropRecordsClientDB.ClientDeviceUser clientDeviceUser,
            IServiceProvider serviceProvider
        )
        {
            this.clientDeviceUser = clientDeviceUser;
            this.serviceProvider = serviceProvider;
        }


        public void DisplaySoilTestSampleIDSearchScreen(TabbedView_ViewModel tabbedView)
        {
            // Only the injected user's ID forms the key. For example, ID U gives
            // "SoilTestSampleIDSearchScreen U", so repeat calls for that user focus the one tab.
            var screenID = "SoilTestSampleIDSearchScreen " + clientDeviceUser.ClientDeviceUserID;

            if (tabbedView.ScreenAlreadyExists(screenID))
            {
                tabbedView.FocusTab(screenID);
            }
            else
            {
                var viewModel = serviceProvider.GetRequiredService<SoilTestSampleIDSearchView_ViewModel>();
                viewModel.TabbedView = tabbedView;
                viewModel.SetApp(tabbedView.App);

                tabbedView.AddDocument(viewModel, screenID);
            }
        }

    }
}
