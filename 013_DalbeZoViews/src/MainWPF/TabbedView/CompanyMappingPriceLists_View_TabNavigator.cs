using DalbeZo.Views.UserView.CompanyMappingPriceLists;
using CropRecordsPCL;

using Microsoft.Extensions.DependencyInjection;

using System;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    /// <summary>
    /// Opens the mapping price lists screen as a tab keyed by company.
    /// </summary>
    [SRDISingleton()]
    public class CompanyMappingPriceLists_View_TabNavigator
    {
        IServiceProvider services;

        public CompanyMappingPriceLists_View_TabNavigator(IServiceProvider serviceProvider)
        {
            services = serviceProvider;
        }

        public void DisplayCompanyMappingPriceLists(TabbedView_ViewModel tabbedView, CropRecordsClientDB.Company company)
        {
            // A second request for the same company focuses the existing tab and returns, so each
            // company has at most one price list tab.
            var screenID = $"CompanyMappingPriceLists {company.CompanyID}";

            if (tabbedView.ScreenAlreadyExists(screenID))
            {
                tabbedView.FocusTab(screenID);
                return;
            }
            // Resolved, wired to the workspace and set up with the company before it is added as a
            // tab.
            var viewModel = services.GetRequiredService<CompanyMappingPriceLists_ViewModel>();
            viewModel.TabbedView = tabbedView;
            viewModel.SetApp(tabbedView.App, company);
            tabbedView.AddDocument(viewModel, screenID);
        }
    }
}
