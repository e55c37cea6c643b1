/*
 * Opens the multi-KMZ export screen for a company, with one tab per user and company. The
 * existing-tab check runs before the user check. A new tab needs the injected ClientDeviceUser to
 * have a current user; its view model comes from the service provider and gets the App.
 */
using DalbeZo.Views.MultiKMZExport;
using CropRecordsClientDB;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;
using System.Windows.Forms;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [SRDISingleton]
    public class MultiKMZExport_View_TabNavigator
    {
        private readonly ClientDeviceUser _clientDeviceUser;
        private readonly IServiceProvider _serviceProvider;

        public MultiKMZExport_View_TabNavigator(ClientDeviceUser clientDeviceUser, IServiceProvider serviceProvider)
        {
            _clientDeviceUser = clientDeviceUser;
            _serviceProvider = serviceProvider;
        }


        public void Display_MultiKMZExport_View(TabbedView_ViewModel tabbedView, Company company)
        {
            // User 3 and company 5 give "MultiKMZExport 3 5"; the company appears only in this
            // key.
            string screenId = $"MultiKMZExport {_clientDeviceUser.ClientDeviceUserID} {company.CompanyID}";

            if (tabbedView.ScreenAlreadyExists(screenId))
            {
                tabbedView.FocusTab(screenId);
                return;
            }

            // Because this follows the existence check, an open tab is still focused when
            // CurrentUser is null, but no new tab is opened.
            if (_clientDeviceUser.CurrentUser == null)
                return;

            var vm = _serviceProvider.GetRequiredService<MultiKMZExport_StandAlone_View_ViewModel>();
            vm.TabbedView = tabbedView;
            vm.SetApp(tabbedView.App);
            tabbedView.AddDocument(vm, screenId);
        }
    }
}
