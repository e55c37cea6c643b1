/*
 * Opens a soil tests export for one farm. The view model is resolved, linked, and given the app
 * and the farm through SetFarm before it is added.
 */
using System;
using DalbeZo.Views.SoilTests.SoilTestsExportWPF;
using CropRecordsClientDB;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [SRDISingleton]
    public class SoilTestsExportView_TabNavigator
    {
        readonly IServiceProvider serviceProvider;
        public SoilTestsExportView_TabNavigator(IServiceProvider serviceProvider)
        {
            this.serviceProvider = serviceProvider;
        }

        /// <summary>
        /// No screen key is built, so nothing checks for an export of the same farm that is already
        /// open.
        /// </summary>
        public void DisplaySoilTestsExportView(TabbedView_ViewModel tabbedView, Farm_Desktop farm)
        {
            var viewModel = serviceProvider.GetRequiredService<SoilTestsExport_ViewModel>();
            viewModel.TabbedView = tabbedView;
            viewModel.SetFarm(tabbedView.App, farm);

            tabbedView.AddDocument(viewModel);
            return;
        }
    }
}
