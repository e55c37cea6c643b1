/*
 * Opens the tissue tests export screen for a farm in a new tab on every call. The resolved view
 * model receives the tabbed view's app and the farm, then is added with a null key.
 */
using CropRecordsPCL;
using DalbeZo.Views.TissueTests.TissueTestsExportWPF;
using System;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [SRDISingleton]
    public class TissueTestsExportView_TabNavigator
    {
        private IServiceProvider _serviceProvider;
        public TissueTestsExportView_TabNavigator(IServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;
        }

        public void DisplayTissueTestsExportView(TabbedView_ViewModel tabbedView, CropRecordsClientDB.Farm_Desktop farm)
        {
            var screen = _serviceProvider.GetRequiredService<TissueTestsExport_ViewModel>();
			screen.TabbedView = tabbedView;
            screen.SetApp(tabbedView.App, farm);
            tabbedView.AddDocument(screen, null);

        }
    }
}
