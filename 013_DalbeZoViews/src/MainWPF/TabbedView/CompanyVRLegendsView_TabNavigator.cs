/*
 * Opens a new VR legends tab for a company: the view model is resolved, given the tabbed view,
 * then the app and company through SetCompany, and added as a document.
 */
using DalbeZo.Views.UserView.CompanyVRLegends;

using Microsoft.Extensions.DependencyInjection;

using System;
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [CropRecordsPCL.SRDISingleton()]
    public class CompanyVRLegendsView_TabNavigator
    {
        IServiceProvider services;

        public CompanyVRLegendsView_TabNavigator(IServiceProvider serviceProvider)
        {
            services = serviceProvider;
        }

        public void DisplayCompanyVRLegendsView(TabbedView_ViewModel tabbedView, CropRecordsClientDB.Company company)
        {
            var view = services.GetRequiredService<CompanyVRLegendsView_ViewModel>();
            view.TabbedView = tabbedView;
            view.SetCompany(tabbedView.App, company);
            // Added without a screen id, so nothing stops a second legends tab for the same
            // company.
            tabbedView.AddDocument(view);
        }
    }
}
