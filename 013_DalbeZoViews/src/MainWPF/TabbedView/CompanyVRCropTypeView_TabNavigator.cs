/*
 * Opens the VR crop type view model for a company in a tab, or focuses the tab already open for
 * that company. A view model is resolved, wired to the tabbed view, given the app and company, and
 * added under a per-company screen id.
 */
using DalbeZo.Views.UserView.CompanyVRCropTypes;

using Microsoft.Extensions.DependencyInjection;

using System;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [CropRecordsPCL.SRDISingleton()]
    public class CompanyVRCropTypeView_TabNavigator
    {
        IServiceProvider services;

        public CompanyVRCropTypeView_TabNavigator(IServiceProvider serviceProvider)
        {
            services = serviceProvider;
        }

        public void DisplayCompanyCropTypesView(TabbedView_ViewModel tabbedView, CropRecordsClientDB.Company company)
        {
            // The id prefix is "CompanyCropTypes" followed by the CompanyID, e.g.
            // "CompanyCropTypes 11"; lookups for this tab must use that exact text.
            var screenID = $"CompanyCropTypes {company.CompanyID}";
            if (tabbedView.ScreenAlreadyExists(screenID))
            {
                tabbedView.FocusTab(screenID);
                return;
            }

            var viewModel = services.GetRequiredService<CompanyVRCropTypeViewModel>();
            viewModel.TabbedView = tabbedView;
            viewModel.SetApp(tabbedView.App, company);
            tabbedView.AddDocument(viewModel, screenID);
        }
    }
}
