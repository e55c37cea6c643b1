/*
 * Opens the 4R nitrogen management practices screen as a tab in the given tabbed view. If the view
 * already reports a screen under the header text, that tab is focused and nothing new is built.
 * Otherwise a fresh view model is resolved from the service provider, linked to the tabbed view
 * and added under that header.
 */
using Microsoft.Extensions.DependencyInjection;
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsPCL;
using System;

namespace DalbeZo.Views.StewardshipReport.StewardshipReportEditor
{
    [SRDISingleton]
    public class ManagementPractices_TabNavigator
    {
        private readonly IServiceProvider _serviceProvider;

        public ManagementPractices_TabNavigator(IServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;
        }

        public void DisplayManagementPractices(TabbedView_ViewModel tabbedView)
        {
            var headerText = "4R Nitrogen Management Practices";

            if (tabbedView.ScreenAlreadyExists(headerText))
            {
                tabbedView.FocusTab(headerText);
                return;
            }

            // GetRequiredService throws if the view model is not registered, so the tab is only
            // added once resolution succeeds.
            var managementPracticesViewModel = _serviceProvider.GetRequiredService<ManagementPractices_ViewModel>();

            managementPracticesViewModel.TabbedView = tabbedView;
            tabbedView.AddDocument(managementPracticesViewModel, headerText);
        }
    }
}
