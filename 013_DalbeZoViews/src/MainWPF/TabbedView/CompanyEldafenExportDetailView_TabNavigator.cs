/*
 * Opens the detail view model for one Eldafen samples export as a tab, or focuses the tab already
 * showing that export. A view model is resolved, given the tabbed view, then the app, company and
 * export id, and added under a screen id built from the export id.
 */
using DalbeZo.Views.UserView.CompanyEldafen;

using Microsoft.Extensions.DependencyInjection;

using System;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [CropRecordsPCL.SRDISingleton()]
    public class CompanyEldafenExportDetailView_TabNavigator
    {
        IServiceProvider services;

        public CompanyEldafenExportDetailView_TabNavigator(IServiceProvider serviceProvider)
        {
            services = serviceProvider;
        }

        public void DisplayCompanyEldafenExportDetailView(TabbedView_ViewModel tabbedView, CropRecordsClientDB.Company company, Guid companyEldafenSamplesExportID)
        {
            // The id holds only the export Guid, not the company, so one export maps to one tab
            // whichever company is passed; the company still reaches the view model through
            // SetApp.
            var screenID = $"CompanyEldafenExportDetail {companyEldafenSamplesExportID}";

            if (tabbedView.ScreenAlreadyExists(screenID))
            {
                tabbedView.FocusTab(screenID);
                return;
            }

            var viewModel = services.GetRequiredService<CompanyEldafenExportDetailView_ViewModel>();
            viewModel.TabbedView = tabbedView;
            viewModel.SetApp(tabbedView.App, company, companyEldafenSamplesExportID);
            tabbedView.AddDocument(viewModel, screenID);
        }
    }
}
