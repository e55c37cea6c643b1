/*
 * Opens or refocuses the one ElnoRex worker status tab. A matching tab is focused. Otherwise a
 * resolved view model gets a close button, the tabbed view and its parent window, and is added
 * under the fixed key before SetApp is awaited with the app, the flag and the name.
 */
using System;
using System.Threading.Tasks;
using DalbeZo.Views.ElnoRex.ElnoRexWorkerStatus;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [SRDISingleton]
    public class ElnoRexWorkerStatus_TabNavigator
    {
        readonly IServiceProvider serviceProvider;
        public ElnoRexWorkerStatus_TabNavigator(IServiceProvider serviceProvider)
        {
            this.serviceProvider = serviceProvider;
        }


        /// <summary>
        /// Unlike the operation status navigator, isAdministratorMode has no default here, so every
        /// caller must supply it.
        /// </summary>
        public async Task DisplayElnoRexWorkerStatus(TabbedView_ViewModel tabbedView, bool isAdministratorMode, string elnoRexName = "")
        {
            //find tab so we can reuse one
            var screenID = "ElnoRex Worker Status";

            // The key is fixed, so a later call with other arguments only focuses the open tab and
            // does not pass them on.
            if (tabbedView.ScreenAlreadyExists(screenID))
            {
                tabbedView.FocusTab(screenID);
            }
            else
            {
                var viewModel = serviceProvider.GetRequiredService<ElnoRexWorkerStatus_ViewModel>();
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
