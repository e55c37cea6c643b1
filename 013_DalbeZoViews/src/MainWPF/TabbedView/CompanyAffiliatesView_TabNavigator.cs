/*
 * Opens the affiliates view model for a company in a tab, or focuses the tab already open for it.
 * The check uses a screen id built from the company, and only when no tab matches is a view model
 * resolved, wired to the tabbed view and app, and added under that id.
 */
using DalbeZo.Views.UserView.CompanyAffiliates;

using Microsoft.Extensions.DependencyInjection;

using System;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [CropRecordsPCL.SRDISingleton()]
    public class CompanyAffiliatesView_TabNavigator
    {
        IServiceProvider services;

        public CompanyAffiliatesView_TabNavigator(IServiceProvider serviceProvider)
        {
            services = serviceProvider;
        }

        public void DisplayCompanyAffiliatesView(TabbedView_ViewModel tabbedView, CropRecordsClientDB.Company company)
        {
            // One tab per company, e.g. CompanyID 5 gives "CompanyAffiliates 5"; the same string
            // is passed to AddDocument so the next call can find this tab.
            var screenID = $"CompanyAffiliates {company.CompanyID}";
            if (tabbedView.ScreenAlreadyExists(screenID))
            {
                tabbedView.FocusTab(screenID);
                return;
            }

            var viewModel = services.GetRequiredService<CompanyAffiliatesView_ViewModel>();
            viewModel.TabbedView = tabbedView;
            viewModel.SetApp(tabbedView.App, company);
            tabbedView.AddDocument(viewModel, screenID);
        }
    }
}
