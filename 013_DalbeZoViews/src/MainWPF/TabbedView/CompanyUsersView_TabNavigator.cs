/*
 * Opens a new company users tab: the view model is resolved, given the tabbed view, then receives
 * the app and company through SetCompany, and is added as a document.
 */
using DalbeZo.Views.UserView.CompanyUsers;

using Microsoft.Extensions.DependencyInjection;

using System;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [CropRecordsPCL.SRDISingleton()]
    public class CompanyUsersView_TabNavigator
    {
        IServiceProvider services;

        public CompanyUsersView_TabNavigator(IServiceProvider serviceProvider)
        {
            services = serviceProvider;
        }

        public void DisplayCompanyUsersView(TabbedView_ViewModel tabbedView, CropRecordsClientDB.Company company)
        {
            var view = services.GetRequiredService<CompanyUsersView_ViewModel>();
            view.TabbedView = tabbedView;
            view.SetCompany(tabbedView.App, company);
            // No screen id is used, so each call adds a further users tab for the company.
            tabbedView.AddDocument(view);
        }
    }
}
