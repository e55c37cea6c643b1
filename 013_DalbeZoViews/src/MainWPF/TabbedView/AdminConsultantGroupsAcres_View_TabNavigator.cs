/*
 * Opens the admin consultant groups acres view for one company, resolving its view model, linking
 * it to the tabbed view, running SetApp with the App, company ID and name, then adding it.
 */
using System;
using DalbeZo.Views.UserView.AdminConsultantGroups;
using CropRecordsClientDB;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [SRDISingleton]
    public class AdminConsultantGroupsAcres_View_TabNavigator
    {
        private IServiceProvider _serviceProvider;

        public AdminConsultantGroupsAcres_View_TabNavigator(IServiceProvider serviceProvider, ClientDeviceUser clientDeviceUser)
        {
            _serviceProvider = serviceProvider;
        }


        public void Display_AdminConsultantGroupsAcres_View(TabbedView_ViewModel tabbedView, Guid companyID, string companyName)
        {
            AdminConsultantGroupsAcres_ViewModel viewModel = _serviceProvider.GetRequiredService<AdminConsultantGroupsAcres_ViewModel>();
            viewModel.TabbedView = tabbedView;

            viewModel.SetApp(tabbedView.App, companyID, companyName);

            // No key is given and no existing tab is searched, so every call adds another view
            // model to the tabbed view.
            tabbedView.AddDocument(viewModel, null);

        }


    }
}
