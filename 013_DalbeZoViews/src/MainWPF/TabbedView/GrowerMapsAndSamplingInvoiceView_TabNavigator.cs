/*
 * Opens or focuses the maps and sampling invoice tab for one invoice of a grower. A new view model
 * receives the host's App, the device user's contact company, the grower and the invoice. It is
 * added under a screen ID, so asking for the same invoice again focuses that tab.
 */
using Microsoft.Extensions.DependencyInjection;
using DalbeZo.Views.Invoicing;
using CropRecordsClientDB;
using CropRecordsPCL;

namespace DalbeZo.Views.MainWPF.TabbedView;

[SRDISingleton]
public class GrowerMapsAndSamplingInvoiceView_TabNavigator(
  ClientDeviceUser clientDeviceUser,
  IServiceProvider serviceProvider)
{
    /// <summary>
    /// grower and companyInvoice must be non-null, because their IDs are read to build the screen
    /// ID before anything else.
    /// </summary>
    public void DisplayGrowerMapsAndSamplingInvoice(TabbedView_ViewModel tabbedView, Company grower,
        CompanyInvoice companyInvoice)
    {
        // Keyed by device user, grower and invoice, so each invoice opens in its own tab.
        var screenID = $"GrowerMapsAndSamplingInvoiceView {clientDeviceUser.ClientDeviceUserID} {grower.CompanyID} {companyInvoice.CompanyInvoiceID}";

        if (tabbedView.ScreenAlreadyExists(screenID))
        {
            tabbedView.FocusTab(screenID);
            return;
        }

        var viewModelToShow = serviceProvider.GetRequiredService<GrowerMapsAndSamplingInvoiceView_ViewModel>();
        viewModelToShow.TabbedView = tabbedView;
        // clientDeviceUser.Contact must be set, because its Company is read here.
        viewModelToShow.SetCompanyInvoice(tabbedView.App, clientDeviceUser.Contact.Company, grower, companyInvoice);

        tabbedView.AddDocument(viewModelToShow, screenID);
    }
}
