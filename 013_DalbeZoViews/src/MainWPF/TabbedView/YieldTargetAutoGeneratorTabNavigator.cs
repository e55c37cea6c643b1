/*
 * Opens the yield target auto generator for a prescription in a tab. It takes the user on each
 * call and resolves its view model from that user's own service provider rather than an injected
 * one. It awaits SetApp with the App, the prescription and the updateYieldTargets callback, and
 * adds the tab only after that.
 */
using DalbeZo.Views.VariableRate.YieldTargetGenerator;
using Microsoft.Extensions.DependencyInjection;
using System.Threading.Tasks;
using CropRecordsClientDB;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    /// <summary>
    /// Yield Target Auto Generator
    /// </summary>
    [CropRecordsPCL.SRDISingleton()]
    public class YieldTargetAutoGeneratorTabNavigator
    {
        /// <summary>
        /// Show the Generator Screen
        /// </summary>
        /// <param name="tabbedView"></param>
        /// <param name="clientDeviceUser"></param>
        /// <param name="prescription"></param>
        /// <param name="updateYieldTargets"></param>
        public async Task DisplayYieldTargetAutoGenerator(TabbedView_ViewModel tabbedView, ClientDeviceUser clientDeviceUser, VariableRatePrescription prescription, System.Action<double[]> updateYieldTargets)
        {
            // The ID holds ClientDeviceID only, so while one generator tab is open, a call for any
            // prescription focuses it instead.
            var screenId = $"YieldTargetAutoGenerator {clientDeviceUser.ClientDeviceID}";
            if (tabbedView.ScreenAlreadyExists(screenId))
            {
                tabbedView.FocusTab(screenId);
                return;
            }

            var currentUser = clientDeviceUser.CurrentUser;
            // With no current user there is no provider to resolve from, so the method returns
            // without opening anything.
            if (currentUser is null)
            {
                return;
            }

            try
            {
                var viewModel = currentUser.ServiceProvider.GetRequiredService<YieldTargetAutoGeneratorViewModel>();

                await viewModel.SetApp(tabbedView.App, prescription, updateYieldTargets);

                tabbedView.AddDocument(viewModel, screenId);
            }
            catch (System.Exception ex)
            {
                // If resolving or loading fails, the exception message is written to the console
                // and no tab is added.
                System.Console.WriteLine(ex.Message);
            }
        }
    }
}
