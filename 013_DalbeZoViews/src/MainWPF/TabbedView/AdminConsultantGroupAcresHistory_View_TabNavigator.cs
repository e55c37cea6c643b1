/*
 * Opens the admin consultant group acres history view for one company. There is no existing-tab
 * check: the view model is resolved, linked to the tabbed view, given the App, company ID and name
 * through SetApp, and added.
 */
using System;
using DalbeZo.Views.UserView.AdminConsultantGroups;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [SRDISingleton]
    public class AdminConsultantGroupAcresHistory_View_TabNavigator
    {
        private IServiceProvider _serviceProvider;

        public AdminConsultantGroupAcresHistory_View_TabNavigator(IServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;
        }


        public void Display_AdminConsultantGroupAcresHistory_View(TabbedView_ViewModel tabbedView, Guid companyID, string companyName)
        {
            AdminConsultantGroupAcresHistory_ViewModel viewModel = _serviceProvider.GetRequiredService<AdminConsultantGroupAcresHistory_ViewModel>();
            viewModel.TabbedView = tabbedView;

            viewModel.SetApp(tabbedView.App, companyID, companyName);

            // The view model is added with a null key and no lookup comes first, so every call
            // hands AddDocument another view model.
            tabbedView.AddDocument(viewModel, null);

        }


    }
}
