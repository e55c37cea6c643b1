/*
 * Opens the soil test import view in a new tab. The view model is resolved from the service
 * provider, linked to the host tab view, initialized with the host's app, then added.
 */
using DalbeZo.Views.SoilTests.SoilTestImportWPF;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [CropRecordsPCL.SRDISingleton]
    public class SoilTestImportView_TabNavigator
    {
        IServiceProvider ServiceProvider;

        public SoilTestImportView_TabNavigator(IServiceProvider serviceProvider)
        {
            this.ServiceProvider = serviceProvider;
        }

        public void DisplaySoilTestImportView(TabbedView_ViewModel tabbedView)
        {
            var vm = ServiceProvider.GetRequiredService<SoilTestImport_ViewModel>();
            vm.TabbedView = tabbedView;

            // Initialization happens before the tab is added, and no existing-tab check is made.
            vm.SetApp(tabbedView.App);
            tabbedView.AddDocument(vm);
        }
    }
}
