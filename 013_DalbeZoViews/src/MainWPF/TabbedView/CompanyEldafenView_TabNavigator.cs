/*
 * Opens the Eldafen view model for a company in a tab, or focuses the existing tab for that
 * company. Only when the screen id is not already present is a view model resolved from the
 * service provider, wired to the tabbed view and app, and added.
 */
using DalbeZo.Views.UserView.CompanyEldafen;

using Microsoft.Extensions.DependencyInjection;

using System;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [CropRecordsPCL.SRDISingleton()]
    public class CompanyEldafenView_TabNavigator
    {
        IServiceProvider services;

        public CompanyEldafenView_TabNavigator(IServiceProvider serviceProvider)
        {
            services = serviceProvider;
        }

        public void DisplayCompanyEldafenView(TabbedView_ViewModel tabbedView, CropRecordsClientDB.Company company)
        {
            // Per-company id, e.g. CompanyID 3 gives "CompanyEldafen 3"; AddDocument receives the
            // same string so the existence check matches on later calls.
            var screenID = $"CompanyEldafen {company.CompanyID}";

            if (tabbedView.ScreenAlreadyExists(screenID))
            {
                tabbedView.FocusTab(screenID);
                return;
            }

            var viewModel = services.GetRequiredService<CompanyEldafenView_ViewModel>();
            viewModel.TabbedView = tabbedView;
            viewModel.SetApp(tabbedView.App, company);
            tabbedView.AddDocument(viewModel, screenID);
        }
    }
}
