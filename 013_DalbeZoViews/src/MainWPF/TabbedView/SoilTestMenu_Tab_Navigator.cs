/*
 * Opens the soil test menu for a grower, farm and field in a new tab. The view model is resolved
 * and linked to the host tab view. It is then given the host's app and the device user stored at
 * construction, along with the selection, and added.
 */
using Microsoft.Extensions.DependencyInjection;
using System;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [CropRecordsPCL.SRDISingleton]
    public class SoilTestMenu_Tab_Navigator
    {
        private IServiceProvider ServiceProvider;
        private CropRecordsClientDB.ClientDeviceUser ClientDeviceUser;

        public SoilTestMenu_Tab_Navigator(IServiceProvider serviceProvider, CropRecordsClientDB.ClientDeviceUser clientDeviceUser)
        {
            this.ServiceProvider = serviceProvider;
            this.ClientDeviceUser = clientDeviceUser;
        }

        public void DisplaySoilTestMenu(TabbedView_ViewModel tabbedView, 
            CropRecordsClientDB.Company grower, CropRecordsClientDB.Farm_Desktop farm, CropRecordsClientDB.Field field)
        {

            var vm = ServiceProvider.GetRequiredService<DalbeZo.Views.SoilTests.SoilTestMenu.SoilTestMenu_ViewModel>();
            vm.TabbedView = tabbedView;

            // The device user comes from the constructor, not from the caller.
            vm.SetField(tabbedView.App, ClientDeviceUser, grower, farm, field);
            tabbedView.AddDocument(vm);
        }

    }
}
