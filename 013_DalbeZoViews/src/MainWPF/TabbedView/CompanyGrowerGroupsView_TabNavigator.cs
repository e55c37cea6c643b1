/*
 * Opens a new grower groups tab for a company: the view model is resolved, given the tabbed view,
 * then the app and company, and added as a document.
 */
using DalbeZo.Views.UserView.CompanyGrowerGroups;

using Microsoft.Extensions.DependencyInjection;

using System;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [CropRecordsPCL.SRDISingleton()]
    public class CompanyGrowerGroupsView_TabNavigator
    {
        IServiceProvider services;

        public CompanyGrowerGroupsView_TabNavigator(IServiceProvider serviceProvider)
        {
            services = serviceProvider;
        }

        public void DisplayCompanyGrowerGroupsView(TabbedView_ViewModel tabbedView, CropRecordsClientDB.Company company)
        {
            var view = services.GetRequiredService<CompanyGrowerGroupsView_ViewModel>();
            view.TabbedView = tabbedView;
            view.SetApp(tabbedView.App, company);
            // Added without a screen id and with no existence check, so each call opens another
            // grower groups tab.
            tabbedView.AddDocument(view);
        }
    }
}
