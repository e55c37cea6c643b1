/*
 * Opens the CompanyAandL view model for a company as a tab in the given tabbed view, or brings
 * forward the tab already open for that company. A new view model is resolved from the service
 * provider, given the tabbed view and then the app and company, and added under a per-company
 * screen id.
 */
using DalbeZo.Views.UserView.CompanyAandL;
using CropRecordsPCL;

using Microsoft.Extensions.DependencyInjection;

using System;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [SRDISingleton()]
    public class CompanyAandLView_TabNavigator
    {
        IServiceProvider services;

        public CompanyAandLView_TabNavigator(IServiceProvider serviceProvider)
        {
            services = serviceProvider;
        }

        public void DisplayCompanyAandLView(TabbedView_ViewModel tabbedView, CropRecordsClientDB.Company company)
        {
            // The id depends only on the company, e.g. CompanyID 42 gives "CompanyAandL 42", so a
            // second request for company 42 focuses the first tab instead of adding a duplicate.
            var screenID = $"CompanyAandL {company.CompanyID}";
            if (tabbedView.ScreenAlreadyExists(screenID))
            {
                tabbedView.FocusTab(screenID);
                return;
            }

            var viewModel = services.GetRequiredService<CompanyAandLView_ViewModel>();
            viewModel.TabbedView = tabbedView;
            viewModel.SetApp(tabbedView.App, company);
            tabbedView.AddDocument(viewModel, screenID);
        }
    }
}
