/*
 * Opens the add and edit screens for benchmark yield sets as tabs, and brings an existing tab to
 * the front instead of opening a second one. Each method builds a screen key from the device ID.
 * If a tab with that key exists, the method focuses it. Otherwise it resolves a view model from
 * the current user's service provider, gives it the tabbed view, initialises it, and only then
 * adds it as a document. The callback passed in goes to the view model, which awaits it after a
 * successful save and before closing the tab.
 */
using System;
using System.Threading.Tasks;

using DalbeZo.Views.Admin.AdminYieldGoalGeneratorSetup;
using CropRecordsClientDB;
using CropRecordsPCL.Models.YieldPotentialProgram.YieldGoalGenerator.BenchmarkYieldSets;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [CropRecordsPCL.SRDISingleton]
    public class AdminBenchmarkYieldSetTabNavigator

    {
        public void DisplayBenchmarkYieldSetNew(
        TabbedView_ViewModel tabbedView,
        ClientDeviceUser clientDeviceUser,
        Func<Task> refresh)
        {
            // The key holds only the device ID, so a device has at most one add tab, and a second
            // call focuses it.
            var screenID = $"AddBenchmarkYieldSet {clientDeviceUser.ClientDeviceID}";

            if (tabbedView.ScreenAlreadyExists(screenID))
            {
                tabbedView.FocusTab(screenID);
                return;
            }

            var currentuser = clientDeviceUser.CurrentUser;
            // With no current user the method returns without a tab, because the view model is
            // resolved from that user's service provider.
            if (currentuser == null)
            {
                return;
            }

            var viewModel = currentuser.ServiceProvider.GetRequiredService<BenchmarkYieldSetNewViewModel>();
            viewModel.TabbedView = tabbedView;
            viewModel.SetApp(tabbedView.App, refresh);

            tabbedView.AddDocument(viewModel, screenID);
        }

        public async Task DisplayBenchmarkYieldSetEdit(
            TabbedView_ViewModel tabbedView,
            ClientDeviceUser clientDeviceUser,
            IBenchmarkYieldSetProperties benchmarkYieldSetProperties,
            Func<Task> onSave)
        {
            // The key holds no set ID. While one edit tab is open, asking to edit a different set
            // focuses that tab and ignores the new properties.
            var screenId = $"EditBenchmarkYieldSet {clientDeviceUser.ClientDeviceID}";

            if (tabbedView.ScreenAlreadyExists(screenId))
            {
                tabbedView.FocusTab(screenId);
                return;
            }

            var currentUser = clientDeviceUser.CurrentUser;
            if (currentUser == null)
            {
                return;
            }

            // Get services from CurrentUser
            var viewModel = currentUser.ServiceProvider.GetRequiredService<BenchmarkYieldSetEditViewModel>();

            // Set TabbedView and initialize
            viewModel.TabbedView = tabbedView;
            // The view model is awaited before AddDocument, so the tab appears only after the
            // set's benchmark yields have been fetched. If this call throws, no tab is added.
            await viewModel.SetApp(tabbedView.App, benchmarkYieldSetProperties, onSave);

              // Add view to TabbedView
            tabbedView.AddDocument(viewModel, screenId);
        }
    }
}
