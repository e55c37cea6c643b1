/*
 * Opens or focuses a grower's invoicing tab. The screen ID joins the device user's ID and the
 * grower's company ID, so each grower gets one tab per device user. The view model is set up with
 * the host's App, the user's own contact company and the grower.
 */
using Microsoft.Extensions.DependencyInjection;
using DalbeZo.Views.Invoicing;
using CropRecordsClientDB;
using CropRecordsPCL;

namespace DalbeZo.Views.MainWPF.TabbedView;

[SRDISingleton]
public class GrowerInvoicingViewView_TabNavigator(IServiceProvider serviceProvider,
    ClientDeviceUser clientDeviceUser)
{
    public void DisplayGrowerInvoicingView(TabbedView_ViewModel tabbedView, Company grower)
    {
        // For example, device user 2 and grower 90 give "GrowerInvoicingView 2 90".
        var screenID = $"GrowerInvoicingView {clientDeviceUser.ClientDeviceUserID} {grower.CompanyID}";

        if (tabbedView.ScreenAlreadyExists(screenID))
        {
            tabbedView.FocusTab(screenID);
            return;
        }

        var viewModelToShow = serviceProvider.GetRequiredService<GrowerInvoicingView_ViewModel>();
        viewModelToShow.TabbedView = tabbedView;
        // clientDeviceUser.Contact must not be null, since its Company is read here.
        viewModelToShow.SetCompanyAndGrower(tabbedView.App, clientDeviceUser.Contact.Company, grower);

        tabbedView.AddDocument(viewModelToShow, screenID);
    }
}
