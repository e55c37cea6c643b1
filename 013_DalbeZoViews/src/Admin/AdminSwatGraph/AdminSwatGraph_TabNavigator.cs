/*
 * Opens the admin SwatGraph screen as a tab, one per client device. If a tab with the same id
 * already exists, it is focused instead of being opened again. Otherwise a view model is resolved,
 * wired to the tabbed view and added as a document.
 */
using CropRecordsClientDB;
using DalbeZo.Views.MainWPF.TabbedView;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace DalbeZo.Views.Admin.AdminSwatGraph
{

    [CropRecordsPCL.SRDISingleton]
    public class AdminSwatGraph_TabNavigator
    {
        private readonly IServiceProvider _serviceProvider;

        public AdminSwatGraph_TabNavigator(IServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;
        }

        public void DisplayAdminSwatGraph(TabbedView_ViewModel tabbedView, ClientDeviceUser clientDeviceUser)
        {
            var tabID = $"AdminSwatGraph {clientDeviceUser.ClientDeviceID}";
            if (tabbedView.ScreenAlreadyExists(tabID))
            {
                tabbedView.FocusTab(tabID);
                return;
            }
            var viewModel = _serviceProvider.GetRequiredService<AdminSwatGraph_ViewModel>();
            viewModel.TabbedView = tabbedView;
            // SetApp also starts loading the user's farms into the view model.
            viewModel.SetApp(tabbedView.App);
            tabbedView.AddDocument(viewModel, tabID);
        }
    }

}
