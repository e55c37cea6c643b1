/*
 * Opens the admin consultant group statistics menu for one company. The view model is resolved,
 * linked to the tabbed view and given the App, company ID and company name through SetApp before
 * it is added.
 */
using System;
using DalbeZo.Views.UserView.AdminConsultantGroups;
using CropRecordsClientDB;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [SRDISingleton]
    public class AdminConsultantGroupStatisticsMenu_View_TabNavigator
    {
        private IServiceProvider _serviceProvider;

        public AdminConsultantGroupStatisticsMenu_View_TabNavigator(IServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;
        }


        public void Display_AdminConsultantGroupStatisticsMenu_View(TabbedView_ViewModel tabbedView, Guid companyID, string companyName)
        {
            AdminConsultantGroupStatisticsMenu_ViewModel viewModel = _serviceProvider.GetRequiredService<AdminConsultantGroupStatisticsMenu_ViewModel>();
            viewModel.TabbedView = tabbedView;
            viewModel.SetApp(tabbedView.App, companyID, companyName);
            // With a null key and no ScreenAlreadyExists check, this method never focuses an
            // earlier tab on a repeat call.
            tabbedView.AddDocument(viewModel, null);

        }


    }
}
