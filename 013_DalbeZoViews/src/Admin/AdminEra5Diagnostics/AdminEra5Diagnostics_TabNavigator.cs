/*
 * Opens the ERA5 diagnostics screen as a tab, at most one per client device. The tab identifier is
 * built from the device ID, and an existing tab with that identifier is focused. Otherwise a new
 * view model is resolved from the service provider, wired to the tabbed view and its app, and
 * added as a document.
 */
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace DalbeZo.Views.Admin.AdminEra5Diagnostics
{
    [SRDISingleton]
    public class AdminEra5Diagnostics_TabNavigator
    {
        private readonly IServiceProvider _serviceProvider;

        public AdminEra5Diagnostics_TabNavigator(IServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;
        }

        public void DisplayAdminEra5Diagnostics(TabbedView_ViewModel tabbedView, CropRecordsClientDB.ClientDeviceUser clientDeviceUser)
        {
            String identifier = $"AdminEra5Diagnostics {clientDeviceUser.ClientDeviceID}";

            if (tabbedView.ScreenAlreadyExists(identifier)) { tabbedView.FocusTab(identifier); return; }

            var toShow = _serviceProvider.GetRequiredService<AdminEra5Diagnostics_ViewModel>();
            toShow.TabbedView = tabbedView;
            toShow.SetApp(tabbedView.App);
            tabbedView.AddDocument(toShow, identifier);
        }
    }
}
