/*
 * Opens or focuses the farm-invoicing tab for one farm in a TabbedView_ViewModel, using the same
 * check-then-create path as the consultant navigator. An existing tab with the same key is
 * focused. Otherwise a factory-resolved view model receives the tabbed view, then gets all farm,
 * company and date details through SetApp before it is added.
 */
using DalbeZo.Views.UserView.AdminFarmInvoicing;
using CropRecordsClientDB;
using System;
using DalbeZo.Views.Admin.AdminInvoicing.AdminFarmInvoicing;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [CropRecordsPCL.SRDISingleton]
    public class AdminFarmInvoicing_TabNavigator
    {
        ViewModel_Factory<AdminFarmInvoicing_ViewModel> _adminFarmInvoicingViewModelFactory;
        ClientDeviceUser _clientDeviceUser;

        public AdminFarmInvoicing_TabNavigator(
            ViewModel_Factory<AdminFarmInvoicing_ViewModel> viewModelFactory,
            ClientDeviceUser clientDeviceUser
            )
        {
            _adminFarmInvoicingViewModelFactory = viewModelFactory;
            _clientDeviceUser = clientDeviceUser;
        }

        public void DisplayAdminFarmInvoicing(
            TabbedView_ViewModel tabbedView,
            Guid companyID,
            Guid farmID,
            Guid growerCompanyId,
            string farmName,
            string companyName,
            string acresUnit,
            DateTime startDate,
            DateTime endDate)
        {
            // Only the farm ID and device ID form the key, so reopening the same farm with another
            // company ID or date range just focuses the existing tab and SetApp is not run again;
            // a second call with a new end date leaves the open tab on its first dates.
            var screenKey = $"Admin Farm Invoicing {farmID} {_clientDeviceUser.ClientDeviceID}";
            if (tabbedView.ScreenAlreadyExists(screenKey))
            {
                tabbedView.FocusTab(screenKey);
            }
            else
            {
                AdminFarmInvoicing_ViewModel viewModel = _adminFarmInvoicingViewModelFactory.GetViewModel();
                viewModel.TabbedView = tabbedView;
                viewModel.SetApp(
                    tabbedView.App,
                    companyID,
                    farmID,
                    growerCompanyId,
                    farmName,
                    companyName,
                    acresUnit,
                    startDate,
                    endDate);
                tabbedView.AddDocument(viewModel, screenKey);
            }
        }
    }
}
