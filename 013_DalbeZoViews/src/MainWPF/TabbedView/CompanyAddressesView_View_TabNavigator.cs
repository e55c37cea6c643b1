/*
 * Opens a new company addresses tab: the view model is resolved from the service provider, given
 * the tabbed view, then the tabbed view's App and the company, and added as a document.
 */
using DalbeZo.Views.UserView.CompanyAddresses;

using Microsoft.Extensions.DependencyInjection;

using System;
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [CropRecordsPCL.SRDISingleton()]
    public class CompanyAddressesView_View_TabNavigator
    {
        IServiceProvider services;

        public CompanyAddressesView_View_TabNavigator(IServiceProvider serviceProvider)
        {
            services = serviceProvider;
        }

        public void DisplayCompanyAddressesView(TabbedView_ViewModel tabbedView, CropRecordsClientDB.Company company)
        {
            var view = services.GetRequiredService<CompanyAddresses_View_ViewModel>();
            view.TabbedView = tabbedView;
            view.SetApp(tabbedView.App, company);
            // No screen id is built or checked here, so every call adds another tab, even for a
            // company whose addresses tab is already open.
            tabbedView.AddDocument(view);
        }
    }
}
