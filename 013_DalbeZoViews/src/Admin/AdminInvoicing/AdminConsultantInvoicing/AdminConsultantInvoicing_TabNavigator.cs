/*
 * Opens the consultant invoicing screen for a company in the tabbed view, or focuses it if it is
 * already open. Screens are keyed by company and the current client device, so each company gets
 * at most one such tab per device.
 */
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Enums;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace DalbeZo.Views.Admin.AdminInvoicing.AdminConsultantInvoicing
{
    [SRDISingleton]
    public class AdminConsultantInvoicing_TabNavigator
    {
        public AdminConsultantInvoicing_TabNavigator(IServiceProvider serviceProvider, ClientDeviceUser clientDeviceUser)
        { this._serviceProvider = serviceProvider; this._clientDeviceUser = clientDeviceUser; }

        public void DisplayAdminConsultantInvoicing(TabbedView_ViewModel tabbedView, Guid companyID, string companyName, string acresUnit)
        {
            // The tag joins the company ID and the device ID. Asking again for the same company
            // finds this tag and brings the existing tab forward instead of adding a duplicate.
            string uniquetag = "Admin Consultant Invoicing " + companyID + " " + _clientDeviceUser.ClientDeviceID;
            if (tabbedView.ScreenAlreadyExists(uniquetag)) { tabbedView.FocusTab(uniquetag); return; }

            // A new view model comes from the service provider on every open. TabbedView and
            // SetApp are set before AddDocument, so the screen is configured before it is shown.
            var screen = _serviceProvider.GetRequiredService<AdminConsultantInvoicing_ViewModel>();
            screen.TabbedView = tabbedView;
            screen.SetApp(tabbedView.App,companyID,companyName, acresUnit);
            tabbedView.AddDocument(screen, uniquetag);
        }

        IServiceProvider _serviceProvider;
        ClientDeviceUser _clientDeviceUser;
    }
}
