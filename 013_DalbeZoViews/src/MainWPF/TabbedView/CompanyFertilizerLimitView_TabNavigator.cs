/*
 * Opens the fertilizer limits view model for a company as a tab, or focuses the tab already open
 * for it. A view model is resolved from the service provider, given the tabbed view, then the app
 * and company, and registered under a per-company screen id.
 */
using DalbeZo.Views.UserView.CompanyFertilizerLimits;

using Microsoft.Extensions.DependencyInjection;

using System;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [CropRecordsPCL.SRDISingleton()]
    public class CompanyFertilizerLimitView_TabNavigator
    {
        IServiceProvider services;

        public CompanyFertilizerLimitView_TabNavigator(IServiceProvider serviceProvider)
        {
            services = serviceProvider;
        }

        public void DisplayCompanyFertilizerLimitsView(TabbedView_ViewModel tabbedView, CropRecordsClientDB.Company company)
        {
            // The existence check compares against this exact text with the CompanyID appended, so
            // any other code that wants to find this tab has to build an identical string.
            var screenID = $"CompanyFertiizerLimits {company.CompanyID}";
            if (tabbedView.ScreenAlreadyExists(screenID))
            {
                tabbedView.FocusTab(screenID);
                return;
            }

            var viewModel = services.GetRequiredService<CompanyFertilizerLimitView_ViewModel>();
            viewModel.TabbedView = tabbedView;
            viewModel.SetApp(tabbedView.App, company);
            tabbedView.AddDocument(viewModel, screenID);
        }
    }
}
