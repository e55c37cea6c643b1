/*
 * Opens the About screen as a tab in the given tabbed view, or brings it to the front if it is
 * already open. The fixed screen ID "AboutCropRecords" is the key for that check. A new tab gets a
 * view model from the service provider, linked to the tabbed view and its App, and is added under
 * the same key.
 */
using System;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;

using DalbeZo.Views.Main.DiagnosticSystemInformation;
using DalbeZo.Views.About;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [SRDISingleton]
    public class AboutCropRecordsView_TabNavigator
    {
        private readonly IServiceProvider _serviceProvider;

        public AboutCropRecordsView_TabNavigator(IServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;
        }
        

        public void DisplayAboutCropRecordsView(TabbedView_ViewModel tabbedView)
        {
            string screenId = "AboutCropRecords";

            if (tabbedView.ScreenAlreadyExists(screenId))
            {
                tabbedView.FocusTab(screenId);
                return;
            }

            // GetRequiredService throws if this view model type is not registered with the
            // container.
            var screenView_ViewModel = _serviceProvider.GetRequiredService<AboutCropRecordsView_ViewModel>();
            screenView_ViewModel.TabbedView = tabbedView;
            screenView_ViewModel.SetApp(tabbedView.App);
            tabbedView.AddDocument(screenView_ViewModel, screenId);
        }
    }
}
