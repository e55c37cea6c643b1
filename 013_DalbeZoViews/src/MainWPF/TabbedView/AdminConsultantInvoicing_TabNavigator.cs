/*
 * Opens or focuses the consultant-invoicing tab for one company inside a TabbedView_ViewModel. A
 * string key built from the company ID and the client device ID names the tab. If a tab with that
 * key already exists it is focused. Otherwise a new view model is resolved from the factory,
 * linked to the tabbed view, initialised by SetApp with the company details and added under the
 * key.
 */
using DalbeZo.Views.UserView.AdminConsultantInvoicing;
using CropRecordsClientDB;
using System;
using DalbeZo.Views.Admin.AdminInvoicing.AdminConsultantInvoicing;


namespace DalbeZo.Views.MainWPF.TabbedView
{
    [CropRecordsPCL.SRDISingleton]
    public class AdminConsultantInvoicing_TabNavigator
    {
        ViewModel_Factory<AdminConsultantInvoicing_ViewModel> _adminConsultantInvoicingViewModelFactory;
        ClientDeviceUser _clientDeviceUser;

        public AdminConsultantInvoicing_TabNavigator(
            ViewModel_Factory<AdminConsultantInvoicing_ViewModel> viewModelFactory,
            ClientDeviceUser clientDeviceUser
            )
        {
            _adminConsultantInvoicingViewModelFactory = viewModelFactory;
            _clientDeviceUser = clientDeviceUser;
        }

        public void DisplayAdminConsultantInvoicing(TabbedView_ViewModel tabbedView, Guid companyID, string companyName, string acresUnit)
        {
            // Company name and acres unit are not part of the key, so a repeat call for the same
            // company reuses the open tab even when those values differ.
            var screenKey = $"Admin Consultant Invoicing {companyID} {_clientDeviceUser.ClientDeviceID}";
            if (tabbedView.ScreenAlreadyExists(screenKey))
            {
                tabbedView.FocusTab(screenKey);
            }
            else
            {
                AdminConsultantInvoicing_ViewModel viewModel = _adminConsultantInvoicingViewModelFactory.GetViewModel();
                viewModel.TabbedView = tabbedView;
                viewModel.SetApp(tabbedView.App, companyID, companyName, acresUnit);
                tabbedView.AddDocument(viewModel, screenKey);
            }
        }
    }
}
