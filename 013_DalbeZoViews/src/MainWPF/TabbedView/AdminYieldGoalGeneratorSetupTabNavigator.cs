/*
 * Opens the yield goal generator setup tab, one per device. The view model is resolved from the
 * injected provider and its asynchronous initialisation is awaited before the tab is added, so the
 * screen appears only once setup has finished.
 */
using DalbeZo;
using DalbeZo.Views.Admin.AdminYieldGoalGeneratorSetup;
using CropRecordsClientDB;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Threading.Tasks;

namespace DalbeZo.Views.MainWPF.TabbedView {
    [CropRecordsPCL.SRDISingleton]
    public class AdminYieldGoalGeneratorSetupTabNavigator {
        private IServiceProvider _serviceProvider;

        public AdminYieldGoalGeneratorSetupTabNavigator(
            IServiceProvider serviceProvider) {
            _serviceProvider = serviceProvider;
        }

        public async Task DisplayAdminYieldGoalGeneratorSetup(
            TabbedView_ViewModel tabbedView,
            ClientDeviceUser clientDeviceUser) {
            // Keyed by the device ID, so repeated requests on one device focus the single existing
            // tab.
            var screenID = $"AdminYieldGoalEditor {clientDeviceUser.ClientDeviceID}";

            if (tabbedView.ScreenAlreadyExists(screenID)) {
                tabbedView.FocusTab(screenID);
                return;
            }

            var viewModel = _serviceProvider.GetRequiredService<AdminYieldGoalGeneratorSetupViewModel>();
            viewModel.TabbedView = tabbedView;
            // Awaited before AddDocument, so if initialisation throws, the exception reaches the
            // caller and no tab is added.
            await viewModel.SetApp(tabbedView.App);

            tabbedView.AddDocument(viewModel, screenID);
        }
    }
}
