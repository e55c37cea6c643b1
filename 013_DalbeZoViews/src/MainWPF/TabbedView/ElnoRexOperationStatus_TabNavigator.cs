/*
 * Opens or refocuses the one ElnoRex operation status tab. A matching tab is focused. Otherwise a
 * resolved view model gets a close button, the tabbed view and its parent window, and is added
 * under the fixed key before SetApp is awaited with the app, the administrator flag and the name.
 */
using System;
using System.Threading.Tasks;
using DalbeZo.Views.ElnoRex.ElnoRexOperationStatus;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [SRDISingleton]
    public class ElnoRexOperationStatus_TabNavigator
    {
        readonly IServiceProvider serviceProvider;
        public ElnoRexOperationStatus_TabNavigator(IServiceProvider serviceProvider)
        {
            this.serviceProvider = serviceProvider;
        }


        /// <summary>
        /// Both extra parameters have defaults, false and an empty string, so a caller may pass
        /// only the tabbed view.
        /// </summary>
        public async Task DisplayElnoRexOperationStatus(TabbedView_ViewModel tabbedView, bool isAdministratorMode = false, string elnoRexName = "")
        {
            //find tab so we can reuse one
            var screenID = "ElnoRex Operation Status";

            // Because the key is fixed, a call with a different flag or name while the tab is open
            // only focuses it, and those values are not applied.
            if (tabbedView.ScreenAlreadyExists(screenID))
            {
                tabbedView.FocusTab(screenID);
            }
            else
            {
                var viewModel = serviceProvider.GetRequiredService<ElnoRexOperationStatus_ViewModel>();
                viewModel.ShowTabCloseButton = true;
                viewModel.TabbedView = tabbedView;
                viewModel.ParentWindow = tabbedView.ParentWindow;
                tabbedView.AddDocument(viewModel, screenID);
                await viewModel.SetApp(tabbedView.App, isAdministratorMode, elnoRexName);
            }
            return;
        }
    }
}
