using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using DalbeZo.Views.ElnoRex.ElnoRexDiagnostics;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    /// <summary>
    /// Opens the diagnostics screen for a set of cam names, keeping one tab per name list.
    /// </summary>
    [SRDISingleton]
    public class ElnoRexDiagnostics_TabNavigator
    {
        readonly IServiceProvider serviceProvider;

        public ElnoRexDiagnostics_TabNavigator(IServiceProvider serviceProvider)
        {
            this.serviceProvider = serviceProvider;
        }


        public async Task DisplayElnoRexFarmList(TabbedView_ViewModel tabbedView, List<string> elnoRexNames)
        {
            //find tab so we can reuse one
            var screenID = "ElnoRexFarmList ";

            // The key keeps the list order with a trailing space, for example ["A","B"] gives
            // "ElnoRexFarmList A B ", so the same names in another order open another tab.
            foreach (var item in elnoRexNames)
            { screenID = screenID + item + " "; }

            if (tabbedView.ScreenAlreadyExists(screenID))
            {
                tabbedView.FocusTab(screenID);
            }
            else
            {
                //create new
                var viewModel = serviceProvider.GetRequiredService<ElnoRexDiagnosticsViewModel>();
                viewModel.ShowTabCloseButton = true;
                viewModel.TabbedView = tabbedView;
                viewModel.ParentWindow = tabbedView.ParentWindow;
                // The tab is added before loading so it can be found during the await.
                tabbedView.AddDocument(viewModel, screenID);
                await viewModel.SetApp(tabbedView.App, elnoRexNames);
            }
            return;
        }
    }
}
