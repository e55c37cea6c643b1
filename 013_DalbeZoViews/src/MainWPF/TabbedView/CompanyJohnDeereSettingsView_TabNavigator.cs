/*
 * Opens a second company settings screen by the same steps. It requires a current user, resolves
 * the view model, hands it the tab host, App and company, then adds it to the tabs.
 */
using Microsoft.Extensions.DependencyInjection;
using DalbeZo.Views.JD.CompanyJohnDeereSettings;
using CropRecordsClientDB;
using CropRecordsPCL;

namespace DalbeZo.Views.MainWPF.TabbedView;

[SRDISingleton]
public class CompanyJohnDeereSettingsView_TabNavigator(ClientDeviceUser clientDeviceUser
  , IServiceProvider serviceProvider)
{
    public void DisplayCompanyJohnDeereSettingsView(TabbedView_ViewModel tabbedView, Company company)
    {
        // A null CurrentUser ends the call silently.
        if (clientDeviceUser.CurrentUser == null)
        {
            return;
        }

        var viewModelToShow = serviceProvider.GetRequiredService<CompanyJohnDeereSettingsView_ViewModel>();
        viewModelToShow.TabbedView = tabbedView;
        // TabbedView is set before SetApp, so the host is already attached when the view model is
        // set up.
        viewModelToShow.SetApp(tabbedView.App, company);

        tabbedView.AddDocument(viewModelToShow);
    }
}
