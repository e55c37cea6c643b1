/*
 * Opens a soil tests summary for one farm. The view model is resolved, linked, and given the app
 * and the farm through SetApp before it is added.
 */
using System;
using DalbeZo.Views.SoilTests.SoilTestsSummary;
using CropRecordsClientDB;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [SRDISingleton]
    public class SoilTestsSummaryView_TabNavigator
    {
        readonly IServiceProvider serviceProvider;
        public SoilTestsSummaryView_TabNavigator(IServiceProvider serviceProvider)
        {
            this.serviceProvider = serviceProvider;
        }

        /// <summary>
        /// No screen key is built, so nothing checks for a summary of the same farm that is already
        /// open.
        /// </summary>
        public void DisplaySoilTestsSummary(TabbedView_ViewModel tabbedView, Farm_Desktop farm)
        {
            var viewModel = serviceProvider.GetRequiredService<SoilTestsSummary_ViewModel>();
            viewModel.TabbedView = tabbedView;
            viewModel.SetApp(tabbedView.App, farm);

            tabbedView.AddDocument(viewModel);
            return;
        }


    }
}
