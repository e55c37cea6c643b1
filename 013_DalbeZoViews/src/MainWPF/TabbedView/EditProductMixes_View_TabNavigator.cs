/*
 * Opens a new tab listing a company's product mixes: the view model is resolved from the service
 * provider, given the tabbed view, then the app and company, and added.
 */
using DalbeZo.Views.UserView.CompanyProductMixes;

using Microsoft.Extensions.DependencyInjection;

using System;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [CropRecordsPCL.SRDISingleton()]
    public class EditProductMixes_View_TabNavigator
    {
        IServiceProvider services;

        public EditProductMixes_View_TabNavigator(IServiceProvider serviceProvider)
        {
            services = serviceProvider;
        }

        public void Display_EditProductMixes_View(TabbedView_ViewModel tabbedView, CropRecordsClientDB.Company company)
        {
            var viewModel = services.GetRequiredService<CompanyProductMixes_View_ViewModel>();
            viewModel.TabbedView = tabbedView;
            viewModel.SetApp(tabbedView.App, company);
            // No screen id or existence check, so repeated calls each add another product mixes
            // tab.
            tabbedView.AddDocument(viewModel);
        }
    }
}
