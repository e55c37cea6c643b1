/*
 * Opens the farmer desktop usage report for one company as a tab keyed by the company ID. If a tab
 * holds that key it is focused; otherwise the resolved view model is linked to the tabbed view,
 * given the App, company ID and name through SetApp, and added.
 */
using System;
using DalbeZo.Views.UserView.AdminSystemFarms;
using CropRecordsClientDB;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [SRDISingleton]
    public class FarmerDesktopUsageReport_TabNavigator
    {
        private IServiceProvider _serviceProvider;

        public FarmerDesktopUsageReport_TabNavigator(IServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;
        }

        public void DisplayFarmerDesktopUsageReport(TabbedView_ViewModel tabbedView, Guid companyID, string companyName)
        {
            // The company name and device ID are not in the key, so a call for the same company ID
            // focuses the open report.
            string screenID = $"FarmerDesktopUsageReport {companyID}";

            if (tabbedView.ScreenAlreadyExists(screenID))
            {
                tabbedView.FocusTab(screenID);
                return;
            }

            FarmerDesktopUsageReport_ViewModel viewModel = _serviceProvider.GetRequiredService<FarmerDesktopUsageReport_ViewModel>();
            viewModel.TabbedView = tabbedView;
            viewModel.SetApp(tabbedView.App, companyID, companyName);
            // The document is added with this screen ID as its key, so the tabbed
            // view can find it again.
            tabbedView.AddDocument(viewModel, screenID);
        }
    }
}
