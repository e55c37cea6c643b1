/*
 * Opens the crop health view model for a company as a tab, reusing any tab already registered
 * under the company's screen id. A new view model comes from the service provider and receives the
 * tabbed view, then the app and company, before it is added.
 */
using DalbeZo.Views.UserView.CompanyCropHealths;

using Microsoft.Extensions.DependencyInjection;

using System;
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [CropRecordsPCL.SRDISingleton()]
    public class CompanyCropHealthsView_TabNavigator
    {
        IServiceProvider services;

        public CompanyCropHealthsView_TabNavigator(IServiceProvider serviceProvider)
        {
            services = serviceProvider;
        }

        public void DisplayCompanyCropHealthsView(TabbedView_ViewModel tabbedView, CropRecordsClientDB.Company company)
        {
            // For CompanyID 9 the id is "CompanyCropHealths 9"; because AddDocument is given this
            // same id, a repeat call for company 9 returns after focusing rather than opening a
            // second tab.
            var screenID = $"CompanyCropHealths {company.CompanyID}";

            if (tabbedView.ScreenAlreadyExists(screenID))
            {
                tabbedView.FocusTab(screenID);
                return;
            }

            var viewModel = services.GetRequiredService<CompanyCropHealthsView_ViewModel>();
            viewModel.TabbedView = tabbedView;
            viewModel.SetApp(tabbedView.App, company);
            tabbedView.AddDocument(viewModel, screenID);
        }
    }
}
