/*
 * Opens the admin Sentinel imagery screen as a tab, one per client device. The tab id joins a
 * fixed prefix with the ClientDeviceID, so a repeat request only focuses the existing tab.
 * Otherwise a view model is resolved from the service provider, given the tabbed view and its app,
 * and added as a document.
 */
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace DalbeZo.Views.Admin.AdminSentinelImageryService
{

    [CropRecordsPCL.SRDISingleton]
    public class AdminSentinelImageryService_TabNavigator
    {
        private readonly IServiceProvider _serviceProvider;

        public AdminSentinelImageryService_TabNavigator(IServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;
        }

        public void DisplayAdminSentinelImageryService(TabbedView_ViewModel tabbedView, ClientDeviceUser clientDeviceUser)
        {
            var tabID = $"AdminSentinelImageryService {clientDeviceUser.ClientDeviceID}";
            if (tabbedView.ScreenAlreadyExists(tabID))
            {
                tabbedView.FocusTab(tabID);
                return;
            }
            var viewModel = _serviceProvider.GetRequiredService<AdminSentinelImageryService_ViewModel>();
            viewModel.TabbedView = tabbedView;
            viewModel.SetApp(tabbedView.App);
            tabbedView.AddDocument(viewModel, tabID);
        }
    }

}
