using System;
using System.Threading.Tasks;
using CropRecordsClientDB;
using CropRecordsPCL;
using DalbeZo.Views.Invoices.EditInvoicePriceLists;
using DalbeZo.Views.MainWPF.TabbedView;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.Invoices.InvoiceCompanySettings
{
    /// <summary>
    /// Opens the invoicing settings of a company: the price lists, tiers and charges it bills with
    /// (EditInvoicePriceLists). One tab per company on this device; asking again focuses it.
    /// </summary>
    [SRDISingleton]
    public class InvoiceCompanySettings_TabNavigator
    {
        readonly IServiceProvider _serviceProvider;
        readonly ClientDeviceUser _clientDeviceUser;

        public InvoiceCompanySettings_TabNavigator(IServiceProvider serviceProvider, ClientDeviceUser clientDeviceUser)
        {
            _serviceProvider = serviceProvider;
            _clientDeviceUser = clientDeviceUser;
        }

        /// <summary>
        /// The settings are those of the company that bills (companyID); growerCompanyId, when
        /// given, only names the tab, as it is opened from that grower's farm.
        /// </summary>
        public async Task DisplayEditInvoiceCompanySettings(TabbedView_ViewModel tabbedView, string name, Guid companyID, Guid? growerCompanyId)
        {
            string uniqueID = $"Invoice Company Settings {companyID} {growerCompanyId} {_clientDeviceUser.ClientDeviceID}";
            if (tabbedView.ScreenAlreadyExists(uniqueID))
            {
                tabbedView.FocusTab(uniqueID);
                return;
            }

            var screen = _serviceProvider.GetRequiredService<EditInvoicePriceLists_ViewModel>();
            screen.TabbedView = tabbedView;
            screen.App = tabbedView.App;
            screen.HeaderText = "Invoice Settings " + name;
            tabbedView.AddDocument(screen, uniqueID);
            await screen.SetApp(companyID, false);
        }
    }
}
