/*
 * Opens the crop settings view model for a company and grower pair as a tab, or focuses the tab
 * already open for that pair. The screen id is built from both company ids, and a new view model
 * receives the app, company and grower before it is added.
 */
using DalbeZo.Views.UserView.CompanyCropSettings;

using Microsoft.Extensions.DependencyInjection;

using System;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [CropRecordsPCL.SRDISingleton()]
    public class CompanyCropSettingsView_TabNavigator
    {
        IServiceProvider services;

        public CompanyCropSettingsView_TabNavigator(IServiceProvider serviceProvider)
        {
            services = serviceProvider;
        }

        public void DisplayCompanyCropSettingsView(TabbedView_ViewModel tabbedView, CropRecordsClientDB.Company company, CropRecordsClientDB.Company grower)
        {
            // The two ids are joined with no separator, e.g. company 12 and grower 34 give
            // "CompanyCropSettings 1234", so each company and grower pair gets its own tab.
            var screenID = $"CompanyCropSettings {company.CompanyID}{grower.CompanyID}";

            if (tabbedView.ScreenAlreadyExists(screenID))
            {
                tabbedView.FocusTab(screenID);
                return;
            }

            var viewModel = services.GetRequiredService<CompanyCropSettingsView_ViewModel>();
            viewModel.TabbedView = tabbedView;
            // The grower goes to SetApp as well as into the screen id, so the tab shows settings
            // for this pair, not for the company alone.
            viewModel.SetApp(tabbedView.App, company, grower);
            tabbedView.AddDocument(viewModel, screenID);
        }
    }
}
