/*
 * Opens or refocuses the one ElnoRex Complete Operations tab. If a tab already exists under the
 * fixed screen key it is focused. Otherwise a view model is resolved and given a close button, the
 * tabbed view and its parent window, then added under that key, and finally SetApp is awaited with
 * the app, the administrator flag and the name.
 */
using System;
using System.Threading.Tasks;
using DalbeZo.Views.ElnoRex.ElnoRexCompleteOperations;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [SRDISingleton]
    public class ElnoRexCompleteOperations_TabNavigator
    {
        readonly IServiceProvider serviceProvider;
        public ElnoRexCompleteOperations_TabNavigator(IServiceProvider serviceProvider)
        {
            this.serviceProvider = serviceProvider;
        }


        public async Task DisplayElnoRexCompleteOperations(TabbedView_ViewModel tabbedView, bool isAdministratorMode, string elnoRexName = "")
        {
            //find tab so we can reuse one
            var screenID = "ElnoRex Complete Operations";

            // The key never changes, so a later call with another isAdministratorMode or
            // elnoRexName only focuses the open tab and does not pass those values on.
            if (tabbedView.ScreenAlreadyExists(screenID))
            {
                tabbedView.FocusTab(screenID);
            }
            else
            {
                var viewModel = serviceProvider.GetRequiredService<ElnoRexCompleteOperations_ViewModel>();
                viewModel.ShowTabCloseButton = true;
                viewModel.TabbedView = tabbedView;
                viewModel.ParentWindow = tabbedView.ParentWindow;
               tabbedView.AddDocument(viewModel, screenID);
                // SetApp is awaited only after AddDocument, so the tab is already added when
                // loading starts, and nothing here removes it if SetApp throws.
                await viewModel.SetApp(tabbedView.App, isAdministratorMode, elnoRexName);
             }
            return;
        }
    }
}
