/*
 * Opens the farm invoicing tab, or focuses it if it is already open. Each farm gets its own tab,
 * keyed by farm and client device. A new view model is resolved from the service provider and
 * linked to the tabbed view before its data is set.
 */
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Helper;
using System;
using Microsoft.Extensions.DependencyInjection;
using DalbeZo.Views.MainWPF.TabbedView;

namespace DalbeZo.Views.Admin.AdminInvoicing.AdminFarmInvoicing
{
    [SRDISingleton]
    public class AdminFarmInvoicing_TabNavigator
    {
        readonly IServiceProvider _serviceProvider;
        readonly ClientDeviceUser _clientDeviceUser;

        public AdminFarmInvoicing_TabNavigator(IServiceProvider serviceProvider, 
                                            ClientDeviceUser clientDeviceUser
                                            )
        {
            _serviceProvider = serviceProvider;
            _clientDeviceUser = clientDeviceUser;
        }

        public void DisplayAdminFarmInvoicing(TabbedView_ViewModel tabbedView, Guid companyID, Guid farmID, Guid growerCompanyId, string farmName, string companyName, string acresUnit, DateTime startDate, DateTime endDate)
        {
            // This key makes a second request for the same farm on this device focus the existing
            // tab and add no new one.
            string uniqueID = $"Admin Farm Invoicing {farmID} {_clientDeviceUser.ClientDeviceID}";

            if (tabbedView.ScreenAlreadyExists(uniqueID))
            {
                tabbedView.FocusTab(uniqueID);
                return;
            }

            var screen = _serviceProvider.GetRequiredService<AdminFarmInvoicing_ViewModel>();
            // TabbedView is assigned before SetApp, so the screen already has its host when it
            // loads its data.
            screen.TabbedView = tabbedView;
            screen.SetApp(tabbedView.App, companyID, farmID, growerCompanyId, farmName, companyName, acresUnit, startDate, endDate);
            tabbedView.AddDocument(screen, uniqueID);
        }
    }
}
