/*
 * Opens a company settings tab, but only when a current user is signed in. The view model is
 * resolved, linked to the tab host and given the host's App and the company, then added as a new
 * tab.
 */
using Microsoft.Extensions.DependencyInjection;
using DalbeZo.Views.CompanyGeoprospectorsSettings;
using CropRecordsClientDB;
using CropRecordsPCL;

namespace DalbeZo.Views.MainWPF.TabbedView;

[SRDISingleton]
public class CompanyGeoprospectorSettingsView_TabNavigator(ClientDeviceUser clientDeviceUser,
    IServiceProvider serviceProvider)
{
    public void DisplayCompanyGeoprospectorsSettingsView(TabbedView_ViewModel tabbedView, Company company)
    {
        // With no current user the call returns without showing anything or reporting why.
        if (clientDeviceUser.CurrentUser == null)
        {
            return;
        }

        var viewModelToShow = serviceProvider.GetRequiredService<CompanyGeoprospectorsSettingsView_ViewModel>();
        viewModelToShow.TabbedView = tabbedView;
        viewModelToShow.SetApp(tabbedView.App, company);

        // Added without a screen ID, so repeated calls open duplicate tabs.
        tabbedView.AddDocument(viewModelToShow);
    }
}
