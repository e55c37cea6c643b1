/*
 * Opens the error log screen as a tab. It resolves the view model from the injected service
 * provider, links it to the tabbed view and its app, and adds it under the fixed ID "ErrorLogs". A
 * second call focuses the existing tab instead.
 */
using CropRecordsClientDB;
using DalbeZo.Views.Logging;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [SRDISingleton]
    public class ErrorLogs_View_Tab_Navigator
    {
        IServiceProvider serviceProvider;

        public ErrorLogs_View_Tab_Navigator(IServiceProvider serviceProvider)
        {
            this.serviceProvider = serviceProvider;
        }
        public void ShowErrorLogs_Screen(TabbedView_ViewModel tabbedView)
        {
            var screenID = $"ErrorLogs";
            if (tabbedView.ScreenAlreadyExists(screenID))
            {
                tabbedView.FocusTab(screenID);
                return;
            }

            // GetRequiredService throws if the view model type is not registered.
            var viewModel = this.serviceProvider.GetRequiredService<ErrorLogs_View_ViewModel>();
            viewModel.TabbedView = tabbedView;

            viewModel.SetApp(tabbedView.App);

            tabbedView.AddDocument(viewModel, screenID);

        }

    }
}
